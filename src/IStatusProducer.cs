/*
 * Lets a component report its status as an XML string.
 */
namespace ForeignMigratorCore
{
    public interface IStatusProducer
    {
        string GetStatusXml();
    }
}
