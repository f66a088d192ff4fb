/*
 * Represents one table row: its id, position, template, state, hierarchy (ParentId and Level) and
 * its cells. It is stored as a "row" element that carries the cell list as a child. When an
 * IObject is attached through BindedObject, the customization status and its change flag are read
 * from that object, and the private fields serve only unbound rows. Serialize also acknowledges a
 * pending customization change on the bound object, so calling it has an effect beyond producing
 * XML. GetCellData links a model property back to the cell that holds it.
 */
using System;
using System.Xml;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public class RowData : IDisposable, IRowData
    {
        public RowData()
        {
            Id = string.Empty;
            Index = 0;
            CellDataList = new TableCellDataList();
            RowTemplateID = string.Empty;
            RowType = TemplateRowType.None;
            State = State.UnReferenced;
            IsDirty = false;
            RelativeIndex = 0;
            ParentId = string.Empty;
            Level = 0;
            IsParallelRow = false;
            TipExpression = string.Empty;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one explicitly sets the unbound customization
        /// fields to Include and not changed.
        /// </summary>
        public RowData(string id, int index, string rowTemplateID, TemplateRowType rowTemplateType, State state, int relativeIndex, String parentid, int level, bool isParallelRow, bool hiddenRow)
        {
            Id = id;
            Index = index;
            CellDataList = new TableCellDataList();
            RowTemplateID = rowTemplateID;
            RowType = rowTemplateType;
            State = state;
            IsDirty = false;
            RelativeIndex = relativeIndex;
            ParentId = parentid;
            Level = level;
            IsParallelRow = isParallelRow;
            TipExpression = string.Empty;
            isCustomizationChanged = false;
            isCustomizeStatus = CustomizeStatus.Include;
        }

        #region "Public Properties"

        public string Id { get; set; }

        public int Index { get; set; }

        public TableCellDataList CellDataList { get; set; }

        public String RowTemplateID { get; set; }

        public TemplateRowType RowType { get; set; }

        public State State { get; set; }

        public bool IsDirty { get; set; }

        public int RelativeIndex { get; set; }

        /// <summary>
        /// Parent RTID
        /// </summary>
        public String ParentId { get; set; }

        public int Level { get; set; }

        public bool IsParallelRow { get; set; }

        public IObject BindedObject { get; set; }

        public string TipExpression { get; set; }

        /// <summary>
        /// Flag to indicate whether the row has been customized.
        /// This flag is used only when model is not binded.
        /// </summary>
        private bool isCustomizationChanged { get; set; }

        /// <summary>
        /// Flag to indicate whether the row has been customized.
        /// This flag is used only when model is not binded.
        /// </summary>
        private CustomizeStatus isCustomizeStatus { get; set; }

        /// <summary>
        /// Get Cell customize status.
        /// </summary>
        public CustomizeStatus CustomizeStatus
        {
            get
            {
                // A bound object's status always wins. The setter only changes the fallback field,
                // which is ignored while BindedObject is set.
                if (BindedObject != null)
                {
                    return BindedObject.CustomizationStatus;
                }
                else
                {
                    return isCustomizeStatus;
                }
            }
            set
            {
                isCustomizeStatus = value;
            }
        }

        /// <summary>
        /// Flag to indicate whether the customization status for this row has been changed.
        /// If customization status is changed, we need to recalculate the label references.
        /// </summary>
        public bool IsCustomizationChanged
        {
            get
            {
                if (BindedObject != null)
                {
                    // For bound rows the flag is derived: it is true when OldCustomizationStatus
                    // differs from CustomizationStatus, and setting it has no effect.
                    return BindedObject.OldCustomizationStatus != BindedObject.CustomizationStatus;
                }
                else
                {
                    return isCustomizationChanged;
                }
            }
            set
            {
                isCustomizationChanged = value;
            }
        }

        #endregion

        #region "Public Method"

        public XmlNode Serialize(ref XmlDocument xDocument)
        {
            try
            {
                // A null document is replaced by a new one, and because the parameter is by ref,
                // the caller's variable receives it.
                if (xDocument == null)
                {
                    xDocument = new XmlDocument();
                }
                XmlNode xNode = xDocument.CreateNode(XmlNodeType.Element, "row", string.Empty);

                XmlAttribute xAttribute = xDocument.CreateAttribute("id");
                xAttribute.Value = Id;
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("index");
                xAttribute.Value = Index.ToString();
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("rtid");
                xAttribute.Value = RowTemplateID;
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("rtype");
                xAttribute.Value = RowType.ToString();
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("stat");
                xAttribute.Value = State.ToString();
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("isdirty");
                xAttribute.Value = IsDirty.ToString();
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("cstat");
                xAttribute.Value = CustomizeStatus.ToString();
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("rindex");
                xAttribute.Value = RelativeIndex.ToString();
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("pid");
                xAttribute.Value = ParentId;
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("level");
                xAttribute.Value = Level.ToString();
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("isparallel");
                xAttribute.Value = IsParallelRow.ToString();
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("iscmchng");
                xAttribute.Value = IsCustomizationChanged.ToString();
                xNode.Attributes.Append(xAttribute);

                // Order matters here: iscmchng was written above, and only now is the bound
                // object's old status synced to the current one. A bound row with a pending change
                // therefore writes True once, and a second Serialize with no new change writes
                // False.
                if (IsCustomizationChanged && BindedObject != null)
                {
                    //After write the new customize status to XML, set the old status as the new staus.
                    BindedObject.OldCustomizationStatus = BindedObject.CustomizationStatus;
                }

                // celllist element
                xNode.AppendChild(CellDataList.Serilize(ref xDocument));
                return xNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// A null node is ignored. Every attribute read here is required; a missing one throws, the
        /// exception is traced, and the later properties and the cells are left unread. Enum names
        /// are parsed ignoring case.
        /// </summary>
        public void Deserialize(XmlNode node)
        {
            try
            {
                if (node == null)
                {
                    return;
                }

                Id = node.Attributes["id"].Value;
                Index = Convert.ToInt32(node.Attributes["index"].Value);
                RowTemplateID = node.Attributes["rtid"].Value;
                RowType = (TemplateRowType)Enum.Parse(typeof(TemplateRowType), node.Attributes["rtype"].Value, true);
                State = (State)Enum.Parse(typeof(State), node.Attributes["stat"].Value, true);
                IsDirty = Convert.ToBoolean(node.Attributes["isdirty"].Value);
                RelativeIndex = Convert.ToInt32(node.Attributes["rindex"].Value);
                ParentId = node.Attributes["pid"].Value;
                Level = Convert.ToInt32(node.Attributes["level"].Value);
                IsParallelRow = Convert.ToBoolean(node.Attributes["isparallel"].Value);
                // These setters only reach the private fields. Those fields are seen only while
                // BindedObject is null, as on a freshly created row, since the bound object is not
                // part of the XML.
                CustomizeStatus = (CustomizeStatus)Enum.Parse(typeof(CustomizeStatus), node.Attributes["cstat"].Value, true);
                IsCustomizationChanged = Convert.ToBoolean(node.Attributes["iscmchng"].Value);
                // The row node itself is handed to the cell list.
                CellDataList.Deserialize(node);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Serializes into a fresh document. A null result from the node overload makes OuterXml
        /// throw; the exception is traced and an empty string is returned.
        /// </summary>
        public string Serialize()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlNode xNode = Serialize(ref doc);
                return xNode.OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Null or empty input is ignored; otherwise the first child of the parsed document is
        /// treated as the "row" element.
        /// </summary>
        public void Deserialize(string nodeXML)
        {
            try
            {
                if (string.IsNullOrEmpty(nodeXML))
                {
                    return;
                }

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(nodeXML);
                Deserialize(doc.FirstChild);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Disposes of the resources (other than memory) used by the row data.
        /// </summary>
        /// <filterpriority>2</filterpriority>
        public void Dispose()
        {
            try
            {
                if (CellDataList != null)
                {
                    CellDataList.Dispose();
                }

                // The cells are disposed but CellDataList itself is kept. Dropping the bound
                // object makes the customization properties fall back to the private fields.
                BindedObject = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Finds the Cell Data using SSTable data for this cell
        /// </summary>
        /// <param name="objectProperty">SS table data</param>
        /// <returns>Returns the Celldata</returns>
        public CellData GetCellData(IObjectProperty objectProperty)
        {
            // Returns the first cell whose Data is the same object reference as objectProperty,
            // skipping cells with null Data. It returns null when nothing matches or the list is
            // empty. The foreach casts each item to CellData, so an item of another type throws,
            // the exception is traced, and null is returned.
            try
            {
                if (CellDataList != null && CellDataList.Count > 0)
                {
                    foreach (CellData oData in CellDataList)
                    {
                        // wrapped in if just in case data or rowdata is null
                        if (oData.Data != null)
                        {
                            if (oData.Data == objectProperty)
                            {
                                return oData;
                            }
                        }
                    } // each cell
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        #endregion
    }
}
