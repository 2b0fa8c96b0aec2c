/*
 * Adds a connection check and a query of the manager's state flags to plain XML status reporting.
 */
namespace ForeignMigratorCore {
public interface IMigratorStatusProducer : IStatusProducer {
    bool CheckConnection();
    MigratorManagerState GetState();
}
}
