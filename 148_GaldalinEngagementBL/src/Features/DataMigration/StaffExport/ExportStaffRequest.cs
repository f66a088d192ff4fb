/*
 * Holds the target path and staff rows for the CSV export. ResultMessages is created once and only
 * added to, so it is never null.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.DataMigration.StaffExport
{
    public class ExportStaffRequest
    {
        public string FilePath { get; set; }
        public List<ExportStaffCsvModel> Models { get; set; }
        public List<string> ResultMessages { get; }

        public ExportStaffRequest()
        {
            ResultMessages = new List<string>();
        }
    }
}
