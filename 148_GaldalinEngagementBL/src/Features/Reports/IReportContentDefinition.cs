/*
 * Declares a report content definition: its name, definition text, caption overrides, and
 * pre-filter header and model. GetContent takes a context and a pre-filter name-value map and
 * returns Object, so callers must cast the result to the type they expect.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Services;


namespace Galdalin.Engagement.BL.Features.Reports
{
    public interface IReportContentDefinition
    {
        String Name { get; }
        String Definition { get; }
        Dictionary < string, string > CaptionOverrides { get; }
        String PreFiltersHeader { get; }
        FilterModel PreFilters { get; }
        Object GetContent(IContext context, Dictionary < string, string > preFilters);
    }
}
