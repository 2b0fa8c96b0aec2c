/*
 * Log levels as single-bit byte flags, so they can be combined; values run from 1 to 16.
 */
namespace ForeignMigratorCore.Logger
{
    using System;

    [Flags]
    public enum LogLevel : byte
    {
        Debug   = 1 << 0,
        Info    = 1 << 1,
        Warning = 1 << 2,
        Error   = 1 << 3,
        Admin   = 1 << 4
    }
}
