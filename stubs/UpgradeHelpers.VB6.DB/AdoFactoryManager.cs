// Stands in for UpgradeHelpers.VB6.DB.AdoFactoryManager and ADO.ADOConnectionSettingsHelper (UpgradeHelpers.VB6.DB.dll
// of the VB6 upgrade tool) as 103's legacy reports use them: GetFactory hands out the ADO.NET provider factory of the
// product's database, SQL Server's; SetCursorLocation has nothing to set (ADO.NET reads all rows client side). Also ADO's LockTypeEnum (ADO's numbers) and the
// record set Open overloads that take one.
using System.Data.Common;
using System.Data.SqlClient;

namespace UpgradeHelpers.VB6.DB
{
    public static class AdoFactoryManager
    {
        public static DbProviderFactory GetFactory()
        {
            return SqlClientFactory.Instance;
        }
    }
}

namespace UpgradeHelpers.VB6.DB.ADO
{
    public enum LockTypeEnum
    {
        adLockUnspecified = -1,
        adLockReadOnly = 1,
        adLockPessimistic = 2,
        adLockOptimistic = 3,
        adLockBatchOptimistic = 4
    }

    public static class ADOConnectionSettingsHelper
    {
        /// <summary>ADO.NET reads the rows of a query client side whatever the location asked for.</summary>
        public static void SetCursorLocation(DbConnection connection, CursorLocationEnum cursorLocation)
        {
        }
    }

    public partial class ADORecordSetHelper
    {
        /// <summary>Reads the rows of the query; the lock type asked for changes nothing, the rows read are a copy.</summary>
        public void Open(string sql, DbConnection connection, LockTypeEnum lockType)
        {
            Open(sql, connection);
        }

        public void Open(DbCommand command, DbConnection connection, LockTypeEnum lockType)
        {
            command.Connection = connection;
            Load(command);
        }

        public static ADORecordSetHelper Open(string sql, DbConnection connection, string factoryName)
        {
            ADORecordSetHelper recordSet = new ADORecordSetHelper(factoryName);
            recordSet.Open(sql, connection);
            return recordSet;
        }
    }
}
