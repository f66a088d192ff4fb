namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    /// <summary>
    /// This class is used to define the constants that would be used in the custom Report Defintion file
    /// </summary>
    public class ReportDefinitionXMLConstants
    {
        

        //---------------tags that youse in report defines XML
        public const string Rows = "rows";
        public const string Row = "row";
        public const string Cell = "cell";
        public const string Add = "add";
        public const string DynamicCells = "dynamicCells";
        public const string ReportDefinitions = "reportDefinitions";
        public const string ReportDefinition = "reportDefinition";

        //---------------attributes used in report defines XML
        public const string Name = "name";

        //---------------tags that contain report still have --------------------
        public const string Properties = "properties";
        public const string Parameters = "parameters";
        public const string Layout = "layout";
        public const string ReportHeaderReference = "reportHeaderReference";
        public const string SharedComponents = "sharedComponents";
        public const string ReportHeaders = "reportHeaders";
        public const string ReportHeader = "reportHeader";
        public const string Literals = "literals";
        public const string Literal = "literal";
        public const string Binding = "binding";
        public const string RowStyle = "rowStyle";
        public const string RowSetReference = "rowSetReference";
        public const string Foreach = "foreach";
        public const string Sum = "sum";
        /// <summary>
        /// This value and the ones below it are all lowercase, unlike the camelCase names above.
        /// XML names are case-sensitive, so they must match the definition files exactly.
        /// </summary>
        public const string VisibleRowCount = "visiblerowcount";
        public const string RowSets = "rowSets";
        public const string RowSet = "rowSet";
        public const string Style = "style";
        /// <summary>
        /// Uses the same value as ReportInstanceXMLConstants.ColumnStyleOverride, so the name
        /// carries over unchanged from definition to output.
        /// </summary>
        public const string ColumnStyleOverride = "styleoverride";
        public const string Tag = "tag";
        public const string FullTag = "fulltag";
        public const string SetFullTag = "setfulltag";
        /// <summary>
        /// The constant name is singular but the value is plural; match against the value.
        /// </summary>
        public const string OperatorExpression = "operatorexpressions";
        public const string DisplayAfter = "displayafter";
        public const string SkipDisplay = "skipdisplay";

    }

    /// <summary>
    /// This class is used to define the constants that would be used in the custom Report Instance File
    /// </summary>
    public class ReportInstanceXMLConstants
    {
        //---------------tags that youse in report instance XML
        public const string Rows = "rows";
        public const string Row = "row";
        public const string Cell = "cell";
        /// <summary>
        /// Instance element names are kept to one or two letters, most likely to keep large report
        /// output small; files already written depend on these exact values.
        /// </summary>
        public const string Value = "v";
        public const string Column = "col";
        public const string Function = "f";
        public const string Tag = "tag";

        /// <summary>
        /// Zero Value
        /// </summary>
        public const string ZeroValue = "zv";
        /// <summary>
        /// Empty Value
        /// </summary>
        public const string EmptyValue = "ev";

       
        //Report Instance Tags
        public const string ReportOutput = "reportOutput";
        /// <summary>
        /// ReportProperties and ReportLayoutProperties share the value "properties", so the
        /// element's position in the tree is what separates them.
        /// </summary>
        public const string ReportProperties = "properties";
        public const string ReportParameters = "parameters";
        public const string ReportSettings = "commonSettings";
        public const string ReportLayout = "layout";

        public const string ReportLayoutHeader = "reportHeader";
        public const string ReportLayoutBody = "reportBody";
        public const string ReportLayoutProperties = "properties";
        public const string ReportLayoutColumns = "columns";
        public const string ReportData = "data";

        public const string Style = "style";
        public const string ColumnStyleOverride = "styleoverride";
        public const string PreviousTag = "ptag";
        public const string NextTag = "ntag";
        public const string HideRow = "hideRow";
        
    }

    /// <summary>
    /// This class defines the declaration of the different Delimiters, are used in the reportDefinitions or
    /// reportInstances
    /// </summary>
    public class Delimeter
    {
        /// <summary>
        /// This is a single char while the other delimiters are multi-character strings, so they
        /// need string search rather than char splitting.
        /// </summary>
        public const char GENERIC = ':';

        //character used to seperate DataIntersecion.Dataset
        public const string DATASET = "[|]";

        //characters used to seperate report parameter from literals 
        public const string PARAMETER = "<>";
    }


    /// <summary>
    /// Initializing the Common Strings used by the application
    /// </summary>
    public class ApplicationStringConstants
    {
        /// <summary>
        /// This is the Path to the Online Help Files
        /// </summary>
        public const string Help_ReportPath = @"\Help\eemain.htm";
    }
}
