/*
 * Carries the CSV path and progress sink into the client-ID import, and carries its counts and
 * row-number lists back to the caller.
 */
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.DataMigration.ImportData
{
    public class ImportClientDataRequest
    {
        public string Path { get; set; }
        public IProgress<string> Progress { get; set; }
        public int UpdatedCount { get; set; }
        public int RecordCountFromCsv { get; set; }
        public int ValidCsvRecordCount { get; set; }
        public List<int> InvalidRowNumbers { get; set; }
        public List<int> FailedRowNumbers { get; set; }

        /// <summary>
        /// Both lists start empty, and the handler later replaces them rather than adding to them.
        /// </summary>
        public ImportClientDataRequest()
        {
            InvalidRowNumbers = new List<int>();
            FailedRowNumbers = new List<int>();
        }
    }
}
