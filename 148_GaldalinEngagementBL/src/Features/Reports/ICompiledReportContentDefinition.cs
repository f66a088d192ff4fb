/*
 * Extends a report content definition with two lists of eager-load names, one for entities and one
 * for the data model, the same two lists the definition compiler takes.
 */
using System.Collections.Generic;


namespace Galdalin.Engagement.BL.Features.Reports
{
    public interface ICompiledReportContentDefinition : IReportContentDefinition
    {
        List < string > EntityEagerLoad { get; }
        List < string > DataModelEagerLoad { get; }
    }
}
