/*
 * Holds a database's type, name and version as strings and implements IDatabaseVersion with
 * auto-properties that start as null.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public class BinderDatabaseVersion : IDatabaseVersion
    {
        #region IDatabaseVersion Members

        public string strDatabaseType
        {
            get;
            set;
        }

        public string strDatabaseName
        {
            get;
            set;
        }

        public string strDatabaseVersion
        {
            get;
            set;
        }

        #endregion IDatabaseVersion Members
    }
}
