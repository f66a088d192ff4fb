/*
 * Plain holder for what an export selects, filters and pages, plus a flag asking for a record
 * count. ClientExportCriteria only adds the client interface and no members.
 */
using System.Collections.Generic;
using MELRILIX.Galdalin.ExceptionLog;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    public class ExportCriteria : IExportCriteria
    {
        #region Implementation of IExportCriteria

        public List<IMappedColumns> SelectedColumns { get; set; }
        public List<Expression> FiltersList { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public bool RecordCountRequired { get; set; }

        #endregion
    }

    public class ClientExportCriteria : ExportCriteria, IClientExportCriteria { }
}
