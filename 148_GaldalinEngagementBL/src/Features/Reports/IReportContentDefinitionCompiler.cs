/*
 * Declares compiling named report content definition text, with entity and data-model eager-load
 * lists, into an Assembly, of the kind ICompiledReportContentDefinitionContainer stores by name.
 */
using System.Collections.Generic;
using System.Reflection;


namespace Galdalin.Engagement.BL.Features.Reports
{
    public interface IReportContentDefinitionCompiler
    {
        Assembly CompileDefinition(string name, string reportContentDefinition, List < string > entityEagerLoadDefinition, List < string > dataModelEagerLoadDefinition);
    }
}
