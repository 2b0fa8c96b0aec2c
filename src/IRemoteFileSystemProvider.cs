/*
 * Defines remote file systems for downloading files and measuring speed, and a provider that
 * creates and releases them through settings objects.
 */
using System;

namespace ForeignMigratorCore
{
    public interface IRemoteFileSystem : IDisposable
    {
        void DownloadFile(string remotePath, string localPath, bool overwrite, int timeout);

        long GetDownloadSpeed();
    }

    public interface IRemoteFileSystemProducingStatus : IRemoteFileSystem, IDisposable
    {
        IStatusProducer GetStatusProducer();
    }

    public interface IRemoteFileSystemProvider
    {
        /// <summary>
        /// ReleaseFileSystem takes a FileSystemSettings, so callers keep the returned value to
        /// release it.
        /// </summary>
        FileSystemSettings CreateFileSystem(FileSystemCreationArgs args);

        void ReleaseFileSystem(FileSystemSettings fsSettings);
    }
}
