/*
 * Reads and writes the small XML documents that describe a source backup. parseQuickInfo walks the
 * XML once with a forward-only reader, collecting reseller, client and domain names into separate
 * lists, recording whether admin-info, server and license elements appear and which backup filter
 * is set, and gathering the shared and exclusive IP sources of the objects it keeps. The shorter
 * parseQuickInfo and both getIpMap overloads only forward to it and discard the outputs they do
 * not return. writeIpMap goes the other way and builds an IP map document from two address arrays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;

namespace ForeignMigratorCore
{
    public class QuickInfo
    {
        /// <summary>
        /// Element and attribute names used by both the reader and the writer; they must be
        /// constants because the switch statements use them as case labels.
        /// </summary>
        public const string adminInfoConst = "admin-info";
        public const string serverConst = "server";
        public const string accountTemplatesConst = "account-templates";
        public const string resellerTemplateConst = "reseller-template";
        public const string clientTemplateConst = "client-template";
        public const string domainTemplateConst = "domain-template";
        public const string isAddonConst = "is-addon";
        public const string licenseConst = "license";
        public const string parametersConst = "parameters";
        public const string preferencesConst = "preferences";
        public const string subscriptionConst = "subscription";
        public const string planConst = "plan";
        public const string guidConst = "guid";
        public const string planGuidConst = "plan-guid";
        public const string filterConst = "filter";
        public const string adminConst = "admin";
        public const string resellersConst = "resellers";
        public const string resellerConst = "reseller";
        public const string clientConst = "client";
        public const string clientsConst = "clients";
        public const string domainConst = "domain";
        public const string domainsConst = "domains";
        public const string nameConst = "name";
        public const string vendorLoginConst = "vendor-login";
        public const string contactConst = "contact";
        public const string ipConst = "ip";
        public const string sharedConst = "shared";
        public const string exclusiveConst = "exclusive";
        public const string sourceConst = "source";
        public const string ipmapConst = "map";
        public const string migrationObjectsListConst = "migration-objects-list";
        public const string agentNameConst = "agent-name";
        public const string dumpVersionConst = "dump-version";

        /// <summary>
        /// Returns false, with BackupParams and every output array empty, when quickInfo is null or
        /// empty; otherwise returns true once the whole document has been read. A null selection
        /// array takes every name of that kind, while a non-null one keeps only names found in it.
        /// </summary>
        public static bool parseQuickInfo(string quickInfo, out Dictionary<string, object> BackupParams,
            out string[] resellers, out string[] clients, out string[] domains,
            out string[] sharedIps, out string[] exclusiveIps,
            string[] selectedResellers, string[] selectedClients, string[] selectedDomains)
        {
            bool retval = false;
            BackupParams = new Dictionary<string, object>();
            List<string> resellersList = new List<string>();
            List<string> clientsList = new List<string>();
            List<string> domainsList = new List<string>();
            List<string> sharedIpsList = new List<string>();
            List<string> exclusiveIpsList = new List<string>();

            if (!String.IsNullOrEmpty(quickInfo))
            {
                // Sorted in place, which reorders the caller's arrays, because the name test below
                // uses Array.BinarySearch and that needs sorted input.
                if (selectedResellers != null) Array.Sort(selectedResellers);
                if (selectedClients != null) Array.Sort(selectedClients);
                if (selectedDomains != null) Array.Sort(selectedDomains);
                StringReader sr = new StringReader(quickInfo);                
                XmlTextReader xr = new XmlTextReader(sr);
                // With no resolver set, external resources referenced by the document are not
                // fetched while reading.
                xr.XmlResolver = null;
                // targetList and selectedObjects follow the innermost open reseller, client or
                // domain; ipTargetList follows the open shared or exclusive section, and each is
                // reset to null when its element closes.
                List<string> targetList = null;
                List<string> ipTargetList = null;
                string[] selectedObjects = null;                
                // actualLevel is the current nesting depth of reseller, client and domain
                // elements. Names and IPs are read only while desiredLevel is below it. Once a name
                // is left out, desiredLevel is raised, so the object's IPs are skipped and no
                // descendant is taken; their names are still read to keep the level stack in step.
                int actualLevel = 0;
                int desiredLevel = 0;
                // Each read name pushes the desiredLevel that was in force before it, and the
                // closing tag of its object pops that value back, so an object is expected to
                // contain one name element.
                Stack<int> nameLevels = new Stack<int>();                

                while (xr.Read())
                {
                    if (xr.NodeType == XmlNodeType.Element)
                    {
                        switch (xr.Name)
                        {
                            // reseller list
                            case resellerConst:
                                // Entering an object raises the depth; the name read next is
                                // checked against this kind's selection and goes to this kind's
                                // list.
                                actualLevel++;
                                targetList = resellersList;
                                selectedObjects = selectedResellers;
                                break;
                            // client list
                            case clientConst:
                                actualLevel++;
                                targetList = clientsList;
                                selectedObjects = selectedClients;
                                break;
                            // domain list
                            case domainConst:
                                actualLevel++;
                                targetList = domainsList;
                                selectedObjects = selectedDomains;
                                break;
                            // is admin info present?
                            case adminInfoConst:
                                // These use Add, so a second admin-info, server or license element
                                // throws ArgumentException, while the filter below uses the
                                // indexer, so a later value replaces an earlier one.
                                BackupParams.Add(QuickInfo.adminInfoConst, true);
                                break;
                            // is server fairparams present?
                            case serverConst:
                                BackupParams.Add(QuickInfo.serverConst, true);
                                break;
                            // padmin license
                            case licenseConst:
                                BackupParams.Add(QuickInfo.licenseConst, true);
                                    break;
                            case parametersConst:
                                // A missing or empty filter attribute is ignored; only "only-mail"
                                // and "only-phosting" are accepted, and any other value throws.
                                string xf = xr.GetAttribute(filterConst);
                            if (String.IsNullOrEmpty(xf))
                                break;
                            switch (xf)
                            {
                                case "only-mail":
                                    BackupParams[QuickInfo.filterConst] = QuickInfoBackupFilter.OnlyMail;
                                        break;
                                case "only-phosting":
                                    BackupParams[QuickInfo.filterConst] = QuickInfoBackupFilter.OnlyHosting;
                                        break;
                                default:
                                        throw new InvalidOperationException(
                                            string.Format("Invalid filter value '{0}'!", xf));
                                }
                                break;
                        }

                        // False at depth 0 and inside any object that was left out, so name and IP
                        // elements in those places are not read.
                        if (desiredLevel < actualLevel)
                            switch (xr.Name)
                            {
                                case nameConst:
                                    if (targetList == null)
                                    {
                                        throw new InvalidOperationException("Cannot read name. Unexpected xml quick info structure");
                                    }
                                    else
                                    {
                                        // Example with selectedResellers = ["R2"]: reseller R1
                                        // pushes 0 and, not being selected, sets desiredLevel to
                                        // 1; its client at depth 2 pushes 1 and, since
                                        // desiredLevel is not 0, sets desiredLevel to 2; the
                                        // client's end tag restores 1 and the reseller's end tag
                                        // restores 0, so neither name is added.
                                        nameLevels.Push(desiredLevel);
                                        string name = xr.ReadString();
                                        // A name is added only when no enclosing object was left
                                        // out (desiredLevel still 0) and it passes the selection.
                                        if (desiredLevel == 0 && (selectedObjects == null || Array.BinarySearch<string>(selectedObjects, name) >= 0))
                                            targetList.Add(name);
                                        else
                                            desiredLevel = actualLevel;
                                    }
                                    break;
                                // A shared or exclusive element picks which list the following
                                // source addresses go into.
                                case sharedConst:
                                    ipTargetList = sharedIpsList;
                                    break;
                                case exclusiveConst:
                                    ipTargetList = exclusiveIpsList;
                                    break;
                                case sourceConst:
                                    if (ipTargetList == null)
                                    {
                                        throw new InvalidOperationException("Cannot read ip address. Unexpected xml quick info structure");
                                    }
                                    else
                                    {
                                        string ip = xr.ReadString();
                                        // Addresses already collected are skipped, so an IP listed
                                        // under several kept objects appears once per list.
                                        if (ipTargetList.IndexOf(ip) < 0)
                                            ipTargetList.Add(ip);
                                    }
                                    break;
                            }
                    }
                    else if (xr.NodeType == XmlNodeType.EndElement)
                    {
                        if (xr.Name == resellerConst || xr.Name == clientConst || xr.Name == domainConst)
                        {
                            // Restores the level saved when this object's name was read, leaves
                            // the object's depth and clears targetList, so a further name in the
                            // enclosing object throws until another object element opens.
                            desiredLevel = nameLevels.Pop();
                            actualLevel--;
                            targetList = null;
                        }
                        if (xr.Name == sharedConst || xr.Name == exclusiveConst)
                        {
                            ipTargetList = null;
                        }
                    }
                }
                retval = true;
            }
            // Lists become arrays even when nothing was read, so callers always get non-null,
            // possibly empty, arrays.
            resellers = resellersList.ToArray();
            clients = clientsList.ToArray();
            domains = domainsList.ToArray();
            sharedIps = sharedIpsList.ToArray();
            exclusiveIps = exclusiveIpsList.ToArray();
            return retval;
        }

        /// <summary>
        /// Keeps every name and discards the IP lists.
        /// </summary>
        public static bool parseQuickInfo(string quickInfo, out Dictionary<string, object> BackupParams,
           out string[] resellers, out string[] clients, out string[] domains)
        {
            string[] sharedIps;
            string[] exclusiveIps;
            return parseQuickInfo(quickInfo, out BackupParams, out resellers, out clients, out domains
                , out sharedIps, out exclusiveIps, null, null, null);
        }

        public static bool getIpMap(string quickInfo, out string[] sharedIps, out string[] exclusiveIps)
        {
            return getIpMap(quickInfo, out sharedIps, out exclusiveIps, null, null, null);
        }

        /// <summary>
        /// Returns the same success flag as parseQuickInfo; the selections limit the IPs to those
        /// of objects whose names were kept.
        /// </summary>
        public static bool getIpMap(string quickInfo, out string[] sharedIps, out string[] exclusiveIps
            , string[] selectedResellers, string[] selectedClients, string[] selectedDomains)
        {
            string[] resellers;
            string[] clients;
            string[] domains;
            Dictionary<string, object> BackupParams;
            return parseQuickInfo(quickInfo, out BackupParams, out resellers, out clients, out domains, out sharedIps, out exclusiveIps
                , selectedResellers, selectedClients
                , selectedDomains);
        }

        public static string writeIpMap(string[] sharedIps, string[] exclusiveIps)
        {
            // The builder is seeded with a UTF-8 declaration and the writer is told to omit its
            // own, so the result carries exactly one declaration.
            StringBuilder infoXmlBuilder = new StringBuilder(@"<?xml version=""1.0"" encoding=""UTF-8""?>");
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.Encoding = System.Text.Encoding.UTF8;
            settings.OmitXmlDeclaration = true;

            // Disposing the writer at the end of the block flushes its output into the builder
            // before ToString reads it.
            using (XmlWriter writer = XmlWriter.Create(infoXmlBuilder, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(ipmapConst);
                if (sharedIps != null && sharedIps.Length > 0)
                {
                    writer.WriteStartElement(sharedConst);
                    foreach (string sharedIp in sharedIps)
                    {
                        writer.WriteStartElement(ipConst);
                        writer.WriteElementString(sourceConst, sharedIp);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                if (exclusiveIps != null && exclusiveIps.Length > 0)
                {
                    writer.WriteStartElement(exclusiveConst);
                    foreach (string exclusiveIp in exclusiveIps)
                    {
                        writer.WriteStartElement(ipConst);
                        writer.WriteElementString(sourceConst, exclusiveIp);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            return infoXmlBuilder.ToString();
        }
    }
}
