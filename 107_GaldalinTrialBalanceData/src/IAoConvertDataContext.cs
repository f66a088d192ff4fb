using System;
using System.Data.OleDb;

namespace Galdalin.TrialBalance.Data
{
    /// <summary>
    /// Provides AO conversion database resources.
    /// </summary>
    public interface IAoConvertDataContext : IDisposable
    {
        /// <summary>
        /// Returns an OLE DB connection to the AO conversion database.
        /// </summary>
        OleDbConnection GetConnection();
    }
}
