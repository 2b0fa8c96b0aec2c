namespace ForeignMigratorCore
{
    /// <summary>
    /// Holds the fixed platform ID of the mail migration agent.
    /// </summary>
    public class MailMigratorConfigs
    {        
        /// <summary>
        /// Identifies the mail migration agent component on source host.
        /// </summary>
        public const string MailMigratorPlatformID = "{10FB3A3D-BBCC-4270-9B67-28024D279180}";
    }
}
