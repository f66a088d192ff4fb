using System;
using System.Data.OleDb;

namespace Galdalin.TrialBalance.Data
{
    /// <summary>
    /// Provides AOTX access database resources.
    /// </summary>
    public interface IAoptxDataContext : IDisposable
    {
        /// <summary>
        /// Returns an OLE DB connection to the AOTX access database.
        /// </summary>
        OleDbConnection GetConnection();
    }
}
