/*
 * Resolves table rows and cells from string parameters, builds drill-down cell tokens that link a
 * cell to a row in another workpaper, rewrites sign-off text, and produces RMM and scoping
 * recommendations. Row lookup goes through GetTableRow, which treats a numeric id as a list index
 * and any other text as a row key; GetRowForTableFromParameters chains it down nested child lists.
 * Drill-down requests arrive through public methods that take loosely typed parameter arrays.
 * SetDrillDown first asks ExtractAndVerifyTokenParameters whether the existing tokens still match,
 * and only rebuilds them through GetCellDataTokenForDataFlowInformation when they do not. Shared
 * state comes from BinderDataStore, which supplies workpaper data stores, collections and the
 * logged-in user. Each method catches and traces exceptions through GaldalinTrace instead of
 * letting them escape, and falls back to a default result.
 */
using System;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Linq;

using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

using GERULIB = Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension
    {
        /// <summary>
        /// Picks a row from the top level of tableContent using only arrParameters[1]; element 0 is
        /// ignored. A numeric value is an index checked against the list count, so "2" gives
        /// ObjectList[2], while "9" on a five-row list gives null. Any other non-empty text goes to
        /// GetRowByKey. Fewer than two parameters, a null table or an empty second value all give
        /// null.
        /// </summary>
        protected virtual GERULIB.IObject GetRowData(IObjectCollection tableContent, params string[] arrParameters)
        {
            GERULIB.IObject rowData = null;
            int nIndex = -1;

            try
            {
                if (null != tableContent && null != arrParameters && arrParameters.Length > 1)
                {
                    if (null != arrParameters[1] && !arrParameters[1].ToString().Equals(string.Empty))
                    {
                        // TryParse decides between index mode and key mode, so a key made only of
                        // digits is read as an index.
                        if (int.TryParse(arrParameters[1], out nIndex))
                        {
                            // An index at or past the count leaves rowData null instead of reading
                            // the list.
                            if (nIndex < tableContent.ObjectList.Count)
                            {
                                rowData = tableContent.ObjectList[nIndex];
                            }
                        }
                        else
                        {
                            rowData = tableContent.GetRowByKey(arrParameters[1].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return rowData;
        }
        /// <summary>
        /// Returns the cell of row whose key is strKey through SearchCellsBasedOnKey. A null row,
        /// or a null or empty key, gives null without a lookup.
        /// </summary>
        protected virtual GERULIB.IObjectProperty GetCellData(GERULIB.IObject row, string strKey)
        {
            try
            {
                if (null != row && null != strKey && !strKey.Equals(string.Empty))
                {
                    return row.SearchCellsBasedOnKey(strKey);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Finds one row at one level. With a parent row it searches that row's ChildObjectList;
        /// when row is null it searches the top-level ObjectList of tableContent. As in GetRowData,
        /// a numeric rowID is an index and anything else is a key, resolved here with
        /// SearchBasedOnKey. An empty child or object list gives null, which is how a leaf row ends
        /// the descent in GetRowForTableFromParameters.
        /// </summary>
        protected virtual GERULIB.IObject GetTableRow(IObjectCollection tableContent, GERULIB.IObject row, string rowID)
        {
            GERULIB.IObject result = null;
            int nIndex = -1;

            try
            {
                // A non-null row switches the search to its children, and tableContent is not
                // consulted at all.
                if (null != row)
                {
                    if ((null != row.ChildObjectList) && (row.ChildObjectList.Count > 0))
                    {
                        // For example, rowID "1" returns the second child, while "R1" is looked up
                        // by key.
                        if (int.TryParse(rowID, out nIndex))
                        {
                            if (nIndex < row.ChildObjectList.Count)
                            {
                                result = row.ChildObjectList[nIndex];
                            }
                        }
                        else
                        {
                            result = row.ChildObjectList.SearchBasedOnKey(rowID);
                        }
                    }
                }
                else
                {
                    if ((null != tableContent) && (null != tableContent.ObjectList) &&
                       (tableContent.ObjectList.Count > 0))
                    {
                        if (int.TryParse(rowID, out nIndex))
                        {
                            if (nIndex < tableContent.ObjectList.Count)
                            {
                                result = tableContent.ObjectList[nIndex];
                            }
                        }
                        else
                        {
                            result = tableContent.ObjectList.SearchBasedOnKey(rowID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return result;
        }
        /// <summary>
        /// Walks a path of row ids from arrParameters[1] onward, feeding each found row back into
        /// GetTableRow as the parent for the next id. For parameters {x, "0", "K"} it takes
        /// ObjectList[0], then that row's child with key K. With only one parameter the loop does
        /// not run and null is returned.
        /// </summary>
        protected virtual IObject GetRowForTableFromParameters(IObjectCollection tableContent, params string[] arrParameters)
        {
            IObject result = null;

            try
            {
                // Index 0 is skipped, as in GetRowData, so the path starts at the second
                // parameter.
                for (int i = 1; i < arrParameters.Length; i++)
                {
                    result = GetTableRow(tableContent, result, arrParameters[i].ToString());
                    // Stops at the first unresolved id, so a later id is not searched at the top
                    // level with a null parent; the method then returns null.
                    if (null == result)
                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Rewrites a sign-off value in place. The text is split on ':'; when there is more than
        /// one piece, the first piece is kept as it is, and each later piece is read as 'id,date'.
        /// An id that matches this binder's logged-in user id (trimmed, case-insensitive) is
        /// replaced by that user's name. Example: with logged-in id u7, 'Signed:u7,D1' becomes
        /// 'Signed:' + user name + ',D1'.
        /// </summary>
        protected virtual void UpdateSignOffData(IDREData dreData)
        {

            try
            {
                string[] arrTemp = null;
                string strUpdatedData = string.Empty;
                string[] nameAndDate = null;
                string current = string.Empty;
                if (null != dreData)
                {
                    arrTemp = dreData.Value.Split(':');
                    if (null != arrTemp && arrTemp.Length > 0)
                    {
                        for (int nCounter = 0; nCounter < arrTemp.Length; ++nCounter)
                        {
                            current = arrTemp[nCounter];

                            // The leading label is copied unchanged only when a ':' exists. A
                            // value with no ':' is a single piece and goes through the name check
                            // below, so 'u7,D1' on its own can also be rewritten.
                            if (nCounter == 0 && arrTemp.Length > 1)
                            {
                                strUpdatedData += current;
                            }
                            else
                            {
                                // Each later piece is joined back with the ':' it was split on.
                                if (nCounter > 0)
                                    strUpdatedData += ":";
                                // Only the first two comma parts are rebuilt; a piece with a
                                // single part gets no comma appended.
                                nameAndDate = current.Split(',');
                                if ((null != nameAndDate) && (nameAndDate.Length > 0))
                                {
                                    //for the Email converted char like ff;, we are avoiding the data
                                    if (nameAndDate.Length > 2)
                                    {
                                        // A piece with three or more comma parts is copied
                                        // unchanged, with no user substitution.
                                        strUpdatedData += current;
                                    }
                                    else
                                    {
                                        // A null engagement or a null logged-in id skips the
                                        // substitution and keeps the original name text.
                                        if ((null != BinderDataStore.EngagementData)
                                            && null != BinderDataStore.EngagementData.GetLoggedInUserID(BinderDataStore.ID)
                                            && (0 == string.Compare(BinderDataStore.EngagementData.GetLoggedInUserID(BinderDataStore.ID).Trim(), nameAndDate[0].Trim(), true)))
                                        {
                                            strUpdatedData += BinderDataStore.EngagementData.GetLoggedInUserName(BinderDataStore.ID);
                                        }
                                        else
                                        {
                                            strUpdatedData += nameAndDate[0];
                                        }
                                        // The second part, when present, is re-attached after a
                                        // comma, so 'u7' alone yields just the user name.
                                        if ((null != nameAndDate) && (nameAndDate.Length > 1))
                                        {
                                            strUpdatedData += "," + nameAndDate[1];
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The value is written back even when nothing changed; a value with no ':' and
                    // more than two comma parts round-trips unchanged.
                    dreData.Value = strUpdatedData;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Public entry point that returns whatever GetEmptyRiskTokens builds from the same
        /// parameters, or null if that call throws.
        /// </summary>
        public virtual object DrillDownToWorkpapersRiskSummary(params object[] arrParameters)
        {
            try
            {
                return GetEmptyRiskTokens(arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Returns the token list from GetEmptyProgramStepLinkTokens with its flag set to true; an
        /// exception is traced and gives null.
        /// </summary>
        public virtual object DrillDownDefaultProgramSteps(params object[] arrParameters)
        {
            try
            {
                return GetEmptyProgramStepLinkTokens(true, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Builds drill-down tokens with no context key, so SetDrillDown takes the target context
        /// from data-flow source data or falls back to the first context in the list.
        /// </summary>
        public virtual object InsertDrillDownForAssociation(params object[] arrParameters)
        {
            try
            {
                return SetDrillDown(null, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Makes the same call as InsertDrillDownForAssociation: SetDrillDown with a null key.
        /// </summary>
        public virtual object InsertDrillDown(params object[] arrParameters)
        {
            try
            {
                return SetDrillDown(null, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Makes the cell's token list hold a single drill-down token that points at the row
        /// holding the property, inside the Management_Planning table of the risk workpaper for the
        /// property's title. Parameters: [1] is the property whose value becomes the token text,
        /// [2] is the current CellDataTokenList (a new one is made if it is missing), and [3] is a
        /// row id. An existing token with matching text is reused after its drill-down entries are
        /// cleared; otherwise a new token is created. With fewer than four parameters the list is
        /// never assigned and null is returned.
        /// </summary>
        public virtual object DrillDownToAssertionSource(params object[] arrParameters)
        {
            try
            {
                IObjectProperty targetProp = null;
                CellDataTokenList cellTokenList = null;
                CellDataToken cellToken = null;
                DrillDownInfo drillDown = null;
                if (arrParameters.Length > 3)
                {
                    targetProp = arrParameters[1] as IObjectProperty;
                    cellTokenList = arrParameters[2] as CellDataTokenList;
                    string strRowId = arrParameters[3].ToString();
                    cellToken = null;
                    drillDown = null;
                    if (targetProp != null)
                    {
                        if (cellTokenList == null)
                        {
                            cellTokenList = new CellDataTokenList();
                        }
                        // The match is searched before the list is cleared; otherwise the reuse
                        // path could never be taken.
                        cellToken = cellTokenList.FirstOrDefault(pred => pred.Text.IsStringEqual(targetProp.Value));

                        cellTokenList.Clear();

                        if (cellToken == null)
                        {
                            cellToken = new CellDataToken();
                            cellToken.CreateDrillDownToken(targetProp.Value);
                            cellTokenList.AppendToken(cellToken);
                        }
                        else
                        {
                            (cellToken.CellRegionAction.ActionData as DrillDownActionData).DrillDownInfoList.Clear();
                            // The reused token is re-added with an emptied DrillDownInfoList, so
                            // only the entry built below survives.
                            cellTokenList.Add(cellToken);
                        }

                        // The workpaper instance id is derived from the property container's
                        // title, its major container list, and the collection key that identifies
                        // the risk workpaper for that title. The store indexer then takes that id.
                        WorkpaperDataStore wpDataStore = BinderDataStore.WorkpaperDataStores[BinderDataStore.GetWorkPaperInstanceID(targetProp.MainObjectCollection.Container.TitleID, targetProp.MainObjectCollection.Container.MajorContainerList, BinderDataStore.GetObjectCollectionKeyToIdentifyRiskWorkpaper(targetProp.MainObjectCollection.Container.TitleID))];

                        if (wpDataStore != null)
                        {
                            drillDown = new DrillDownInfo();
                            // The target is fixed to the Management_Planning table, and that
                            // table's element id is resolved inside the chosen workpaper.
                            drillDown.TableType = TemplateTableType.Management_Planning;
                            drillDown.TableId = BinderDataStore.GetWorkpaperTableElementID(wpDataStore, drillDown.TableType);
                            // RowId is the key of the row that owns the property, so the link
                            // lands on the matching row in the target table.
                            drillDown.RowId = targetProp.ParentPropertyList.ParentRow.Key;
                            drillDown.WorkpaperInstanceId = wpDataStore.InstanceID.ToString();
                            drillDown.WorkpaperName = wpDataStore.WorkpaperName;
                            drillDown.TargetType = DrillDownTargetType.Row;
                            drillDown.DrillDownStatus = DrillDownStatus.None;
                            (cellToken.CellRegionAction.ActionData as DrillDownActionData).DrillDownInfoList.Add(drillDown);
                        }

                    }
                    // A token that gained a drill-down entry marks the list Dirty and
                    // RefreshToken. RefreshToken also makes ExtractAndVerifyTokenParameters return
                    // false later, so SetDrillDown rebuilds such a list. Without an entry, the
                    // list is emptied.
                    if ((cellToken.CellRegionAction.ActionData as DrillDownActionData).DrillDownInfoList.Count > 0)
                    {
                        cellTokenList.Dirty = true;
                        cellTokenList.RefreshToken = true;
                    }
                    else
                    {
                        cellTokenList.Clear();
                    }
                }
                return cellTokenList;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }
        /// <summary>
        /// Builds drill-down tokens for a cell unless ExtractAndVerifyTokenParameters reports that
        /// the current tokens still match, in which case the existing list is returned as it is. A
        /// rebuild starts from a new list. When the value is an IObjectProperty with data-flow
        /// information, one token is built per flow entry. Otherwise one token is built from the
        /// value text, or, when there is no value, from the ICellData text at parameter 6. Null or
        /// empty parameters give null.
        /// </summary>
        protected virtual object SetDrillDown(string strKey, params object[] arrParameters)
        {
            try
            {
                IDREData dreData;
                CellDataTokenList cellTokenList;
                string strAuditId = string.Empty;
                CellDataToken cellToken;
                string strRowId;
                string strCellId;
                string strContext;
                TargetContextList targetContextInfoList = new TargetContextList();
                // Stays null here; GetCellDataTokenForDataFlowInformation assigns its own
                // workpaper before reading it.
                WorkpaperDataStore wpDataStore = null;
                DataFlowInformationList dataFlowInformationList;
                if (null != arrParameters && arrParameters.Length > 0)
                {
                    if (!ExtractAndVerifyTokenParameters(out strCellId, out strAuditId, out cellTokenList, out dreData, out strRowId, out strContext, arrParameters))
                    {
                        cellTokenList = new CellDataTokenList();
                        // The context list decides which workpaper and table each token points to;
                        // with no contexts, GetCellDataTokenForDataFlowInformation returns null.
                        targetContextInfoList.DeSerialize(strContext);
                        if (dreData != null)
                        {
                            // Keeps the text before the first '_', so 'A7_2' gives 'A7' and an id
                            // without '_' is kept whole. This value later becomes the fallback row
                            // id of the drill-down.
                            strAuditId = strAuditId.Split('_')[0];
                            // Data-flow information is looked up only for object properties; other
                            // value kinds always take the single-token path.
                            if (dreData is IObjectProperty)
                                dataFlowInformationList = BinderDataStore.GetDataFlowInformation(dreData as IObjectProperty);
                            else
                                dataFlowInformationList = null;
                            if (dataFlowInformationList != null && dataFlowInformationList.Count > 0)
                            {
                                // Each flow source gets its own token. The method returns right
                                // after the loop, so the single-token path below is not added as
                                // well.
                                foreach (DataFlowInformation info in dataFlowInformationList)
                                {
                                    cellToken = GetCellDataTokenForDataFlowInformation(info, targetContextInfoList, wpDataStore, strKey, strAuditId, dreData, dreData.Value);
                                    cellTokenList.AppendToken(cellToken);
                                }
                                return cellTokenList;
                            }
                            // Passing null flow information makes the target come from strKey or
                            // from the first context.
                            cellToken = GetCellDataTokenForDataFlowInformation(null, targetContextInfoList, wpDataStore, strKey, strAuditId, dreData, dreData.Value);
                            cellTokenList.AppendToken(cellToken);
                        }
                        else if (arrParameters.Length > 6)
                        {
                            // With no value object, the seventh parameter supplies the token text
                            // through ICellData.Text.
                            ICellData cellData = arrParameters[6] as ICellData;
                            if (cellData != null)
                            {
                                cellToken = GetCellDataTokenForDataFlowInformation(null, targetContextInfoList, wpDataStore, strKey, strAuditId, dreData, cellData.Text);
                                cellTokenList.AppendToken(cellToken);
                            }
                        }
                    }
                    return cellTokenList;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Unpacks the parameter array and decides whether the existing tokens can be kept: true
        /// means keep them, false means rebuild. Layout: [0] row id, [1] IDREData value, [2]
        /// current CellDataTokenList, [3] audit id, [4] cell id, and an optional [5] serialized
        /// target context. The outs are reset first, so a caller sees empty values whenever
        /// unpacking stops early.
        /// </summary>
        protected virtual bool ExtractAndVerifyTokenParameters(out string strAuditID, out string rowId,
                                                                out CellDataTokenList cellDataTokens, out IDREData dreData,
                                                                out string cellId, out string strTargerContext, params object[] arrParameters)
        {
            cellDataTokens = null;
            dreData = null;
            rowId = string.Empty;
            strAuditID = string.Empty;
            cellId = string.Empty;
            strTargerContext = string.Empty;

            try
            {
                if (arrParameters.Length > 3)
                {
                    rowId = arrParameters[0].ToString();
                    dreData = arrParameters[1] as IDREData;
                    cellDataTokens = arrParameters[2] as CellDataTokenList;
                    strAuditID = arrParameters[3].ToString();
                    cellId = arrParameters[4].ToString();
                    if (arrParameters.Length > 5)
                        strTargerContext = (arrParameters[5].ToString());
                }
                // An empty token list always needs a build.
                if (cellDataTokens.Count == 0)
                {
                    return false;
                }
                else if (dreData == null)
                {
                    // With no value to compare against, the tokens are kept as they are.
                    return true;
                }
                else if (cellDataTokens.RefreshToken)
                    return false;
                else if (cellDataTokens[0].Text.Trim().ToUpper().Equals(dreData.Value.Trim().ToUpper()) && TableIdUpdatedInDrillDownInfo(cellDataTokens[0]))
                    return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Falling through every test returns false. This happens when the first token's text
            // differs from the value (compared trimmed and upper-cased, so ' abc ' matches 'ABC'),
            // or when some drill-down entry still has TableIndex -1.
            return false;
        }
        /// <summary>
        /// Builds one drill-down token whose text is strText and whose single DrillDownInfo points
        /// to a workpaper chosen from the target contexts. The context is picked by the flow
        /// source's workpaper reference tag, else by strKey, else the first context is used. The
        /// workpaper is found by the flow's instance id when known, else by reference tag within
        /// this TitleID. Returns null when the context list is empty or no workpaper is found.
        /// </summary>
        protected virtual CellDataToken GetCellDataTokenForDataFlowInformation(DataFlowInformation dataFlowInformation,
                                                                                TargetContextList targetContextList, WorkpaperDataStore wpDataStore, string strKey, string strRowId,
                                                                                IDREData dreData, string strText)
        {
            try
            {
                string strTableId = string.Empty;
                TargetContext targetContext = null;
                string strWorkPaperDefinationKey = string.Empty;
                string strWorkpaperInstanceID = string.Empty;

                if (targetContextList != null && targetContextList.Count > 0)
                {
                    if ((dataFlowInformation != null) && (dataFlowInformation.SourceData != null) && !string.IsNullOrEmpty(dataFlowInformation.SourceData.WorkpaperRefTag))
                    {
                        targetContext = targetContextList.GetTargetContextBasedOnWPRefTag(dataFlowInformation.SourceData.WorkpaperRefTag);
                        strWorkPaperDefinationKey = dataFlowInformation.SourceData.WorkpaperRefTag;
                        strWorkpaperInstanceID = dataFlowInformation.SourceData.WorkpaperInstanceID;
                        // When no context carries the flow's reference tag but the flow names both
                        // a tag and an instance, the first context is used. The flow's own tag and
                        // instance id are still kept for the workpaper lookup.
                        if (targetContext == null && targetContextList.Count > 0 &&
                            !string.IsNullOrEmpty(strWorkpaperInstanceID) && !string.IsNullOrEmpty(strWorkPaperDefinationKey))
                        {
                            targetContext = targetContextList[0];
                        }
                    }
                    else if (!string.IsNullOrEmpty(strKey))
                    {
                        targetContext = targetContextList.GetTargetContextBasedOnInformation(strKey);
                        if (targetContext != null)
                        {
                            strWorkPaperDefinationKey = targetContext.WorkPaperDefination;
                        }
                        // Clearing the instance id forces the workpaper lookup by reference tag
                        // below.
                        strWorkpaperInstanceID = string.Empty;
                    }
                    // Last fallback, reached when neither the tag nor strKey found a context. It
                    // also takes the definition key from the first context and clears the instance
                    // id.
                    if ((null == targetContext) && (null != targetContextList) && (targetContextList.Count > 0))
                    {
                        targetContext = targetContextList[0];
                        if (targetContext != null)
                        {
                            strWorkPaperDefinationKey = targetContext.WorkPaperDefination;
                        }
                        strWorkpaperInstanceID = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(strWorkpaperInstanceID))
                    {
                        // A non-empty instance id at this point can only come from flow source
                        // data, so dataFlowInformation is non-null on this path.
                        wpDataStore = BinderDataStore.WorkpaperDataStores[dataFlowInformation.SourceData.WorkpaperInstanceID];
                    }
                    else
                        wpDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByReferenceTag(this.TitleID, strWorkPaperDefinationKey);

                    if (wpDataStore != null)
                    {
                        CellDataToken cellToken = new CellDataToken();
                        cellToken.CreateDrillDownToken(strText);
                        // strTableId is still empty here, so the table is identified through
                        // TableIndex, and the table type is left UNKNOWN.
                        DrillDownInfo drillDown = new DrillDownInfo(wpDataStore.InstanceID.ToString(), wpDataStore.WorkpaperName, strTableId, targetContext.DrillDownType,
                                                                TemplateTableType.UNKNOWN);
                        // If this index is -1, TableIdUpdatedInDrillDownInfo later reports false
                        // and the next SetDrillDown call rebuilds the token.
                        drillDown.TableIndex = BinderDataStore.GetWorkpaperTableElementIndexNumber(wpDataStore, targetContext.TableDefinationRefTag);

                        // Row id precedence is: the flow source's row id, then the context's
                        // RowKey resolved to that row's Identifier in the context's collection,
                        // then the context's RowID, then strRowId. A RowKey that cannot be found
                        // leaves RowId unset rather than trying the later options.
                        if ((dataFlowInformation != null) && (dataFlowInformation.SourceData != null) &&
                            !string.IsNullOrEmpty(dataFlowInformation.SourceData.RowID))
                        {
                            drillDown.RowId = dataFlowInformation.SourceData.RowID;
                        }
                        else if (!string.IsNullOrEmpty(targetContext.RowKey))
                        {
                            IObjectCollection objCollection = wpDataStore.BinderDataStore.GetCollection(wpDataStore.TitleID, wpDataStore.DataBindingInfo.MajorContainerList,
                                                                                            targetContext.DataInformation);
                            if (objCollection != null && objCollection.ObjectList != null && objCollection.ObjectList.Count > 0)
                            {
                                IObject obj = objCollection.ObjectList.SearchBasedOnKey(targetContext.RowKey);
                                if (obj != null)
                                    drillDown.RowId = obj.Identifier;
                            }
                        }
                        else if (!string.IsNullOrEmpty(targetContext.RowID))
                        {
                            drillDown.RowId = targetContext.RowID;
                        }
                        else
                            drillDown.RowId = strRowId;

                        // The cell id always comes from the context, whichever row source was
                        // used.
                        drillDown.CellId = targetContext.CellID;
                        (cellToken.CellRegionAction.ActionData as DrillDownActionData).DrillDownInfoList.Add(drillDown);
                        return cellToken;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Reports whether every drill-down entry of the token has a resolved table index; it
        /// returns false only when an entry has TableIndex -1. A null token, missing action data,
        /// an action of another type, an empty list or an exception all return true.
        /// </summary>
        protected virtual bool TableIdUpdatedInDrillDownInfo(CellDataToken cellDataToken)
        {
            try
            {
                if (cellDataToken != null)
                {
                    if (cellDataToken.CellRegionAction != null)
                    {
                        if (cellDataToken.CellRegionAction.ActionData != null)
                        {
                            if (cellDataToken.CellRegionAction.ActionData is DrillDownActionData)
                            {
                                DrillDownActionData drillDownActionData = cellDataToken.CellRegionAction.ActionData as DrillDownActionData;
                                if (drillDownActionData != null)
                                {
                                    if (drillDownActionData.DrillDownInfoList != null)
                                    {
                                        if (drillDownActionData.DrillDownInfoList.Count > 0)
                                        {
                                            foreach (DrillDownInfo drillDownInfo in drillDownActionData.DrillDownInfoList)
                                            {
                                                if (drillDownInfo.TableIndex == -1)
                                                    return false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return true;
        }

        /// <summary>
        /// Recomputes the recommended RMM answer for relevant-assertion rows that match the source
        /// property's row. Parameter 0 is the source IObjectProperty, and a second parameter must
        /// be present. For each audit area row in OverallAuditAreas, the audit program container
        /// with that key is fetched and its RelevantAssertion rows are scanned. Each matching row
        /// has its IR and CR values read, and its RMM cell's RecommendedAnswer is set from
        /// GetRecommendRMM.
        /// </summary>
        public virtual void RecommendRMM(params object[] arrParameters)
        {
            IObjectProperty source = null;
            string strDestinationKey = string.Empty;
            string strDestinationRowID = string.Empty;
            string strCurrentRowKey = string.Empty;
            IObjectProperty destination = null;
            string strInherentRisk = string.Empty;
            string strControlRisk = string.Empty;
            string strSourceKey = string.Empty;
            try
            {

                if (arrParameters != null && arrParameters.Length > 1)
                {
                    source = arrParameters[0] as IObjectProperty;
                    if (source != null)
                    {
                        strCurrentRowKey = source.ParentPropertyList.ParentRow.Key;
                        strDestinationKey = source.Value;
                        strDestinationRowID = arrParameters[1] != null ? arrParameters[1].ToString() : "0";
                        strSourceKey = source.MainObjectCollection.Container.Key;


                        IObjectCollection colAssertionsInfo = BinderDataStore.GetCollection(source.MainObjectCollection.Container.TitleID,
                            source.MainObjectCollection.Container.MajorContainerList, "OverallAuditAreas");

                        string strAuditAreaMajorContainer = string.Empty;
                        strAuditAreaMajorContainer = colAssertionsInfo.Container.DataBindingInfo.MajorContainerList;

                        foreach (IObject dtRowTemp in colAssertionsInfo.ObjectList)
                        {
                            IObjectAuditProgramContainer container = BinderDataStore.GetAuditProgramContainerList(strAuditAreaMajorContainer).GetContainerByKey(this.TitleID, dtRowTemp.Key) as IObjectAuditProgramContainer;
                            if (container != null)
                            {
                                IObjectCollection colRelAssertionInfo = BinderDataStore.GetCollection(strAuditAreaMajorContainer, source.MainObjectCollection.Container.TitleID,
                                    "AUDITAREA", container.Key, "RelevantAssertion");


                                if (colRelAssertionInfo.ObjectList != null && colRelAssertionInfo.ObjectList.Count > 0)
                                {
                                    foreach (IObject dr in colRelAssertionInfo.ObjectList)
                                    {
                                        // This is a substring test, case-insensitive after
                                        // trimming, so several rows can match. For example,
                                        // current row key 'AREA_EXIST' matches assertion keys
                                        // 'EXIST' and 'AREA'.
                                        if (dr != null && strCurrentRowKey.Trim().ToUpper().Contains(dr.Key.Trim().ToUpper()))
                                        {
                                            strInherentRisk = dr.SearchCellsBasedOnKey("IR").Value;
                                            strControlRisk = dr.SearchCellsBasedOnKey("CR").Value;

                                            destination = dr.SearchCellsBasedOnKey("RMM");

                                            if (destination != null)
                                            {
                                                // A missing recommended answer is created as
                                                // BaseDREData so its value can be assigned.
                                                if (destination.RecommendedAnswer == null)
                                                    destination.RecommendedAnswer = new BaseDREData();

                                                GetRecommendRMM(strInherentRisk, strControlRisk);



                                                destination.RecommendedAnswer.Value = GetRecommendRMM(strInherentRisk, strControlRisk);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Returns the scoping workpaper codes recommended for the property's parent key, but only
        /// when strSigClassOfTxn equals "X" as judged by IsStringEqual; otherwise it returns an
        /// empty string. Several codes are joined with ';', so parent key CASH gives
        /// "KBA-403;KBA-407". A parent key not in the list also gives an empty string, and
        /// FairValue2 gives "N/A".
        /// </summary>
        protected virtual string GetScopingWorkpapersRecommended(IObjectProperty objectProperty, string strSigClassOfTxn)
        {
            string strScopingWorkpaperToRecommend = string.Empty;
            bool blnIsValidClassOfTxn = false;
            try
            {
                if (!string.IsNullOrEmpty(strSigClassOfTxn))
                    if (strSigClassOfTxn.IsStringEqual("X"))
                        blnIsValidClassOfTxn = true;
                if (blnIsValidClassOfTxn)
                {
                    // ParentKey() is evaluated afresh for each comparison, and the first matching
                    // branch wins.
                    if (objectProperty.ParentKey().IsStringEqual("CASH") || objectProperty.ParentKey().IsStringEqual("OTHREV"))
                    {
                        strScopingWorkpaperToRecommend = "KBA-403;KBA-407";
                    }
                    else if (objectProperty.ParentKey().IsStringEqual("AR"))
                    {
                        strScopingWorkpaperToRecommend = "KBA-403";
                    }
                    else if (objectProperty.ParentKey().IsStringEqual("INVENTORY"))
                    {
                        strScopingWorkpaperToRecommend = "KBA-404";
                    }
                    else if (objectProperty.ParentKey().IsStringEqual("PPE"))
                    {
                        strScopingWorkpaperToRecommend = "KBA-405";
                    }
                    else if (objectProperty.ParentKey().IsStringEqual("PP") || objectProperty.ParentKey().IsStringEqual("INTANG"))
                    {
                        strScopingWorkpaperToRecommend = "KBA-406";
                    }
                    else if (objectProperty.ParentKey().IsStringEqual("AP"))
                    {
                        strScopingWorkpaperToRecommend = "KBA-407";
                    }
                    else if (objectProperty.ParentKey().IsStringEqual("OL"))
                    {
                        strScopingWorkpaperToRecommend = "KBA-408";
                    }
                    else if (objectProperty.ParentKey().IsStringEqual("INVEST") || objectProperty.ParentKey().IsStringEqual("DEBT") ||
                            objectProperty.ParentKey().IsStringEqual("EQUITY") || objectProperty.ParentKey().IsStringEqual("STOCK"))
                    {
                        strScopingWorkpaperToRecommend = "KBA-409";
                    }
                    else if (objectProperty.ParentKey().IsStringEqual("INCTAX"))
                    {
                        strScopingWorkpaperToRecommend = "KBA-410";
                    }
                    else if (objectProperty.ParentKey().IsStringEqual("JE2") || objectProperty.ParentKey().IsStringEqual("RPTRNS2") ||
                            objectProperty.ParentKey().IsStringEqual("VIE2"))
                    {
                        strScopingWorkpaperToRecommend = "KBA-411";
                    }
                    else if (objectProperty.ParentKey().IsStringEqual("FairValue2"))
                    {
                        strScopingWorkpaperToRecommend = "N/A";
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strScopingWorkpaperToRecommend;
        }
    }
}
