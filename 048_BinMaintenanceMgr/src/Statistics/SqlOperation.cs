/*
 * Pairs a stored procedure name with the command timeout to run it with; both can be changed after
 * construction.
 */
namespace BinMaintenanceMgr.Statistics
{
    internal class SqlOperation
    {
        public string StoredProcName { get; set; }
        public int CommandTimeOut { get; set; }
        public SqlOperation(string storedProcName, int commandTimeOut)
        {
            this.StoredProcName = storedProcName;
            this.CommandTimeOut = commandTimeOut;
        }
    }
}
