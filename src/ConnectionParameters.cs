using System;
using System.Net;
using System.Threading;

namespace ForeignMigratorCore
{
    /// <summary>
    /// Describes the parameters needed to metadata transfer from the source system to the destination system.
    /// </summary>
    [Serializable]
    public class ConnectionParameters
    {
        /// <summary>
        /// Type of the control panel.
        /// </summary>
        public enum SystemType
        {
            Undefined,
            Windows,
            Unix
        }

        /// <summary>
        /// Lists types of file transport used for data migration. 
        /// </summary>
        public enum TransportType : byte
        {
            /// <summary>
            /// Data migration via SMB/CIFS protocol.
            /// </summary>
            Samba,
            /// <summary>
            /// Data migration via https.
            /// </summary>
            Https,
        }

        /// <summary>
        /// Type of the control panel.
        /// </summary>
        public SystemType m_SystemType = SystemType.Undefined;

        /// <summary>
        /// Source control panel address.
        /// </summary>
        public string m_URI;

        /// <summary>
        /// Source control panel host name.
        /// </summary>
        public string m_HostName;

        /// <summary>
        /// Source agent control (soap http requests) port.
        /// </summary>
        public int m_Port;

        /// <summary>
        /// Identifies session for client migration, reseller migration or mail migration.
        /// </summary>
        public Guid m_sessionKey;

        /// <summary>
        /// Source control panel administrator login.
        /// </summary>
        public string m_AdminLogin;

        /// <summary>
        /// Source control panel administrator password.
        /// </summary>
        public string m_AdminPassword;

        /// <summary>
        /// File transport type.
        /// </summary>
        private TransportType m_transportType = TransportType.Https;

        /// <summary>
        /// The event only exists while a DNS lookup is pending; it is not serialized, so a
        /// deserialized copy starts with no lookup in flight.
        /// </summary>
        [NonSerialized]
        private ManualResetEvent m_ResultEvent;
        /// <summary>
        /// Boxed bool so that null can mean "not yet determined"; IsLocal uses that to start a
        /// lookup on demand.
        /// </summary>
        private object m_IsLocal;
        [NonSerialized]
        private IPHostEntry m_hostEntry;

        public ConnectionParameters()
        {
        }

        /// <summary>
        /// Takes host and port from the URI and starts an asynchronous locality check without
        /// waiting for it.
        /// </summary>
        public ConnectionParameters(Uri uri,
            SystemType sysType,
            string adminLogin,
            string adminPass)
        {
            m_HostName = uri.Host;
            m_Port = uri.Port;
            m_SystemType = sysType;
            m_AdminLogin = adminLogin;
            m_AdminPassword = adminPass;
            m_URI = uri.ToString();
            checkForLocal(false);
        }

        public ConnectionParameters(string host,
            int port,
            SystemType sysType,
            string adminLogin,
            string adminPass)
        {
            m_HostName = host;
            m_Port = port;
            m_SystemType = sysType;
            m_AdminLogin = adminLogin;
            m_AdminPassword = adminPass;
            // The scheme is always plain http here, whatever transport is selected later.
            UriBuilder builder = new UriBuilder(
                Uri.UriSchemeHttp,
                host,
                port);
            m_URI = builder.ToString();
            checkForLocal(false);
        }

        /// <summary>
        /// Gets or sets file transport type.
        /// </summary>
        public TransportType Transport
        {
            get { return m_transportType; }
            set { m_transportType = value; }
        }

        public bool IsLocal
        {
            get
            {
                // A lookup started by a constructor is not waited for, so the first read may block
                // here for up to 30 seconds.
                if (m_IsLocal == null) checkForLocal(true); //when called from serialized object initiated on srv side
                // Still unknown after the wait (timeout or failed lookup) is reported as not
                // local.
                if (m_IsLocal == null) return false;

                return (bool)m_IsLocal;
            }
        }

        private void WaitForLocalResult()
        {
            // Waits at most 30 seconds, then disposes the event whether or not the callback fired.
            if (m_ResultEvent != null) { m_ResultEvent.WaitOne(30 * 1000); CloseEvent(); }
        }

        private void CloseEvent()
        {
            if (m_ResultEvent != null)
            {
                lock (this)
                {
                    m_ResultEvent.Close();
                    m_ResultEvent = null;
                }
            }
        }

