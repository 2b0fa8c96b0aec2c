/*
 * Tests MigrationParameters. Names prefixed "XSLT_" go into XSLTSettings as strings with the
 * prefix removed, while other names keep their typed value in m_Parameters. A null selected
 * platform config reads as absent.
 */
using System;
using ForeignMigratorCore;
using Xunit;

namespace ForeignMigratorCore.Tests
{
    public class MigrationParametersTests
    {
        [Fact]
        public void XsltParametersAreStoredAsStringsWithoutPrefix()
        {
            MigrationParameters parameters = new MigrationParameters();
            // A second call with the same name overwrites the entry: the integer 5 is stored as
            // "5" and then replaced by "6".
            parameters.SetParameter("XSLT_x", 5);
            Assert.Equal("5", parameters.XSLTSettings["x"]);
            parameters.SetParameter("XSLT_x", 6);
            Assert.Equal("6", parameters.XSLTSettings["x"]);

            parameters.SetParameter("retries", 3);
            Assert.Equal(3, parameters.m_Parameters["retries"]);
            Assert.False(parameters.XSLTSettings.ContainsKey("retries"));
        }

        [Fact]
        public void ParameterSetToNullDoesNotExistAndEmptyNameThrows()
        {
            MigrationParameters parameters = new MigrationParameters();
            // Assigning null makes IsSelectedPlatformConfigExists false, and any non-null string
            // makes it true; an empty parameter name throws ArgumentException.
            parameters.SelectedPlatformConfig = null;
            Assert.False(parameters.IsSelectedPlatformConfigExists);
            parameters.SelectedPlatformConfig = "default";
            Assert.True(parameters.IsSelectedPlatformConfigExists);

            Assert.Throws<ArgumentException>(() => parameters.SetParameter("", 1));
        }
    }
}
