/*
 * A base scout that sets up an internal agent by platform id and lacks IScout's deploy and remove
 * calls.
 */
namespace ForeignMigratorCore
{
    public interface IWindowsScout : IScoutBase
    {
        void InitializeInternalAgent(string platformId);
    }
}
