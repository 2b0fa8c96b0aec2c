/*
 * Backup filter choices: no restriction, mail only or hosting only; None is 0, the enum default.
 */
namespace ForeignMigratorCore
{
    public enum QuickInfoBackupFilter
    {
        None = 0,
        OnlyMail = 1,
        OnlyHosting = 2
    }
}
