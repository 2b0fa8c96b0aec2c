/*
 * Tracks migration progress as combinable bit flags.
 */
using System;

namespace ForeignMigratorCore
{
    [Flags]
    public enum MigratorManagerState
    {
        None = 0,
        ScoutDeployed = 1 << 0,
        /// <summary>
        /// Bit 1 (value 2) is skipped, so PlatformSelected has the value 4.
        /// </summary>
        PlatformSelected = 1 << 2,
        AccountsSelected = 1 << 3,
        DumpStarted = 1 << 4,
        DumpCreated = 1 << 5,
        DumpDownloaded = 1 << 6,
        DumpNormalized = 1 << 7,
        DumpTransformed = 1 << 8,
        DumpRestored = 1 << 9,
        /// <summary>
        /// Mask of the four dump stages from created to transformed, value 480 (32+64+128+256); it
        /// excludes DumpStarted and DumpRestored.
        /// </summary>
        DumpPrepared = DumpCreated | DumpDownloaded | DumpNormalized | DumpTransformed
    }
}
