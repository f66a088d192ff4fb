/*
 * Holds three settable strings for a database's type, name and version.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IDatabaseVersion
    {
        string strDatabaseType { get; set; }
        string strDatabaseName { get; set; }
        string strDatabaseVersion { get; set; }
    }
}
