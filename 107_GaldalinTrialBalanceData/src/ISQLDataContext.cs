using System;

namespace Galdalin.TrialBalance.Data
{
    /// <summary>
    /// Provides Sql database access resources.
    /// Intended as a base for derived interfaces.
    /// </summary>
    public interface ISQLDataContext : IDisposable
    {
        /// <summary>
        /// Database server NetBIOS name.
        /// </summary>
        string SqlComputerName { get; }

        /// <summary>
        /// Database server instance name.
        /// </summary>
        string SqlInstanceName { get; }

        /// <summary>
        /// Indicates that binder resides on database server local device.
        /// </summary>
        bool IsCentral { get; }
    }
}