        /// <summary>
        /// With WaitResult false, a lookup already in flight is left alone; with true, the pending
        /// one is awaited before a new lookup starts.
        /// </summary>
        private void checkForLocal(bool WaitResult)
        {
            try
            {
                if (m_ResultEvent != null)
                {
                    if (WaitResult) WaitForLocalResult();
                    else return;
                }

                if (!string.IsNullOrEmpty(m_URI))
                {
                    UriBuilder uriBuilder = new UriBuilder(m_URI);
                    if (!string.IsNullOrEmpty(uriBuilder.Host))
                    {
                        // The event must exist before BeginGetHostEntry, because the callback may
                        // run before this method returns.
                        m_ResultEvent = new ManualResetEvent(false);
                        Dns.BeginGetHostEntry(uriBuilder.Host, new AsyncCallback(dnsResolveCallback), null);
                        if (WaitResult) WaitForLocalResult();
                        return;
                    }
                }
            }
            catch (Exception) { CloseEvent(); }
            // Reached on an empty URI or host, or after an exception; the address is then treated
            // as remote.
            m_IsLocal = false;
        }

        private void dnsResolveCallback(IAsyncResult ar)
        {
            try
            {
                m_hostEntry = Dns.EndGetHostEntry(ar);
                m_IsLocal = IsLocalAddress(m_hostEntry);
            }
            // Only a failed lookup sets false here, so a reader never sees false before the answer.
            catch (Exception) { m_IsLocal = false; }
            // The lock matches CloseEvent, so the event is not set after it has been closed. It is
            // set after a failed lookup too, so a waiting reader does not wait out the timeout.
            lock (this)
            {
                if (m_ResultEvent != null)
                    m_ResultEvent.Set();
            }
        }

        /// <summary>
        /// Throws on null or empty input; a failed DNS resolution yields false instead of throwing.
        /// </summary>
        public static bool IsLocalAddress(string address)
        {
            if (string.IsNullOrEmpty(address))
                throw new ArgumentException("Specified address is null or empty string");

            try
            {
                return IsLocalAddress(Dns.GetHostEntry(address));
            }
            catch (Exception) { }
            return false;
        }

        public static bool IsLocalAddress(IPHostEntry entry)
        {
            if (entry == null || entry.AddressList == null) return false;
            // A single loopback entry, as for "localhost", counts as local without resolving the
            // machine name.
            if (entry.AddressList.Length == 1)
            {
                if (
                    entry.AddressList[0].Equals(IPAddress.Loopback)
                    || entry.AddressList[0].Equals(IPAddress.IPv6Loopback)
                    ) return true;
            }

            // Any address shared with this machine's own entry makes the host local.
            IPHostEntry localmachine = Dns.GetHostEntry(Environment.MachineName);
            if (localmachine != null && localmachine.AddressList != null)
                foreach (IPAddress remoteAddress in entry.AddressList)
                    foreach (IPAddress localmachineAddress in localmachine.AddressList)
                        if (remoteAddress.Equals(localmachineAddress))
                            return true;

            return false;
        }

        /// <summary>
        /// Only for Samba transport and a host given by name. If the name resolves to both IPv6 and
        /// IPv4, the host and URI are rewritten to the first IPv4 address and true is returned.
        /// </summary>
        public bool SwitchToIpV4()
        {
            if (m_transportType != TransportType.Samba)
                return false;

            IPAddress ipAddr;
            if (IPAddress.TryParse(m_HostName, out ipAddr))
                return false;

            // A missing host entry happens after deserialization, since m_hostEntry is not
            // serialized.
            if (m_hostEntry == null) checkForLocal(true); //when called from serialized object initiated on srv side
            // No address is known when the lookup failed, timed out or had no URI to look up.
            if (m_hostEntry == null) return false;

            IPAddress firstIpV4 = null;
            bool hasIpV6 = false;
            // The loop stops as soon as both an IPv6 address and an IPv4 address have been seen.
            foreach (IPAddress addr in m_hostEntry.AddressList)
            {
                hasIpV6 |= addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6;
                if (firstIpV4 == null && addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    firstIpV4 = addr;
                if (hasIpV6 && firstIpV4 != null)
                    break;
            }

            if (hasIpV6 && firstIpV4 != null)
            {
                m_HostName = firstIpV4.ToString();

                UriBuilder builder = new UriBuilder(m_URI);
                builder.Host = m_HostName;
                m_URI = builder.ToString();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets uri for connection to agent (pa) soap server. Used in https file transport implementation only.
        /// </summary>
        /// <param name="remoteType">Service type.</param>
        /// <returns>Connection uri</returns>
        public string GetRemotingObjectUri(Type remoteType)
        {
            // construct the URL used to connect to the server-activated object
            UriBuilder uriBldr = new UriBuilder(m_URI);
            // Appends the lowercased type name with ".rem" to the existing path, e.g. path
            // "/agent/" and type Foo give "/agent/foo.rem".
            uriBldr.Path = string.Format("{0}/{1}.rem",
                uriBldr.Path.TrimEnd('/'),
                remoteType.Name.ToLower(System.Globalization.CultureInfo.InvariantCulture));
            return uriBldr.ToString();
        }
    }
}
