/*
 * Declares a report view: a read-only name, plus grid XML and a pre-filter name-value map that
 * callers may replace.
 */
using System;
using System.Collections.Generic;


namespace Galdalin.Engagement.BL.Features.Reports
{
    public interface IReportViewDefinition
    {
        String Name { get; }
        String GridXml { get; set; }
        Dictionary < string, string > PreFilters { get; set; }
    }
}
