/*
 * Tests the format helpers. GuidFormatConverter converts between a braced upper-case XML form and
 * a plain lower-case DB form, and PlatformIDFormatConverter normalizes a platform id. DumpFormat
 * equality, hashing and string conversion are checked, as is the copy DumpDescription hands out
 * for its format.
 */
using System;
using ForeignMigratorCore;
using Xunit;

namespace ForeignMigratorCore.Tests
{
    public class FormatTests
    {
        [Fact]
        public void GuidIsWrittenInXmlAndDbFormats()
        {
            // The expected XML form adds braces and upper-cases the hex letters, except in the
            // third group, which keeps its lower case. The DB form drops the braces and is lower
            // case throughout.
            Assert.Equal("{0A1B2C3D-4E5F-6a7b-8C9D-0E1F2A3B4C5D}",
                GuidFormatConverter.ToXMLFormat("0a1b2c3d-4e5f-6a7b-8c9d-0e1f2a3b4c5d"));
            Assert.Equal("0a1b2c3d-4e5f-6a7b-8c9d-0e1f2a3b4c5d",
                GuidFormatConverter.ToDbFormat("{0A1B2C3D-4E5F-6a7b-8C9D-0E1F2A3B4C5D}"));
        }

        [Fact]
        public void MalformedOrEmptyGuidThrowsArgumentException()
        {
            // A parse failure surfaces as ArgumentException wrapping a FormatException, and empty
            // input also throws ArgumentException.
            ArgumentException toXml = Assert.Throws<ArgumentException>(() => GuidFormatConverter.ToXMLFormat("not a guid"));
            Assert.IsType<FormatException>(toXml.InnerException);
            ArgumentException toDb = Assert.Throws<ArgumentException>(() => GuidFormatConverter.ToDbFormat("not a guid"));
            Assert.IsType<FormatException>(toDb.InnerException);
            Assert.Throws<ArgumentException>(() => GuidFormatConverter.ToXMLFormat(""));
            Assert.Throws<ArgumentException>(() => GuidFormatConverter.ToDbFormat(""));
        }

        [Fact]
        public void PlatformIdIsNormalizedOrLeftAloneOnRequest()
        {
            // When the second argument is true, the recognized id maps to MailMigratorPlatformID
            // and an unrecognized id throws. When it is false, an unrecognized id comes back
            // unchanged, but an empty id throws either way.
            Assert.Equal(MailMigratorConfigs.MailMigratorPlatformID,
                PlatformIDFormatConverter.TryConvertToXMLFormat("10fb3a3d-bbcc-4270-9b67-28024d279180", true));
            Assert.Equal("unix-panel", PlatformIDFormatConverter.TryConvertToXMLFormat("unix-panel", false));
            Assert.Throws<ArgumentException>(() => PlatformIDFormatConverter.TryConvertToXMLFormat("unix-panel", true));
            Assert.Throws<ArgumentException>(() => PlatformIDFormatConverter.TryConvertToXMLFormat("", false));
        }

        [Fact]
        public void DumpFormatsCompareByIdIgnoringCaseAndByVersion()
        {
            // IDs compare ignoring case while versions must match exactly, so "Native" and
            // "NATIVE" at 1.2 are equal with equal hash codes, and 1.3 differs.
            DumpFormat native = new DumpFormat("Native", new Version(1, 2));
            DumpFormat sameUpper = new DumpFormat("NATIVE", new Version(1, 2));
            DumpFormat newer = new DumpFormat("Native", new Version(1, 3));
            // A null DumpFormat on either side of == or != gives a result instead of throwing.
            DumpFormat none = null;

            Assert.True(native.Equals(sameUpper));
            Assert.True(native == sameUpper);
            Assert.Equal(native.GetHashCode(), sameUpper.GetHashCode());
            Assert.False(native.Equals(newer));
            Assert.True(native != newer);
            Assert.True(none == null);
            Assert.False(native == none);
            Assert.True(none != native);
            // Both ToString and the explicit string cast give the ID followed by major.minor in
            // parentheses.
            Assert.Equal("Native (1.2)", native.ToString());
            Assert.Equal("Native (1.2)", (string)native);
        }

        [Fact]
        public void DumpDescriptionHandsOutACopyOfItsFormat()
        {
            DumpDescription description = new DumpDescription("platform", new MigrationParameters());
            description.dumpFormat = new DumpFormat("Native", new Version(1, 2));

            // Each read of dumpFormat returns a fresh copy. Renaming the copy leaves the stored
            // format alone, and two reads are different objects.
            DumpFormat copy = description.dumpFormat;
            copy.ID = "Other";
            Assert.Equal("Native (1.2)", description.dumpFormat.ToString());
            Assert.NotSame(description.dumpFormat, description.dumpFormat);

            // A default DumpDescription yields a format with an empty ID and version 0.0 rather
            // than null.
            DumpFormat empty = new DumpDescription().dumpFormat;
            Assert.Equal("", empty.ID);
            Assert.Equal(new Version(0, 0), empty.Version);
        }
    }
}
