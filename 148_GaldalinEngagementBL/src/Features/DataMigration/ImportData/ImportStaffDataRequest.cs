/*
 * Carries the CSV path and an optional progress sink into the staff work email import, and carries
 * back the counts and row numbers that the import fills in.
 */
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.DataMigration.ImportData
{
    public class ImportStaffDataRequest
    {
        public string Path { get; set; }
        public IProgress<string> Progress { get; set; }
        public int UpdatedCount { get; set; }
        public int RecordCountFromCsv { get; set; }
        public int ValidCsvRecordCount { get; set; }
        public List<int> InvalidRowNumbers { get; set; }
        public List<int> FailedRowNumbers { get; set; }

        /// <summary>
        /// Both lists start empty rather than null; the handler later replaces them with lists it
        /// builds itself.
        /// </summary>
        public ImportStaffDataRequest()
        {
            InvalidRowNumbers = new List<int>();
            FailedRowNumbers = new List<int>();
        }
    }
}
