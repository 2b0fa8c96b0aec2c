/*
 * Reads an agent URL and a quick-info XML file path from the command line and prints what each
 * yields. It builds connection parameters from the URL and prints the agent address, whether it is
 * local, and the remoting URI for IAgent. It then parses the XML, optionally narrowed to the
 * domain names given after the path, and prints resellers, clients, domains, backup parameters and
 * the IP map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ForeignMigratorCore;

namespace ForeignMigratorCore.Example
{
    /// <summary>
    /// The caller's part of starting a migration: where the agent is, and what the source holds.
    /// Usage: &lt;agent-url&gt; &lt;quick-info.xml&gt; [domain ...]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // With fewer than two arguments the program prints usage to standard error and returns
            // 2; it returns 0 after a full listing.
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- <agent-url> <quick-info.xml> [domain ...]");
                return 2;
            }

            // The system type is left Undefined, and the last two arguments, which the tests fill
            // with a user name and password, are null.
            ConnectionParameters connection = new ConnectionParameters(new Uri(args[0]),
                ConnectionParameters.SystemType.Undefined, null, null);
            Console.WriteLine("Agent:    " + connection.m_URI);
            Console.WriteLine("Local:    " + connection.IsLocal);
            Console.WriteLine("Remoting: " + connection.GetRemotingObjectUri(typeof(IAgent)));

            // A null selection keeps every domain; args[2..] copies each argument after the file
            // path.
            string[] selectedDomains = null;
            if (args.Length > 2)
                selectedDomains = args[2..];

            Dictionary<string, object> backupParams;
            string[] resellers, clients, domains, sharedIps, exclusiveIps;
            // Only domains are narrowed here, because the null reseller and client lists keep all
            // of them. The boolean result is not checked, so output goes on whatever the parse
            // returns.
            QuickInfo.parseQuickInfo(File.ReadAllText(args[1]), out backupParams,
                out resellers, out clients, out domains, out sharedIps, out exclusiveIps,
                null, null, selectedDomains);

            Console.WriteLine("Resellers: " + string.Join(", ", resellers));
            Console.WriteLine("Clients:   " + string.Join(", ", clients));
            Console.WriteLine("Domains:   " + string.Join(", ", domains));
            foreach (KeyValuePair<string, object> backupParam in backupParams)
                Console.WriteLine("Backup parameter " + backupParam.Key + " = " + backupParam.Value);
            // writeIpMap renders the shared and exclusive addresses that the parse collected as
            // one XML string.
            Console.WriteLine("IP map:    " + QuickInfo.writeIpMap(sharedIps, exclusiveIps));
            return 0;
        }
    }
}
