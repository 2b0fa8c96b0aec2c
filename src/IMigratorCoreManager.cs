/*
 * Declares the calls a migration manager exposes: deploying and removing a scout, choosing
 * platform, accounts and client, setting parameters, and backing up, downloading and transforming
 * a dump.
 */
namespace ForeignMigratorCore
{
    public interface IMigratorCoreManager
    {
        IAgent GetAgent();
        void DeployScout(ConnectionParameters conParams);
        void RemoveScout();
        string GetHostInfo();
        void SelectPlatform(string platformID, MigrationParameters migrParams);
        string GetAccounts();
        void SelectAccounts(string accounts);
        string GetIPAddressesMap();
        void Backup(bool deleteDump, bool skipDownloadDump, bool deferredContentMode, bool mssqlNativeBackupModeSupported, string remoteDbServersFile);
        void DownloadDump(bool deleteDump);
        void TransfomDump();
        void SelectClient(string ClientAccount);
        /// <summary>
        /// The value is typed object, so callers and implementers must agree on each named
        /// parameter's real type.
        /// </summary>
        void SetMigrationParameter(string parameterName, object value);
        long GetDownloadSpeed(int timeout);
    }
}
