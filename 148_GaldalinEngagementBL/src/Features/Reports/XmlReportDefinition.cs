/*
 * Loads a report definition from an XML file or from an element already in memory, exposes its
 * parts as properties, and can write them back as a rebuilt XML document. Construction reads the
 * root element once and pulls the category, name, add-select and pre-filter header text. It then
 * picks a SQL or compiled content definition from the executionType attribute of the Content
 * element, and finally reads the View elements. Save rebuilds the whole ReportDefinition element
 * from the current properties and content object, stores it and writes it to the constructor's
 * file path. GetReportDefinitions scans a shared folder, whose path is resolved once and cached in
 * a static field, and builds one definition per .xml file.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.Reports.XmlModels;
using Galdalin.Engagement.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Reports
{
    public class XmlReportDefinition: IReportDefinition
    {
        #region constants
        /// <summary>
        /// Element names under the root ReportDefinition element. Reading and the two Save builders
        /// use the same names, so a change here must fit both or a saved file will not read back
        /// the same.
        /// </summary>
        private const string ElementNameCategory = "Category";
        private const string ElementNameName = "Name";
        private const string ElementNameAddSelect = "AddSelect";
        private const string ElementNameAddDropdownActions = "AddDropdownActions";
        private const string ElementNameContent = "Content";
        private const string ElementNameEntityEagerLoad = "EntityEagerLoad";
        private const string ElementNameDataModelEagerLoad = "DataModelEagerLoad";
        private const string ElementNameCaptionOverride = "CaptionOverride";
        private const string ElementNamePreFilterHeader = "PreFilterHeader";
        private const string ElementNamePreFilter = "PreFilter";
        /// <summary>
        /// A view's PreFilter element keeps its key as element text and its value in this
        /// attribute.
        /// </summary>
        private const string ElementAttributePreFilterValue = "Value";
        private const string ElementNameView = "View";
        private const string ElementNameViewName = "Name";
        private const string ElementNameViewGridXml = "GridXml";
        private const string ElementNameReportDefinition = "ReportDefinition";

        /// <summary>
        /// GetContentDefinition compares this with exact, case-sensitive string equality. Any other
        /// value, or no attribute at all, selects compiled content.
        /// </summary>
        public const string SqlExecutionType = "SQL";
        public const string ExecutionTypeAttributeName = "executionType";

        /// <summary>
        /// Optional attribute on the Content element, parsed as an integer by GetSQLCommandTimeout
        /// and copied back unchanged by the SQL save path.
        /// </summary>
        private const string SQLCommandTimeOutAttributeName = "SQLCommandTimeOut";

        public const string TableElementName = "Table";

        public const string ParameterElementName = "Parameter";
        public const string ParameterNameAttribute = "name";

        public const string RelationElementName = "Relation";
        public const string PreFilterAttribute = "preFilter";
        public const string RelationNameAttribute = "name";
        public const string ParentTableAttribute = "parentTable";
        public const string ParentColumnAttribute = "parentColumn";
        public const string ChildTableAttribute = "childTable";
        public const string ChildColumnAttribute = "childColumn";

        private const string CaptionOverrideFieldNameAttribute = "fieldName";
        private const string CaptionOverrideCaptionAttribute = "caption";
        #endregion

        #region variables
        /// <summary>
        /// Static cache shared by all instances. ReportDefinitionPath fills it on first use and
        /// returns the same value afterwards.
        /// </summary>
        private static string _reportDefinitionPath;

        private readonly string _filePath;
        /// <summary>
        /// The root element every reader method queries. Save replaces it with the rebuilt element
        /// before writing.
        /// </summary>
        private XElement _defintionXml;
        #endregion

        #region properties
        /// <summary>
        /// Loads the file, which never throws here because load errors turn into a placeholder with
        /// Category "Error". Name must be set before Content, because both content definitions
        /// receive Name.
        /// </summary>
        public XmlReportDefinition(string filePath)
        {
            _filePath = filePath;
            // Must run first: every Get call below reads this field.
            _defintionXml = GetDefinitionXml();
            Category = GetChildElementValue(_defintionXml, ElementNameCategory);
            Name = GetChildElementValue(_defintionXml, ElementNameName);
            AddSelect = GetChildElementValue(_defintionXml, ElementNameAddSelect);
            PreFilterPreFilterHeader = GetChildElementValue(_defintionXml, ElementNamePreFilterHeader);
            Content = GetContentDefinition();
            Views = GetViews();
        }

        /// <summary>
        /// Builds from an element that is already parsed. No file is read and the file path stays
        /// null; the steps after that match the file constructor.
        /// </summary>
        public XmlReportDefinition(XElement definition)
        {
            _filePath = null;
            _defintionXml = definition;
            Category = GetChildElementValue(_defintionXml, ElementNameCategory);
            Name = GetChildElementValue(_defintionXml, ElementNameName);
            AddSelect = GetChildElementValue(_defintionXml, ElementNameAddSelect);
            PreFilterPreFilterHeader = GetChildElementValue(_defintionXml, ElementNamePreFilterHeader);
            Content = GetContentDefinition();
            Views = GetViews();
        }

        /// <summary>
        /// Prefers the common root from CommonRegistryLocalMachine and falls back to the parent of
        /// the application base folder, then appends "View Definitions". For example, with an empty
        /// common root and a base folder of C:\App\bin, the result is C:\App\View Definitions.
        /// </summary>
        private static string ReportDefinitionPath
        {
            get
            {
                if (string.IsNullOrEmpty(_reportDefinitionPath))
                {
                    var quoseRoot = CommonRegistryLocalMachine.CommonPath;
                    if (string.IsNullOrEmpty(quoseRoot))
                    {
                        var parent = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent;
                        if (parent != null)
                        {
                            quoseRoot = parent.FullName;
                        }
                    }
                    // The result is cached only once it is non-empty, so later calls skip the
                    // lookup.
                    _reportDefinitionPath = Path.Combine(quoseRoot, "View Definitions");
                }
                return _reportDefinitionPath;
            }
        }

        /// <summary>
        /// Text of the PreFilterHeader element, or an empty string when the element is absent.
        /// </summary>
        public string PreFilterPreFilterHeader { get; }
        
        public string Category { get; }
        
        public string Name { get; }

        public string AddSelect { get; }

        /// <summary>
        /// Recomputed on every get by deserializing the XML again, and each save builder reads it
        /// several times. Elements with empty text or no child elements are skipped. When several
        /// qualify, items from all of them are collected and Name comes from the last one.
        /// </summary>
        public DropdownActionModel AddDropdownActions
        {
            get 
            {
                var aDropdownActions = _defintionXml.Elements()
                    .Where(e => (e.Name == ElementNameAddDropdownActions) && !string.IsNullOrEmpty(e.Value))
                    .Where(e => e.HasElements)
                    .ToList();
                var dda = new DropdownActionModel();
                if(aDropdownActions.Any())
                {
                    foreach(var e in aDropdownActions)
                    {
                        // XmlSerializer maps the element onto the AddDropdownActions type, so the
                        // element's name and layout must match what that type expects.
                        var dropdownActions = (AddDropdownActions)new XmlSerializer(typeof(AddDropdownActions)).Deserialize(e.CreateReader());
                        dda.Name = dropdownActions.Name;
                        dda.Dropdowns.AddRange(dropdownActions.Item.ToList());
                    }
                }
                return dda;
            }
        }

        public IReportContentDefinition Content { get; }
        
        public List<IReportViewDefinition> Views { get; }
        #endregion

        #region methods
        /// <summary>
        /// Only the two known content types are rebuilt. Any other content type leaves the loaded
        /// element as it was, and that element is saved unchanged. A null element writes nothing.
        /// </summary>
        public void Save()
        {
            if (Content is CompiledReportContentDefinition eg)
            {
                _defintionXml = CompiledContentDefintionXml(eg);
            }
            else if (Content is SqlReportContentDefinition sql)
            {
                _defintionXml = SqlContentDefinitionXml(sql);
            }
            _defintionXml?.Save(_filePath);
        }

        private XElement SqlContentDefinitionXml(SqlReportContentDefinition sql)
        {
            // CDATA keeps SQL text with characters such as < or & readable in the file without
            // escaping.
            var contentXml = new XCData(Content.Definition);
            var contentElement = new XElement(ElementNameContent);
            contentElement.Add(contentXml);
            // executionType is written back, along with any SQLCommandTimeOut attribute that was
            // read from the file.
            contentElement.SetAttributeValue(ExecutionTypeAttributeName, SqlExecutionType);
            // This reads the old element before Save replaces it. When the attribute was absent
            // the value is null, so SetAttributeValue adds nothing and the saved file also has
            // none.
            contentElement.SetAttributeValue(SQLCommandTimeOutAttributeName,
                GetChildElementAttributeValue(_defintionXml, ElementNameContent, SQLCommandTimeOutAttributeName));
            // Children set to null are ignored by XElement, which is how an empty AddSelect, no
            // dropdown actions or an empty header are left out. Caption overrides become
            // fieldName/caption attribute pairs, and view pre-filters keep the key as text and the
            // value as the Value attribute, in the shapes the readers expect.
            var definition = new XElement(ElementNameReportDefinition,
                new XElement(ElementNameCategory, Category),
                new XElement(ElementNameName, Name),
                string.IsNullOrWhiteSpace(AddSelect)?null:new XElement(ElementNameAddSelect, AddSelect),
                AddDropdownActions.Dropdowns.Any()
                 ? new XElement(ElementNameAddDropdownActions,
                 new XAttribute("Name", AddDropdownActions.Name),
                 AddDropdownActions.Dropdowns.Select(dda => new XElement("Item", dda)))
                 :null,
                contentElement,
                sql.Tables.Select(t => TableXElement(t)).ToList(),
                sql.Parameters.Select(p => ParameterXElement(p)),
                sql.Relations.Select(r => RelationXElement(r)),
                sql.CaptionOverrides.Select(kvp => new XElement(ElementNameCaptionOverride,
                    new XAttribute(CaptionOverrideFieldNameAttribute, kvp.Key),
                    new XAttribute(CaptionOverrideCaptionAttribute, kvp.Value))),
                string.IsNullOrWhiteSpace(PreFilterPreFilterHeader)?null:
                    new XElement(ElementNamePreFilterHeader, PreFilterPreFilterHeader),
                Content.PreFilters.Dropdowns.Select(dd => new XElement(ElementNamePreFilter,
                    new XElement("Dropdown",
                        new XAttribute("Name", dd.Key),
                        dd.Value.Select(ddItem => new XElement("Item", ddItem))))),
                Content.PreFilters.TextBoxes.Select(eld => new XElement(ElementNamePreFilter, eld)),
                Views.Select(v => new XElement(ElementNameView,
                    new XElement(ElementNameName, v.Name),
                    v.PreFilters.Select(pfkv => new XElement(ElementNamePreFilter,
                        pfkv.Key,
                        new XAttribute(ElementAttributePreFilterValue, pfkv.Value))),
                    new XElement(ElementNameViewGridXml, v.GridXml)))
            );
            return definition;
        }

        private static XElement TableXElement(ReportSqlTable t)
        {
            // Writes the table name as element text, which GetSqlTables reads back from Value.
            return new XElement(TableElementName, t.Name);
        }

        private static XElement RelationXElement(ReportSqlRelation r)
        {
            // A null property leaves its attribute out, and GetSqlRelations then reads it back as
            // null.
            var relationElement = new XElement(RelationElementName);
            relationElement.SetAttributeValue(RelationNameAttribute, r.Name);
            relationElement.SetAttributeValue(ParentTableAttribute, r.ParentTable);
            relationElement.SetAttributeValue(ParentColumnAttribute, r.ParentColumn);
            relationElement.SetAttributeValue(ChildTableAttribute, r.ChildTable);
            relationElement.SetAttributeValue(ChildColumnAttribute, r.ChildColumn);
            return relationElement;
        }
        
        private static XElement ParameterXElement(ReportSqlParameter p)
        {
            // Same null behaviour as relations: a missing name or pre-filter name is written as no
            // attribute and read back as null.
            var parameterElement = new XElement(ParameterElementName);
            parameterElement.SetAttributeValue(ParameterNameAttribute, p.ParameterName);
            parameterElement.SetAttributeValue(PreFilterAttribute, p.PreFilterName);
            return parameterElement;
        }

        /// <summary>
        /// Mirrors the SQL builder, but writes eager-load lists instead of tables, parameters and
        /// relations. It sets no executionType attribute, so reading the file back selects compiled
        /// content again.
        /// </summary>
        private XElement CompiledContentDefintionXml(CompiledReportContentDefinition eg)
        {
            var contentXml = new XCData(Content.Definition);
            var contentElement = new XElement(ElementNameContent);
            contentElement.Add(contentXml);
            var definition = new XElement(ElementNameReportDefinition,
                new XElement(ElementNameCategory, Category),
                new XElement(ElementNameName, Name),
                string.IsNullOrWhiteSpace(AddSelect)?null:new XElement(ElementNameAddSelect, AddSelect),
                AddDropdownActions.Dropdowns.Any()
                 ? new XElement(ElementNameAddDropdownActions,
                 new XAttribute("Name", AddDropdownActions.Name),
                 AddDropdownActions.Dropdowns.Select(dda => new XElement("Item", dda)))
                 :null,
                contentElement,
                eg.EntityEagerLoad.Select(eld => new XElement(ElementNameEntityEagerLoad, eld)),
                eg.DataModelEagerLoad.Select(eld => new XElement(ElementNameDataModelEagerLoad, eld)),
                eg.CaptionOverrides.Select(kvp => new XElement(ElementNameCaptionOverride,
                    new XAttribute(CaptionOverrideFieldNameAttribute, kvp.Key),
                    new XAttribute(CaptionOverrideCaptionAttribute, kvp.Value))),
                string.IsNullOrWhiteSpace(PreFilterPreFilterHeader)?null:
                    new XElement(ElementNamePreFilterHeader, PreFilterPreFilterHeader),
                Content.PreFilters.Dropdowns.Select(dd => new XElement(ElementNamePreFilter,
                    new XElement("Dropdown",
                        new XAttribute("Name", dd.Key),
                        dd.Value.Select(ddItem => new XElement("Item", ddItem))))),
                Content.PreFilters.TextBoxes.Select(eld => new XElement(ElementNamePreFilter, eld)),
                Views.Select(v => new XElement(ElementNameView,
                    new XElement(ElementNameName, v.Name),
                    v.PreFilters.Select(pfkv => new XElement(ElementNamePreFilter,
                        pfkv.Key,
                        new XAttribute(ElementAttributePreFilterValue, pfkv.Value))),
                    new XElement(ElementNameViewGridXml, v.GridXml)))
            );
            return definition;
        }

        public static List<IReportDefinition> GetReportDefinitions()
        {
            // A missing folder gives an empty list. Only files directly in the folder are read,
            // and the extension check is upper-cased, so .xml and .XML both match. Every file is
            // fully parsed. Any definition whose Category is "Error" is dropped, which includes
            // the placeholder for files that failed to load.
            return !Directory.Exists(ReportDefinitionPath) ? new List<IReportDefinition>() : Directory
                .GetFiles(ReportDefinitionPath)
                .Where(f => Path.GetExtension(f).ToUpper() == ".XML")
                .Select(f => new XmlReportDefinition(f))
                .Where(rd => rd.Category != "Error")
                .ToList<IReportDefinition>();
        }

        private XElement GetDefinitionXml()
        {
            XElement result;
            try
            {
                // Any exception is traced as a warning and replaced by a placeholder whose
                // Category and Name are "Error" and whose Content text is "null". It has no
                // executionType, so it gets compiled content.
                result = XElement.Load(_filePath);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(TraceEventType.Warning, ex);
                result = new XElement(ElementNameReportDefinition,
                    new XElement(ElementNameCategory, "Error"),
                    new XElement(ElementNameName, "Error"),
                    new XElement(ElementNameContent, "null")
                    );
            }
            return result;
        }

        private string GetChildElementValue(XElement parent, string elementName)
        {
            // Looks only at direct children and takes the first match. Value joins all descendant
            // text, so an element with child elements returns their combined text.
            var element = parent.Elements()
                .FirstOrDefault(e => e.Name == elementName);
            if (element == null)
            {
                // Absent elements give an empty string, never null, so callers need no null
                // checks.
                return string.Empty;
            }
            return element.Value;
        }

        private string GetChildElementAttributeValue(XElement parent, string elementName, string attributeName)
        {
            // Returns null when either the element or the attribute is missing, which lets callers
            // tell "absent" from an empty value.
            var element = parent.Elements()
                .FirstOrDefault(e => e.Name == elementName)
                ?.Attribute(attributeName);
            return element?.Value;
        }

        private IReportContentDefinition GetContentDefinition()
        {
            // For example, Content with executionType="SQL" builds the SQL definition with tables,
            // parameters and relations. executionType="sql" or no attribute falls through to the
            // compiled definition.
            if (GetExecutionType() == SqlExecutionType)
            {
                return new SqlReportContentDefinition(
                    Name,
                    GetChildElementValue(_defintionXml, ElementNameContent),
                    GetSQLCommandTimeout(),
                    GetCaptionOverrides(),
                    GetChildElementValue(_defintionXml, ElementNamePreFilterHeader),
                    GetPreFilters(),
                    GetSqlParameters(_defintionXml),
                    GetSqlTables(_defintionXml),
                    GetSqlRelations(_defintionXml)
                 );
            }

            return new CompiledReportContentDefinition(
                    Name,
                    GetChildElementValue(_defintionXml, ElementNameContent),
                    GetEntityEagerLoad(),
                    GetDataModelEagerLoad(),
                    GetCaptionOverrides(),
                    GetPreFilters(),
                    GetChildElementValue(_defintionXml, ElementNamePreFilterHeader)
                );
        }

        private List<ReportSqlRelation> GetSqlRelations(XElement defintionXml)
        {
            // Each direct Relation child becomes one relation. Missing attributes give null
            // properties instead of errors.
            return defintionXml.Elements()
                .Where(e => e.Name == RelationElementName)
                .Select(e => new ReportSqlRelation()
                {
                    Name = e.Attribute(RelationNameAttribute)?.Value,
                    ParentTable = e.Attribute(ParentTableAttribute)?.Value,
                    ParentColumn = e.Attribute(ParentColumnAttribute)?.Value,
                    ChildTable = e.Attribute(ChildTableAttribute)?.Value,
                    ChildColumn = e.Attribute(ChildColumnAttribute)?.Value,
                })
                .ToList();
        }

        private List<ReportSqlParameter> GetSqlParameters(XElement definitionXml)
        {
            // Parameters pair a SQL parameter name with the pre-filter that supplies its value.
            // Either may be null when its attribute is missing.
            return definitionXml.Elements()
                .Where(e => e.Name == ParameterElementName)
                .Select(e => new ReportSqlParameter()
                {
                    ParameterName = e.Attribute(ParameterNameAttribute)?.Value,
                    PreFilterName = e.Attribute(PreFilterAttribute)?.Value
                })
                .ToList();
        }

        private List<ReportSqlTable> GetSqlTables(XElement defintionXml)
        {
            // Table elements with empty text still produce an entry whose Name is an empty string.
            return defintionXml.Elements()
                .Where(e => e.Name == TableElementName)
                .Select(e => new ReportSqlTable() { Name = e.Value })
                .ToList();
        }

        private string GetExecutionType()
        {
            return GetChildElementAttributeValue(_defintionXml, ElementNameContent, ExecutionTypeAttributeName);
        }

        private int? GetSQLCommandTimeout()
        {
            var commandTimeoutString = GetChildElementAttributeValue(_defintionXml, ElementNameContent, SQLCommandTimeOutAttributeName);
            // Null when the attribute is absent. "90" becomes 90. Non-numeric text makes
            // Convert.ToInt32 throw a FormatException, which escapes the constructor.
            return commandTimeoutString == null ? (int?)null : Convert.ToInt32(commandTimeoutString);
        }

        private List<string> GetEntityEagerLoad()
        {
            // Empty EntityEagerLoad elements are skipped, so a blank entry in the file adds
            // nothing.
            return _defintionXml.Elements()
                .Where(e => (e.Name == ElementNameEntityEagerLoad) && !string.IsNullOrEmpty(e.Value))
                .Select(e => e.Value)
                .ToList<string>();
        }

        private List<string> GetDataModelEagerLoad()
        {
            // Same filtering as the entity list, applied to DataModelEagerLoad elements.
            return _defintionXml.Elements()
                .Where(e => (e.Name == ElementNameDataModelEagerLoad) && !string.IsNullOrEmpty(e.Value))
                .Select(e => e.Value)
                .ToList<string>();
        }

        private Dictionary<string, string> GetCaptionOverrides()
        {
            // Keyed by fieldName. A repeated fieldName makes ToDictionary throw, and a
            // CaptionOverride missing either attribute makes First throw an
            // InvalidOperationException.
            return _defintionXml.Elements()
                .Where(e => e.Name == ElementNameCaptionOverride)
                .ToDictionary(
                    coe => coe.Attributes().First(a => a.Name == CaptionOverrideFieldNameAttribute).Value,
                    coe => coe.Attributes().First(a => a.Name == CaptionOverrideCaptionAttribute).Value
                    );
        }

        private FilterModel GetPreFilters()
        {
            // A top-level PreFilter with child elements is a dropdown, and one with only text is a
            // text box. View pre-filters are nested inside View, so Elements() never picks them up
            // here. Elements with empty text are ignored in both groups.
            var dropdowns = _defintionXml.Elements()
                .Where(e => e.Name == ElementNamePreFilter && !string.IsNullOrEmpty(e.Value))
                .Where(e => e.HasElements)
                .ToList();
            var preFilter = new FilterModel();
            if (dropdowns.Any())
            {
                foreach (var e in dropdowns)
                {
                    // Each dropdown element is deserialized into the PreFilter type, and its
                    // dropdown name becomes the key for the item list.
                    var pf = (PreFilter)new XmlSerializer(typeof(PreFilter)).Deserialize(e.CreateReader());
                    preFilter.Dropdowns.Add(pf.Dropdown.Name, pf.Dropdown.Item);
                }
                // Only text-only elements are added here, so dropdown text is not also counted as
                // a text box.
                preFilter.TextBoxes.AddRange(
                   _defintionXml.Elements()
                        .Where(e => e.Name == ElementNamePreFilter && !string.IsNullOrEmpty(e.Value))
                        .Where(e => !e.HasElements)
                        .Select(e => e.Value)
                        .ToList());
                return preFilter;
            }
            // No element with children passed the filter above, so every non-empty PreFilter is
            // text-only. For example, <PreFilter>Region</PreFilter> adds the text box "Region".
            preFilter.TextBoxes.AddRange(
                _defintionXml.Elements()
                    .Where(e => e.Name == ElementNamePreFilter && !string.IsNullOrEmpty(e.Value))
                    .Select(e => e.Value)
                    .ToList());
            return preFilter;
        }

        private List<IReportViewDefinition> GetViews()
        {
            // Each View becomes one definition with its Name, its pre-filter dictionary and its
            // GridXml text. A missing Name or GridXml gives an empty string. A repeated pre-filter
            // key, or a PreFilter without a Value attribute, throws while the constructor is
            // running.
            return _defintionXml.Elements()
                .Where(e => e.Name == ElementNameView)
                .Select(e => new ReportViewDefinition()
                {
                    Name = GetChildElementValue(e, ElementNameName),
                    PreFilters = e.Elements()
                        .Where(pf => pf.Name == ElementNamePreFilter)
                        .ToDictionary(pf => pf.Value, pf => pf.Attributes().First(a => a.Name == ElementAttributePreFilterValue).Value),
                    GridXml = GetChildElementValue(e, ElementNameViewGridXml)
                }
                )
                .ToList<IReportViewDefinition>();
        }
        #endregion
    }
}
