/*
 * Describes a migration source platform by id, name and description, and returns an agent for a
 * given Guid session key.
 */
using System;

namespace ForeignMigratorCore
{
    public interface IMigratorPlatform
    {
        string PlatformID { get; }
        string PlatformName { get; }
        string PlatformDescription { get; }
        bool PlatformDetected { get; }
        Version AgentVersion { get; }
        IAgent GetAgent(Guid sessionKey);
    }
}
