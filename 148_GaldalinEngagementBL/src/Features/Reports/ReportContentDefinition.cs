/*
 * Caches compiled report-definition assemblies by name for the whole process, and defines two
 * small models that describe dropdowns and text-box filters for a report's filter UI. The
 * container reads and writes one shared dictionary under a single lock. A lookup for a name that
 * was never stored returns null.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using Microsoft.CSharp;
using Galdalin.CommonLibrary.Action;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure.Interfaces.Data;
using Galdalin.Engagement.Services.Reports;

namespace Galdalin.Engagement.BL.Features.Reports
{
    internal class CompiledReportContentDefinitionAssemblyContainer : ICompiledReportContentDefinitionContainer
    {
        /// <summary>
        /// Static, so compiled assemblies are shared by every container instance for the life of
        /// the application domain. Dictionary access is synchronized through a lock.
        /// </summary>
        private static readonly Dictionary<string, Assembly> CompiledDefinitionAssemblies = new Dictionary<string, Assembly>();

        /// <summary>
        /// Dictionary does not support a write running alongside other access, so every read and
        /// write takes this lock.
        /// </summary>
        private static readonly object CompiledDefinitionAssembliesLock = new object();

        public Assembly GetCompiledAssembly(string name)
        {
            Assembly assembly;
            lock (CompiledDefinitionAssembliesLock)
            {
                // TryGetValue leaves assembly null for an unknown name, so callers receive null
                // rather than an exception.
                CompiledDefinitionAssemblies.TryGetValue(name, out assembly);
            }
            return assembly;
        }

        public void SetCompiledAssembly(string name, Assembly compiledReportContentDefinition)
        {
            // A name stored again replaces the earlier assembly.
            lock (CompiledDefinitionAssembliesLock)
            {
                CompiledDefinitionAssemblies[name] = compiledReportContentDefinition;
            }
        }
    }

    public class DropdownActionModel
    {
        public string Name { get; set; }

        public List<string> Dropdowns;

        /// <summary>
        /// Starting with an empty list lets callers add dropdown entries without a null check.
        /// </summary>
        public DropdownActionModel()
        {
            Dropdowns = new List<string>();
        }
    }

    public class FilterModel
    {
        public string FilterHeader { get; set; }
        public List<string> TextBoxes;
        public Dictionary<string, string[]> Dropdowns;

        /// <summary>
        /// True when at least one text box or dropdown is defined. It relies on both public fields
        /// staying non-null, as the constructor leaves them.
        /// </summary>
        public bool HasFilters()
        {
            return TextBoxes.Any() || Dropdowns.Any();
        }

        public FilterModel()
        {
            TextBoxes = new List<string>();
            Dropdowns = new Dictionary<string, string[]>();
        }
    }
}
