/*
 * Declares a store of compiled report assemblies keyed by name: SetCompiledAssembly puts one in
 * and GetCompiledAssembly reads it back.
 */
using System.Reflection;


namespace Galdalin.Engagement.BL.Features.Reports
{
    public interface ICompiledReportContentDefinitionContainer
    {
        Assembly GetCompiledAssembly(string name);
        void SetCompiledAssembly(string name, Assembly compiledReportContentDefinition);
    }
}
