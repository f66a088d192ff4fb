namespace Galdalin.KnowledgeCoach.Interface
{
    using System;
    using System.Xml;

    using Galdalin.CommonLibrary.Tracing;

    #region CLASS : BASETABLETEMPLATECELL
    /// <summary>
    /// <para>This class represents a cell inside a table object. It contains the cell level attributes.</para>
    /// </summary>
    public class BaseTableTemplateCell : IDisposable
    {
        #region PUBLIC
        /// <summary>
        /// Defaults also serve as fallbacks in Deserialize, where the bool and drill-down
        /// attributes keep these values when absent or unparseable. DataEntryExpressionProperty is
        /// the one string left null.
        /// </summary>
        public BaseTableTemplateCell()
        {
            this.ID = string.Empty;
            this.ColumnID = string.Empty;
            this.Type = TemplateCellType.Text;
            this.CellData = string.Empty;
            this.IsBlocked = false;
            this.IsDataEntryCell = false;
            this.Enabled = true;            
            this.HasActionHandler = false;
            this.ListDataReferenceBindingExpression = string.Empty;
            this.DataReferenceBindingExpression = string.Empty;
            this.SourceDataReferenceBindingExpression = string.Empty;
            this.BusinessLogicDataReferenceBindingExpression = string.Empty;
            this.TargetContext = string.Empty;
            this.DataEntryExpression = string.Empty;
            this.IsDualDrillDown = false;
            this.TipExpression = string.Empty;
            this.CanBeBlank = true;
            this.DrillDownType = DrillDownType.DrillTargetToSource;
            this.IsDrillFromSource = false;
        }

        #region PROPERTIES
        /// <summary>
        /// Gets or sets the id of the cell.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the id of the column to which this cell belongs
        /// </summary>
        public string ColumnID { get; set; }

        /// <summary>
        /// Gets or sets this cells type.
        /// </summary>
        public TemplateCellType Type { get; set; }

        /// <summary>
        /// Gets or sets the string data for this cell.
        /// </summary>
        public string CellData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this cell is blocked.
        /// </summary>
        /// <value><c>True</c> if this cell is blocked; otherwise, <c>false</c>.</value>
        public bool IsBlocked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this cell is data entry cell or not.
        /// </summary>
        /// <value><c>True</c> if this cell is entry cell; otherwise, <c>false</c>.</value>
        public bool IsDataEntryCell { get; set; }

        /// <summary>
        /// Defaults to true in the constructor and round-trips through canbeblank, but it is not
        /// among the properties OverrideProperty can change.
        /// </summary>
        public bool CanBeBlank { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this cell is enabled.
        /// </summary>
        /// <value><c>True</c> if this cell is enabled; otherwise, <c>false</c>.</value>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this cell has action handler.
        /// </summary>
        /// <value><c>True</c> if this cell is having action handler; otherwise, <c>false</c>.</value>
        public bool HasActionHandler { get; set; }

        /// <summary>
        /// Gets or sets the list data reference binding expression.
        /// </summary>
        /// <value>The list data reference binding expression.</value>
        public string ListDataReferenceBindingExpression { get; set; }

        /// <summary>
        /// Gets or sets the data reference binding expression.
        /// </summary>
        /// <value>The data reference binding expression.</value>
        public string DataReferenceBindingExpression { get; set; }

        /// <summary>
        /// Gets or sets the source data reference binding expression.
        /// </summary>
        /// <value>The source data reference binding expression.</value>
        public string SourceDataReferenceBindingExpression { get; set; }

        /// <summary>
        /// Gets or sets the business logic data reference binding expression.
        /// </summary>
        /// <value>The business logic data reference binding expression.</value>
        public string BusinessLogicDataReferenceBindingExpression { get; set; }

        /// <summary>
        /// Target context expression
        /// </summary>
        public string TargetContext { get; set; }

        /// <summary>
        /// Gets or sets the data entry expression.
        /// </summary>
        /// <value>The data entry expression.</value>
        public string DataEntryExpression { get; set; }

        /// <summary>
        /// Gets or sets the data entry expression property.
        /// </summary>
        /// <value>The data entry expression property.</value>
        public string DataEntryExpressionProperty { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this cell is going to have dual drill down or not.
        /// </summary>
        /// <value><c>True</c> if it is dual drill down; otherwise, <c>false</c>.</value>
        public bool IsDualDrillDown { get; set; }

        /// <summary>
        /// Gets or sets the tip expression.
        /// </summary>
        /// <value>The tip expression.</value>
        public string TipExpression { get; set; }
        public DrillDownType DrillDownType { get; set; }
        public bool IsDrillFromSource { get; set; }
        #endregion PROPERTIES

        #region METHODS
        /// <summary>
        /// Serializes the specified object and returns the XML document.
        /// </summary>
        /// <returns>The serialized xml node.</returns>
        public XmlNode Serialize(XmlDocument doc)
        {
            try
            {
                if (doc == null)
                {
                    return null;
                }

                XmlElement cellElement = doc.CreateElement("tmtcell");

                // Common properties
                cellElement.SetAttribute("id", this.ID);
                cellElement.SetAttribute("cid", this.ColumnID);
                cellElement.SetAttribute("type", this.Type.ToString());
                cellElement.SetAttribute("celldata", this.CellData);
                cellElement.SetAttribute("isblckd", this.IsBlocked.ToString());
                cellElement.SetAttribute("isdataentry", this.IsDataEntryCell.ToString());
                cellElement.SetAttribute("enabled", this.Enabled.ToString());
                cellElement.SetAttribute("hasactionhandler", this.HasActionHandler.ToString());

                // data reference binding expression - used for data reference detection logic.
                cellElement.SetAttribute("listdre", (this.ListDataReferenceBindingExpression));
                cellElement.SetAttribute("dre", (this.DataReferenceBindingExpression));
                cellElement.SetAttribute("sourcedre", (this.SourceDataReferenceBindingExpression));
                cellElement.SetAttribute("bldre", (this.BusinessLogicDataReferenceBindingExpression));
                cellElement.SetAttribute("tgtcnt", (this.TargetContext));
                cellElement.SetAttribute("dataentryexpr", (this.DataEntryExpression));
                cellElement.SetAttribute("dataentryexprproperty", (this.DataEntryExpressionProperty ?? string.Empty));
                cellElement.SetAttribute("isdualdd", this.IsDualDrillDown.ToString());

                cellElement.SetAttribute("tipexpr", (this.TipExpression));
                cellElement.SetAttribute("canbeblank", this.CanBeBlank.ToString());
                cellElement.SetAttribute("ddtype", this.DrillDownType.ToString ());
                cellElement.SetAttribute("ddsrc", this.IsDrillFromSource.ToString ());
                return cellElement;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Deserializes the xml.
        /// </summary>
        /// <param name="templateCellNodeData">The template cell node data.</param>
        public void Deserialize(XmlNode templateCellNodeData)
        {
            try
            {
                if (templateCellNodeData == null)
                {
                    return;
                }

                XmlElement templateCellData = templateCellNodeData as XmlElement;

                // Common properties
                this.ID = templateCellData.GetAttribute("id");
                this.ColumnID = templateCellData.GetAttribute("cid");

                try
                {
                    // An unknown or missing cell type falls back to Text instead of failing the
                    // whole cell.
                    this.Type = (TemplateCellType)Enum.Parse (typeof(TemplateCellType), templateCellData.GetAttribute("type"), true);
                }
                catch
                {
                    this.Type = TemplateCellType.Text;
                }

                this.CellData = templateCellData.GetAttribute("celldata");
                this.IsBlocked = CommonFunctions.GetBoolSafely(templateCellData.GetAttribute("isblckd"), this.IsBlocked);
                this.IsDataEntryCell = CommonFunctions.GetBoolSafely(templateCellData.GetAttribute("isdataentry"), this.IsDataEntryCell);
                this.Enabled = CommonFunctions.GetBoolSafely(templateCellData.GetAttribute("enabled"), this.Enabled);
                this.CanBeBlank = CommonFunctions.GetBoolSafely(templateCellData.GetAttribute("canbeblank"), this.CanBeBlank);
                this.HasActionHandler = CommonFunctions.GetBoolSafely(templateCellData.GetAttribute("hasactionhandler"), this.HasActionHandler);

                // data reference binding expression - used for data reference detection logic.
                this.ListDataReferenceBindingExpression = templateCellData.GetAttribute("listdre");
                this.DataReferenceBindingExpression = templateCellData.GetAttribute("dre");
                this.SourceDataReferenceBindingExpression = templateCellData.GetAttribute("sourcedre");
                this.BusinessLogicDataReferenceBindingExpression = templateCellData.GetAttribute("bldre");
                // When a tgtcnts child element exists, TargetContext holds the element's whole
                // inner XML instead of the tgtcnt attribute. Serialize writes it back only as the
                // tgtcnt attribute.
                if (templateCellData.SelectSingleNode("tgtcnts") != null)
                {
                    TargetContext = templateCellData.InnerXml;
                }
                else
                {
                    this.TargetContext = templateCellData.GetAttribute("tgtcnt");
                }

                this.DataEntryExpression = templateCellData.GetAttribute("dataentryexpr");
                // Written back by Serialize as the dataentryexprproperty attribute.
                this.DataEntryExpressionProperty = templateCellData.GetAttribute("dataentryexprproperty");
                this.IsDualDrillDown = CommonFunctions.GetBoolSafely(templateCellData.GetAttribute("isdualdd"), this.IsDualDrillDown);
                this.TipExpression = templateCellData.GetAttribute("tipexpr");

                string ddType = templateCellData.GetAttribute("ddtype");
                if (! string.IsNullOrEmpty (ddType))
                {
                    // Unlike the cell type, an unknown ddtype throws; the exception is traced with
                    // the node XML and rethrown to the caller.
                    this.DrillDownType = (DrillDownType)Enum.Parse(typeof(DrillDownType), ddType, true);
                }

                this.IsDrillFromSource = CommonFunctions.GetBoolSafely(templateCellData.GetAttribute("ddsrc"), this.IsDrillFromSource);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                GaldalinTrace.WriteLine(templateCellNodeData.OuterXml);
                throw;
            }
        }

        /// <summary>
        /// Used for overriding the predefined properties of the table cell template
        /// for a specific cell.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">The property value.</param>
        public void OverrideProperty(string propertyName, string propertyValue)
        {
            try
            {
                switch (propertyName.Trim().ToUpper())
                {
                    case "CELLDATA":
                        this.CellData = propertyValue;
                        break;
                    case "ISBLCKD":
                        this.IsBlocked = CommonFunctions.GetBoolSafely (propertyValue, this.IsBlocked);
                        break;
                    case "ISDATAENTRY":
                        this.IsDataEntryCell = CommonFunctions.GetBoolSafely(propertyValue, this.IsDataEntryCell);
                        break;
                    case "ENABLED":
                        this.Enabled = CommonFunctions.GetBoolSafely(propertyValue, this.Enabled);
                        break;
                    case "HASACTIONHANDLER":
                        this.HasActionHandler = CommonFunctions.GetBoolSafely(propertyValue, this.HasActionHandler);
                        break;
                    case "LISTDRE":
                        this.ListDataReferenceBindingExpression = propertyValue;
                        break;
                    case "DRE":
                        this.DataReferenceBindingExpression = propertyValue;
                        break;
                    case "TYPE":
                        this.Type = (TemplateCellType)Enum.Parse(typeof(TemplateCellType), propertyValue, true);
                        break;
                    case "SOURCEDRE":
                        this.SourceDataReferenceBindingExpression = propertyValue;
                        break;
                    case "BLDRE":
                        this.BusinessLogicDataReferenceBindingExpression = propertyValue;
                        break;
                    // The key is TGTCNTS, plural, unlike the tgtcnt attribute Serialize writes.
                    case "TGTCNTS":
                        this.TargetContext = propertyValue;
                        break;
                    case "DATAENTRYEXPR":
                        this.DataEntryExpression = propertyValue;
                        break;
                    case "ISDUALDD":
                        this.IsDualDrillDown = CommonFunctions.GetBoolSafely(propertyValue, this.IsDualDrillDown);
                        break;
                    case "TIPEXPR":
                        this.TipExpression = propertyValue;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }
        #endregion METHODS
        #endregion PUBLIC

        #region INTERFACE IMPLEMENTATION
        #region INTERFACE : IDISPOSABLE
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or
        /// resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion INTERFACE : IDISPOSABLE
        #endregion INTERFACE IMPLEMENTATION
    }
    #endregion CLASS : BASETABLETEMPLATECELL
}
