/*
 * Checks that LogData.ToString writes the current culture's full date pattern, the flag levels
 * comma-separated, then message and details, all on one semicolon-separated line.
 */
using System;
using System.Globalization;
using ForeignMigratorCore.Logger;
using Xunit;

namespace ForeignMigratorCore.Tests
{
    public class LogDataTests
    {
        [Fact]
        public void LogEntryIsWrittenOnOneLine()
        {
            DateTime date = new DateTime(2026, 12, 13, 10, 30, 0);
            LogData entry = new LogData(LogLevel.Error | LogLevel.Admin, "Dump failed", "disk full", date);

            Assert.Equal("Date: " + date.ToString("F", CultureInfo.CurrentCulture) +
                "; Level: Error, Admin; Message: Dump failed; Details: disk full", entry.ToString());
        }
    }
}
