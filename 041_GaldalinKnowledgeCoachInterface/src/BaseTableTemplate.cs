/*
 * Holds a table template made of row templates and columns, and turns the flat Rows list into a
 * cached tree. In that tree each row template sits under the template named by its ParentID or,
 * when the new-data-model flag is false, under the template whose DataReference its own contains.
 * Lookups search either the flat Rows or that tree. OverrideData applies table, row, column or
 * cell overrides from an XML string, and ResolveRelativeDataReferences rewrites the [TABLE], [ROW]
 * and [PARENTROW] placeholders in row and cell expressions. Serialize and Deserialize write and
 * read the table as one XML element with row and column children, and Deserialize refreshes the
 * header row text from the column descriptions.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    using Galdalin.CommonLibrary.Tracing;

    #region Class(es)
    #region CLASS : BASETABLETEMPLATE
    /// <summary>
    /// <para>This class is contains the data for Table Template </para>
    /// </summary>
    public class BaseTableTemplate : BaseElementTemplate
    {
        #region PRIVATE VARIABLES
        #region FOR BASE CLASSES
        /// <summary>
        /// Root row templates of the grouped tree; nested templates live in their parents'
        /// ChildList. Null until GroupTableTemplate first runs, then reused, and disposed and set
        /// to null in Dispose.
        /// </summary>
        private TableTemplateRowTemplateList m_GroupedTableTemplateRowTemplateList;
        #endregion private variables
        #endregion PRIVATE VARIABLES

        #region PUBLIC
        /// <summary>
        /// Sets every string property except OnGenerateDiagnosticsRule to empty and creates empty
        /// Rows and Columns lists; Type keeps its enum default until Deserialize or an override
        /// sets it.
        /// </summary>
        public BaseTableTemplate()
        {
            this.ElementType = Galdalin.KnowledgeCoach.Interface.ElementType.Table;
            this.Name = string.Empty;
            this.Description = string.Empty;
            this.Columns = new TableTemplateColumnList();
            this.Rows = new TableTemplateRowTemplateList();
            this.HideConditionalExpression = string.Empty;
            this.TableTemplateOpenXML = string.Empty;
            this.TableTemplateStructureID = string.Empty;
            this.TableDefinitionId = string.Empty;
            this.TableDefinationOverrideDataXML = string.Empty;
        }

        #region PROPERTIES
        /// <summary>
        /// Gets or sets the Type of the Table
        /// </summary>
        public TemplateTableType Type { get; set; }

        /// <summary>
        /// Gets or sets the name of the table
        /// </summary>        
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description of the table
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the row templates.
        /// </summary>
        public TableTemplateRowTemplateList Rows { get; set; }

        /// <summary>
        /// Gets or sets the column templates
        /// </summary>
        public TableTemplateColumnList Columns { get; set; }

        /// <summary>
        /// Gets or sets the table in open xml format.
        /// </summary>
        public string TableTemplateOpenXML { get; set; }

        /// <summary>
        /// Gets or sets the TableTemplate StructureID.
        /// </summary>
        public string TableTemplateStructureID { get; set; }

        /// <summary>
        /// Not initialised by the constructor, so it stays null until Deserialize or an override
        /// sets it; ResolveRelativeDataReferences skips it while it is null.
        /// </summary>
        public string OnGenerateDiagnosticsRule { get; set; }

        /// <summary>
        /// holds the xml of table definition override
        /// </summary>
        public string TableDefinationOverrideDataXML { get; set; }

        /// <summary>
        /// Gets or sets the table definition id
        /// </summary>
        public string TableDefinitionId { get; set; }
        #endregion PROPERTIES

        #region METHODS
        /// <summary>
        /// <para>This method gets and caches the grouped table template.</para>
        /// </summary>
        /// <returns>The list of grouped table templates.</returns>
        public TableTemplateRowTemplateList GroupTableTemplate(bool doesTitleSupportNewDataModel)
        {
            try
            {
                // Once the tree holds at least one root it is returned as built, even if Rows has
                // changed since, and the flag passed on this call is not used; an empty tree is
                // rebuilt on every call.
                if (this.m_GroupedTableTemplateRowTemplateList != null && this.m_GroupedTableTemplateRowTemplateList.Count > 0)
                {
                    return this.m_GroupedTableTemplateRowTemplateList;
                }
                if (this.m_GroupedTableTemplateRowTemplateList == null)
                {
                    this.m_GroupedTableTemplateRowTemplateList = new TableTemplateRowTemplateList();
                }
                else
                {
                    // Reached only when the list exists but is empty.
                    this.m_GroupedTableTemplateRowTemplateList.Clear();
                }

                // Rows are placed in list order, and each search sees only rows placed earlier. A
                // row template is nested under its parent only if the parent comes before it in
                // Rows. Example: with Rows [A, B whose ParentID is A], B goes into A.ChildList;
                // with [B, A], B becomes a root because A has not been placed yet.
                for (Int32 iCounter = 0; iCounter < this.Rows.Count; iCounter++)
                {
                    this.FetchParent(this.Rows[iCounter], doesTitleSupportNewDataModel);
                }

                return this.m_GroupedTableTemplateRowTemplateList;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                // This method rethrows after logging; FetchParent(row, ...) logs its own
                // exceptions and does not rethrow them, so they never reach this catch.
                throw;
            }
        }

        /// <summary>
        /// Searches the subtree under parentRowTemp, checking parentRowTemp before its children,
        /// for the template that row should be added to, and returns null when this subtree should
        /// not take the row. A row with a ParentID is matched by ID; a row without one is matched
        /// by DataReference containment, or not at all when the new-data-model flag is set.
        /// </summary>
        private BaseTableTemplateRowTemplate FetchParent(BaseTableTemplateRowTemplate parentRowTemp, BaseTableTemplateRowTemplate row, Boolean doesTitleSupportNewDataModel)
        {
            try
            {
                BaseTableTemplateRowTemplate rowTemp = null;
                if (!string.IsNullOrEmpty(row.ParentID))
                {
                    // The match is checked before the children, so when several templates in this
                    // subtree share an ID, the one nearest its top wins.
                    if (ExtentionMethods.IsStringEqual(parentRowTemp.ID, row.ParentID))
                    {
                        return parentRowTemp;
                    }

                    // Every child subtree answers (with itself when it holds no match), so the
                    // search stops at the first child whose answer is the row's parent.
                    foreach (BaseTableTemplateRowTemplate item in parentRowTemp.ChildList)
                    {
                        rowTemp = this.FetchParent(item, row, doesTitleSupportNewDataModel);
                        if (ExtentionMethods.IsStringEqual(rowTemp.ID, row.ParentID))
                        {
                            break;
                        }
                    }

                    // Once a ParentID is set, this subtree is always claimed, either by a match,
                    // by the last child's answer or by parentRowTemp itself, so a row with an
                    // unmatched ParentID still attaches in the first eligible root's subtree.
                    if (rowTemp == null)
                    {
                        rowTemp = parentRowTemp;
                    }
                }
                else
                {
                    // With the new data model a row without a ParentID is never nested, so the
                    // caller makes it a root.
                    if (doesTitleSupportNewDataModel && string.IsNullOrEmpty(row.ParentID))
                    {
                        return null;
                    }

                    // Nests only when row's DataReference contains parentRowTemp's (ordinal,
                    // case-sensitive Contains) but differs from it after trimming and
                    // upper-casing, and row's is not blank. Example: parent "Sales.Items" and row
                    // "Sales.Items.Tax" nest; row "SALES.ITEMS" does not, and neither does
                    // "Sales.items.Tax", whose case differs. A template with an empty
                    // DataReference passes the Contains test for every row.
                    if (row.DataReference.Contains(parentRowTemp.DataReference)
                        && row.DataReference.Trim().ToUpper() != parentRowTemp.DataReference.Trim().ToUpper()
                        && row.DataReference.Trim() != string.Empty)
                    {
                        // Prefers the deepest match: the first child whose subtree accepts the row
                        // answers, and parentRowTemp itself is used only when none does.
                        foreach (BaseTableTemplateRowTemplate item in parentRowTemp.ChildList)
                        {
                            rowTemp = this.FetchParent(item, row, doesTitleSupportNewDataModel);
                            if (rowTemp != null)
                            {
                                break;
                            }
                        }

                        if (rowTemp == null)
                        {
                            rowTemp = parentRowTemp;
                        }
                    }
                }

                // Null here means the DataReference test failed, so the caller tries the next root
                // or makes the row a root.
                return rowTemp;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }

        /// <summary>
        /// This Method is used to groupring the table templates row.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private BaseTableTemplateRowTemplate FetchParent(BaseTableTemplateRowTemplate row, bool doesTitleSupportNewModel)
        {
            // Places one row template into the grouped tree, either in the ChildList of the
            // template found for it or in the root list when none is found. Always returns null,
            // and GroupTableTemplate ignores the result.
            try
            {
                BaseTableTemplateRowTemplate rowTemp = null;
                // The first entry of RowList decides the kind of template: an empty RowList or a
                // header first row makes the template a root without any search.
                BaseTableTemplateRow rowStructure = row.RowList.Count > 0 ? row.RowList[0] : null;

                if (rowStructure != null && rowStructure.Type != TemplateRowType.TableHeader)
                {
                    // Rows with neither a DataReference nor a ParentID are not grouped. Trim needs
                    // both to be non-null; a null one throws, is logged below, and the row is left
                    // out of the tree.
                    if (row.DataReference.Trim() != string.Empty || row.ParentID.Trim() != string.Empty)
                    {
                        foreach (BaseTableTemplateRowTemplate item in this.m_GroupedTableTemplateRowTemplateList)
                        {
                            rowStructure = item.RowList.Count > 0 ? item.RowList[0] : null;
                            // Header roots and roots without either key are skipped, so nothing is
                            // ever nested in their subtrees.
                            if (rowStructure != null && rowStructure.Type == TemplateRowType.TableHeader)
                            {
                                continue;
                            }

                            if (item.DataReference.Trim() == string.Empty && item.ParentID.Trim() == string.Empty)
                            {
                                continue;
                            }

                            // A root answers a ParentID row even without a match, so a later root
                            // that holds the parent still gets its turn; with no match anywhere the
                            // first eligible root's answer stands.
                            BaseTableTemplateRowTemplate answer = this.FetchParent(item, row, doesTitleSupportNewModel);
                            rowTemp = rowTemp ?? answer;
                            // A DataReference row takes the first non-null answer, while a
                            // ParentID row stops only on an ID match. Example: roots R1 and R2,
                            // with R2 holding child C, and a row whose ParentID is C. R1 answers
                            // itself and is kept, then R2's subtree answers C, which replaces it.
                            if (answer != null && (string.IsNullOrEmpty(row.ParentID) || ExtentionMethods.IsStringEqual(answer.ID, row.ParentID)))
                            {
                                rowTemp = answer;
                                break;
                            }
                        }
                    }
                }

                if (rowTemp == null)
                {
                    // Added as a new root, and later rows may then be nested under it.
                    this.m_GroupedTableTemplateRowTemplateList.Add(row);
                }
                else
                {
                    // The row object is shared: it stays in Rows and is now also reachable through
                    // its parent's ChildList.
                    rowTemp.ChildList.Add(row);
                }
            }
            catch (Exception exc)
            {
                // Logged but not rethrown, so GroupTableTemplate goes on with the next row.
                GaldalinTrace.WriteException(exc);
            }
            return null;
        }

        /// <summary>
        /// Appends to rowTemplateList, creating it when null. For an empty parentTemplateID it adds
        /// every root of the grouped tree; otherwise it adds the row template holding a row with
        /// that ID plus that template's direct children, but not grandchildren. Nothing is cleared
        /// first, so repeated calls add duplicates. The tree is built only when the field is null,
        /// so the flag matters only on that call. Exceptions are logged and swallowed, keeping
        /// whatever was appended.
        /// </summary>
        public void GetListofChildTemplateID(string parentTemplateID, TableTemplateRowTemplateList tableTemplateRowList, ref List<BaseTableTemplateRowTemplate> rowTemplateList, bool doesTitleSupportNewDataModel)
        {
            try
            {
                if (this.m_GroupedTableTemplateRowTemplateList == null)
                {
                    this.GroupTableTemplate(doesTitleSupportNewDataModel);
                }
                if (rowTemplateList == null)
                {
                    rowTemplateList = new List<BaseTableTemplateRowTemplate>();
                }
                // Only the exact empty string selects the roots; null goes to the lookup below.
                if (parentTemplateID == string.Empty)
                {
                    foreach (var rowItem in this.m_GroupedTableTemplateRowTemplateList)
                    {
                        rowTemplateList.Add(rowItem);
                    }
                }
                else
                {
                    BaseTableTemplateRowTemplate rowTemp = this.GetTableTemplateRowTemplate(this.m_GroupedTableTemplateRowTemplateList, parentTemplateID);
                    if (rowTemp != null)
                    {
                        rowTemplateList.Add(rowTemp);
                        if (rowTemp.ChildList != null)
                        {
                            foreach (BaseTableTemplateRowTemplate item in rowTemp.ChildList)
                            {
                                rowTemplateList.Add(item);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }

        /// <summary>
        /// Depth-first search: each template is tested through RowList.HasRowTemplate before its
        /// ChildList, and its whole subtree before its later siblings. Returns null when nothing
        /// matches or an exception is logged.
        /// </summary>
        private BaseTableTemplateRowTemplate GetTableTemplateRowTemplate(TableTemplateRowTemplateList m_GroupedTableTemplateRowTemplateList, string TemplateID)
        {
            try
            {
                foreach (BaseTableTemplateRowTemplate rowTemplate in m_GroupedTableTemplateRowTemplateList)
                {
                    if (rowTemplate.RowList.HasRowTemplate(TemplateID))
                    {
                        return rowTemplate;
                    }
                    else
                    {
                        if (rowTemplate.ChildList != null && rowTemplate.ChildList.Count > 0)
                        {
                            BaseTableTemplateRowTemplate rowTempTemp = this.GetTableTemplateRowTemplate(rowTemplate.ChildList, TemplateID);
                            if (rowTempTemp != null)
                            {
                                return rowTempTemp;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
            return null;
        }

        /// <summary>
        /// Searches the given tree for a template whose trimmed, upper-cased ID equals
        /// strRowContainterTemplateID, and answers whether that template's RowList holds a row with
        /// strRowTemplateID. False results when no container holds the row or when an exception is
        /// logged.
        /// </summary>
        public Boolean IsContainerTemplateExists(TableTemplateRowTemplateList rowTemplateList, String strRowContainterTemplateID, String strRowTemplateID)
        {
            try
            {
                Boolean IsFoundRowTemp = false;
                foreach (var rowItem in rowTemplateList)
                {
                    if (rowItem.ID.Trim().ToUpper().Equals(strRowContainterTemplateID.Trim().ToUpper()))
                    {
                        return IsTemplateIDExists(rowItem.RowList, strRowTemplateID);
                    }
                    else if (rowItem.ChildList != null)
                    {
                        // A match in this list ends the search of this list with its answer. A
                        // false coming back from a child list counts as no match, so later
                        // siblings, and any further template with the same ID among them, are
                        // still searched.
                        IsFoundRowTemp = IsContainerTemplateExists(rowItem.ChildList, strRowContainterTemplateID, strRowTemplateID);
                        if (IsFoundRowTemp)
                            return IsFoundRowTemp;
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
            return false;
        }

        /// <summary>
        /// Compares trimmed, upper-cased IDs, so " r1 " matches "R1".
        /// </summary>
        private Boolean IsTemplateIDExists(List<BaseTableTemplateRow> tabletemplateRowList, String RowTemplateID)
        {
            try
            {
                foreach (BaseTableTemplateRow rowItem in tabletemplateRowList)
                {
                    if (rowItem.ID.Trim().ToUpper().Equals(RowTemplateID.Trim().ToUpper()))
                    {
                        return true;
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
            return false;
        }

        /// <summary>
        /// Scans the flat Rows list, which holds every row template the grouped tree is built from,
        /// so no recursion is needed. Returns the first row in any RowList whose trimmed,
        /// upper-cased ID matches, or null.
        /// </summary>
        public BaseTableTemplateRow GetTableTemplateRow(string rowItemID)
        {
            try
            {
                foreach (var rowTemp in Rows)
                {
                    foreach (var rowItem in rowTemp.RowList)
                    {
                        if (rowItem.ID.Trim().ToUpper().Equals(rowItemID.Trim().ToUpper()))
                        {
                            return rowItem;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
            return null;
        }

        /// <summary>
        /// Same scan as GetTableTemplateRow, but returns the row template that holds the matching
        /// row.
        /// </summary>
        public BaseTableTemplateRowTemplate GetTableTemplateRowTemplate(string rowItemID)
        {
            try
            {
                foreach (BaseTableTemplateRowTemplate rowTemp in Rows)
                {
                    foreach (BaseTableTemplateRow rowItem in rowTemp.RowList)
                    {
                        if (rowItem.ID.Trim().ToUpper().Equals(rowItemID.Trim().ToUpper()))
                        {
                            return rowTemp;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
            return null;
        }

        /// <summary>
        /// Matches the row template's own ID, not the IDs of the rows inside it.
        /// </summary>
        public BaseTableTemplateRowTemplate GetTableTemplateRowTemplateByID(string RowTemplateID)
        {
            try
            {
                foreach (var rowItem in Rows)
                {
                    if (rowItem.ID.Trim().ToUpper().Equals(RowTemplateID.Trim().ToUpper()))
                    {
                        return rowItem;
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
            return null;
        }

        /// <summary>
        /// Using this method, the values of all table object will get update depanding on the table defination override data passed in the input parameter. 
        /// The format of the table defination override data is as below:
        /// like follow:
        /// - <overrideddata>
        ///    <override level="table" attribute="AttributeName" value="AttributeValue"/>
        ///    <override level="table" attribute="AttributeName" value="AttributeValue"/>
        ///    <override level="table" attribute="AttributeName" value="AttributeValue"/>
        ///  </overrideddata>
        /// </summary>
        /// <param name="tableDefinationOverrideDataXML"></param>
        public void OverrideData(string tableDefinationOverrideDataXML)
        {
            try
            {
                // Stored before any check, so a null or empty argument clears the stored
                // overrides, and XML that fails to parse is still kept.
                TableDefinationOverrideDataXML = tableDefinationOverrideDataXML;

                if (string.IsNullOrEmpty(tableDefinationOverrideDataXML))
                {
                    return;
                }

                XmlDocument doc = new XmlDocument();
                XmlNodeList overrideNodeList;
                string level = string.Empty;
                int rowIndex = 0;
                int colIndex = 0;
                string att = string.Empty;

                string value = string.Empty;
                bool isColOveriden = false;
                doc.LoadXml(tableDefinationOverrideDataXML);
                // GetElementsByTagName finds override elements at any depth, in document order, so
                // a later entry for the same target overwrites an earlier one.
                overrideNodeList = doc.GetElementsByTagName("override");
                foreach (XmlElement overrideData in overrideNodeList)
                {
                    level = overrideData.GetAttribute("level").Trim().ToUpper();
                    // row and col are 1-based and converted by GetIntSafely with 0 as the default.
                    rowIndex = CommonFunctions.GetIntSafely(overrideData.GetAttribute("row"), 0);
                    colIndex = CommonFunctions.GetIntSafely(overrideData.GetAttribute("col"), 0);
                    att = overrideData.GetAttribute("attribute");
                    value = overrideData.GetAttribute("value");

                    // Example: row="2" col="3" addresses Rows[1] and cell or column index 2. A
                    // value of 0 becomes -1, and the guard below still passes even for an empty
                    // Rows, since any Count is above -1; TABLE entries rely on this.
                    rowIndex = rowIndex - 1;
                    colIndex = colIndex - 1;
                    // The guard bounds the row index only from above. CELL and ROW entries need a
                    // row of 1 or more, and CELL and COL entries need a col of 1 or more. An
                    // exception from any entry is caught once outside the loop, so the entries
                    // after it are not applied.
                    if (this.Rows.Count > rowIndex)
                    {
                        switch (level.Trim().ToUpper())
                        {
                            case "CELL":
                                // Cell overrides reach only the first row in the row template's
                                // RowList.
                                if (this.Rows[rowIndex].RowList[0].Cells.Count > colIndex)
                                {
                                    this.Rows[rowIndex].RowList[0].Cells[colIndex].OverrideProperty(att, value);
                                }
                                break;
                            case "COL":
                                if (this.Columns.Count > colIndex)
                                {
                                    // Set before the call, so the header text is refreshed after
                                    // the loop even if the column's OverrideProperty logged a
                                    // failure.
                                    isColOveriden = true;
                                    this.Columns[colIndex].OverrideProperty(att, value);
                                }
                                break;
                            case "ROW":
                                this.Rows[rowIndex].OverrideProperty(att, value);
                                break;
                            case "TABLE":
                                // Attribute names are matched after trimming and upper-casing.
                                // HIDECONDITIONALEXPRESSION and HIDEEXPRESSION both set
                                // HideConditionalExpression, and unknown names are ignored.
                                switch (att.Trim().ToUpper())
                                {
                                    case "DATAREFERENCE":
                                        this.DataReference = value;
                                        break;
                                    case "TIPEXPRESSION":
                                        this.TipExpression = value;
                                        break;
                                    case "HIDECONDITIONALEXPRESSION":
                                        this.HideConditionalExpression = value;
                                        break;
                                    case "HIDEEXPRESSION":
                                        this.HideConditionalExpression = value;
                                        break;
                                    case "TTDIAGRULE":
                                        this.OnGenerateDiagnosticsRule = value;
                                        break;
                                    case "TTTYPE":
                                        // Enum.Parse ignores case but throws for an unknown name,
                                        // which ends the loop through the outer catch.
                                        this.Type = (TemplateTableType)Enum.Parse(typeof(TemplateTableType), value, true);
                                        break;
                                    case "OPENXML":
                                        this.TableTemplateOpenXML = value;
                                        break;
                                }
                                break;
                        }
                    }
                }

                if (isColOveriden)
                {
                    // Column descriptions may have changed, and header cells copy them only when
                    // SetHeaderRowText runs.
                    this.SetHeaderRowText();
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        public void ResolveRelativeDataReferences()
        {
            try
            {
                // The whole rule is upper-cased before the replace, so only the inserted table
                // DataReference keeps its case: "Sum([Table].x)" with DataReference "Tbl" becomes
                // "SUM(Tbl.X)".
                if (this.OnGenerateDiagnosticsRule != null && this.OnGenerateDiagnosticsRule.Trim().ToUpper().Contains("[TABLE]"))
                {
                    this.OnGenerateDiagnosticsRule = this.OnGenerateDiagnosticsRule.Trim().ToUpper().Replace("[TABLE]", this.DataReference);
                }

                // Walks the flat Rows with no parent. Once the grouped tree exists, nested
                // templates are also reached through their parents' ChildList. A placeholder is
                // replaced on the first visit, so later visits find none unless an inserted
                // reference brings one in.
                foreach (var item in this.Rows)
                {
                    this.ResolveRelativeDataReferencesForRowTemplate(item, null, this.Rows);
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }

        /// <summary>
        /// Replaces placeholders in one row template, then in its cells, then recurses into
        /// ChildList with this template as the parent. Each replace upper-cases the whole
        /// expression first. An exception is logged and stops only the rest of this subtree.
        /// </summary>
        private void ResolveRelativeDataReferencesForRowTemplate(BaseTableTemplateRowTemplate rowTemplate, BaseTableTemplateRowTemplate parentRowTemplate, TableTemplateRowTemplateList rowTemplateList)
        {
            try
            {
                // The row's DataReference is resolved before the cells, because the cells' [ROW]
                // takes the resolved value.
                if (rowTemplate.DataReference.Trim().ToUpper().Contains("[TABLE]"))
                {
                    rowTemplate.DataReference = rowTemplate.DataReference.Trim().ToUpper().Replace("[TABLE]", this.DataReference);
                }

                if (rowTemplate.HideConditionalExpression.Trim().ToUpper().Contains("[TABLE]"))
                {
                    rowTemplate.HideConditionalExpression = rowTemplate.HideConditionalExpression.Trim().ToUpper().Replace("[TABLE]", this.DataReference);
                }

                // With no parent passed, the parent is looked up in the flat Rows by ParentID;
                // when none matches, the placeholder stays, already upper-cased. The parent's
                // DataReference is used as it stands, so it is resolved only if the parent was
                // visited earlier.
                if (rowTemplate.DataReference.Trim().ToUpper().Contains("[PARENTROW]"))
                {
                    if (parentRowTemplate != null)
                    {
                        rowTemplate.DataReference = rowTemplate.DataReference.Trim().ToUpper().Replace("[PARENTROW]", parentRowTemplate.DataReference);
                    }
                    else
                    {
                        foreach (var item in this.Rows)
                        {
                            if (ExtentionMethods.IsStringEqual(item.ID, rowTemplate.ParentID))
                            {
                                rowTemplate.DataReference = rowTemplate.DataReference.Trim().ToUpper().Replace("[PARENTROW]", item.DataReference);
                                break;
                            }
                        }
                    }
                }

                foreach (var rowItem in rowTemplate.RowList)
                {
                    foreach (var cell in rowItem.Cells)
                    {
                        // [ROW] is replaced before [TABLE]. Example: with row DataReference
                        // "Orders.Line", "[row].Amount" becomes "Orders.Line.AMOUNT".
                        if (cell.DataReferenceBindingExpression.Trim().ToUpper().Contains("[ROW]"))
                        {
                            cell.DataReferenceBindingExpression = cell.DataReferenceBindingExpression.Trim().ToUpper().Replace("[ROW]", rowTemplate.DataReference);
                        }

                        if (cell.DataReferenceBindingExpression.Trim().ToUpper().Contains("[TABLE]"))
                        {
                            cell.DataReferenceBindingExpression = cell.DataReferenceBindingExpression.Trim().ToUpper().Replace("[TABLE]", this.DataReference);
                        }
                        // DataEntryExpression takes [TABLE] and [PARENTROW] but not [ROW];
                        // [PARENTROW] uses the same parent lookup as the row's DataReference.
                        if (cell.DataEntryExpression.Trim().ToUpper().Contains("[TABLE]"))
                        {
                            cell.DataEntryExpression = cell.DataEntryExpression.Trim().ToUpper().Replace("[TABLE]", this.DataReference);
                        }
                        if (cell.DataEntryExpression.Trim().ToUpper().Contains("[PARENTROW]"))
                        {
                            if (parentRowTemplate != null)
                            {
                                cell.DataEntryExpression = cell.DataEntryExpression.Trim().ToUpper().Replace("[PARENTROW]", parentRowTemplate.DataReference);
                            }
                            else
                            {
                                foreach (var item in this.Rows)
                                {
                                    if (ExtentionMethods.IsStringEqual(item.ID, rowTemplate.ParentID))
                                    {
                                        cell.DataEntryExpression = cell.DataEntryExpression.Trim().ToUpper().Replace("[PARENTROW]", item.DataReference);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Children are visited after this template's own references are resolved, so their
                // [PARENTROW] sees the resolved value.
                foreach (var item in rowTemplate.ChildList)
                {
                    this.ResolveRelativeDataReferencesForRowTemplate(item, rowTemplate, rowTemplateList);
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }

        /// <summary>
        /// Copies column descriptions into the cells of the first TableHeader row found, scanning
        /// row templates in Rows order and each RowList in order. Later header rows are left as
        /// they are, and cells whose column lookup gives null keep their CellData.
        /// </summary>
        private void SetHeaderRowText()
        {
            try
            {
                bool isSet = false;
                foreach (var rowItem in this.Rows)
                {
                    foreach (BaseTableTemplateRow row in rowItem.RowList)
                    {
                        if (row.Type == TemplateRowType.TableHeader)
                        {
                            foreach (BaseTableTemplateCell cell in row.Cells)
                            {
                                if (this.Columns[cell.ColumnID] != null)
                                {
                                    cell.CellData = this.Columns[cell.ColumnID].Description;
                                }
                            }
                            // isSet carries the stop out of the inner loop so that the outer loop
                            // ends too.
                            isSet = true;
                            break;
                        }
                    }
                    if (isSet)
                    {
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }
        #endregion METHODS

        #region SERIALIZE - DESERIALIZE
        /// <summary>
        /// Creates the serialized xml string for this element.
        /// </summary>
        /// <param name="xDoc">The containing xml document</param>
        /// <returns>The serialized xml string for this element.</returns>
        public override XmlNode Serialize(XmlDocument xDoc) 
        {
            try
            {
                XmlElement xElement;
                // The base element carries the common attributes; the attributes added below use
                // the same names that Deserialize reads.
                xElement = base.Serialize(xDoc) as XmlElement;

                //Add the table type attribute.
                xElement.SetAttribute("tttype", this.Type.ToString());

                // Diagnostics
                xElement.SetAttribute("ttdiagrule", this.OnGenerateDiagnosticsRule);

                //Add the table "name" attribute.
                xElement.SetAttribute("name", this.Name);

                //Add the "description" attribute.
                xElement.SetAttribute("description", this.Description);

                //Add the "tabledefinationoverridedataxml" attribute.
                xElement.SetAttribute("tdoverride", this.TableDefinationOverrideDataXML);

                //Add the "item OpenXml" attribute.
                xElement.SetAttribute("openxml", this.TableTemplateOpenXML);

                //Add the "itemindex" attribute.
                xElement.SetAttribute("iindex", this.ItemIndexNumber.ToString());

                //Add the "structureid" attribute.
                xElement.SetAttribute("structureid", this.TableTemplateStructureID.ToString());

                //Serialize the xml of grid row templates.
                xElement.AppendChild(this.Rows.Serialize(xDoc));

                //Serialize the xml of grid column templates.
                xElement.AppendChild(this.Columns.Serialize(xDoc));

                // Rows are appended before Columns, and Deserialize reads both lists from this
                // same element.
                return xElement;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                // Failures are logged and rethrown here, whereas Deserialize logs them and does
                // not rethrow.
                throw;
            }
        }

        /// <summary>
        /// Creates the this object instance from serialized xml element.
        /// </summary>
        /// <param name="xNode">The serialized xml string for this element.</param>
        public override void Deserialize(XmlNode xNode)
        {
            try
            {
                // If xNode is null, there is nothing to do
                // Just return from the method.
                if(xNode == null) { return; }

                XmlElement xElement;

                xElement = xNode as XmlElement;
                base.Deserialize(xElement);

                //Get the "Type" attribute.
                Object tableType;
                // An absent or empty tttype leaves Type unchanged. An unknown name throws in
                // Enum.Parse, and through the catch below the remaining attributes are not read.
                if (!string.IsNullOrEmpty(xElement.GetAttribute("tttype")))
                {
                    tableType = Enum.Parse(typeof(TemplateTableType), xElement.GetAttribute("tttype"), true);
                    this.Type = (TemplateTableType)((tableType != null ? (TemplateTableType)tableType : TemplateTableType.None));
                }

                //Get the "table name".
                this.Name = xElement.GetAttribute("name");

                //Get the "description".
                this.Description = xElement.GetAttribute("description");

                // GetAttribute gives an empty string for an absent attribute, so after a full
                // Deserialize the rule is not null.
                this.OnGenerateDiagnosticsRule = xElement.GetAttribute("ttdiagrule");

                //Get the "table in open xml".
                this.TableTemplateOpenXML = xElement.GetAttribute("openxml");

                //Get the "tableDefinationOverrideDataXML".
                this.TableDefinationOverrideDataXML = xElement.GetAttribute("tdoverride");

                // Get "item index" attribute
                int iIndex = -1;
                // int.TryParse writes 0 to iIndex on failure, so a missing or non-numeric iindex
                // becomes 0, not -1.
                int.TryParse(xElement.GetAttribute("iindex"), out iIndex);
                this.ItemIndexNumber = iIndex;

                //Get the TableTemplateStructureID".
                this.TableTemplateStructureID = xElement.GetAttribute("structureid");

                //Get the "Row templates"
                this.Rows.DeSerialize(xElement);

                //Get the "row Columns"
                this.Columns.DeSerialize(xElement);

                // Must follow Columns.DeSerialize, since the header text comes from the column
                // descriptions. The stored tdoverride XML is only kept here; applying it takes a
                // call to OverrideData.
                this.SetHeaderRowText();
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                // The element's XML is traced for diagnosis and the exception is not rethrown, so
                // the object keeps whatever was read before the failure.
                GaldalinTrace.WriteLine(xNode.OuterXml);
            }
        }
        #endregion SERIALIZE - DESERIALIZE
        #endregion PUBLIC

        #region INTERFACE IMPLEMENTATION
        #region INTERFACE : IDISPOSABLE
        /// <summary>
        /// Releases all the resources used by this class.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                // The grouped list holds the same row template objects as Rows. Both lists and
                // Columns are disposed, and then the references are set to null.
                base.Dispose();

                if (this.Rows != null)
                {
                    this.Rows.Dispose();
                }
                if (this.Columns != null)
                {
                    this.Columns.Dispose();
                }
                if (this.m_GroupedTableTemplateRowTemplateList != null)
                {
                    this.m_GroupedTableTemplateRowTemplateList.Dispose();
                }

                this.Rows = null;
                this.Columns = null;
                this.m_GroupedTableTemplateRowTemplateList = null;
                this.TableTemplateOpenXML = null;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }
        #endregion INTERFACE : IDISPOSABLE
        #endregion INTERFACE IMPLEMENTATION

        #region OVERRIDES
        /// <summary>
        /// Gets a string representation of the element.
        /// </summary>
        /// <returns>
        /// A string representation of the element.
        /// </returns>
        public override string ToString()
        {
            // Example: an ElementId of T1 gives "T1
            // (Galdalin.KnowledgeCoach.Interface.BaseTableTemplate)", or the derived type's full
            // name for a subclass.
            return string.Format("{0} ({1})", this.ElementId, this.GetType().FullName);
        }
        #endregion OVERRIDES
    }
    #endregion CLASS : BASETABLETEMPLATE
    #endregion Class(es)
}
