/*
 * Category passed to IScoutBase.ExtractLogText; Trace is 0 and Admin is 1.
 */
namespace ForeignMigratorCore
{
    public enum LogCategory
    {
        Trace = 0,
        Admin
    }
}
