/*
 * Declares a report content definition backed by SQL, adding lists of parameters, tables and
 * relations to the inherited name, definition, captions, pre-filters and GetContent. The lists are
 * get-only, so callers change their items rather than replace the lists.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Galdalin.Engagement.BL.Entities.Extensions;
using Galdalin.CommonLibrary.Extensions;
using System.Data.Entity;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Services;

namespace Galdalin.Engagement.BL.Features.Reports
{
    public interface ISqlReportContentDefinition : IReportContentDefinition
    {
        List < ReportSqlParameter > Parameters { get; }
        List < ReportSqlTable > Tables { get; }
        List < ReportSqlRelation > Relations { get; }
    }
}
