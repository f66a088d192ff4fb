/*
 * Builds C# source for one report content definition from a fixed class template and compiles it
 * in memory into an assembly. Eager-load names become call statements, and the definition text
 * becomes the returned expression. The generated class also carries wildcard and date pre-filter
 * helpers that the expression can call. Compilation errors are written to the trace along with the
 * numbered source, and then thrown.
 */
namespace Galdalin.Engagement.BL.Features.Reports
{
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    using Microsoft.CSharp;

    using Galdalin.CommonLibrary.Infrastructure;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.CommonLibrary.Tracing.Injections;
    using Galdalin.Engagement.Data;
    using Galdalin.Engagement.Infrastructure.Guids;

    internal class ReportContentDefinitionCompiler : IReportContentDefinitionCompiler
    {
        [TraceAlways]
        public Assembly CompileDefinition(
            string name,
            string reportContentDefinition,
            List<string> entityEagerLoadDefinition,
            List<string> dataModelEagerLoadDefinition)
        {
            Assembly assembly;
            // Targets compiler version v4.0 and keeps the result in memory. The referenced
            // assemblies are those holding the guid types, the data context and this library, so
            // the generated code can use their types.
            var provider = new CSharpCodeProvider(
                new Dictionary<string, string>
                {
                    { "CompilerVersion", "v4.0" }
                });

            var parameters = new CompilerParameters(new[] { "System.Core.dll" });
            parameters.GenerateInMemory = true;
            parameters.ReferencedAssemblies.Add("System.dll");
            parameters.ReferencedAssemblies.Add(typeof(EntityGuid).Assembly.Location);
            parameters.ReferencedAssemblies.Add(typeof(ClientGuid).Assembly.Location);
            parameters.ReferencedAssemblies.Add(typeof(ReportContentDefinitionCompiler).Assembly.Location);
            parameters.ReferencedAssemblies.Add(typeof(DataContext).Assembly.Location);

            // Each name becomes one statement, and the statements are joined with line breaks:
            // ["Clients", "Projects"] gives "context.DataContext.EagerLoadClients();" and
            // "context.DataContext.EagerLoadProjects();" on two lines. The Any check is needed
            // because Aggregate without a seed throws on an empty sequence. The list itself must
            // not be null.
            var dataModelEagerLoad = dataModelEagerLoadDefinition.Any()
                ? dataModelEagerLoadDefinition
                    .Select(
                        el =>
                        string.Format("context.DataContext.EagerLoad{0}();", el))
                    .Aggregate(
                        (current, next) =>
                        string.Format("{0}\n{1}", current, next))
                : string.Empty;

            // Same pattern for entities, e.g. "Clients" becomes "context.GetAllClients();".
            var entityEagerLoadContent = entityEagerLoadDefinition.Any()
                ? entityEagerLoadDefinition
                    .Select(
                        el =>
                        string.Format("context.GetAll{0}();", el))
                    .Aggregate(
                        (current, next) =>
                        string.Format("{0}\n{1}", current, next))
                : string.Empty;

            // Generate source to be compiled
            var sourceCompiled = string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                @"
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Data;

public class {0}ReportContentDefinition
{{
    private Dictionary<string, string> PreFilters {{ get; set; }}

    public dynamic GetContent(IContext context, Dictionary<string, string> preFilters)
    {{
        PreFilters = preFilters;

        {1}
        {2}
        return {3};
    }}

    private string GetPreFilter(string filterFieldName)
    {{
        if (string.IsNullOrEmpty(filterFieldName))
        {{
            return string.Empty;
        }}

        string filter = PreFilters[filterFieldName];
        filter = filter.EndsWith(""*"") ? filter : filter + ""*"";
        return filter;
    }}

    private bool PreFilter(string value, string filterFieldName)
    {{
        if (string.IsNullOrEmpty(filterFieldName))
        {{
            return true;
        }}

        string filter = PreFilters[filterFieldName];
        if (string.IsNullOrEmpty(filter))
        {{
            return true;
        }}
        filter = filter.EndsWith(""*"") ? filter : filter + ""*"";
        string regEx = ""^"" + Regex.Escape(filter)
            .Replace(@""\*"", "".*"")
            .Replace(@""\?"", ""."") + ""$"";
            
        return Regex.IsMatch(value, regEx, RegexOptions.IgnoreCase);
    }}

    private int PreFilterDate(string value, string filterFieldName)
    {{
        if (string.IsNullOrEmpty(filterFieldName))
        {{
            return 0;
        }}

        string filter = PreFilters[filterFieldName];
        if (string.IsNullOrEmpty(filter))
        {{
            return 0;
        }}

        filter = filter.EndsWith(""*"") ? filter.Replace(""*"", """") : filter;

        DateTime d1 = DateTime.ParseExact(filter, ""d"", null).Date;
        DateTime d2 = DateTime.Parse(value).Date;
        return DateTime.Compare(d2, d1);
    }}

}}",
                name,
                dataModelEagerLoad,
                entityEagerLoadContent,
                reportContentDefinition)
                .Replace("\r", string.Empty);

            // The template puts the class name in {0}, the eager-load statements in {1} and {2},
            // and the definition as the returned expression in {3}; doubled braces are literal
            // braces. In the generated helpers, a lookup of an absent field key throws. PreFilter
            // appends "*" and turns "*" into ".*" and "?" into "." in an anchored,
            // case-insensitive regex, so "ab?" becomes "^ab..*$". PreFilterDate returns a
            // negative, zero or positive value as the value's date is before, on or after the
            // filter's short-date date.
            var results = provider.CompileAssemblyFromSource(parameters, sourceCompiled);

            // Every entry in Errors is collected with its number, text, line and column, and any
            // entry makes the method throw instead of returning an assembly.
            if (results.Errors.Count > 0)
            {
                var sb = new StringBuilder();
                foreach (CompilerError compilationError in results.Errors)
                {
                    sb.AppendFormat(
                        "#{0}: {1} Line: {2} Column: {3} \n",
                        compilationError.ErrorNumber,
                        compilationError.ErrorText,
                        compilationError.Line,
                        compilationError.Column);
                }

                // Traces the whole generated source with 1-based, right-aligned line numbers, so
                // the Line values in the exception message can be found. The earlier removal of
                // "\r" leaves plain lines after splitting on "\n".
                var index = 0;
                var lineArray = sourceCompiled.Split('\n');
                foreach (var line in lineArray)
                {
                    index++;
                    GaldalinTrace.WriteLine(
                        $"{index, 5}: {line.Replace("\n", string.Empty)}");
                }

                throw new InvalidOperationException(
                    "Failed to compile the report content definition \n" +
                    "Errors:\n" +
                    $"{sb}");
            }

            assembly = results.CompiledAssembly;

            return assembly;
        }
    }
}
