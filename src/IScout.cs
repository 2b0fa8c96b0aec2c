/*
 * Splits scout duties into a base contract and an extension. The base covers connection checks,
 * setup, platform detection, agent selection, log extraction, Guid-keyed sessions and dump storage
 * removal. The extension adds agent deployment and removal and a remote file system for a dump.
 */
using System;

namespace ForeignMigratorCore
{
    public interface IScout : IScoutBase
    {
        bool DeployAgent(string platformID);
        void RemoveAgent(string platformID);

        IRemoteFileSystem GetRemoteFileSystem(DumpDescription dumpDesc);
    }

    public interface IScoutBase
    {
        Version CoreVersion { get; }

        bool CheckConnection ();

        void InitializeScout(MigrationParameters scoutConfig);
        IAgent SelectAgent(string platformID);

        bool PlatformDetected(string platformID);
        bool PlatfromDeprecated(string platformID);

        string GetHostInfo();
        ForeignMigratorCore.Logger.LogData[] ExtractLogText(LogCategory category);

        /// <summary>
        /// Sessions use the same Guid key type that IMigratorPlatform.GetAgent takes.
        /// </summary>
        void OpenSession(Guid sessionKey);
        void EndSession(Guid sessionKey);

        void RemoveDumpStorage(DumpDescription dumpDesc);
    }
}
