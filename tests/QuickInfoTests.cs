/*
 * Tests how QuickInfo parses a migration objects list. Names are collected in document order at
 * three nesting levels, and addresses are split into shared and exclusive lists with each address
 * listed once. Backup flags come from admin-info, server, license and the parameters filter, and
 * objects can be selected by name. The tests also cover rejected input, the empty case, and the
 * XML written for the IP map.
 */
using System;
using System.Collections.Generic;
using ForeignMigratorCore;
using Xunit;

namespace ForeignMigratorCore.Tests
{
    public class QuickInfoTests
    {
        /// <summary>
        /// In this fixture res1 contains cli1, which holds a.test and b.test, and cli2 with c.test
        /// sits at top level. res1 and a.test share one address so deduplication can be checked.
        /// </summary>
        const string Xml =
            "<migration-objects-list><admin-info/><server/><license/><parameters filter=\"only-mail\"/>" +
            "<resellers><reseller><name>res1</name><ip><shared><source>192.0.2.1</source></shared></ip>" +
            "<clients><client><name>cli1</name><ip><exclusive><source>192.0.2.2</source></exclusive></ip>" +
            "<domains><domain><name>a.test</name><ip><shared><source>192.0.2.1</source></shared></ip></domain>" +
            "<domain><name>b.test</name><ip><exclusive><source>192.0.2.3</source></exclusive></ip></domain></domains>" +
            "</client></clients></reseller></resellers>" +
            "<clients><client><name>cli2</name><ip><shared><source>192.0.2.4</source></shared></ip>" +
            "<domains><domain><name>c.test</name><ip><exclusive><source>192.0.2.5</source></exclusive></ip></domain></domains>" +
            "</client></clients></migration-objects-list>";

        /// <summary>
        /// Asserts that the ten-argument overload returns true. It packs the outputs in a fixed
        /// order: resellers, clients, domains, shared addresses, exclusive addresses.
        /// </summary>
        static string[][] Parse(string xml, out Dictionary<string, object> backupParams,
            string[] selectedResellers, string[] selectedClients, string[] selectedDomains)
        {
            string[] resellers, clients, domains, sharedIps, exclusiveIps;
            Assert.True(QuickInfo.parseQuickInfo(xml, out backupParams, out resellers, out clients, out domains,
                out sharedIps, out exclusiveIps, selectedResellers, selectedClients, selectedDomains));
            return new[] { resellers, clients, domains, sharedIps, exclusiveIps };
        }

        [Fact]
        public void ParseListsObjectsInOrderIpsOnceAndBackupParams()
        {
            Dictionary<string, object> backupParams;
            string[][] found = Parse(Xml, out backupParams, null, null, null);

            Assert.Equal(new[] { "res1" }, found[0]);
            Assert.Equal(new[] { "cli1", "cli2" }, found[1]);
            Assert.Equal(new[] { "a.test", "b.test", "c.test" }, found[2]);
            // The shared list holds the address of res1 and a.test once, then cli2's. The
            // exclusive list follows document order: cli1, b.test, c.test.
            Assert.Equal(new[] { "192.0.2.1", "192.0.2.4" }, found[3]);
            Assert.Equal(new[] { "192.0.2.2", "192.0.2.3", "192.0.2.5" }, found[4]);
            // Empty admin-info, server and license elements each set their flag to true, and
            // filter "only-mail" becomes QuickInfoBackupFilter.OnlyMail.
            Assert.Equal(true, backupParams[QuickInfo.adminInfoConst]);
            Assert.Equal(true, backupParams[QuickInfo.serverConst]);
            Assert.Equal(true, backupParams[QuickInfo.licenseConst]);
            Assert.Equal(QuickInfoBackupFilter.OnlyMail, backupParams[QuickInfo.filterConst]);
        }

        [Fact]
        public void SelectionKeepsNamesItHoldsAndDropsIpsOfObjectsLeftOut()
        {
            Dictionary<string, object> backupParams;
            // cli1 is left out (case counts), and with it its domain a.test, though the domain list holds it.
            string[][] found = Parse(Xml, out backupParams, null, new[] { "CLI1", "cli2" }, new[] { "a.test", "c.test" });

            // The null reseller list keeps res1 and its shared address. b.test falls out both for
            // missing from the list and for its client, so only c.test's exclusive address
            // remains.
            Assert.Equal(new[] { "res1" }, found[0]);
            Assert.Equal(new[] { "cli2" }, found[1]);
            Assert.Equal(new[] { "c.test" }, found[2]);
            Assert.Equal(new[] { "192.0.2.1", "192.0.2.4" }, found[3]);
            Assert.Equal(new[] { "192.0.2.5" }, found[4]);
        }

        [Fact]
        public void ParseRejectsUnknownFilterAndNameAfterNestedObject()
        {
            Dictionary<string, object> backupParams;
            // An unknown filter value throws InvalidOperationException, as does a client whose
            // name comes after its domains, so a name must precede nested objects.
            Assert.Throws<InvalidOperationException>(() =>
                Parse("<list><parameters filter=\"only-dns\"/></list>", out backupParams, null, null, null));
            Assert.Throws<InvalidOperationException>(() =>
                Parse("<clients><client><domains><domain><name>a.test</name></domain></domains><name>cli1</name></client></clients>",
                    out backupParams, null, null, null));
        }

        [Fact]
        public void EmptyQuickInfoGivesFalseAndEmptyLists()
        {
            Dictionary<string, object> backupParams;
            string[] resellers, clients, domains;
            // With the five-argument overload, empty input returns false and still yields an
            // empty, non-null dictionary and arrays.
            Assert.False(QuickInfo.parseQuickInfo("", out backupParams, out resellers, out clients, out domains));
            Assert.Empty(backupParams);
            Assert.Empty(resellers);
            Assert.Empty(clients);
            Assert.Empty(domains);
        }

        [Fact]
        public void IpMapOfSelectedObjectsIsWrittenAsXml()
        {
            string[] sharedIps, exclusiveIps;
            // An empty reseller array, unlike null, drops res1 and its shared address, leaving
            // only the addresses of cli2 and c.test.
            Assert.True(QuickInfo.getIpMap(Xml, out sharedIps, out exclusiveIps, new string[0], new[] { "cli2" }, new[] { "c.test" }));

            // The map has a UTF-8 XML declaration and a map root holding shared then exclusive,
            // with each address written as ip/source.
            Assert.Equal("<?xml version=\"1.0\" encoding=\"UTF-8\"?><map>" +
                "<shared><ip><source>192.0.2.4</source></ip></shared>" +
                "<exclusive><ip><source>192.0.2.5</source></ip></exclusive></map>",
                QuickInfo.writeIpMap(sharedIps, exclusiveIps));
        }

        [Fact]
        public void IpMapLeavesOutEmptyGroups()
        {
            // An empty array and null both count as no group, leaving a self-closing map element.
            Assert.Equal("<?xml version=\"1.0\" encoding=\"UTF-8\"?><map />", QuickInfo.writeIpMap(new string[0], null));
        }
    }
}
