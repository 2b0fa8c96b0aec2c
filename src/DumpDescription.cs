using System;
using System.Collections.Generic;

namespace ForeignMigratorCore
{

	/// <summary>
	/// Carries everything about one dump between agent and destination: source platform,
	/// parameters, format and file locations.
	/// </summary>
	[Serializable]
	public sealed class DumpDescription
	{
		/// <summary>
		/// Identifies source control panel.
		/// </summary>
        public readonly string m_SourcePlatformID;

		/// <summary>
		/// Readonly, so it can be set only through the two-argument constructor; the parameterless
		/// one leaves it null.
		/// </summary>
		public readonly MigrationParameters m_MigrationParameters;

		/// <summary>
		/// Dump format description.
		/// </summary>
		public string m_FormatID;

		/// <summary>
		/// Dump format version.
		/// </summary>
		public Version m_FormatVersion;

		/// <summary>
		/// Backup operation parameters.
		/// </summary>
		public ConnectionParameters m_ConnectionParameters;

		/// <summary>
		/// Quick info for dump container file (backup.xml) from source control panel.
		/// </summary>
		public string m_NativeQuickInfo;

		/// <summary>
		/// Admins info from source control panel (backup.xml).
		/// </summary>
		public string m_AccountsInfo;

		/// <summary>
		/// Registered db servers info from source control panel (backup.xml).
		/// </summary>
		public List<string> m_RegisteredDbServersInfo;

		/// <summary>
		/// Registered ip addresses info from source control panel (backup.xml).
		/// </summary>
		public string m_IPAddressesInfo;

		private List<string> m_remoteFileList; 
		public List<string> RemoteFileList 
		{      
			get { return m_remoteFileList; }      
			set { m_remoteFileList = value; }    
		}

		#region Windows migration properties

		/// <summary>
		/// Path on source control panel host to exported accounts' files.
		/// </summary>
		public string m_RemoteNativeDumpDirectory;

        /// <summary>
        /// Path to transfered accounts' files on destination control panel host.
        /// The value can equal m_LocalNativeDumpDirectory, but to clarify it means OLD native format. 
        /// </summary>
		public string m_LocalNativeDumpDirectory;

		/// <summary>
		/// Path to directory on destination control panel host where application stores transformed dump (backup.xml).
		/// </summary>
		public string m_LocalTransformedDumpDirectory;

		/// <summary>
		/// Path on destination control panel host to original dump container file (backup.xml).
		/// </summary>
		public string m_LocalNativeDumpFileName;

		/// <summary>
		/// Path on destination control panel host to transformed dump container file (backup.xml). 
		/// </summary>
		public string m_LocalTransformedDumpFileName;

		#endregion

		/// <summary>
		/// Name of the account used as a base for restoring all other accounts.
		/// </summary>
		public string m_ClientAccountToRestore;

        /// <summary>
        /// Gets or sets whether the real content of accounts should be omited during dump and restore phases
        /// </summary>
        public bool m_DeferredContentMode;

        /// <summary>
        /// Gets or sets whether the transfer of mssql databases going with Microsoft SQL Server Native Backup mode
        /// </summary>
        public bool m_MssqlNativeBackupModeSupported;

        /// <summary>
        /// Set to the real path of mysqldump program for Unix control panels 
        /// </summary>
        public string m_mysqlDumpBinaryPath;

        /// <summary>
        /// Leaves the platform ID and migration parameters null.
        /// </summary>
        public DumpDescription()
        {
            m_DeferredContentMode = false;
        }

        public DumpDescription(string platformID, MigrationParameters migrParams)
        {
            m_SourcePlatformID = platformID;
            m_MigrationParameters = migrParams;
            m_DeferredContentMode = false;
        }

        /// <summary>
        /// Returns a new DumpFormat on each get, so changing the returned object does not change
        /// this description. Null ID or version come back as "" and 0.0.
        /// </summary>
        public DumpFormat dumpFormat
        {
            get { return new DumpFormat(m_FormatID, m_FormatVersion); }
            // Throws NullReferenceException when assigned null.
            set { m_FormatID = value.ID; m_FormatVersion = value.Version; }
        }
	}
}
