/*
 * Records how one workpaper cell differs between an original and a modified version, and writes
 * that difference to XML or reads it back. ReadCellValue is called once per side to fill
 * OriginalData or ModifiedData from a cell node. IsValueSame then compares the two sides according
 * to the cell type, and ReverseDelta swaps them. CellDeltaList holds the deltas, finds one by
 * trimmed, case-insensitive ID plus cell type, drops unchanged ones, and writes or rebuilds all of
 * them under a CellDeltaList element. Type must be known before the data values are written or
 * read, because it decides whether they are lists or plain text.
 */
using System;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using Galdalin.TorreZa.DataAccess;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Compare
{
    /// <summary>
    /// Contains the delta information for the a modified cell
    /// </summary>
    public class CellDelta : BaseDelta
    {
        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        public CellDelta (IObjectCreator objObjectCreator)
            : base(objObjectCreator)
        {
            // Both sides start null and are replaced by ReadCellValue or XML reading; IsValueSame
            // on a delta with a side still null fails inside its try block and reports a
            // difference.
            OriginalData = null;
            ModifiedData = null;
            Type = CellType.Text;
            Kind = CellKind.None;
            ColumnType = ColumnType.Undefined;
            // RTF text and the list ID start empty; in the code shown, only XML reading and
            // ReverseDelta's swap change the RTF properties.
            OriginalRtf = string.Empty;
            ModifiedRtf = string.Empty;
            AssociateListID = string.Empty;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Swapped together with the data by ReverseDelta and round-tripped as the OriginalRTF and
        /// ModifiedRTF elements.
        /// </summary>
        public string OriginalRtf { get; set; }

        public string ModifiedRtf { get; set; }

        /// <summary>
        /// Holds an ArrayList for CheckboxField and SignoffField cells and a single value for other
        /// types; IsValueSame and DataXML cast according to Type, so the stored object must match
        /// it.
        /// </summary>
        public object OriginalData { get; set; }

        public object ModifiedData { get; set; }

        /// <summary>
        /// Steers every switch in the class; ReadCellValue and XML reading set it from the source
        /// node.
        /// </summary>
        public CellType Type { get; set; }

        /// <summary>
        /// Derived by WorkpaperCell.GetCellKind in ReadCellValue; RowDelta.ReadCellData uses it to
        /// decide which new cells to keep.
        /// </summary>
        public CellKind Kind { get; set; }

        public ColumnType ColumnType { get; set; }

        public string AssociateListID { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true when both sides hold the same content for this cell type. Checkbox lists
        /// need equal counts and, position by position, equal trimmed upper-case text, so
        /// ["Yes","no"] matches ["YES "," NO"] but not ["no","Yes"]. Sign-off lists compare each
        /// field pair in order. Other types compare text with carriage-return, bell and whitespace
        /// characters trimmed from the ends, ignoring case. Any exception, such as a failed cast or
        /// a null side, is logged and returns false, so the cell counts as changed.
        /// </summary>
        public bool IsValueSame()
        {
            using (FunctionTimer timer = new FunctionTimer(TraceLevel.Deep))
            {
                try
                {
                    int i;
                    switch (Type)
                    {
                        case CellType.CheckboxField:
                            {
                                // These casts throw if a side is not an ArrayList; that lands in
                                // the catch and yields false.
                                ArrayList ValOriginal = (ArrayList)OriginalData;
                                ArrayList ValModified = (ArrayList)ModifiedData;
                                if (ValOriginal.Count != ValModified.Count)
                                    return false;
                                for (i = 0; i < ValOriginal.Count; i++)
                                    if (ValOriginal[i].ToString().ToUpper().Trim() != ValModified[i].ToString().ToUpper().Trim())
                                        return false;
                            }
                            break;
                        case CellType.SignoffField:
                            {
                                ArrayList lstOriginalSignoff = (ArrayList)OriginalData;
                                ArrayList lstModifiedSignoff = (ArrayList)ModifiedData;
                                WorkpaperSignoff so1 = null;
                                WorkpaperSignoff so2 = null;

                                // Different sign-off counts count as a change; otherwise entries
                                // are paired by position, not by ID.
                                if (lstOriginalSignoff.Count != lstModifiedSignoff.Count)
                                    return false;

                                for (i = 0; i < lstOriginalSignoff.Count; i++)
                                {
                                    so1 = (WorkpaperSignoff)lstOriginalSignoff[i];
                                    so2 = (WorkpaperSignoff)lstModifiedSignoff[i];
                                    // Names and IDs compare trimmed but case-sensitive, and the
                                    // three timestamps compare by their ToString text.
                                    if (so1.ClearBy.Trim() != so2.ClearBy.Trim() ||
                                        so1.ClearByDT.ToString()!= so2.ClearByDT.ToString() ||
                                        so1.ID.Trim() != so2.ID.Trim() ||
                                        so1.MarkedNABy.Trim() != so2.MarkedNABy.Trim() ||
                                        so1.MarkedNADT.ToString() != so2.MarkedNADT.ToString() ||
                                        so1.SignoffBy.Trim() != so2.SignoffBy.Trim() ||
                                        so1.SignoffDT.ToString() != so2.SignoffDT.ToString())
                                        return false;
                                }
                            }
                            break;
                        default:
                            {
                                // For example, "Total\r\a" against "total": the first trims to
                                // "Total" and upper-cases to "TOTAL", the second upper-cases to
                                // "TOTAL", so they are equal.
                                if (OriginalData.ToString().Trim("\r\a".ToCharArray()).Trim().ToUpper() !=
                                    ModifiedData.ToString().ToUpper().Trim("\r\a".ToCharArray()).Trim())
                                    return false;
                            }
                            break;
                    }
                    // Reached only when the chosen branch found no difference.
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Fills one side of this delta from a cell node: bOriginal true writes OriginalData, false
        /// writes ModifiedData. ID, Type, ColumnType, column GUID, list ID and Kind are overwritten
        /// on every call, so when both sides are read the second node's attributes win. Exceptions
        /// are logged and leave the fields set up to that point.
        /// </summary>
        public void ReadCellValue(XmlNode xmlCellNode, bool bOriginal, RowType rowType, ColumnType columnType)
        {
            using (FunctionTimer timer = new FunctionTimer(TraceLevel.Deep))
            {
                try
                {
                    object objValue = null;

                    // WorkpaperCell parses the node; its ID, type, value, column GUID and
                    // associated list ID are copied across.
                    WorkpaperCell oCell = new WorkpaperCell(ref xmlCellNode, null, null);
                    ID = oCell.ID;
                    this.Type = oCell.Type;
                    objValue = oCell.Value;
                    ColumnType = columnType;
                    GUID = oCell.ColumnGUID;
                    AssociateListID = oCell.AssociatedListID;

                    // Kind depends on the row type, the column type and the parsed cell type
                    // together.
                    Kind = WorkpaperCell.GetCellKind(rowType, columnType, this.Type);

                    // A missing value becomes an empty ArrayList for checkbox and sign-off cells
                    // and an empty string otherwise, so IsValueSame's casts and ToString calls get
                    // a value of the expected shape; an empty checkbox on one side against a
                    // checked one on the other then compares counts 0 and 1 and differs.
                    if (objValue == null)
                    {
                        switch (this.Type)
                        {
                            case CellType.CheckboxField:
                            case CellType.SignoffField:
                                objValue = new ArrayList();
                                break;
                            default:
                                objValue = string.Empty;
                                break;
                        }
                    }

                    if (bOriginal)
                        OriginalData = objValue;
                    else
                        ModifiedData = objValue;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Swaps the original and modified sides, both data and RTF, so the delta describes the
        /// change in the other direction; Type, Kind and the IDs are left alone, and calling it
        /// twice restores the first state.
        /// </summary>
        public void ReverseDelta()
        {
            try
            {
                // Switch values of original data and modified data
                object theObj = OriginalData;
                OriginalData = ModifiedData;
                ModifiedData = theObj;

                string theRtf = OriginalRtf;
                OriginalRtf = ModifiedRtf;
                ModifiedRtf = theRtf;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Builds the Data element with OriginalValue and ModifiedValue children shaped by the
        /// current Type; if anything throws, it logs and returns null.
        /// </summary>
        protected XmlNode DataXML(ref XmlDocument xmlMain)
        {
            using (FunctionTimer timer = new FunctionTimer(TraceLevel.Deep))
            {
                try
                {
                    XmlNode xmlData = xmlMain.CreateElement("Data");
                    switch (this.Type)
                    {
                        // Checkbox lists write one Val element per entry using its ToString text;
                        // a side that is not an ArrayList writes a single empty Val, which
                        // DataXML(XmlNode) reads back as a one-entry list holding an empty string.
                        case CellType.CheckboxField:
                            {
                                ArrayList lstOriginalData = OriginalData as ArrayList;
                                XmlNode xmlOriginalValue = xmlMain.CreateElement("OriginalValue");
                                if (lstOriginalData != null)
                                {
                                    for (int i = 0; i < lstOriginalData.Count; i++)
                                    {
                                        XmlNode xmlVal = xmlMain.CreateElement("Val");
                                        xmlVal.InnerText = lstOriginalData[i].ToString().ToString();
                                        xmlOriginalValue.AppendChild(xmlVal);
                                    }
                                }
                                else
                                {
                                    XmlNode xmlVal = xmlMain.CreateElement("Val");
                                    xmlVal.InnerText = string.Empty;
                                    xmlOriginalValue.AppendChild(xmlVal);
                                }
                                xmlData.AppendChild(xmlOriginalValue);

                                // The same local is reused for the modified side.
                                lstOriginalData = ModifiedData as ArrayList;
                                XmlNode xmlModifiedValue = xmlMain.CreateElement("ModifiedValue");
                                if (lstOriginalData != null)
                                {

                                    for (int i = 0; i < lstOriginalData.Count; i++)
                                    {
                                        XmlNode xmlVal = xmlMain.CreateElement("Val");
                                        xmlVal.InnerText = lstOriginalData[i].ToString().ToString();
                                        xmlModifiedValue.AppendChild(xmlVal);
                                    }
                                }
                                else
                                {
                                    XmlNode xmlVal = xmlMain.CreateElement("Val");
                                    xmlVal.InnerText = string.Empty;
                                    xmlModifiedValue.AppendChild(xmlVal);
                                }
                                xmlData.AppendChild(xmlModifiedValue);
                            }
                            break;
                        // Each sign-off's own XML node is placed inside a Val, so reading takes
                        // the Val's first child to rebuild it.
                        case CellType.SignoffField:
                            {
                                ArrayList lstOriginalData = OriginalData as ArrayList;
                                XmlNode xmlOriginalValue = xmlMain.CreateElement("OriginalValue");
                                if (lstOriginalData != null)
                                {
                                    foreach (WorkpaperSignoff so in lstOriginalData)
                                    {
                                        XmlNode xml = xmlMain.CreateElement("Val");
                                        xml.InnerXml = so.XmlNodeData.OuterXml;
                                        xmlOriginalValue.AppendChild(xml);
                                    }
                                }
                                else
                                {
                                    XmlNode xmlVal = xmlMain.CreateElement("Val");
                                    xmlVal.InnerText = string.Empty;
                                    xmlOriginalValue.AppendChild(xmlVal);
                                }
                                xmlData.AppendChild(xmlOriginalValue);

                                lstOriginalData = ModifiedData as ArrayList;
                                XmlNode xmlModifiedValue = xmlMain.CreateElement("ModifiedValue");
                                if (lstOriginalData != null)
                                {
                                    foreach (WorkpaperSignoff so in lstOriginalData)
                                    {
                                        XmlNode xml = xmlMain.CreateElement("Val");
                                        xml.InnerXml = so.XmlNodeData.OuterXml;
                                        xmlModifiedValue.AppendChild(xml);
                                    }
                                }
                                else
                                {
                                    XmlNode xmlVal = xmlMain.CreateElement("Val");
                                    xmlVal.InnerText = string.Empty;
                                    xmlModifiedValue.AppendChild(xmlVal);
                                }
                                xmlData.AppendChild(xmlModifiedValue);
                            }
                            break;
                        // Other types store the value's ToString text, with null written as empty,
                        // so the value comes back from XML as a string whatever its earlier type.
                        default:
                            {
                                XmlNode xmlOriginalValue = xmlMain.CreateElement("OriginalValue");
                                xmlOriginalValue.InnerText = OriginalData != null ? OriginalData.ToString() : string.Empty;
                                xmlData.AppendChild(xmlOriginalValue);
                                xmlOriginalValue = xmlMain.CreateElement("ModifiedValue");
                                xmlOriginalValue.InnerText = ModifiedData != null ? ModifiedData.ToString() : string.Empty;
                                xmlData.AppendChild(xmlOriginalValue);
                            }
                            break;
                    }
                    return xmlData;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// Reverse of DataXML(ref XmlDocument): fills OriginalData and ModifiedData from a Data
        /// element according to the current Type, so Type must be set first, as XML(XmlNode) does.
        /// A missing OriginalValue or ModifiedValue child throws, is logged, and leaves any side
        /// already set.
        /// </summary>
        protected void DataXML(XmlNode xmlData)
        {
            using (FunctionTimer timer = new FunctionTimer(TraceLevel.Deep))
            {
                try
                {
                    switch (Type)
                    {
                        case CellType.CheckboxField:
                            {
                                // Checkbox entries come back as strings from each Val's text; for
                                // example, Val "Yes" and Val "No" give the ArrayList {"Yes","No"}.
                                XmlNodeList nodelstVal = xmlData.SelectSingleNode("OriginalValue").SelectNodes("Val");
                                ArrayList lstList = new ArrayList();
                                foreach (XmlNode xmlVal in nodelstVal)
                                    lstList.Add(xmlVal.InnerText);
                                OriginalData = lstList;

                                nodelstVal = xmlData.SelectSingleNode("ModifiedValue").SelectNodes("Val");
                                lstList = new ArrayList();
                                foreach (XmlNode xmlVal in nodelstVal)
                                    lstList.Add(xmlVal.InnerText);
                                ModifiedData = lstList;
                            }
                            break;
                        case CellType.SignoffField:
                            {
                                XmlNodeList nodelstVal = xmlData.SelectSingleNode("OriginalValue").SelectNodes("Val");
                                ArrayList lstList = new ArrayList();
                                foreach (XmlNode xmlVal in nodelstVal)
                                {
                                    // The first child of each Val is the sign-off node written by
                                    // DataXML, and it is handed to WorkpaperSignoff to rebuild the
                                    // object.
                                    XmlNode xmlSOData = xmlVal.FirstChild;
                                    lstList.Add(new WorkpaperSignoff(ref xmlSOData, null));
                                }
                                OriginalData = lstList;

                                nodelstVal = xmlData.SelectSingleNode("ModifiedValue").SelectNodes("Val");
                                lstList = new ArrayList();
                                foreach (XmlNode xmlVal in nodelstVal)
                                {
                                    XmlNode xmlSOData = xmlVal.FirstChild;
                                    lstList.Add(new WorkpaperSignoff(ref xmlSOData, null));
                                }
                                ModifiedData = lstList;
                            }
                            break;
                        default:
                            // Non-list types come back as strings.
                            OriginalData = xmlData.SelectSingleNode("OriginalValue").InnerText;
                            ModifiedData = xmlData.SelectSingleNode("ModifiedValue").InnerText;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion

        #region Public IXMLData Methods

        /// <summary>
        /// Write this object into a xml node
        /// </summary>
        /// <param name="xmlMain">A container document</param>
        /// <returns>Returns the node containing this object</returns>
        public virtual XmlNode XML(ref XmlDocument xmlMain)
        {
            // Writes a CellDelta element: the identifying fields and enums as attributes, then
            // OriginalRTF, ModifiedRTF and Data children in that order, using the names
            // XML(XmlNode) reads. On an exception it logs and returns null.
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    XmlElement xmlData = xmlMain.CreateElement("CellDelta");
                    // Enum values are stored by name, for example CellType.CheckboxField as
                    // "CheckboxField", which XML(XmlNode) parses back.
                    xmlData.SetAttribute("Type", Type.ToString());
                    xmlData.SetAttribute("ID", ID);
                    xmlData.SetAttribute("ColumnGUID", GUID);
                    xmlData.SetAttribute("ColumnType", ColumnType.ToString());
                    xmlData.SetAttribute("Kind", Kind.ToString());
                    xmlData.SetAttribute("AssociateListID", this.AssociateListID);

                    XmlElement xmlNode = xmlMain.CreateElement("OriginalRTF");
                    xmlNode.InnerText = this.OriginalRtf;
                    xmlData.AppendChild(xmlNode);
                    xmlNode = xmlMain.CreateElement("ModifiedRTF");
                    xmlNode.InnerText = this.ModifiedRtf;
                    xmlData.AppendChild(xmlNode);

                    xmlData.AppendChild(DataXML(ref xmlMain));
                    return xmlData;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;

            }
        }

        /// <summary>
        /// Build this object from a xml node
        /// </summary>
        /// <param name="xmlData">The node conatining the data</param>
        public virtual void XML(XmlNode xmlData)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // Enum names are parsed ignoring case. Type is set before the DataXML call at
                    // the end because it decides how the Data child is read. A missing attribute
                    // or child throws, is logged, and the remaining fields keep their previous
                    // values.
                    Type = (CellType)Enum.Parse(typeof(CellType), xmlData.Attributes["Type"].InnerText, true);
                    ID = xmlData.Attributes["ID"].InnerText;
                    GUID = xmlData.Attributes["ColumnGUID"].InnerText;
                    Kind = (CellKind)Enum.Parse(typeof(CellKind), xmlData.Attributes["Kind"].InnerText, true);
                    ColumnType = (ColumnType)Enum.Parse(typeof(ColumnType), xmlData.Attributes["ColumnType"].InnerText, true);
                    AssociateListID = xmlData.Attributes["AssociateListID"].InnerText;

                    OriginalRtf = xmlData.SelectSingleNode("OriginalRTF").InnerText;
                    ModifiedRtf = xmlData.SelectSingleNode("ModifiedRTF").InnerText;

                    DataXML(xmlData.SelectSingleNode("Data"));
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// A collection of cell deltas
    /// </summary>
    public class CellDeltaList : BaseDeltaList
    {
        #region Constructors

        public CellDeltaList(IObjectCreator objObjectCreator)
            : base(objObjectCreator)
        {
        }

        #endregion


        #region Indexed Accessor

        /// <summary>
        /// Accessor by cell id and cell type
        /// </summary>
        /// <param name="sID">Cell id</param>
        /// <param name="cellType">Cell type</param>
        /// <returns>Reference to the object mapping to the cell id and type</returns>
        public CellDelta this[string sID, CellType cellType]
        {
            // Linear search that returns the first delta whose trimmed, upper-cased ID equals
            // sID's and whose Type matches exactly; sID " c7 " finds a delta with ID "C7" only if
            // the types also agree. Returns null when nothing matches or when an exception, such
            // as a null ID, is logged.
            get
            {
                using (FunctionTimer timer = new FunctionTimer())
                {
                    try
                    {
                        foreach (CellDelta child in this)
                            if (child.ID.Trim().ToUpper() == sID.Trim().ToUpper() && (child.Type == cellType))
                                return child;
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                    return null;
                }
            }
        }

        #endregion

        #region Deep copy

        /// <summary>
        /// Drops every delta whose two sides IsValueSame judges equal, leaving only cells that
        /// changed; deltas whose comparison throws count as changed and stay.
        /// </summary>
        public void RemoveUnchangedCells()
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // Walking from the end keeps RemoveAt from shifting entries not yet visited;
                    // with three items where indices 2 and 0 are unchanged, index 2 is removed
                    // first, then 0, and index 1 is never skipped.
                    for (int i = Count - 1; i >= 0; -- i)
                    {
                        if (((CellDelta)this[i]).IsValueSame())
                            RemoveAt(i);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Reverses every delta in place.
        /// </summary>
        public void ReverseDelta()
        {
            using (FunctionTimer timer = new FunctionTimer(TraceLevel.Deep))
            {
                try
                {
                    foreach (CellDelta objCellDelta in this)
                        objCellDelta.ReverseDelta();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion

        #region Public IXMLData Methods

        /// <summary>
        /// Write this object into a xml node
        /// </summary>
        /// <param name="xmlMain">A container document</param>
        /// <returns>Returns the node containing this object</returns>
        public XmlNode XML(ref XmlDocument xmlMain)
        {
            // Emits a CellDeltaList element with one CellDelta child per delta in list order;
            // RowDelta treats an element with no children as a row with no cell changes.
            using (FunctionTimer timer = new FunctionTimer(TraceLevel.Deep))
            {
                try
                {
                    XmlNode xmlResult = xmlMain.CreateElement("CellDeltaList");
                    foreach (CellDelta objCellDelta in this)
                        xmlResult.AppendChild(objCellDelta.XML(ref xmlMain));

                    return xmlResult;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Build this object from a xml node
        /// </summary>
        /// <param name="xmlData">The node conatining the data</param>
        public void XML(XmlNode xmlData)
        {
            using (FunctionTimer timer = new FunctionTimer(TraceLevel.Deep))
            {
                try
                {
                    // Clears the list and rebuilds it from each CellDelta child, creating each
                    // delta through ObjectCreator; CellDelta.XML logs its own failures, so a
                    // malformed child is still added with whatever fields it managed to read.
                    XmlNodeList xmlSubNodes = xmlData.SelectNodes("CellDelta");
                    CellDelta objCellDelta = null;
                    Clear();
                    foreach (XmlNode xml in xmlSubNodes)
                    {
                        objCellDelta = ObjectCreator.CreateCellDelta();
                        objCellDelta.XML(xml);
                        Add(objCellDelta);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion
    }
}
