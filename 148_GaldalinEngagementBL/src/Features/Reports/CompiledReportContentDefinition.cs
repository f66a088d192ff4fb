/*
 * Wraps a report content definition whose body is a C# expression, and turns it into report data
 * by compiling that expression on first use. GetContent asks GetCompiledDefinitionAssembly for an
 * assembly. That method reads the assembly from the container by the sanitized Name, or else has
 * the compiler build it and stores it there, so later calls with the same Name reuse it. The
 * generated class is then created by name through reflection, and its GetContent is invoked with
 * the context and the pre-filter values. The other members return the constructor arguments
 * unchanged.
 */
namespace Galdalin.Engagement.BL.Features.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using Galdalin.CommonLibrary.Tracing.Injections;
    using Galdalin.Engagement.Services;

    public class CompiledReportContentDefinition : ICompiledReportContentDefinition, IReportContentDefinition
    {
        private readonly IReportContentDefinitionCompiler _compiler;
        private readonly ICompiledReportContentDefinitionContainer _container;
        private readonly string name;
        private readonly string definition;
        private readonly List<string> entityEagerLoadList;
        private readonly List<string> dataModelEagerLoadList;
        private readonly Dictionary<string, string> propertyCaptionOverrides;
        private readonly string preFiltersHeader;
        private readonly FilterModel preFilters;

        /// <summary>
        /// Uses the default compiler and assembly container; the second constructor accepts both,
        /// so either can be supplied from outside.
        /// </summary>
        [TraceAlways]
        public CompiledReportContentDefinition(
            string name,
            string definition,
            List<string> eagerLoadContent,
            List<string> eagerLoadDataModel,
            Dictionary<string, string> captionOverrides,
            FilterModel preFilters,
            string preFiltersHeader)
            : this(
                name,
                definition,
                eagerLoadContent,
                eagerLoadDataModel,
                captionOverrides,
                preFilters,
                preFiltersHeader,
                new ReportContentDefinitionCompiler(),
                new CompiledReportContentDefinitionAssemblyContainer())
        {
        }

        [TraceAlways]
        public CompiledReportContentDefinition(
            string name,
            string definition,
            List<string> entityEagerLoad,
            List<string> dataModelEagerLoad,
            Dictionary<string, string> captionOverrides,
            FilterModel preFilters,
            string preFiltersHeader,
            IReportContentDefinitionCompiler compiler,
            ICompiledReportContentDefinitionContainer container)
        {
            this._compiler = compiler;
            this._container = container;

            // Strips spaces and hyphens so the name can form a class name: "Open Items - Q"
            // becomes "OpenItemsQ". The name must not be null, since Replace is called on it.
            // Because the container is keyed by this value, names that differ only by those
            // characters share one compiled assembly.
            this.name = name.Replace(" ", string.Empty).Replace("-", string.Empty);
            this.definition = definition;
            this.entityEagerLoadList = entityEagerLoad;
            this.dataModelEagerLoadList = dataModelEagerLoad;
            this.propertyCaptionOverrides = captionOverrides;
            this.preFilters = preFilters;
            this.preFiltersHeader = preFiltersHeader;
        }

        public string Name
        {
            [TraceAlways]
            get
            {
                return this.name;
            }
        }

        public string Definition
        {
            [TraceAlways]
            get
            {
                return this.definition;
            }
        }

        public List<string> EntityEagerLoad
        {
            [TraceAlways]
            get
            {
                return this.entityEagerLoadList;
            }
        }

        public List<string> DataModelEagerLoad
        {
            [TraceAlways]
            get
            {
                return this.dataModelEagerLoadList;
            }
        }

        public Dictionary<string, string> CaptionOverrides
        {
            [TraceAlways]
            get
            {
                return this.propertyCaptionOverrides;
            }
        }

        public string PreFiltersHeader
        {
            [TraceAlways]
            get
            {
                return this.preFiltersHeader;
            }
        }

        public FilterModel PreFilters
        {
            [TraceAlways]
            get
            {
                return this.preFilters;
            }
        }


        /// <summary>
        /// Returns null when no assembly is available or when the assembly has no type named Name
        /// plus "ReportContentDefinition". The generated class sits in the global namespace, so the
        /// bare name is enough for CreateInstance.
        /// </summary>
        [TraceAlways]
        public dynamic GetContent(IContext context, Dictionary<string, string> preFilters)
        {
            dynamic result;

            var assembly = this.GetCompiledDefinitionAssembly();
            if (assembly == null)
            {
                return null;
            }

            // Must match the class name the compiler writes into the source, e.g.
            // "OpenItemsQReportContentDefinition".
            var compiledIntanceName = $"{this.Name}ReportContentDefinition";
            var compiledInstance = assembly.CreateInstance(compiledIntanceName);
            if (compiledInstance == null)
            {
                return null;
            }

            var type = compiledInstance.GetType();

            object[] args = { context, preFilters };

            // Calls the generated public instance method GetContent by name; an exception thrown
            // inside it reaches the caller wrapped in a TargetInvocationException.
            result = type.InvokeMember(
                "GetContent",
                BindingFlags.InvokeMethod,
                null,
                compiledInstance,
                args);

            return result;
        }

        /// <summary>
        /// Checks the container first and compiles only on a miss. A null result from the compiler
        /// is not stored, so the next call tries to compile again.
        /// </summary>
        private Assembly GetCompiledDefinitionAssembly()
        {
            Assembly assembly;
            assembly = this._container.GetCompiledAssembly(this.Name);

            // If it was not retreived from the container, generate one and set it to the container
            if (assembly == null)
            {
                assembly = this._compiler.CompileDefinition(
                    name: this.Name,
                    reportContentDefinition: this.Definition,
                    entityEagerLoadDefinition: this.EntityEagerLoad,
                    dataModelEagerLoadDefinition: this.DataModelEagerLoad);

                if (assembly != null)
                {
                    this._container.SetCompiledAssembly(this.Name, assembly);
                }
            }

            return assembly;
        }
    }
}
