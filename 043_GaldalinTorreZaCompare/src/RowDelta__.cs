/*
 * Records how one row differs between two versions: its cell deltas, status, position and the
 * identifiers of its neighbouring rows, written to XML and read back. ReadCellData is called per
 * side to match each cell node to an existing CellDelta or to add a new one, filtered by cell kind
 * and the keep flags. ReverseDelta flips the direction of the change. RowDeltaList writes only
 * rows that are not Unchanged and whose cells or Deleted status produce output, and reading
 * rebuilds rows, identifiers and cell lists from the same element names.
 */
using System;
using System.Xml;
using Galdalin.TorreZa.DataAccess;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Compare
{
    /// <summary>
    /// Contains the delta information for the row
    /// </summary>
    public class RowDelta : BaseDelta
    {
        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        public RowDelta(IObjectCreator objObjectCreator)
            : base(objObjectCreator)
        {
            // The cell list comes from the object creator, status starts Unchanged and position at
            // -1; ReadCellData reads DeltaStatus when filtering cells, so the status must be set
            // before cells are read.
            this.CellDeltaList = objObjectCreator.CreateCellDeltaList();
            DeltaStatus = Compare.DeltaStatus.Unchanged;
            AbsolutePositionIndex = -1;
            RowType = RowType.Undefined;
            PreviousRowIdentifier = null;
            NextRowIdentifier = null;
            HasFormatCustomization = false;
        }

        #endregion

        #region Public Properties

        public CellDeltaList CellDeltaList { get; set; }

        public DeltaStatus DeltaStatus { get; set; }

        public RowType RowType { get; set; }

        /// <summary>
        /// Stays -1 until set; it is written and read back as an integer attribute.
        /// </summary>
        public int AbsolutePositionIndex { get; set; }

        /// <summary>
        /// Set by ReadCellData when a customized cell is kept.
        /// </summary>
        public bool HasFormatCustomization { get; set; }

        /// <summary>
        /// The identifier to identify the previous row in case deleted row is saved
        /// </summary>
        public RowIdentifier PreviousRowIdentifier { get; set; }

        /// <summary>
        /// The identifier to identify the next row in case deleted row is saved
        /// </summary>
        public RowIdentifier NextRowIdentifier { get; set; }

        #endregion

        #region Public

        /// <summary>
        /// For each cell node, finds the matching delta and fills this side of it (bIsOriginal), or
        /// creates a new delta. New deltas are filtered: answer, comment and customized cells are
        /// kept only if their keep flag is set or the row is Inserted, cells of kind None only for
        /// Inserted rows, and any other kind is kept. Only new deltas are filtered and an existing
        /// one is always updated, so the side read first decides which cells enter the list. An
        /// exception stops the loop and is logged, leaving earlier cells processed.
        /// </summary>
        public void ReadCellData(XmlNodeList xmlCellList, ColumnDeltaList lstColumnTypes, bool bIsOriginal, bool bKeepAnswer, bool bKeepComment, bool bKeepCustomization, bool bIsGUIDBased)
        {
            using (FunctionTimer timer = new FunctionTimer(TraceLevel.Deep))
            {
                try
                {
                    CellDelta objCellData = null;
                    bool bSkip = false;
                    ColumnType colType = ColumnType.Undefined;

                    foreach (XmlNode xmlCellNode in xmlCellList)
                    {
                        bSkip = false;
                        // GUID matching is used only when requested and the node carries colGUID;
                        // the delta and column type then come from the single-key indexers of the
                        // two lists.
                        if (bIsGUIDBased && xmlCellNode.Attributes["colGUID"] != null)
                        {
                            objCellData = (CellDelta)CellDeltaList[xmlCellNode.Attributes["colGUID"].Value];
                            colType = ((ColumnDelta)lstColumnTypes[xmlCellNode.Attributes["colGUID"].Value]).Type;
                        }
                        else
                        {
                            // Otherwise matching is by column ID and cell type, and the column
                            // type by a case-insensitive ID search. If no column matches, colType
                            // is Undefined.
                            objCellData = CellDeltaList[xmlCellNode.Attributes["colID"].Value,
                                (CellType)Enum.Parse(typeof(CellType), xmlCellNode.Attributes.GetNamedItem("cellType").Value, true)];
                            colType = ColumnType.Undefined;
                            foreach (ColumnDelta colTypePair in lstColumnTypes)
                            {
                                if (colTypePair.ID.Trim().ToUpper() == xmlCellNode.Attributes["colID"].Value.Trim().ToUpper())
                                {
                                    colType = colTypePair.Type;
                                    break;
                                }
                            }
                        }

                        if (objCellData != null)
                        {
                            // An existing delta only receives this side's value.
                            objCellData.ReadCellValue(xmlCellNode, bIsOriginal, RowType, colType);
                        }
                        else
                        {
                            objCellData = ObjectCreator.CreateCellDelta();
                            objCellData.ReadCellValue(xmlCellNode, bIsOriginal, RowType, colType);
                            // For example, a Comment cell with bKeepComment false in a Modified
                            // row is skipped, but the same cell in an Inserted row is kept.
                            switch (objCellData.Kind)
                            {
                                case CellKind.Answer:
                                    if (!bKeepAnswer && DeltaStatus != Compare.DeltaStatus.Inserted)
                                        bSkip = true;
                                    break;
                                case CellKind.Comment:
                                    if (!bKeepComment && DeltaStatus != Compare.DeltaStatus.Inserted)
                                        bSkip = true;
                                    break;
                                // A kept customized cell marks the row with
                                // HasFormatCustomization, whether the flag kept it or the row is
                                // Inserted.
                                case CellKind.Customized:
                                    if (!bKeepCustomization && DeltaStatus != Compare.DeltaStatus.Inserted)
                                        bSkip = true;
                                    else
                                        HasFormatCustomization = true;
                                    break;
                                case CellKind.None:
                                    bSkip = (DeltaStatus != Compare.DeltaStatus.Inserted);
                                    break;
                            }

                            if (!bSkip)
                                CellDeltaList.Add(objCellData);
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion

        #region Deep Copy

        /// <summary>
        /// Deleted and Inserted swap, since a row removed in one direction was added in the other,
        /// and Modified rows swap each cell's sides. Unchanged rows, and the cell data of inserted
        /// or deleted rows, are left as they are.
        /// </summary>
        public void ReverseDelta()
        {
            using (FunctionTimer timer = new FunctionTimer(TraceLevel.Deep))
            {
                try
                {
                    switch (DeltaStatus)
                    {
                        case Compare.DeltaStatus.Deleted:
                            DeltaStatus = Compare.DeltaStatus.Inserted;
                            break;
                        case Compare.DeltaStatus.Inserted:
                            DeltaStatus = Compare.DeltaStatus.Deleted;
                            break;
                        case Compare.DeltaStatus.Modified:
                            CellDeltaList.ReverseDelta();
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
            // Returns a RowDelta element only when the row has at least one cell delta or is
            // Deleted; otherwise it returns null, which RowDeltaList skips. The first cell-list
            // node serves only for that test, and a fresh one is built for appending.
            using (FunctionTimer timer = new FunctionTimer(TraceLevel.Deep))
            {
                try
                {
                    XmlNode xmlCellDelta = CellDeltaList.XML(ref xmlMain);

                    if (xmlCellDelta.ChildNodes.Count > 0 || DeltaStatus == Compare.DeltaStatus.Deleted)
                    {
                        XmlElement xmlResult = xmlMain.CreateElement("RowDelta");
                        xmlResult.SetAttribute("GUID", GUID);
                        xmlResult.SetAttribute("ID", ID);
                        xmlResult.SetAttribute("AbsolutePositionIndex", AbsolutePositionIndex.ToString());
                        xmlResult.SetAttribute("DeltaStatus", DeltaStatus.ToString());
                        xmlResult.SetAttribute("Type", RowType.ToString());
                        // Neighbouring-row identifiers are written only when present and their XML
                        // is not null, as PrevRowIdentifier and NextRowIdentifier children.
                        if (PreviousRowIdentifier != null)
                        {
                            XmlNode xmlPrevRowIdentifier = PreviousRowIdentifier.XML(ref xmlMain, "PrevRowIdentifier");
                            if (xmlPrevRowIdentifier != null)
                                xmlResult.AppendChild(xmlPrevRowIdentifier);
                        }
                        if (NextRowIdentifier != null)
                        {
                            XmlNode xmlNextRowIdentifier = NextRowIdentifier.XML(ref xmlMain, "NextRowIdentifier");
                            if (xmlNextRowIdentifier != null)
                                xmlResult.AppendChild(xmlNextRowIdentifier);
                        }

                        xmlResult.AppendChild(CellDeltaList.XML(ref xmlMain));
                        return xmlResult;
                    }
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
        /// <param name="xml">The node conatining the data</param>
        public virtual void XML(XmlNode xml)
        {
            // Reads the attributes back; AbsolutePositionIndex goes through Convert.ToInt32, so
            // non-numeric text throws, is logged, and stops the read. Identifiers are created only
            // when their child elements exist and otherwise keep their previous values.
            using (FunctionTimer timer = new FunctionTimer(TraceLevel.Deep))
            {
                try
                {
                    GUID = xml.Attributes["GUID"].InnerText;
                    ID = xml.Attributes["ID"].InnerText;
                    AbsolutePositionIndex = Convert.ToInt32(xml.Attributes["AbsolutePositionIndex"].InnerText);
                    RowType = (RowType)Enum.Parse(typeof(RowType), xml.Attributes["Type"].InnerText, true);
                    DeltaStatus = (DeltaStatus)Enum.Parse(typeof(DeltaStatus), xml.Attributes["DeltaStatus"].InnerText, true);

                    if (xml.SelectSingleNode("PrevRowIdentifier") != null)
                    {
                        PreviousRowIdentifier = ObjectCreator.CreateRowIdentifier();
                        PreviousRowIdentifier.XML(xml.SelectSingleNode("PrevRowIdentifier"));
                    }
                    if (xml.SelectSingleNode("NextRowIdentifier") != null)
                    {
                        NextRowIdentifier = ObjectCreator.CreateRowIdentifier();
                        NextRowIdentifier.XML(xml.SelectSingleNode("NextRowIdentifier"));
                    }

                    // Cells are reloaded from the CellDeltaList child, replacing any already held.
                    CellDeltaList.Clear();
                    CellDeltaList.XML(xml.SelectSingleNode("CellDeltaList"));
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
    /// A collection of row deltas
    /// </summary>
    public class RowDeltaList : BaseDeltaList
    {
        #region Constructors

        public RowDeltaList(IObjectCreator objObjectCreator)
            : base(objObjectCreator)
        {
        }

        #endregion


        #region Indexed Accessor

        /// <summary>
        /// Accessor by row id and row type
        /// </summary>
        /// <param name="sID">Row id</param>
        /// <param name="rowType">Row type</param>
        /// <returns>Reference to the object mapping to the row id and type</returns>
        public RowDelta this[string sID, RowType rowType]
        {
            // Same linear, trimmed, case-insensitive ID search as CellDeltaList, with RowType in
            // place of the cell type; returns null when nothing matches.
            get
            {
                using (FunctionTimer timer = new FunctionTimer())
                {
                    try
                    {
                        foreach (RowDelta child in this)
                            if (child.ID.Trim().ToUpper() == sID.Trim().ToUpper() && child.RowType == rowType)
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
        /// Reverses every row in place.
        /// </summary>
        public void ReverseDelta()
        {
            using (FunctionTimer timer = new FunctionTimer(TraceLevel.Deep))
            {
                try
                {
                    foreach (RowDelta objRowDelta in this)
                        objRowDelta.ReverseDelta();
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
            // Unchanged rows are skipped, and so are rows whose XML returns null; for rows that
            // are Unchanged, Deleted with no cells, and Modified with no cells, the list holds
            // only the Deleted row.
            using (FunctionTimer timer = new FunctionTimer(TraceLevel.Deep))
            {
                try
                {
                    XmlNode xmlResult = xmlMain.CreateElement("RowDeltaList");
                    XmlNode xmlRowDelta;
                    foreach (RowDelta objRowDelta in this)
                    {
                        if (objRowDelta.DeltaStatus != DeltaStatus.Unchanged)
                        {
                            xmlRowDelta = objRowDelta.XML(ref xmlMain);
                            if (xmlRowDelta != null)
                                xmlResult.AppendChild(xmlRowDelta);
                        }
                    }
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
            // Clears and rebuilds from each RowDelta child through ObjectCreator; RowDelta.XML
            // logs its own failures, so partly read rows are still added.
            using (FunctionTimer timer = new FunctionTimer(TraceLevel.Deep))
            {
                try
                {
                    XmlNodeList xmlSubNodes = xmlData.SelectNodes("RowDelta");
                    RowDelta objRowDelta = null;
                    Clear();
                    foreach (XmlNode xml in xmlSubNodes)
                    {
                        objRowDelta = ObjectCreator.CreateRowDelta();
                        objRowDelta.XML(xml);
                        Add(objRowDelta);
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
