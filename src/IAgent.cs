using System;
using System.Collections.Generic;
using System.IO;

namespace ForeignMigratorCore
{
    /// <summary>
    /// Lifecycle states reported by an agent, from None through Dumping to Dumped, or Error.
    /// </summary>
    public enum AgentStatus
    {
        None,
        Initialized,
        Dumping,
        Dumped,
        Error
    }

    /// <summary>
    /// Contract for a source control panel agent that reports quick info and produces dumps.
    /// </summary>
    public interface IAgent
    {
        /// <summary>
        /// Identifies control panel agent component.
        /// </summary>
        string PlatformID { get; }

        /// <summary>
        /// Gets agent version.
        /// </summary>
        Version AgentVersion { get; }

        /// <summary>
        /// Get agent status.
        /// </summary>
        AgentStatus Status { get; }

        /// <summary>
        /// Agent initialization procedure (all agent methods except this one
        /// can be called only afret this method was successfully completed).
        /// </summary>
        bool Initialize(MigrationParameters param);

        /// <summary>
        /// Initialize dump operation with source system.
        /// </summary>
        /// <param name="dumpDesc">Current dump description.</param>
        /// <returns>Initialized dump description.</returns>
        DumpDescription InitializeDump(DumpDescription dumpDesc);

        /// <summary>
        /// Get quick info from source system.
        /// </summary>
        /// <returns>Quick info in XML format.</returns>
        string GetQuickInfoXml();

        /// <summary>
        /// Get shallow info from source system.
        /// </summary>
        /// <returns>Shallow info in XML format.</returns>
        string GetShallowInfoXml();

        /// <summary>
        /// Get info on all IP addresses (including free) from source system [XML format]
        /// </summary>
        /// <returns>IP addresses info in XML format</returns>
        string GetIPAddressesXml(string selectedAccounts);

        /// <summary>
        /// Make dump of the source system.
        /// </summary>
        /// <param name="dumpDesc">Current dump description.</param>
        /// <param name="selectedAccounts">Selected source system accounts.</param>
        /// <returns>Prepared dump description.</returns>
        DumpDescription PrepareDump(DumpDescription dumpDesc, string selectedAccounts);
    }

    public interface IAgentStatusProvider
    {
        AgentStatus GetStatus();
        string GetInfoXml();
    }

    /// <summary>
    /// Prepares content archives on the source host for the transfer.
    /// </summary>
    public interface IContentHandler
    {
        /// <summary>
        /// Initializes local storage for handling several contents in one session.
        /// </summary>
        /// <returns>The path to the local storage.</returns>
        string InitStorage();

        /// <summary>
        /// Generates bin file with a specified size and fills it's content with some junk.
        /// </summary>
        /// <param name="sizeInBytes">Required size</param>
        /// <returns>A path to the generated content.</returns>
        string GenerateRandomContent(long sizeInBytes);

        /// <summary>
        /// Returns the content of some directory with archiving it into a zip.
        /// </summary>
        /// <param name="directoryName">Path to the directory for getting content from.</param>
        /// <param name="includes">A list of the entity names to get. If null all entities will be returned.</param>
        /// <param name="excludes">A list of the entity names, that should be excluded from result set. If null nothing will be excluded.</param>
        /// <param name="user">Username for accessing to the needed files. Null for any customized user.</param>
        /// <param name="password">Password for a specified user. Null for any value.</param>
        /// <returns>An absolute path to the generated (even if this directory doesn't exist) zip archive with a directory content.</returns>
        string GetDirectoryContent(string directoryName, List<string> includes, List<string> excludes,
            string user, string password);

        /// <summary>
        /// Returns the content of the specified mail domain.
        /// </summary>
        /// <param name="domain">Domain to get content from.</param>
        /// <param name="mailboxes">A list of the mailboxes, that should be taken. If the list is empty all domains mailboxes will be dumped.</param>
        /// <returns>An absolute path to the generated (even if there are no mailboxes for the domain) zip archive.</returns>
        string GetMailContent(string domain, List<string> mailboxes);

        /// <summary>
        /// Removes the local storage set up by InitStorage.
        /// </summary>
        void Cleanup();
    }

    public interface ICredentialsChecker
    {
        /// <summary>
        /// Reports bad credentials by throwing, since no value is returned.
        /// </summary>
        void CheckCredentials(string user, string password);
    }
}
