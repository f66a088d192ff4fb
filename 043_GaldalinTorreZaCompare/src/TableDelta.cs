using System;
using System.ComponentModel;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;
using Galdalin.CommonLibrary;

namespace Galdalin.TorreZa.Compare
{
    /// <summary>
    /// An Delta to a table.
    /// </summary>
    public class TableDelta : BaseDelta
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="TableDelta"/> class.
        /// </summary>
        public TableDelta(IObjectCreator objObjectCreator) : base(objObjectCreator)
        {
            // Every flag starts false and the status starts Unchanged, so a table that is never
            // compared counts as unchanged.
            RowDeltaList = objObjectCreator.CreateRowDeltaList();
            this.DeltaStatus = DeltaStatus.Unchanged;
            this.HasInsertedCustomization = false;
            this.HasDeletedCustomization = false;
            this.HasModifiedCustomization = false;
            this.HasFormatCustomization = false;
        }

        /// <summary>
        /// Gets or sets the row delta list.
        /// </summary>
        /// <value>The row delta list.</value>
        public RowDeltaList RowDeltaList { get; set; }

        /// <summary>
        /// Gets or sets the delta status.
        /// </summary>
        /// <value>The delta status.</value>
        public DeltaStatus DeltaStatus { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has inserted customization.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has inserted customization; otherwise, <c>false</c>.
        /// </value>
        public bool HasInsertedCustomization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has deleted customization.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has deleted customization; otherwise, <c>false</c>.
        /// </value>
        public bool HasDeletedCustomization { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has modified customization.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has modified customization; otherwise, <c>false</c>.
        /// </value>
        public bool HasModifiedCustomization { get; set; }
		
		/// <summary>
        /// Gets or sets a value indicating whether this instance has format customization.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has format customization; otherwise, <c>false</c>.
        /// </value>
        public bool HasFormatCustomization { get; set; }

        /// <summary>
        /// Generates the delta.
        /// </summary>
        /// <param name="xmlTemplateTableNode">The XML template table node.</param>
        /// <param name="xmlWpTableNode">The XML wp table node.</param>
        /// <param name="bKeepAnswer">if set to <c>true</c> [b keep answer].</param>
        /// <param name="bKeepComment">if set to <c>true</c> [b keep comment].</param>
        /// <param name="bKeepCustomization">if set to <c>true</c> [b keep customization].</param>
        /// <param name="bIsGUIDBased">if set to <c>true</c> [b is GUID based].</param>
        public void GenerateDelta(XmlNode xmlTemplateTableNode, XmlNode xmlWpTableNode, bool bKeepAnswer, bool bKeepComment, bool bKeepCustomization, bool bIsGUIDBased)
        {
            using (new FunctionTimer(3))
            {
                try
                {
                    // Rows are read from the "rows" child of each table node and columns only from
                    // the working copy, so both tables are compared using the working copy's
                    // column types.
                    XmlNodeList templateTableNodesList = xmlTemplateTableNode.SelectSingleNode("rows").SelectNodes("row");
                    XmlNodeList wpTableNodesList = xmlWpTableNode.SelectSingleNode("rows").SelectNodes("row");
                    XmlNodeList xmlColumnNodeList = xmlWpTableNode.SelectSingleNode("columns").SelectNodes("column");
                    ColumnDeltaList lstColumnTypes = ObjectCreator.CreateColumnDeltaList();

					// The flags are reset on each run so results from an earlier comparison do not
					// carry over.
					HasModifiedCustomization = false;
                    HasDeletedCustomization = false;
                    HasInsertedCustomization = false;
					HasFormatCustomization = false;
					
                    lstColumnTypes.ReadColumnTypes(xmlColumnNodeList);

                    // Clearing first matters because FindAllAddedRows looks up the rows that
                    // FindAllModifiedAndDeletedRows just added to this list.
                    this.RowDeltaList.Clear();
					
                    // The order is required: the first pass records every template row, and the
                    // second pass treats any working-copy row not found among them as inserted,
                    // then drops the unchanged ones.
                    FindAllModifiedAndDeletedRows(templateTableNodesList, wpTableNodesList, lstColumnTypes, bKeepAnswer, bKeepComment, bKeepCustomization, bIsGUIDBased);
                    FindAllAddedRows(templateTableNodesList, wpTableNodesList, lstColumnTypes, bKeepAnswer, bKeepComment, bKeepCustomization, bIsGUIDBased);

                    // HasFormatCustomization does not affect the status, so a table is Modified
                    // only if a row was inserted, modified or deleted.
                    this.DeltaStatus = ((!HasInsertedCustomization) && (!HasModifiedCustomization) && (!HasDeletedCustomization)) ?
                        DeltaStatus.Unchanged : DeltaStatus.Modified;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Finds all modified and deleted rows.
        /// </summary>
        /// <param name="xmlTemplateRowNodeList">The XML template row node list.</param>
        /// <param name="xmlWpRowNodeList">The XML wp row node list.</param>
        /// <param name="bKeepAnswer">if set to <c>true</c> [b keep answer].</param>
        /// <param name="bKeepComment">if set to <c>true</c> [b keep comment].</param>
        /// <param name="bKeepCustomization">if set to <c>true</c> [b keep customization].</param>
        /// <param name="bIsGUIDBased">if set to <c>true</c> [b is GUID based].</param>
        protected void FindAllModifiedAndDeletedRows(XmlNodeList xmlTemplateRowNodeList, XmlNodeList xmlWpRowNodeList, ColumnDeltaList lstColumnTypes, bool bKeepAnswer, bool bKeepComment, bool bKeepCustomization, bool bIsGUIDBased)
        {
            using (new FunctionTimer(3))
            {
                try
                {
                    bool flagFound = false;
                    RowDelta RowDelta = null;
                    int iWpRowIndex = -1;
                    string sTemplateSearchString = string.Empty;

                    for (int templateRowIndex = 0; templateRowIndex < xmlTemplateRowNodeList.Count; templateRowIndex++)
                    {
                        flagFound = false;
                        RowDelta = ObjectCreator.CreateRowDelta();

                        // A row without a rowGUID gets an empty GUID, while rowType and rowID are
                        // required and throw if they are missing.
                        RowDelta.GUID = (xmlTemplateRowNodeList[templateRowIndex].Attributes["rowGUID"] != null) ? (xmlTemplateRowNodeList[templateRowIndex].Attributes["rowGUID"].Value) : (string.Empty);
                        RowDelta.RowType = (RowType)System.Enum.Parse(typeof(RowType), xmlTemplateRowNodeList[templateRowIndex].Attributes["rowType"].Value);
                        RowDelta.ID = xmlTemplateRowNodeList[templateRowIndex].Attributes["rowID"].InnerText;

                        // Keys are compared after trimming and upper-casing, so " abc" and "ABC"
                        // match.
                        sTemplateSearchString = this.GetRowSearchString(xmlTemplateRowNodeList[templateRowIndex], bIsGUIDBased).Trim().ToUpper();

                        // First the working-copy row at the same position is tried, which avoids
                        // the full scan when rows line up. If the working copy has fewer rows,
                        // this index throws and the trace handler ends the pass.
                        iWpRowIndex = templateRowIndex;
                        if (sTemplateSearchString == 
                            this.GetRowSearchString(xmlWpRowNodeList[iWpRowIndex], bIsGUIDBased).ToUpper().Trim())
                            flagFound = true;
                        else
                        {
                            // On a mismatch, the scan takes the first working-copy row with the
                            // same key, so duplicate keys always match the earliest row.
                            iWpRowIndex = 0;
                            for (; iWpRowIndex < xmlWpRowNodeList.Count; iWpRowIndex++)
                            {
                                if (sTemplateSearchString == this.GetRowSearchString(xmlWpRowNodeList[iWpRowIndex], bIsGUIDBased).ToUpper().Trim())
                                {
                                    flagFound = true;
                                    break;
                                }
                            }
                        }

                        if (!flagFound)
                        {
                            // Deleted
                            RowDelta.DeltaStatus = DeltaStatus.Deleted;
                            // A deleted row still loads its template cells so the delta can
                            // recreate it when reversed.
                            RowDelta.ReadCellData(xmlTemplateRowNodeList[templateRowIndex].SelectSingleNode("cells").ChildNodes, lstColumnTypes, true, bKeepAnswer, bKeepComment, bKeepCustomization, bIsGUIDBased);
                            HasDeletedCustomization = true;
                        }
                        else
                        {
                            RowDelta.ReadCellData(xmlTemplateRowNodeList[templateRowIndex].SelectSingleNode("cells").ChildNodes, lstColumnTypes, true, bKeepAnswer, bKeepComment, bKeepCustomization, bIsGUIDBased);
                            // The template cells are read first with true and the working-copy
                            // cells second with false, then cells that are equal on both sides are
                            // dropped; an empty cell list means the row is unchanged.
                            RowDelta.ReadCellData(xmlWpRowNodeList[iWpRowIndex].SelectSingleNode("cells").ChildNodes, lstColumnTypes, false, bKeepAnswer, bKeepComment, bKeepCustomization, bIsGUIDBased);
                            RowDelta.CellDeltaList.RemoveUnchangedCells();
                            RowDelta.DeltaStatus = (RowDelta.CellDeltaList.Count == 0) ? DeltaStatus.Unchanged : DeltaStatus.Modified;

                            if (RowDelta.DeltaStatus == DeltaStatus.Modified)
						    {
                                HasModifiedCustomization = true;
							    // The format flag only accumulates; once any modified row sets it,
							    // it stays true.
							    HasFormatCustomization = HasFormatCustomization || RowDelta.HasFormatCustomization;
						    }
                        }

                        // Unchanged rows are added too, because FindAllAddedRows needs them to
                        // recognise rows that already exist before it removes them.
                        this.RowDeltaList.Add(RowDelta);
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Finds all added rows.
        /// </summary>
        /// <param name="xmlTemplateRowNodeList">The XML template row node list.</param>
        /// <param name="xmlWpRowNodeList">The XML wp row node list.</param>
        /// <param name="bKeepAnswer">if set to <c>true</c> [b keep answer].</param>
        /// <param name="bKeepComment">if set to <c>true</c> [b keep comment].</param>
        /// <param name="bKeepCustomization">if set to <c>true</c> [b keep customization].</param>
        /// <param name="bIsGUIDBased">if set to <c>true</c> [b is GUID based].</param>
        protected void FindAllAddedRows(XmlNodeList xmlTemplateRowNodeList, XmlNodeList xmlWpRowNodeList, ColumnDeltaList lstColumnTypes, bool bKeepAnswer, bool bKeepComment, bool bKeepCustomization, bool bIsGUIDBased)
        {
            using (new FunctionTimer(3))
            {
                try
                {
                    RowDelta RowDelta = null;
                    string rowGUID = string.Empty;
                    string rowID = string.Empty;
                    RowType rowType = RowType.Undefined;
                    RowIdentifier PreviousRowIdentifier = ObjectCreator.CreateRowIdentifier();
                    RowIdentifier NextRowIdentifier = ObjectCreator.CreateRowIdentifier();
                    int iNextRowindex = 0;

                    for (int iWpRowIndex = 0; iWpRowIndex < xmlWpRowNodeList.Count; iWpRowIndex++)
                    {
                        rowGUID = (xmlWpRowNodeList[iWpRowIndex].Attributes["rowGUID"] != null) ? (xmlWpRowNodeList[iWpRowIndex].Attributes["rowGUID"].Value) : (string.Empty);
                        rowType = (RowType)System.Enum.Parse(typeof(RowType), xmlWpRowNodeList[iWpRowIndex].Attributes["rowType"].Value);
                        rowID = xmlWpRowNodeList[iWpRowIndex].Attributes["rowID"].InnerText;

                        // The lookup uses the GUID only when comparing by GUID and the row has a
                        // non-blank GUID; otherwise it uses the ID and row type.
                        if (bIsGUIDBased && rowGUID.Trim() != string.Empty)
                            RowDelta = this.RowDeltaList[rowGUID] as RowDelta;
                        else
                            RowDelta = this.RowDeltaList[rowID, rowType];

                        // A working-copy row with no template counterpart is treated as inserted.
                        if (RowDelta == null)
                        {
                            // Inserted
                            RowDelta = ObjectCreator.CreateRowDelta();
                            RowDelta.GUID = rowGUID;
                            RowDelta.RowType = rowType;
                            RowDelta.ID = rowID;

                            RowDelta.DeltaStatus = DeltaStatus.Inserted;
                            RowDelta.ReadCellData(xmlWpRowNodeList[iWpRowIndex].SelectSingleNode("cells").ChildNodes, lstColumnTypes, true, bKeepAnswer, bKeepComment, bKeepCustomization, bIsGUIDBased);

                            // The absolute position plus the previous and next neighbours let the
                            // insertion be placed again later. For example, a row at index 3 of 5
                            // records row 2 as previous and row 4 as next.
                            RowDelta.AbsolutePositionIndex = iWpRowIndex;
                            RowDelta.PreviousRowIdentifier = PreviousRowIdentifier;
                            // A new identifier is created after handing the old one over;
                            // otherwise the assignments at the end of the loop would overwrite the
                            // neighbour just stored.
                            PreviousRowIdentifier = ObjectCreator.CreateRowIdentifier();

                            // For the last row, the next identifier keeps its defaults: an empty
                            // GUID and ID, Unknown type and index -1.
                            if (xmlWpRowNodeList.Count > (iWpRowIndex + 1))
                            {
                                iNextRowindex = iWpRowIndex + 1;
                                NextRowIdentifier = ObjectCreator.CreateRowIdentifier();
                                NextRowIdentifier.GUID = xmlWpRowNodeList[iNextRowindex].Attributes["rowGUID"] != null
                                    ? (xmlWpRowNodeList[iNextRowindex].Attributes["rowGUID"].Value)
                                    : (string.Empty);

                                NextRowIdentifier.ID = xmlWpRowNodeList[iNextRowindex].Attributes["rowID"].InnerText;
                                NextRowIdentifier.RowType = (RowType)System.Enum.Parse(typeof(RowType), xmlWpRowNodeList[iNextRowindex].Attributes["rowType"].Value);
                                NextRowIdentifier.Index = iNextRowindex;
                            }

                            RowDelta.NextRowIdentifier = NextRowIdentifier;
                            // The next neighbour is recreated for the same reason as the previous
                            // one: each inserted row must keep its own instance.
                            NextRowIdentifier = ObjectCreator.CreateRowIdentifier();

                            this.RowDeltaList.Add(RowDelta);
                            this.HasInsertedCustomization = true;
                            // Once the format flag is true it stays true; otherwise it takes this
                            // row's value.
                            this.HasFormatCustomization = HasFormatCustomization ? HasFormatCustomization : RowDelta.HasFormatCustomization;
                        }
                        else if (RowDelta.DeltaStatus == DeltaStatus.Unchanged)
                            this.RowDeltaList.Remove(RowDelta);

                        // The previous neighbour is updated for every working-copy row, so an
                        // inserted row records its true preceding row whether or not that row
                        // changed.
                        PreviousRowIdentifier.GUID = rowGUID;
                        PreviousRowIdentifier.ID = rowID;
                        PreviousRowIdentifier.RowType = rowType;
                        PreviousRowIdentifier.Index = iWpRowIndex;
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Gets the row search string.
        /// </summary>
        /// <param name="xmlRowNode">The XML row node.</param>
        /// <param name="bIsGUIDBased">if set to <c>true</c> [b is GUID based].</param>
        /// <returns></returns>
        protected string GetRowSearchString( XmlNode xmlRowNode, bool bIsGUIDBased)
        {
            using (new FunctionTimer())
            {
                string sReturn = string.Empty;
                try
                {
                    // GUID-based matching falls back to "rowType:rowID" for a row without a
                    // rowGUID, for example "Question:12". If the attributes are missing, the
                    // result is an empty string.
                    if (bIsGUIDBased && (xmlRowNode.Attributes["rowGUID"] != null))
                         sReturn = xmlRowNode.Attributes["rowGUID"].InnerText;
                    else
                        sReturn = xmlRowNode.Attributes["rowType"].InnerText + ":" + xmlRowNode.Attributes["rowID"].InnerText;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                return sReturn;
            }
        }
        
        /// <summary>
        /// Reverses the delta.
        /// </summary>
        public void ReverseDelta()
        {
            try
            {
                // Only Inserted and Deleted swap; Unchanged and Modified stay as they are.
                switch (this.DeltaStatus)
                {
                    case DeltaStatus.Deleted:
                        DeltaStatus = DeltaStatus.Inserted;
                        break;

                    case DeltaStatus.Inserted:
                        DeltaStatus = DeltaStatus.Deleted;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region XML Methods

        /// <summary>
        /// XMLs the specified XML doc.
        /// </summary>
        /// <param name="xmlMain">The XML doc.</param>
        /// <returns>XML node representing an object instance.</returns>
        public virtual XmlNode XML(ref XmlDocument xmlMain)
        {
            using (new FunctionTimer(3))
            {
                try
                {
                    // A table is written only if it has row deltas or is itself Deleted; otherwise
                    // null is returned and the list writer skips it.
                    XmlNode xmlRowDeltaList = this.RowDeltaList.XML(ref xmlMain);
                    if ((xmlRowDeltaList.ChildNodes.Count > 0) ||
                        (this.DeltaStatus == DeltaStatus.Deleted))
                    {
                        XmlElement xmlTableDelta = xmlMain.CreateElement("TableDelta");
                        xmlTableDelta.SetAttribute("GUID", GUID);
                        xmlTableDelta.SetAttribute("ID", ID);
                        xmlTableDelta.SetAttribute("DeltaStatus", this.DeltaStatus.ToString());
                        // HasFormatCustomization is not written, so it reads back as false after
                        // loading.
                        xmlTableDelta.SetAttribute("HasDeletedCustomization", this.HasDeletedCustomization.ToString());
                        xmlTableDelta.SetAttribute("HasInsertedCustomization", this.HasInsertedCustomization.ToString());
                        xmlTableDelta.SetAttribute("HasModifiedCustomization", this.HasModifiedCustomization.ToString());
                        xmlTableDelta.AppendChild(xmlRowDeltaList);
                        return xmlTableDelta;
                    }
                    else
                        return null;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// XMLs the specified XML data.
        /// </summary>
        /// <param name="xmlData">The XML data.</param>
        public virtual void XML(XmlNode xmlData)
        {
            using (new FunctionTimer(3))
            {
                try
                {
                    this.GUID = xmlData.Attributes["GUID"].InnerText;
                    this.ID = xmlData.Attributes["ID"].InnerText;
                    this.DeltaStatus = (DeltaStatus)System.Enum.Parse(typeof(DeltaStatus), xmlData.Attributes["DeltaStatus"].InnerText, true);
                    this.HasDeletedCustomization = bool.Parse(xmlData.Attributes["HasDeletedCustomization"].InnerText);
                    this.HasInsertedCustomization = bool.Parse(xmlData.Attributes["HasInsertedCustomization"].InnerText);
                    this.HasModifiedCustomization = bool.Parse(xmlData.Attributes["HasModifiedCustomization"].InnerText);

                    // The row list is cleared before loading so rows from an earlier state do not
                    // mix with the loaded ones.
                    this.RowDeltaList.Clear();
                    this.RowDeltaList.XML(xmlData.SelectSingleNode("RowDeltaList"));
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion

        /// <summary>
        /// Generates the GUID from the ID.
        /// </summary>
        /// <param name="ID">The ID.</param>
        /// <returns>GUID value.</returns>
        public static System.Guid GenerateGUIDFromID(string ID)
        {
            System.ComponentModel.GuidConverter GC = new System.ComponentModel.GuidConverter();
            // The ID must already be GUID text; any other string makes the converter throw, and
            // this method has no handler for it.
            return (System.Guid)GC.ConvertFromString(ID);
        }
    }
}
