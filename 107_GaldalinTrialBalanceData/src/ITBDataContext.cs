using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.TrialBalance.Data
{
    /// <summary>
    /// Provides Trial Balance database access resources.
    /// Intended as a base for derived interfaces.
    /// </summary>
    public interface ITBDataContext : IDisposable
    {
        /// <summary>
        /// Enables Trial Balance to report error requests back to WM.
        /// </summary>
        IRequestSink RequestSink { get; }
    }
}
