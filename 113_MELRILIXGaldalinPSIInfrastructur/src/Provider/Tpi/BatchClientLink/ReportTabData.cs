/*
 * Describes one report tab: its name, error level, record count and rows of type T. RecordCount is
 * stored on its own and isn't derived from Data.
 */
using System.Collections.Generic;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi.BatchClientLink
{
    /// <typeparam name="T"></typeparam>
    public class ReportTabData<T>
    {
        public string Name { get; set; }

        public ReportErrorLevel ErrorLevel { get; set; }

        public int RecordCount { get; set; }

        public IEnumerable<T> Data { get; set; }
    }
}
