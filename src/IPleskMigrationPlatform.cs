/*
 * A migration platform that reports a Plesk version alongside the inherited agent version.
 */
using System;

namespace ForeignMigratorCore
{
    public interface IPleskMigrationPlatform : IMigratorPlatform
    {
        Version PleskVersion { get; }
    }
}
