using System;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.Practices.TransientFaultHandling;

namespace MELRILIX.Infrastructure.ELExtension.TransientFaultHandling
{
    /// <summary>
    /// Detects errors raised by SQL Server and in particular, indicates whether an error is transient
    /// or whether it represents a non-temporary issue such as a connection configuration error.
    /// </summary>
    public sealed class GaldalinSQLTransientErrorDetectionStrategy : ITransientErrorDetectionStrategy {
        /// <summary>
        /// Error numbers treated as transient; an exception is retried only if one of its errors
        /// carries a number from this list. Some numbers appear twice, which does not change the
        /// result of the lookup.
        /// </summary>
        private static readonly int[] SQLRetryErrorNumbers = new[] {
      976,
      983,
      1608, 
      10008,
      10010,
      10018, 
      10025,
      10053,
      10054,
      10058,
      17824,
      17825, 
      17832,
      40197,
      10053,
      10054,
      2,
      53,
      10060,
      40613,
      40143,
      233,
      64
    };/// <summary>
    /// Determines whether the specified exception represents a transient failure that can be
    /// compensated by a retry.
    /// </summary>
    /// <param name="ex">The exception object to be checked.</param>
    /// <returns>
    /// true if the specified exception is considered as transient; otherwise, false.
    /// </returns>
        public bool IsTransient(Exception ex) {
            // Null input and any exception that is not a SqlException are reported as not
            // transient.
            bool result = false;

            if (ex != null) {
                SqlException sqlException = ex as SqlException;
                if (sqlException != null) {
                    // A single matching error among all collected errors is enough to mark the
                    // whole exception transient.
                    foreach (SqlError item in sqlException.Errors) {
                        if (SQLRetryErrorNumbers.Contains(item.Number)) {
                            result = true;
                            break;
                        }
                    }
                }
            }
            return result;
        }
    }
}
