/*
 * Tests ConnectionParameters in several ways. They check how the agent address is built from host
 * and port or taken from a Uri, and how the remoting object name is appended to it. They check
 * that IsLocal gives the right answer however soon it is read after construction, on an instance
 * filled in after the parameterless constructor, and with an empty address. They also check
 * IsLocalAddress on prepared host entries, and when SwitchToIpV4 rewrites the host.
 */
using System;
using System.Net;
using System.Threading;
using ForeignMigratorCore;
using Xunit;

namespace ForeignMigratorCore.Tests
{
    public class ConnectionParametersTests
    {
        /// <summary>
        /// Builds a Unix connection to localhost on port 8443 with no Transport set, so tests using
        /// it expect a local host and the default transport.
        /// </summary>
        static ConnectionParameters Localhost()
        {
            return new ConnectionParameters("localhost", 8443, ConnectionParameters.SystemType.Unix, "admin", "secret");
        }

        [Fact]
        public void AgentAddressIsBuiltFromHostAndPortOrTakenFromUri()
        {
            ConnectionParameters byHost = Localhost();
            // When built from host and port, the address is http with a trailing slash. For
            // IAgent, the remoting URI appends "iagent.rem", the lower-cased type name plus
            // ".rem".
            Assert.Equal("http://localhost:8443/", byHost.m_URI);
            Assert.Equal("http://localhost:8443/iagent.rem", byHost.GetRemotingObjectUri(typeof(IAgent)));

            // When built from a Uri, host name and port are read back from it and its path is
            // kept, so the remoting name lands after "agent/".
            ConnectionParameters byUri = new ConnectionParameters(new Uri("https://localhost:8444/agent/"),
                ConnectionParameters.SystemType.Windows, "admin", "secret");
            Assert.Equal("localhost", byUri.m_HostName);
            Assert.Equal(8444, byUri.m_Port);
            Assert.Equal("https://localhost:8444/agent/", byUri.m_URI);
            Assert.Equal("https://localhost:8444/agent/iagent.rem", byUri.GetRemotingObjectUri(typeof(IAgent)));
        }

        [Fact]
        public void LocalhostIsLocalWhenReadAtAnyPointOfTheConstructorsLookup()
        {
            // The read lands at a different point of the pending lookup each time.
            Random random = new Random(1);
            for (int i = 0; i < 1000; i++)
            {
                ConnectionParameters parameters = Localhost();
                // Seed 1 makes the spin lengths, up to 50000 iterations, vary from read to read
                // yet repeat from run to run. IsLocal must be true at whatever point the lookup
                // has reached.
                Thread.SpinWait(random.Next(0, 50000));
                Assert.True(parameters.IsLocal, "read " + i);
            }
        }

        [Fact]
        public void IsLocalLooksUpOnDemandAndIsFalseWithoutAddress()
        {
            // The parameterless constructor with m_URI assigned afterwards still gives IsLocal
            // true, so IsLocal must resolve the address itself when no lookup has run.
            ConnectionParameters deserializedLike = new ConnectionParameters();
            deserializedLike.m_URI = "http://localhost:8443/";
            Assert.True(deserializedLike.IsLocal);

            ConnectionParameters empty = new ConnectionParameters();
            // An empty address makes IsLocal false rather than throwing, while passing an empty
            // string straight to IsLocalAddress throws ArgumentException.
            empty.m_URI = "";
            Assert.False(empty.IsLocal);
        }

        [Fact]
        public void IsLocalAddressTellsLoopbackFromRemoteAndRejectsEmptyAddress()
        {
            // Prepared IPHostEntry values let these checks run without name resolution: a
            // non-loopback address is remote, and IPv6 loopback is local.
            IPHostEntry remote = new IPHostEntry { AddressList = new[] { IPAddress.Parse("192.0.2.10") } };
            IPHostEntry loopback = new IPHostEntry { AddressList = new[] { IPAddress.IPv6Loopback } };

            Assert.False(ConnectionParameters.IsLocalAddress(remote));
            Assert.True(ConnectionParameters.IsLocalAddress(loopback));
            Assert.Throws<ArgumentException>(() => ConnectionParameters.IsLocalAddress(""));
        }

        [Fact]
        public void SwitchToIpV4RewritesOnlyASambaHostGivenByName()
        {
            // With the default transport nothing is switched, and the host name stays as given.
            ConnectionParameters https = Localhost();
            Assert.False(https.SwitchToIpV4());
            Assert.Equal("localhost", https.m_HostName);

            // A Samba connection whose host is already an IPv4 address returns false and leaves
            // the address untouched.
            ConnectionParameters byIp = new ConnectionParameters("127.0.0.1", 8443, ConnectionParameters.SystemType.Windows, "admin", "secret");
            byIp.Transport = ConnectionParameters.TransportType.Samba;
            Assert.False(byIp.SwitchToIpV4());
            Assert.Equal("http://127.0.0.1:8443/", byIp.m_URI);

            ConnectionParameters samba = Localhost();
            samba.Transport = ConnectionParameters.TransportType.Samba;
            // A Samba connection given by name resolves localhost to the IPv4 loopback and
            // rewrites both host name and address, keeping the port.
            Assert.True(samba.SwitchToIpV4());
            Assert.Equal("127.0.0.1", samba.m_HostName);
            Assert.Equal("http://127.0.0.1:8443/", samba.m_URI);

            // Nothing to look up: no address is known, so nothing is switched.
            ConnectionParameters noUri = new ConnectionParameters { m_HostName = "localhost", m_URI = "" };
            noUri.Transport = ConnectionParameters.TransportType.Samba;
            Assert.False(noUri.SwitchToIpV4());
        }
    }
}
