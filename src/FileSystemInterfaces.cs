using System;

namespace ForeignMigratorCore
{
	#region File system parameters

	/// <summary>
	/// Performs mount file system procedure (in fact, creates auth session 
	/// to old windows server).
	/// </summary>
	[Serializable]
	public sealed class FileSystemCreationArgs
	{
		/// <summary>
		/// Shared folder path on the remote computer (for backup file writing).
		/// </summary>
		readonly string m_RemoteNativeDumpDirectory;

		/// <summary>
		/// Connection credential.
		/// </summary>
		readonly ConnectionParameters m_connParams;

		public ConnectionParameters ConnectionParameters
		{
			get { return m_connParams; }
		}

		public string RemoteNativeDumpDirectory
		{
			get { return m_RemoteNativeDumpDirectory; }
		}

		/// <summary>
		/// Both values are stored as given, with no checks.
		/// </summary>
		public FileSystemCreationArgs(ConnectionParameters connParams, string remoteNativeDumpDirectory)
		{
			m_connParams = connParams;
			m_RemoteNativeDumpDirectory = remoteNativeDumpDirectory;
		}
	}

	/// <summary>
	/// Describes URI of the remote shared folder and selected transport type.
	/// </summary>
	[Serializable]
	public abstract class FileSystemSettings
	{
		/// <summary>
		/// Set only by the derived constructors, so it always matches the concrete settings type.
		/// </summary>
		readonly ConnectionParameters.TransportType m_transportType;
		readonly string m_RemoteNativeDumpDirectory;

		public ConnectionParameters.TransportType TransportType
		{
			get { return m_transportType; }
		}

		public string PathToDump
		{
			get { return m_RemoteNativeDumpDirectory; }
		}

		protected FileSystemSettings(ConnectionParameters.TransportType transportType, string RemoteNativeDumpDirectory)
		{
			m_transportType = transportType;
			m_RemoteNativeDumpDirectory = RemoteNativeDumpDirectory;
		}
	} 

	/// <summary>
	/// Describes working with https file system.
	/// </summary>
	[Serializable]
	public sealed class HttpsFileSystemSettings : FileSystemSettings
	{
		/// <summary>
		/// Shared folder URL.
		/// </summary>
		private Uri m_uri;

		/// <summary>
		/// Source control panel administrator login.
		/// </summary>
        private string m_login;

		/// <summary>
		/// Source control panel administrator password.
		/// </summary>
        private string m_password;

		public Uri Uri
		{
			get { return m_uri; }
		}

        public string Login
		{
            get { return m_login;}
		}

        public string Password
		{
            get { return m_password; }
		}

        /// <summary>
        /// The transport is always Https for this type; remotePath becomes PathToDump.
        /// </summary>
        public HttpsFileSystemSettings(string remotePath, Uri uri, string login, string password)
            : base(ConnectionParameters.TransportType.Https, remotePath)
		{
			m_uri = uri;
            m_login = login;
            m_password = password;
		}
	}

	/// <summary>
	/// Describes working with samba files system.
	/// </summary>
	[Serializable]
	public sealed class SambaFileSystemSettings : FileSystemSettings
	{
		/// <summary>
		/// Only the path is needed; credentials come through FileSystemCreationArgs.
		/// </summary>
		public SambaFileSystemSettings(string remotePath)
			: base(ConnectionParameters.TransportType.Samba, remotePath)
		{
		}
	}

	#endregion
}
