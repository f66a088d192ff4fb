/*
 * Produces report content by compiling a text definition into an assembly, caching that assembly
 * in a container under the cleaned name, then using reflection to call GetContent on a generated
 * class. GetContent asks GetCompiledDefinitionAssembly for the assembly, which checks the
 * container first and compiles only on a miss. The cleaned Name is the cache key, the compile name
 * and the class-name prefix. A null assembly or a missing class makes GetContent return null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Galdalin.Engagement.BL.Features.Reports
{
    public class ReportContentDefinition : IReportContentDefinition
    {
        private readonly IReportContentDefinitionCompiler _compiler;
        private readonly ICompiledReportContentDefinitionContainer _container;

        public string Name { get; private set; }
        public string Definition { get; private set; }
        public List<string> DefinitionEagerLoad { get; private set; }

        public ReportContentDefinition(string name, string definition, List<string> eagerLoad)
            : this(
                name,
                definition,
                eagerLoad,
                new ReportContentDefinitionCompiler(),
                new CompiledReportContentDefinitionAssemblyContainer())
        {
        }

        public ReportContentDefinition(
            string name,
            string definition,
            List<string> definitionEagerLoad,
            IReportContentDefinitionCompiler compiler,
            ICompiledReportContentDefinitionContainer container)
        {
            _compiler = compiler;
            _container = container;

            // Spaces and hyphens are stripped so the name can work as a key and class prefix, e.g.
            // "Sales - Q1" becomes "SalesQ1".
            Name = name.Replace(" ", String.Empty).Replace("-", String.Empty);
            Definition = definition;
            DefinitionEagerLoad = definitionEagerLoad;
        }

        private Assembly GetCompiledDefinitionAssembly()
        {
            var assembly = _container.GetCompiledAssembly(Name);

            // If this definition has not been compiled yet, compile it on-demand
            if (assembly == null)
            {
                assembly = _compiler.CompileDefinition(Name, Definition, DefinitionEagerLoad);
                // A failed compile returns null and is not cached, so every later call tries to
                // compile again.
                if (assembly != null)
                {
                    _container.SetCompiledAssembly(Name, assembly);
                }
            }

            return assembly;
        }

        public object GetContent()
        {
            var assembly = GetCompiledDefinitionAssembly();
            if (assembly == null)
            {
                return null;
            }

            // For example, the Name "SalesQ1" gives "SalesQ1ReportContentDefinition", which is
            // looked up as a type name in the compiled assembly.
            var definitionClassName = String.Format("{0}ReportContentDefinition", Name);
            var instance = assembly.CreateInstance(definitionClassName);
            if (instance == null)
            {
                return null;
            }

            var type = instance.GetType();
            // Calls a method named GetContent on the instance with no arguments and returns its
            // result as an object.
            return type.InvokeMember("GetContent", BindingFlags.InvokeMethod, null, instance, null);
        }
    }
}
