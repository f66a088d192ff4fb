/*
 * Export query settings: the mapped columns to output, a list of filter Expressions, paging by
 * index and size, and whether a record count is required.
 */
using System;
using System.Collections.Generic;

using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IExportCriteria
    {
        List<IMappedColumns> SelectedColumns { get; set; }
        List<Expression> FiltersList { get; set; }
        int PageIndex { get; set; }
        int PageSize { get; set; }
        Boolean RecordCountRequired { get; set; }
    }
}
