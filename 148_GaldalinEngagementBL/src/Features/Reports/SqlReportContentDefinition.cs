/*
 * Describes a SQL-backed report and runs it. The constructor captures the query text, timeout,
 * caption overrides, prefilter UI model, parameters, result tables and relations. GetContent opens
 * the admin connection and binds each parameter to the user's prefilter value, after turning UI
 * wildcards into LIKE patterns. It then loads the reader's consecutive result sets into DataTables
 * named by Tables, in order, and links those tables with DataRelations. The populated DataSet is
 * returned as the report content.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Action;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Enumeration;
using Galdalin.CommonLibrary.Mapping;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Data;

namespace Galdalin.Engagement.BL.Features.Reports
{
    /// <summary>
    /// ParentTable and ChildTable are looked up by name among the tables loaded from Tables, so
    /// they must match ReportSqlTable names.
    /// </summary>
    public class ReportSqlRelation
    {
        public string Name { get; set; }
        public string ParentTable { get; set; }
        public string ParentColumn { get; set; }
        public string ChildTable { get; set; }
        public string ChildColumn { get; set; }
    }

    /// <summary>
    /// Each entry receives one result set of the query, in the order the query returns them.
    /// </summary>
    public class ReportSqlTable
    {
        public string Name { get; set; }
    }

    public class SqlReportContentDefinition : ISqlReportContentDefinition
    {
        private readonly List<ReportSqlParameter> parameters;
        private readonly List<ReportSqlTable> tables;
        private readonly List<ReportSqlRelation> relations;
        private readonly string name;
        private readonly string definition;
        private readonly int commandTimeOut;
        private readonly Dictionary<string, string> captionOverrides;
        private readonly string preFiltersHeader;
        private readonly FilterModel preFilters;

        public SqlReportContentDefinition(string name, string definition, int? commandTimeOut,
            Dictionary<string, string> captionOverrides, string preFiltersHeader, FilterModel preFilters, List<ReportSqlParameter> parameters,
            List<ReportSqlTable> tables, List<ReportSqlRelation> relations)
        {
            this.name = name;
            this.definition = definition;
            // A null timeout falls back to 30 seconds, the SqlCommand default.
            this.commandTimeOut = commandTimeOut ?? 30;
            this.captionOverrides = captionOverrides;
            this.preFiltersHeader = preFiltersHeader;
            this.preFilters = preFilters;
            this.parameters = parameters;
            this.tables = tables;
            this.relations = relations;
        }

        public List<ReportSqlParameter> Parameters
        {
            get { return parameters; }
        }

        public List<ReportSqlTable> Tables
        {
            get { return tables; }
        }

        public List<ReportSqlRelation> Relations
        {
            get { return relations; }
        }

        #region Implementation of IReportContentDefinition

        /// <summary>
        /// Specification for the Sql query data selectioon part of report content
        /// description.
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        public string Definition
        {
            get { return definition; }
        }

        public int CommandTimeOut
        {
            get { return commandTimeOut; }
        }

        /// <summary>
        /// Override any column headers
        /// </summary>
        public Dictionary<string, string> CaptionOverrides
        {
            get { return captionOverrides; }
        }

        /// <summary>
        /// Used by the UI to explain prefilters when shown in a textbox
        /// </summary>
        public string PreFiltersHeader
        {
            get { return preFiltersHeader; }
        }

        /// <summary>
        /// Used by the UI to populate a prefilter GUI
        /// </summary>
        public FilterModel PreFilters
        {
            get { return preFilters; }
        }

        public object GetContent(IContext context, Dictionary<string, string> preFilters)
        {
            using (var db = DataContext.Instance)
            {
                var connection = db.GetAdminConnection();

                using (var command = new SqlCommand(Definition, connection))
                {
                    command.CommandTimeout = CommandTimeOut;

                    //Add Report Parameters
                    Parameters.ForEach(p =>
                    {
                        // The cast to object lets the coalescing yield DBNull.Value. A parameter
                        // with no usable prefilter is still added and sent as SQL NULL, since a
                        // plain null value would not be sent.
                        var filter = (object)GetPreFilterSql(preFilters, p.PreFilterName) ?? DBNull.Value;
                        command.Parameters.AddWithValue(p.ParameterName, filter);
                    });

                    //Create New Empty Data Set
                    var ds = new DataSet();

                    //Execute SQL Query And Collect Data
                    using (var reader = command.ExecuteReader())
                    {
                        // ds.Tables.Add returns the new empty table for Load to fill. Load
                        // consumes the current result set and advances the reader to the next, so
                        // the first entry of Tables gets the first result set, the second gets the
                        // second, and so on.
                        Tables.ForEach(t => ds.Tables.Add(t.Name).Load(reader));
                    }

                    // Relations are added only after every table is loaded because they refer to
                    // loaded columns. Add throws if a name matches no table or column, or if the
                    // column types differ. The error is traced and rethrown.
                    Relations.ForEach(r =>
                    {
                        try
                        {
                            ds.Relations.Add(r.Name,
                                ds.Tables[r.ParentTable].Columns[r.ParentColumn],
                                ds.Tables[r.ChildTable].Columns[r.ChildColumn]);
                        }
                        catch (System.Exception e)
                        {
                            GaldalinTrace.WriteException(e);
                            // A bare throw keeps the original stack trace.
                            throw;
                        }
                    });

                    return ds;
                }
            }
        }

        public string GetPreFilterSql(Dictionary<string, string> preFilters, string filterFieldName)
        {
            // preFilters : key is the the prefilter's command parameter name; value is the filters the user has selected
            if (preFilters == null || preFilters.Count < 1 || string.IsNullOrWhiteSpace(filterFieldName))
            {
                return null;
            }

            // Earlier checks return null for a null or empty dictionary or a blank field name. A
            // non-empty dictionary that lacks filterFieldName makes this indexer throw
            // KeyNotFoundException.
            var userInput = preFilters[filterFieldName];
            if (string.IsNullOrWhiteSpace(userInput))
            {
                return null;
            }

            return TranslateUiPreFilterToSql(userInput); //unit testable
        }

        /// <summary>
        /// Escapes LIKE metacharacters, then maps UI wildcards: * becomes % and ? becomes _. "[" is
        /// escaped first so the brackets added by later replacements are not escaped again. % and _
        /// are escaped before * and ? are turned into them, so the user's literal % and _ stay
        /// literal. Example: "a*b_c?" becomes "a*b[_]c?", then "a%b[_]c?", then "a%b[_]c_".
        /// </summary>
        public static string TranslateUiPreFilterToSql(string filter)
        {
            var replace = filter.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]").Replace("*", "%").Replace('?', '_');
            return replace;
        }
        #endregion
    }
}
