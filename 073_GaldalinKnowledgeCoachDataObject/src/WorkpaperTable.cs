using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.DataObjects;
using System.Xml;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    /// <summary>
    /// WorkpaperTable is the Container of Runtime data for any workpaper Elements
    /// </summary>
    public class WorkpaperTable : BaseWorkpaperElementData, IWorkpaperTable
    {
        #region Private Data

        List<string> m_ExtraPropertyDetails = new List<string>();
        private System.Xml.Linq.XElement m_processingTableElement;
        private System.Xml.Linq.XElement m_processingRowElement;
        private System.Xml.Linq.XElement m_processingCellElement;

        #endregion

        /// <summary>
        /// WorkpaperTable constructor
        /// </summary>
        public WorkpaperTable()
            : base()
        {
            //Initialize Runtime Data Columns and Rows at the Construction Time to avoid Null Refrence Exceptions
            TableRowDataList = new TableRowDataList();
            Columns = new List<ColumnData>();
            Rows = new RowContainerList();
            LastSavedTableRowIDs = new List<RowData>();
            LastColumnHideElement = new List<bool>();
            RefreshingFirstTimeAfterOpen = false;
            IsVisualStateChanged = false;
            DiagnosticList = new DiagnosticDataList();
            RowIDAndCollectionMap = new Dictionary<string, List<System.Collections.ICollection>>();
        }

        #region Public Data

        /// <summary>
        /// WorkpaperTable constructor
        /// </summary>
        /// <param name="elementTemplate"></param>
        /// <param name="binderDataStore"></param>
        /// <param name="wpDataStore"></param>
        public WorkpaperTable(BaseElementTemplate elementTemplate, IBinderDataStore binderDataStore, BinderWorkpaperDataStore wpDataStore)
            : base(elementTemplate, binderDataStore, wpDataStore)
        {
            try
            {
                //Initialize Runtime Data Columns and Rows at the Construction Time to avoid Null Refrence Exceptions
                TableRowDataList = new TableRowDataList();
                Columns = new List<ColumnData>();
                Rows = new RowContainerList();
                LastSavedTableRowIDs = new List<RowData>();
                LastColumnHideElement = new List<bool>();
                RefreshingFirstTimeAfterOpen = false;
                BuildHideRule();
                DiagnosticList = new DiagnosticDataList();
                IsVisualStateChanged = false;
                RenderCollectionKey = string.Empty;
                RowIDAndCollectionMap = new Dictionary<string, List<System.Collections.ICollection>>();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region Public Properties

        /// <summary>
        /// TableRowDataList Property. get/set TableRowDataList Data which currently has all the rows 
        /// which are set to visible, and invisible, and also Rows which are deleted in Perspective but not committed to the 
        /// disposition(REVIEWRESPONSE.dat) yet.
        /// </summary>
        public TableRowDataList TableRowDataList { get; set; }
        /// <summary>
        /// Columns Property. It Stores the Runtime Column Data List which set the visibility, and helps in layout calculations.
        /// It 
        /// </summary>
        public List<ColumnData> Columns { get; set; }

        /// <summary>
        /// Rows Property. It Stores the Row Containers which are used by the Presentation layer to change the view.
        /// </summary>
        public ObservableCollection<RowContainer> Rows { get; set; }

        /// <summary>
        /// RefreshingFirstTimeAfterOpen Property. It says whether it is refreshing with the first time after open or
        /// Not. 
        /// This property tells whether the RowData's to refreshed first time after open, 
        /// so that all the Rows which are previously deleted(not-committed by the user to document) will be re-set if it is not 
        /// supposed to be deleted.
        /// </summary>
        public bool RefreshingFirstTimeAfterOpen { get; set; }

        /// <summary>
        /// Restore Element Presentation feature caused the visual state to change.
        /// </summary>
        public bool IsVisualStateChanged { get; set; }

        /// <summary>
        /// ViewKeepResponse Property. Get/Set the Keep Response Value in this layout. 
        /// This will even get saved, so that after view switch, application can continue from last saved state.
        /// </summary>
        public bool ViewKeepResponse { get; set; }
        /// <summary>
        /// ViewResetResponse Property. Get/Set the Reset Response Value in this layout. 
        /// This will even get saved, so that after view switch, application can continue from last saved state.
        /// </summary>
        public bool ViewResetResponse { get; set; }

        /// <summary>
        /// LastSavedTableRowIDs Property, this creates a snapshot of TableRowDataList during each Save Operation, so that
        /// each Rows which are not present are removed
        /// </summary>
        public List<RowData> LastSavedTableRowIDs { get; set; }
        /// <summary>
        /// LastColumnHideElement
        /// </summary>
        public List<bool> LastColumnHideElement { get; set; }
        /// <summary>
        /// DiagnosticList
        /// </summary>
        public DiagnosticDataList DiagnosticList { get; set; }

        /// <summary>
        /// RefreshAllCellsDuringRecoverElementState
        /// </summary>
        public bool RefreshAllCellsDuringRecoverElementState { get; set; }

        /// <summary>
        /// RenderCollectionKey
        /// </summary>
        public string RenderCollectionKey { get; set; }

        /// <summary>
        /// TableTemplate
        /// </summary>
        public BaseTableTemplate TableTemplate
        {
            get
            {
                return ElementTemplate as BaseTableTemplate;
            }

            set
            {
                ElementTemplate = value;
            }
        }

        /// <summary>
        /// RowIDAndCollectionMap
        /// </summary>
        public Dictionary<string, List<System.Collections.ICollection>> RowIDAndCollectionMap { get; set; }

        #endregion

        /// <summary>
        /// RunGenerateDiagnosticsChangeRule will get fired when there is a change in the data of Table, to evaluate the Generate Diagnostics rule which will
        /// create the additional Diagnostics for the Table 
        /// </summary>
        public void RunGenerateDiagnosticsChangeRule()
        {
            try
            {
                // A rule that starts with "IMPLICIT:" (in any case, after trimming) is evaluated
                // here as a condition. Any other non-empty rule is run through the data reference
                // engine with the diagnostic list, which it can add to.
                if (TableTemplate != null && !string.IsNullOrEmpty(TableTemplate.OnGenerateDiagnosticsRule) && TableTemplate.OnGenerateDiagnosticsRule.Trim().ToUpper().StartsWith("IMPLICIT:"))
                {
                    //Implicit diagnostics will be created when there is a change done to Table Data
                    //Remove keyword "IMPLICIT:" and perform the check using WorkpaperInfo Data
                    string ruleExpression = string.Empty;
                    RuleInfo ruleInfo = new RuleInfo();
                    bool isConditionRuleSatisfied = RuleInfo.EvaluateCondition(ReplaceKeywordInDiagnostics(TableTemplate.OnGenerateDiagnosticsRule), this.BinderDataStore.DataReferenceEngine, WorkpaperDataStore);

                    if (DiagnosticList != null && DiagnosticList.Count > 0)
                    {
                        // Diagnostics of this type are removed before the condition is checked, so
                        // this method never leaves more than one of them behind.
                        DiagnosticList.RemoveByType(ResourceHelper.GetString("Const_Diag_UnansweredQuestion"));
                    }

                    if (isConditionRuleSatisfied)
                    {
                        DiagnosticData diagnosticData = new DiagnosticData();
                        diagnosticData.Type = ResourceHelper.GetString("Const_Diag_UnansweredQuestion");
                        diagnosticData.Description = ResourceHelper.GetString("Const_DiagDesc_TableLevel");

                        //This is to identify pointer to same diagnostic definition for duplicate display.
                        if (TableTemplate.DefinitionRefTag != string.Empty)
                        {
                            diagnosticData.ID = TableTemplate.DefinitionRefTag;
                        }
                        DiagnosticList.Add(diagnosticData);
                    }
                }
                else if (TableTemplate != null && !string.IsNullOrEmpty(TableTemplate.OnGenerateDiagnosticsRule) && !TableTemplate.OnGenerateDiagnosticsRule.Trim().ToUpper().StartsWith("IMPLICIT:"))
                {
                    //Explicit Generate Diagnostics Rule
                    //Evaluate Generate diagnoses rules.
                    this.BinderDataStore.DataReferenceEngine.ExecuteDRE(TableTemplate.OnGenerateDiagnosticsRule, WorkpaperDataStore,
                        new object[] { WorkpaperDataStore.VolatileContainer, DiagnosticList, ElementTemplate.HideConditionalRuleInfo, RenderCollectionKey });
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Refresh Method, it re-creates the TableRowDataList with the latest Data, it takes into consideration the IsDeleted Flag, 
        /// and also adds new RowData record in case existing data/release 8 data conversion caused additional rows.
        /// </summary>
        public override void Refresh()
        {
            try
            {
                if (this.TableRowDataList != null)
                {
                    this.TableRowDataList.ResetState();
                }

                FillTableDataList();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// SaveCurrentElementState will get called to update, to keep the current state of the Element Data into the disposition,
        /// so that it does not loose state, after document Rollback to what it is there before making the persistent changes. 
        /// This function will take a snapshot of LastSavedTableRowIDs entries, by checking against TableRowDataList
        /// new rows are also added. This function can be called at Save process, & after making any customization in lenian side/
        /// making any changes in the data model.
        /// </summary>
        public override void SaveCurrentElementState()
        {
            try
            {
                base.SaveCurrentElementState();

                LastSavedTableRowIDs.Clear();
                LastColumnHideElement.Clear();

                // Takes a snapshot of the row objects themselves. RecoverElementStateFromLastSaved
                // compares against these same references, so rows that were rebuilt as new objects
                // do not match the snapshot.
                foreach (RowData tableRowDataListObj in TableRowDataList)
                {
                    if (!LastSavedTableRowIDs.Contains(tableRowDataListObj))
                    {
                        LastSavedTableRowIDs.Add(tableRowDataListObj);
                    }
                }

                // Rows that are already DELETED are left out of the snapshot, so a recover does
                // not bring them back.
                for (int rowCount = LastSavedTableRowIDs.Count - 1; rowCount >= 0; rowCount--)
                {
                    if (LastSavedTableRowIDs[rowCount].State == State.DELETED)
                    {
                        LastSavedTableRowIDs.Remove(LastSavedTableRowIDs[rowCount]);
                    }
                }

                // Column hide flags are stored by position. Recover matches them back by index, so
                // the column order must stay the same between a save and a recover.
                foreach (ColumnData data in Columns)
                {
                    LastColumnHideElement.Add(data.HideColumn);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// RecoverElementStateFromLastSaved method will recover the Last saved state of the update element, 
        /// For example, Row which got deleted(made visiblity false) will be recovered, & Columns, which got hidden will be recovered.
        /// Whenever from the external function a Rollback is called, this function will get executed to recover the element to its state
        /// which is saved last at last RollBack or when document is opened.
        /// </summary>
        public override void RecoverElementStateFromLastSaved()
        {
            try
            {
                base.RecoverElementStateFromLastSaved();

                RowData rowData = null;

                // First pass: drops every row that was not part of the last snapshot. It runs
                // backwards so removals do not skip entries.
                for (int rowCount = TableRowDataList.Count - 1; rowCount >= 0; rowCount--)
                {
                    rowData = TableRowDataList[rowCount];
                    if (!(LastSavedTableRowIDs.Contains(rowData)))
                    {
                        TableRowDataList.Remove(rowData);
                    }
                }

                // Second pass: snapshot rows that are no longer in the list are put back, but as
                // DELETED. They are restored for tracking, not shown again.
                for (int rowCount = 0; rowCount < LastSavedTableRowIDs.Count; rowCount++)
                {
                    if (!(TableRowDataList.Contains(LastSavedTableRowIDs[rowCount])))
                    {
                        LastSavedTableRowIDs[rowCount].State = State.DELETED;
                        TableRowDataList.Add(LastSavedTableRowIDs[rowCount]);
                    }
                }

                for (int colCount = 0; colCount < Columns.Count; colCount++)
                {
                    // If there are more columns than saved flags, the extra columns keep their
                    // current hide state.
                    if (colCount < LastColumnHideElement.Count)
                    {
                        Columns[colCount].HideColumn = LastColumnHideElement[colCount];
                    }
                }

                //Forcefully Set RefreshAllCellsDuringRecoverElementState flag if the workpaper is a core workpaper
                //or an interdependent workpaper.
                if (WorkpaperDataStore.IsCoreWorkpaper || WorkpaperDataStore.IsInterdependentWorkpaper)
                {
                    RefreshAllCellsDuringRecoverElementState = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// ReplaceKeywordInDiagnostics method will replace the keywords with SELF in the Implict expression which are used for Generate Diagnostics
        /// </summary>
        /// <param name="strExpression"></param>
        /// <returns></returns>
        private string ReplaceKeywordInDiagnostics(string strExpression)
        {
            try
            {
                if (strExpression.ToUpper().Contains("IMPLICIT:"))
                {
                    // Takes the "IMPLICIT:" prefix out before keywords are replaced, so only the
                    // condition itself is evaluated.
                    strExpression = CommonFunctions.ReplaceString(strExpression, "IMPLICIT:", string.Empty);
                }

                strExpression = CommonFunctions.ReplaceKeywords(strExpression, WorkpaperDataStore);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            // If replacing fails, the expression is returned as far as it got before the failure.
            return strExpression;
        }

        /// <summary>
        /// FillTableDataList will create/update the TableRowDataList in addition to this, it will also fill RowContainer Object which uses for
        /// displaying the data of User Entry Row. 
        /// </summary>
        private void FillTableDataList()
        {
            try
            {
                int absoluteRowIndex = 0;
                int relativeRowIndex = 0;

                //set the flag for status of access to this table after element open
                RefreshingFirstTimeAfterOpen = WorkpaperDataStore.RefreshingFirstTimeAfterOpen;

                Rows.Clear();

                bool chkIsTableGoingToBehide = EvaluateHideConditionalRule(ElementTemplate.HideConditionalRuleInfo, new List<string>());

                foreach (BaseTableTemplateRowTemplate rootRowTemplate in TableTemplate.GroupTableTemplate(this.BinderDataStore.DoesTitleUseNewDataModel(WorkpaperDataStore.TitleID)))
                {
                    //Iterate recursively through the Data List to create a TableRowdataList
                    FillRowDataList(rootRowTemplate, this.TableRowDataList, new List<string>(), ref absoluteRowIndex, string.Empty, 0, ref relativeRowIndex, false, chkIsTableGoingToBehide);
                }

                RowData rDataObj = null;

                // Walks backwards so removing an entry does not shift the rows still to be
                // visited. Any row still UNKNOWN after the rebuild was not reached by any template
                // in this pass, so it is treated as gone.
                for (int rowCount = this.TableRowDataList.Count - 1; rowCount >= 0; rowCount--)
                {
                    rDataObj = this.TableRowDataList[rowCount];
                    // UNKNOWN is the state left over from the earlier ResetState call. FillRowData
                    // moves every row it reaches to ADDED, MODIFIED or UNCHANGED, so only rows
                    // that no longer match the data keep this state.
                    if (rDataObj.State == State.UNKNOWN)
                    {
                        // Only the first row of a template group gets a DELETED container. The
                        // parallel rows of the same group go with that container, so they are not
                        // added again.
                        if (!rDataObj.IsParallelRow)
                        {
                            // Add parent rowcontainer object in case of deleted rows. 
                            RowContainer container = new RowContainer();
                            container.RowDataList.Add(rDataObj);
                            // Row keys are built as identifier + "_" + template row ID. Taking the
                            // part before the first underscore gives back the container ID. For
                            // example, "R12_A" becomes "R12".
                            if (rDataObj.Id.Contains("_"))
                            {
                                container.Id = rDataObj.Id.Split('_')[0];
                            }
                            else
                            {
                                container.Id = rDataObj.Id;
                            }

                            container.State = State.DELETED;
                            Rows.Add(container);
                        }
                        // Stops the watcher for the row's cells before the row is dropped.
                        // Otherwise the watcher would go on holding and reporting on cell data
                        // that is no longer in the table.
                        CleanOrphanRow(rDataObj);
                        rDataObj.State = State.DELETED;
                        this.TableRowDataList.Remove(rDataObj);
                    }
                }

                //check for duplicate rows which may cause script error
                List<RowContainer> rowsIndexToKeep = new List<RowContainer>();
                List<RowContainer> rowsIndexToRemove = new List<RowContainer>();

                // Pairs every container with every other one, so the cost grows with the square of
                // the row count. A match is an ADDED container and a DELETED container that share
                // an ID once trimmed and upper-cased.
                foreach (RowContainer containerObj in Rows)
                {
                    foreach (RowContainer containerObj1 in Rows)
                    {
                        // This case comes up when a row vanishes and comes back under the same ID
                        // in one refresh. Serialize logs a duplicate ID for any ID that appears
                        // twice in Rows.
                        if (containerObj != containerObj1 && containerObj.Id.Trim().ToUpper() == containerObj1.Id.Trim().ToUpper() && containerObj.State == State.ADDED && containerObj1.State == State.DELETED)
                        {
                            rowsIndexToKeep.Add(containerObj);
                            rowsIndexToRemove.Add(containerObj1);
                        }
                    }
                }

                // Removal happens in a second loop because changing Rows while the nested foreach
                // is still running over it would throw.
                foreach (RowContainer container in rowsIndexToRemove)
                {
                    Rows.Remove(container);
                }

                // The kept container is marked MODIFIED rather than ADDED, because the view
                // already has a row with this ID and only needs to update it.
                foreach (RowContainer container in rowsIndexToKeep)
                {
                    container.State = State.MODIFIED;
                }

                //Reset the flag after first call only for the first time
                RefreshAllCellsDuringRecoverElementState = false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// FillRowDataList will fill the RowData Container, and RowContainer(the Container which is used By the Presentation), 
        /// This function will take the TableRowTemplate & will recursively construct the RowData
        /// Container.
        /// </summary>
        /// <param name="rowTemplate"></param>
        /// <param name="tableRowDataList"></param>
        /// <param name="LastIndexList"></param>
        /// <param name="absoluteRowIndex"></param>
        /// <param name="parentId"></param>
        /// <param name="parentLevel"></param>
        /// <param name="relativeRowIndex"></param>
        /// <param name="parentHideRow"></param>
        /// <param name="IsTableGoingToBeHidden"></param> 
        private void FillRowDataList(BaseTableTemplateRowTemplate rowTemplate, TableRowDataList tableRowDataList, List<string> LastIndexList, ref int absoluteRowIndex, string parentId, int parentLevel, ref int relativeRowIndex, bool parentHideRow, bool IsTableGoingToBeHidden)
        {
            try
            {
                if (WorkpaperDataStore != null)
                {
                    //Default Values to be passed into Evaluate DRE
                    List<string> indexList = new List<string>();

                    RowData tableRowData = null;
                    string strIdentifier = string.Empty;
                    string rowTipExpression = string.Empty;
                    
                    bool hiddenRow = false;

                    BinderObjectList collectionRef = null;
                    IObject bindedObject = null;
                    string rowExpression = string.Empty;

                    CustomizeStatus customizationStatus = CustomizeStatus.CUST_STATUS_ORIGINAL;

                    bool isVisible = false;
                    bool isDeleted = false;

                    if (rowTemplate == null)
                    {
                        return;
                    }

                    indexList.AddRange(LastIndexList);

                    //Evaluate the Row Expression, which may comprises of LastIndex predendency
                    string parameterizedExpression = ReplacewithIndex(rowTemplate.DataReference, indexList);

                    //Determine whether the expression refers to a object collection, a object, or an object's property.
                    ExpressionType expressionType = this.BinderDataStore.DataReferenceEngine.GetExpressionType(rowTemplate.DataReference, WorkpaperDataStore);

                    // set the type to ExpressionType.OBJECT if the row expression is defined as DRE.
                    if (expressionType == ExpressionType.COLLECTION && rowTemplate.IsObjectDRE == true)
                    {
                        expressionType = ExpressionType.OBJECT;
                    }

                    //Evaluate the Hide Conditional Expression, if the result is true, then the current template is excluded from being
                    // added into the RowData List.
                    if (rowTemplate.HideConditionalExpression.Trim() != string.Empty)
                    {
                        //Evaluate the hide rule and add it to the local container
                        rowTemplate.HideConditionalRuleInfo = GetHideConditonalRuleInfo(rowTemplate.HideConditionalRuleInfo, rowTemplate.HideConditionalExpression, indexList);
                        if (rowTemplate.HideConditionalRuleInfo != null)
                        {
                            hiddenRow = EvaluateHideConditionalRule(rowTemplate.HideConditionalRuleInfo, indexList);

                            // A hidden template is skipped completely, together with all of its
                            // child templates.
                            if (hiddenRow)
                            {
                                return;
                            }
                        }
                    }

                    switch (expressionType)
                    {
                        case ExpressionType.COLLECTION:
                            {
                                //This is the Critical Path where object collection exists plugged in with a row template
                                System.Collections.ICollection collection = this.BinderDataStore.DataReferenceEngine.GetCollection(parameterizedExpression, WorkpaperDataStore);
                                if (collection == null)
                                {
                                    GaldalinTrace.WriteLine("**** Error : Row Expression : " + parameterizedExpression + " collection returned NULL. " +
                                                       "It means the object collection is not found. Either things are not defined in DROM or Object Model.");
                                }

                                //Every object collection MUST be a BinderObjectList.
                                if (collection is BinderObjectList)
                                {
                                    //Maintain the collection-to-RFBucketOwner association for a single workpaper.
                                    if (RowIDAndCollectionMap.ContainsKey(rowTemplate.ID.Trim().ToUpper()))
                                    {
                                        List<System.Collections.ICollection> iCollectionList = RowIDAndCollectionMap[rowTemplate.ID.Trim().ToUpper()];
                                        if (!iCollectionList.Contains(collection))
                                        {
                                            iCollectionList.Add(collection);
                                        }
                                    }
                                    else
                                    {
                                        List<System.Collections.ICollection> iCollectionList = new List<System.Collections.ICollection>();
                                        iCollectionList.Add(collection);
                                        RowIDAndCollectionMap.Add(rowTemplate.ID.Trim().ToUpper(), iCollectionList);
                                    }

                                    //Maintain the collection-to-RFBucketOwner association for the Perspective(across workpapers by
                                    //element id) as well. 
                                    if (WorkpaperDataStore.ElementIDAndCollectionMap.ContainsKey(this.ElementTemplate.ElementId.Trim().ToUpper()))
                                    {
                                        List<System.Collections.ICollection> iCollectionList = WorkpaperDataStore.ElementIDAndCollectionMap[this.ElementTemplate.ElementId.Trim().ToUpper()];
                                        if (!iCollectionList.Contains(collection))
                                        {
                                            iCollectionList.Add(collection);
                                        }
                                    }
                                    else
                                    {
                                        List<System.Collections.ICollection> iCollectionList = new List<System.Collections.ICollection>();
                                        iCollectionList.Add(collection);
                                        WorkpaperDataStore.ElementIDAndCollectionMap.Add(this.ElementTemplate.ElementId.Trim().ToUpper(), iCollectionList);
                                    }

                                    //Render Collection key will be used too for the Presentation model generation, we need to Associate Presentation model with the 
                                    //given Object Collection Key(of BinderObjectList) so that Benchmarking can be achieved
                                    if (string.IsNullOrEmpty(RenderCollectionKey))
                                    {
                                        RenderCollectionKey = ((collection as ObjectList).Table).Key;
                                    }
                                    collectionRef = collection as BinderObjectList;

                                    //Add this Object collection to the watched list of object collections
                                    WorkpaperDataStore.ObjectChangeWatcher.StartWatchingObjectCollection(collectionRef);
                                    for (int collectionIndex = 0; collectionIndex < collectionRef.Count; collectionIndex++)
                                    {
                                        bindedObject = collectionRef[collectionIndex];

                                        GetRowProperties(rowTemplate, ref strIdentifier, ref rowTipExpression,
                                                         bindedObject, ref customizationStatus,
                                                         ref isVisible, ref isDeleted, parameterizedExpression);

                                        if (isVisible)
                                        {
                                            // A deleted object is still shown when it carries a
                                            // customization, so the customization can be reviewed.
                                            if (!isDeleted || (isDeleted && customizationStatus != CustomizeStatus.CUST_STATUS_ORIGINAL))
                                            {
                                                if (customizationStatus != CustomizeStatus.CUST_STATUS_ORIGINAL)
                                                {
                                                    //In Case of Workpapers, RF gets launched externally.
                                                    if (IsTableGoingToBeHidden)
                                                    {
                                                        WorkpaperDataStore.RFSummary.AppendHiddenCustomization(bindedObject);
                                                    }
                                                    else
                                                    {
                                                        WorkpaperDataStore.RFSummary.AppendCustomization(this.ElementId.ToString(), strIdentifier, bindedObject);
                                                    }
                                                }

                                                //Append on the Index with the latest key, as the Custom Data is associated with the Key for saving into disposition
                                                indexList.Add(((ICommonObject)bindedObject).Key);

                                                FillRowData(rowTemplate, tableRowDataList, LastIndexList, ref absoluteRowIndex,
                                                            parentId, parentLevel, parameterizedExpression, indexList,
                                                            strIdentifier, relativeRowIndex, hiddenRow, bindedObject,
                                                            rowTipExpression, customizationStatus,
                                                            IsTableGoingToBeHidden);

                                                //Remove the last Key(the last processed Index, so that the next index can be added subsequently), after processing each index
                                                indexList.RemoveAt(indexList.Count - 1);
                                                relativeRowIndex++;
                                            }
                                        }
                                        else
                                        {
                                            // An invisible object is reported only when it asks
                                            // for hidden customizations to be shown and it has
                                            // been customized.
                                            if (bindedObject.ShowInvisibleCustomization && customizationStatus != CustomizeStatus.CUST_STATUS_ORIGINAL)
                                            {
                                                WorkpaperDataStore.RFSummary.AppendHiddenCustomization(bindedObject);
                                            }
                                        }
                                    }
                                }
                            }
                            break;

                        case ExpressionType.OBJECT:
                            {
                                ICommonObject bindedObj = this.BinderDataStore.DataReferenceEngine.GetObject(parameterizedExpression, WorkpaperDataStore);
                                if (bindedObj != null)
                                {
                                    strIdentifier = bindedObj.Identifier;
                                    bindedObject = bindedObj as IObject;

                                    GetRowProperties(rowTemplate, ref strIdentifier, ref rowTipExpression,
                                                         bindedObject, ref customizationStatus,
                                                         ref isVisible, ref isDeleted, parameterizedExpression);
                                    // For a single object, a row that is invisible, or deleted
                                    // without a customization, ends the method and does not create
                                    // a row.
                                    if (!isVisible)
                                        return;

                                    if (isDeleted && customizationStatus == CustomizeStatus.CUST_STATUS_ORIGINAL)
                                        return;

                                    //In Case of Workpapers, RF gets launched externally.
                                    if (customizationStatus != CustomizeStatus.CUST_STATUS_ORIGINAL)
                                    {
                                        WorkpaperDataStore.RFSummary.AppendCustomization(this.ElementId.ToString(), strIdentifier, bindedObject);
                                    }
                                    FillRowData(rowTemplate, tableRowDataList, LastIndexList, ref absoluteRowIndex, parentId, parentLevel, parameterizedExpression, indexList, strIdentifier, relativeRowIndex,
                                    hiddenRow, bindedObject, rowTipExpression, customizationStatus, IsTableGoingToBeHidden);
                                    relativeRowIndex++;
                                }
                            }
                            break;

                        case ExpressionType.STRING:
                            {
                                // An identifier for a static row: if the template ID has dashes,
                                // the part after the last dash plus the parent ID is used. For
                                // example, "HDR-7" with parent "P1" gives "7P1".
                                if (rowTemplate.ID.Contains("-"))
                                {
                                    String[] strIDarray = rowTemplate.ID.Split('-');
                                    strIdentifier = strIDarray[strIDarray.Length - 1] + parentId;
                                }
                                else if (rowTemplate.ID.Length > 5)
                                {
                                    // Where the parent ID's length gives no valid start (a root
                                    // row), the last five characters are used; other rows keep
                                    // the identifiers already saved.
                                    strIdentifier = rowTemplate.ID.Substring(parentId.Length >= 5 && parentId.Length <= rowTemplate.ID.Length ? parentId.Length - 5 : rowTemplate.ID.Length - 5, 5) + parentId;
                                }
                                else
                                {
                                    // For a root row with a short ID, the element ID is added to
                                    // the template ID to keep it unique across elements.
                                    strIdentifier = !string.IsNullOrEmpty(parentId) ? rowTemplate.ID + parentId : rowTemplate.ID + ElementId;
                                }

                                //If the ID does'nt exists, append the "-" - Seen in the interapt table data the ID can become -6 first followed by 6-, the concatenated string contains -!!!
                                strIdentifier = strIdentifier.Replace("-", "");
                                strIdentifier = CommonFunctions.TrimId(strIdentifier, false);

                                FillRowData(rowTemplate, tableRowDataList, LastIndexList, ref absoluteRowIndex, parentId, parentLevel, parameterizedExpression, indexList, strIdentifier, relativeRowIndex,
                                    hiddenRow, bindedObject, rowTipExpression, customizationStatus, IsTableGoingToBeHidden);
                                relativeRowIndex++;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// GetRowProperties method gets the identifier, the tip expression, the customization status, the visibility and the deleted flag
        /// of the row binded to the given object.
        /// </summary>
        /// <param name="rowTemplate"></param>
        /// <param name="rowIdentifier"></param>
        /// <param name="rowTipExpression"></param>
        /// <param name="bindedObject"></param>
        /// <param name="customizationStatus"></param>
        /// <param name="isVisible"></param>
        /// <param name="isDeleted"></param>
        /// <param name="rowExpression"></param>
        private void GetRowProperties(BaseTableTemplateRowTemplate rowTemplate, ref string rowIdentifier, ref string rowTipExpression, IObject bindedObject, ref CustomizeStatus customizationStatus, ref bool isVisible, ref bool isDeleted, string rowExpression)
        {
            try
            {
                //Add the binded object to the watched list of objects
                WorkpaperDataStore.ObjectChangeWatcher.StartWatchingObject(bindedObject);

                isVisible = GetRowVisibility(bindedObject);
                rowIdentifier = GetRowIdentifier(bindedObject);
                // Everything is reset first, so when there is no bound object the caller gets an
                // original, non-deleted row with an empty tip.
                isDeleted = false;
                customizationStatus = CustomizeStatus.CUST_STATUS_ORIGINAL;
                rowTipExpression = string.Empty;

                if (bindedObject != null)
                {
                    isDeleted = bindedObject.IsDeleted;
                    customizationStatus = bindedObject.CustomizationStatus;
                    rowTipExpression = bindedObject.TipExpression;
                }

                if (rowTipExpression.Trim() == string.Empty)
                {
                    rowExpression = rowTemplate.TipExpression;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// GetRowVisibility method returns the value of the "Visible" property of the binded object.
        /// </summary>
        /// <param name="bindedObject"></param>
        /// <returns></returns>
        private bool GetRowVisibility(IObject bindedObject)
        {
            try
            {
                bool isVisible = false;
                IDREData visibleProperty = null;

                if (bindedObject != null)
                {
                    visibleProperty = bindedObject.SearchCellsBasedOnKey("Visible");
                }

                // Only a Visible value that parses as a boolean is watched and used. Anything else
                // falls through to the warning below and gives false.
                if (bool.TryParse(visibleProperty.Value, out isVisible))
                {
                    //Add the visible property to the watched list of properties
                    WorkpaperDataStore.ObjectChangeWatcher.StartWatchingObjectProperty(visibleProperty);
                    return CommonFunctions.GetBoolSafely(visibleProperty.Value, false);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            GaldalinTrace.WriteLine("Warning ! Visibility not found for requested binded object.");
            return false;
        }

        /// <summary>
        /// GetRowIdentifier method returns the value of the "ID" property of the binded object.
        /// </summary>
        /// <param name="bindedObject"></param>
        /// <returns></returns>
        private string GetRowIdentifier(IObject bindedObject)
        {
            try
            {
                if (bindedObject != null)
                {
                    IObjectProperty idProperty = bindedObject.SearchCellsBasedOnKey("ID");
                    if (idProperty != null)
                    {
                        return idProperty.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            GaldalinTrace.WriteLine("Warning ! ID not found for requested binded object.");
            return string.Empty;
        }

        /// <summary>
        /// GetRowIdentifier method returns the identifier of the row, taken from the binded object of an object expression, or else built
        /// from the row template ID and the parent ID.
        /// </summary>
        /// <param name="rowTemplate"></param>
        /// <param name="expressionType"></param>
        /// <param name="rowExpression"></param>
        /// <param name="parentId"></param>
        /// <param name="bindedObject"></param>
        /// <returns></returns>
        private string GetRowIdentifier(BaseTableTemplateRowTemplate rowTemplate, ExpressionType expressionType, string rowExpression, string parentId, out IObject bindedObject)
        {
            string rowIdentifier = string.Empty;
            bindedObject = null;

            try
            {
                if (expressionType == ExpressionType.OBJECT)
                {
                    ICommonObject commonObject = this.BinderDataStore.DataReferenceEngine.GetObject(rowExpression, WorkpaperDataStore);
                    if (commonObject != null)
                    {
                        rowIdentifier = commonObject.Identifier;
                        bindedObject = commonObject as IObject;
                    }
                }

                if (string.IsNullOrEmpty(rowIdentifier))
                {
                    // A parent ID longer than five characters is reduced to "_" plus its last five
                    // characters. For example, "ABCDEFG" becomes "_CDEFG".
                    if (parentId != null && parentId.Length > 5)
                    {
                        parentId = "_" + parentId.Substring(parentId.Length - 5, 5);
                    }

                    rowIdentifier = rowTemplate.ID + parentId;
                    rowIdentifier = rowIdentifier.Replace("-", "");
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return rowIdentifier;
        }

        /// <summary>
        /// FillRowData method will fill the RowData for the given RowData Template instance. It iterates for each Cells of Cell Templates(which makes the
        /// columns), and adds it to Cell Data Model. For simple table templates with single cells, single cell data is created.
        /// </summary>
        /// <param name="tableRowDataList"></param>
        /// <param name="parentId"></param>
        /// <param name="rowIdentifier"></param>
        /// <param name="relativeRowIndex"></param>
        /// <param name="hiddenRow"></param>
        /// <param name="bindedObject"></param>
        /// <param name="rowTipExpression"></param>
        /// <param name="customizationStatus"></param>
        /// <param name="CurrentIndexList"></param>
        /// <param name="rowTemplate"></param>
        /// <param name="parentLevel"></param>
        /// <param name="rowExpression"></param>
        /// <param name="IsTableGoingToBeHidden"></param>
        /// <param name="LastIndexList"></param>
        /// <param name="absoluteRowIndex"></param>
        private void FillRowData(BaseTableTemplateRowTemplate rowTemplate, TableRowDataList tableRowDataList, List<string> LastIndexList, ref int absoluteRowIndex, string parentId, int parentLevel, string rowExpression, List<string> CurrentIndexList,
                                  string rowIdentifier, int relativeRowIndex, bool hiddenRow, IObject bindedObject, string rowTipExpression, CustomizeStatus customizationStatus, bool IsTableGoingToBeHidden)
        {
            try
            {
                RowData rowData = null;
                string strKEY = string.Empty;
                RowContainer rowContainer = new RowContainer();

                rowContainer = new RowContainer();
                rowContainer.Id = rowIdentifier;

                for (int rowCount = 0; rowCount < rowTemplate.RowList.Count; rowCount++)
                {
                    strKEY = rowIdentifier + "_" + rowTemplate.RowList[rowCount].ID;
                    // An existing row is found by key and absolute index. It is reused so its
                    // cells keep their cached text and diagnostic counts, which later let real
                    // changes be detected.
                    rowData = tableRowDataList.GetRowData(strKEY, absoluteRowIndex);

                    if (rowData == null)
                    {
                        rowData = new RowData(strKEY, absoluteRowIndex,
                                              rowTemplate.RowList[rowCount].ID,
                                              rowTemplate.RowList[rowCount].Type,
                                              State.ADDED, relativeRowIndex, parentId, parentLevel + 1, false, hiddenRow);
                        rowData.BindedObject = bindedObject; //Set the Binded Object into RowData

                        // Inserting at the running absolute index keeps the list in template
                        // order, with each parent followed by its parallel rows and then its
                        // children.
                        tableRowDataList.Insert(absoluteRowIndex, rowData);

                        UpdateCell(rowTemplate, rowTemplate.RowList[rowCount], rowData,
                                   CurrentIndexList, rowTipExpression, bindedObject);
                    }
                    else
                    {
                        rowData.BindedObject = bindedObject; //Set the Binded Object into RowData

                        UpdateCell(rowTemplate, rowTemplate.RowList[rowCount], rowData,
                                 CurrentIndexList, rowTipExpression, bindedObject);

                        // A reused row is marked MODIFIED only if UpdateCell flagged a cell as
                        // changed. Any other reused row becomes UNCHANGED, which moves it out of
                        // the UNKNOWN state and so keeps it from being deleted.
                        rowData.State = rowData.CellDataList.IsChanged ? State.MODIFIED : State.UNCHANGED;
                    }

                    if (rowData != null)
                    {
                        // This is the relative "index" of row relative to other rows, as rows are added
                        // for the same object binding
                        rowData.Index = absoluteRowIndex;

                        // Mark rows added by TableRowTemplate with parallelrow attribute. 
                        rowData.IsParallelRow = rowCount != 0;

                        rowContainer.RowDataList.Add(rowData);

                        //Set the Row State to RowContainer to notify the presentation layer to change the view.
                        if (!Rows.Contains(rowContainer))
                        {
                            switch (rowData.State)
                            {
                                case State.UNCHANGED:
                                case State.MODIFIED:
                                    {
                                        //Customization change of rows should be honored.
                                        if (rowData.IsCustomizationChanged)
                                        {
                                            Rows.Add(rowContainer);
                                            rowContainer.State = State.MODIFIED;
                                        }
                                        else
                                        {
                                            // An UNCHANGED row with no customization change is
                                            // left out of Rows, so the view is told only about
                                            // rows it must redraw.
                                            if (rowData.State == State.MODIFIED)
                                            {
                                                Rows.Add(rowContainer);
                                                rowContainer.State = State.MODIFIED;
                                            }
                                        }
                                    }
                                    break;

                                case State.ADDED:
                                    {
                                        // Hidden rows are still kept in TableRowDataList, but they
                                        // get no container, so the view never shows them.
                                        if (!hiddenRow)
                                        {
                                            Rows.Add(rowContainer);
                                            rowContainer.State = State.ADDED;
                                        }
                                        break;
                                    }
                            }
                        }
                    }

                    // Hidden rows do not advance the absolute index, so the rows that follow them
                    // take the same index.
                    if (!hiddenRow)
                    {
                        absoluteRowIndex++;
                    }
                }

                // Table Row Template can be recursive, have child row templates.
                string strNewKey = string.Empty;
                // Each child template starts its relative numbering from zero, and the parent's
                // counter is left as it was.
                int tempRelativeRowIndex = 0;

                foreach (BaseTableTemplateRowTemplate childRowTemplate in rowTemplate.ChildList)
                {
                    ReplacewithIndex(childRowTemplate.DataReference, CurrentIndexList);
                    // The child is handed this row's identifier as its parent ID, and the index
                    // list with the current object key, so its expressions resolve under this
                    // object.
                    FillRowDataList(childRowTemplate, tableRowDataList, CurrentIndexList, ref absoluteRowIndex, rowIdentifier,
                                    parentLevel + 1, ref tempRelativeRowIndex, hiddenRow, IsTableGoingToBeHidden);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// GetExpression, this will return the GetExpression value as a string.
        /// This will be used for finding the SearchKey Expression.
        /// </summary>
        /// <param name="sCollectionExpression"></param>
        /// <param name="index"></param>
        /// <param name="strProperty"></param>
        /// <returns></returns>
        private string GetExpression(string sCollectionExpression, int index, string strProperty)
        {
            try
            {
                sCollectionExpression = sCollectionExpression + "[" + index.ToString() + "]" + "." + strProperty.Trim();
                return sCollectionExpression;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Adds the key word reference for user entry rows. This is added at the end of an expression referencing an editable cell. Note the "RecommendedAnswer" is intentionally not
        /// configurable or localizable - it is a keyword that the KC Binary understands
        /// </summary>
        /// <param name="sCellExpression"></param>
        /// <returns>Returns the expression Referencing the DataReference Cell's recommended answer. </returns>
        private string GetRecommendedAnswerExpression(string sCellExpression)
        {
            try
            {
                // The "RecommendedAnswer" is intentionally not configurable or localizable - it is a keyword that the KC Binary understands
                sCellExpression = sCellExpression + "." + "RecommendedAnswer";
                return sCellExpression;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// UpdateCell method updates each cell(column) of rowData(row).
        /// </summary>
        /// <param name="tableTemplateRow"></param>
        /// <param name="tableTemplateRowItem"></param>
        /// <param name="rowData"></param>
        /// <param name="CurrentIndexList"></param>
        /// <param name="rowTipExpression"></param>
        /// <param name="bindedObject"></param>
        private void UpdateCell(BaseTableTemplateRowTemplate tableTemplateRow, BaseTableTemplateRow tableTemplateRowItem,
            RowData rowData, List<string> CurrentIndexList, string rowTipExpression, IObject bindedObject)
        {
            try
            {
                BaseTableTemplateCell templateCell = null;
                for (int cellIndex = 0; cellIndex < tableTemplateRowItem.Cells.Count; cellIndex++)
                {
                    // each 'row' has a set of 'cells'
                    templateCell = tableTemplateRowItem.Cells[cellIndex];

                    // Access the column data
                    CellData cellData = rowData.CellDataList[templateCell.ID];
                    IDREData dreData = null;

                    // any cell data updation needs the 'expression' to be parameterized
                    string parameterizedExpression = ReplacewithIndex(templateCell.DataReferenceBindingExpression, CurrentIndexList);
                    if (cellData == null)
                    {
                        // each cell is bound to a data
                        dreData = this.BinderDataStore.DataReferenceEngine.GetDREData(parameterizedExpression, WorkpaperDataStore);
                        if (!string.IsNullOrEmpty(parameterizedExpression) && dreData == null)
                        {
                            GaldalinTrace.WriteLine("**** Error : Cell Expression : " + parameterizedExpression + " returned NULL. It means the object collection is not found. Either things are not defined in DROM or Object Model.");
                        }
                        // create the cell data
                        cellData = new CellData(templateCell.ID, templateCell.Type, dreData, parameterizedExpression,
                                                templateCell.ID, templateCell, this.BinderDataStore as BinderDataStore,
                                                WorkpaperDataStore, this, rowData, cellIndex);
                        cellData.DataEntryExpression = !string.IsNullOrEmpty(templateCell.DataEntryExpression) ? ReplacewithIndex(templateCell.DataEntryExpression, CurrentIndexList) : null;
                        cellData.CachedText = cellData.Text;
                        if (dreData != null && dreData.DiagnosticList != null)
                        {
                            cellData.CachedDiagnosticCount = dreData.DiagnosticList.DiagnosticCount;
                        }
                        else
                        {
                            cellData.CachedDiagnosticCount = 0;
                        }

                        rowData.CellDataList.Add(cellData);

                        //Add this Cell Data into the watched list of cell datas
                        WorkpaperDataStore.ObjectChangeWatcher.StartWatchingObjectProperty(dreData);
                        WorkpaperDataStore.ObjectChangeWatcher.StartWatchingObjectDiagnostics(cellData);

                        // The tip source is set only on the first cell created for the row.
                        if (rowData.CellDataList.Count == 1)
                        {
                            SetTipSourceForCell(templateCell, tableTemplateRow, rowTipExpression, cellData);
                        }

                        UpdateFloatieListRecommendedAnswerAndDrillDown(rowData, templateCell, cellData, CurrentIndexList);

                        //Set the keep response flag.
                        if (cellData.Data != null && cellData.Data is IObjectProperty)
                        {
                            // A cell keeps or resets its response only when the property asks for
                            // it and the matching view flag is also on.
                            cellData.CachedKeepRFSettings = (((IObjectProperty)cellData.Data).PresentationRFRetainData == RFRetainData.Keep) && this.ViewKeepResponse;
                            cellData.CachedResetRFSettings = (((IObjectProperty)cellData.Data).PresentationRFRetainData == RFRetainData.Reset) && this.ViewResetResponse;
                        }
                    }

                    else if (cellData != null)
                    {
                        cellData.IsChanged = false;
                        cellData.IsDiagnosticsCountChanged = false;

                        // Update Cell Data, if data available
                        if (cellData.Data != null)
                        {
                            // A property whose parent row is not the object now bound to the row
                            // means the binding has moved, for example through customization. In
                            // that case the expression is resolved again and the cell is marked
                            // changed.
                            if (cellData.Data is IObjectProperty && ((IObjectProperty)cellData.Data).ParentPropertyList.ParentRow != rowData.BindedObject)
                            {
                                // the binding has changed!!!
                                if (rowData.BindedObject != null)
                                {
                                    //always fetch - the binding could have changed because of customization. Eg: source data reference.
                                    cellData.Data = this.BinderDataStore.DataReferenceEngine.GetDREData(parameterizedExpression, WorkpaperDataStore);
                                    cellData.IsChanged = true;
                                }
                            }

                            //Punt if the cell data is still null
                            if (cellData.Data != null)
                            {
                                WorkpaperDataStore.ObjectChangeWatcher.StartWatchingObjectProperty(cellData.Data);
                            }
                            WorkpaperDataStore.ObjectChangeWatcher.StartWatchingObjectDiagnostics(cellData);

                            bool cachedKeepResponsePrevValue = cellData.CachedKeepRFSettings;
                            bool cachedResetResponsePrevValue = cellData.CachedResetRFSettings;

                            // Update retain and reset response flags
                            if (cellData.Data != null && cellData.Data is IObjectProperty)
                            {
                                cellData.CachedKeepRFSettings = (((IObjectProperty)cellData.Data).PresentationRFRetainData == RFRetainData.Keep) && this.ViewKeepResponse;
                                cellData.CachedResetRFSettings = (((IObjectProperty)cellData.Data).PresentationRFRetainData == RFRetainData.Reset) && this.ViewResetResponse;
                            }

                            int oldDiagnosticCount = cellData.CachedDiagnosticCount;
                            cellData.CachedDiagnosticCount = cellData.Data != null ? cellData.Data.DiagnosticList.DiagnosticCount : 0;
                            // Only a change between zero and non-zero diagnostics sets the flag.
                            // For example, 2 to 3 does not set it, but 2 to 0 or 0 to 1 does.
                            if (oldDiagnosticCount > 0)
                            {
                                if (cellData.CachedDiagnosticCount == 0)
                                {
                                    cellData.IsDiagnosticsCountChanged = true;
                                }
                            }
                            else
                            {
                                if (cellData.CachedDiagnosticCount > 0)
                                {
                                    cellData.IsDiagnosticsCountChanged = true;
                                }
                            }

                            // when multiple SignOff cells are present, the hide for sign off logic should work.
                            // Since original data was changed, we want to set this flag to re-evaluate the hide condition.
                            this.CheckForSignOffFormatting(cellData);

                            // Check if the data has changed. We will use this flag in the presentation layer
                            // to decide whether or not to refresh the content.
                            if (!cellData.IsChanged && cellData.CachedText != null && cellData.Text != null)
                            {
                                // The text comparison ignores case and surrounding spaces. So a
                                // change from "Yes" to " YES" does not count as a change.
                                cellData.IsChanged = cellData.CachedText.Trim().ToUpper() != cellData.Text.Trim().ToUpper();
                            }
                            if (cellData.IsChanged)
                            {
                                cellData.CachedText = cellData.Text;
                            }
                        }
                        else
                        {
                            // Check if the data has changed. We will use this flag in the presentation layer
                            // to decide whether or not to refresh the content.
                            if (!cellData.IsChanged)
                            {
                                cellData.IsChanged = cellData.CachedText.Trim().ToUpper() != cellData.Text.Trim().ToUpper();
                            }
                            if (cellData.IsChanged)
                            {
                                cellData.CachedText = cellData.Text;
                            }
                        }

                        UpdateFloatieListRecommendedAnswerAndDrillDown(rowData, templateCell, cellData, CurrentIndexList);
                    }

                    // non-data related properties can be updated, theses are needed for validation

                    cellData.IsEditable = !cellData.CellTemplate.IsBlocked ? true : false;
                    cellData.CanBeBlank = cellData.CellTemplate.CanBeBlank;

                    //If the cell data is available, then check if we need to set the refresh flag.
                    if (!cellData.IsChanged && cellData.Data != null)
                    {
                        // DoRefresh is a one-time request. It is cleared once it has been honored,
                        // so the next pass does not refresh the cell again.
                        if (cellData.Data.DoRefresh == true)
                        {
                            cellData.IsChanged = true;
                            cellData.Data.DoRefresh = false; 
                        }
                    }

                    // This is required whenever we open a saved activity's element which was saved in gray.
                    if (!cellData.IsChanged && RefreshAllCellsDuringRecoverElementState)
                    {
                        cellData.IsChanged = true;
                    }

                    // if any column marked as hidden - all its cells data get influenced!!!!
                    cellData.IsChanged = !cellData.IsChanged ? (this.HideElement || this.WasColumnHidden(cellIndex) || this.IsVisualStateChanged) : true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Checks for formatting to be applied on signoff cells. Added to handle case where hide for signoff should work when multiple signoff cells are present.
        /// </summary>
        /// <param name="cellData"></param>
        private void CheckForSignOffFormatting(CellData cellData)
        {
            try
            {
                if (cellData.CellType == TemplateCellType.SIGNOFF && cellData.Data != null && cellData.Data is IObjectProperty)
                {
                    // get the current signoff
                    IObjectProperty signoff = cellData.Data as IObjectProperty;

                    // get the signoff info using the generator method. Internally, it stores the signoffsCollection in the runtime signoff collection so that its made available to its consumers.
                    SignOffInformationList sigOffList = new SignOffInformationList();
                    if (!sigOffList.GenerateAndCheckSignOffForRegionalSetting(signoff.Value))
                    {
                        cellData.IsChanged = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        
        /// <summary>
        /// SetTipSourceForCell will set the Precedence Order for the TipSource, as and when generated.
        /// </summary>
        /// <param name="cellTemplate"></param>
        /// <param name="rowTemplate"></param>
        /// <param name="rowTipExpression"></param>
        /// <param name="cellData"></param>
        private void SetTipSourceForCell(BaseTableTemplateCell cellTemplate, BaseTableTemplateRowTemplate rowTemplate, string rowTipExpression, CellData cellData)
        {
            try
            {
                if (cellTemplate.TipExpression.Trim() != string.Empty)
                {
                    cellData.TipSource = cellTemplate.TipExpression;
                }
                else if (rowTipExpression.Trim() != string.Empty)
                {
                    cellData.TipSource = rowTipExpression;
                }
                else if (rowTemplate.TipExpression.Trim() != string.Empty)
                {
                    cellData.TipSource = rowTemplate.TipExpression;
                }
                else if (ElementTemplate.TipExpression.Trim() != string.Empty)
                {
                    //Its bind at ForScreenModisMethod
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// WasColumnHidden Method returns whether the column is already Hidden in the Container. This uses previously updated(by Hide Logic) 
        /// Colum Data .
        /// </summary>
        /// <param name="columnIndex"></param>
        /// <returns></returns>
        private bool WasColumnHidden(int columnIndex)
        {
            try
            {
                return this.Columns[columnIndex].HideColumn;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// CreateFloatieData will create FloatieData for each cell, which contains the Floatie list to display over the Table Control
        /// </summary>
        /// <param name="data"></param>
        /// <param name="cellData"></param>
        private void CreateFloatieData(IDREData data, CellData cellData)
        {
            try
            {
                OptionData pItem = null;

                if (cellData.ListData == null)
                {
                    cellData.ListData = new OptionDataList();
                }
                // The list is rebuilt from scratch each time, so entries from an earlier value do
                // not stay behind.
                cellData.ListData.Clear();

                if (data != null)
                {
                    // Save the floatie value with delimiter.
                    cellData.CachedFloatieData = data.Value;

                    string valueKey = data.ValueKey != null ? data.ValueKey : string.Empty;

                    // The value holds "|" separated items, and ValueKey holds matching "|"
                    // separated keys by position. An item with no matching key gets an empty key.
                    string[] floatieItems = data.Value.Split('|');
                    string[] floatieItemsKey = valueKey.Split('|');

                    string floatieValue = string.Empty;
                    int count = 0;

                    OptionDataList floatieItemDataCollection = null;

                    string keyValue = string.Empty;

                    if (floatieItems != null && floatieItems.Length > 0)
                    {
                        foreach (string floatieItem in floatieItems)
                        {
                            keyValue = floatieItemsKey.Length > count ? floatieItemsKey[count] : string.Empty;
                            if (!string.IsNullOrEmpty(floatieItem))
                            {
                                // "text#link" gives a pick item for the text and a LINK item for
                                // the link. For example, "Yes#Help" gives "Yes" and a "Help" link.
                                if (floatieItem.Contains('#'))
                                {
                                    string[] floatieArray = floatieItem.Split('#');
                                    floatieValue = floatieArray[0];
                                    if (!string.IsNullOrEmpty(floatieValue))
                                    {
                                        pItem = new OptionData(floatieValue);
                                        pItem.TextKey = keyValue;
                                        cellData.ListData.Add(pItem);
                                    }

                                    floatieValue = floatieArray[1];

                                    if (!string.IsNullOrEmpty(floatieValue))
                                    {
                                        OptionData linkPItem = new OptionData(floatieValue, FlotieItemType.LINK);
                                        cellData.ListData.Add(linkPItem);
                                    }
                                }
                                else
                                {
                                    pItem = new OptionData(floatieItem);
                                    pItem.TextKey = keyValue;
                                    cellData.ListData.Add(pItem);
                                }
                            }
                            count++;
                        }

                        //Add the other-content floatie to the existing floatie list
                        if (cellData.Data is IObjectProperty && ((IObjectProperty)cellData.Data).CustomDataList != null)
                        {
                            floatieItemDataCollection = ((IObjectProperty)cellData.Data).CustomDataList;
                        }

                        if (floatieItemDataCollection != null && floatieItemDataCollection.Count > 0)
                        {
                            for (int floatieCount = 0; floatieCount < floatieItemDataCollection.Count; floatieCount++)
                            {
                                // A custom entry whose text is already in the list updates that
                                // entry instead of adding a duplicate.
                                if (cellData.ListData[floatieItemDataCollection[floatieCount].Text] != null)
                                {
                                    cellData.ListData[floatieItemDataCollection[floatieCount].Text].Text = floatieItemDataCollection[floatieCount].Text;
                                }
                                else
                                {
                                    cellData.ListData.Add(floatieItemDataCollection[floatieCount]);
                                }
                            }
                        }

                        // The custom-value link is inserted last but placed at position 0, so it
                        // always appears first in the list.
                        if (data.CustomizeAnswer)
                        {
                            cellData.ListData.Insert(0, new OptionData("Add custom value", FlotieItemType.LINK));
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
        /// UpdateFloatieListRecommendedAnswerAndDrillDown method updates the data like Floatie, RecommendedAnswer and DrillDown for a cell.
        /// </summary>
        /// <param name="rowData"></param>
        /// <param name="tableTemplateCell"></param>
        /// <param name="cellData"></param>
        /// <param name="CurrentIndexList"></param>
        private void UpdateFloatieListRecommendedAnswerAndDrillDown(RowData rowData, BaseTableTemplateCell tableTemplateCell, CellData cellData, List<string> CurrentIndexList)
        {
            try
            {
                //Update FloatieData for the Cell, which may have floatie list associated with the cell, get from List DataReferenceExpression
                if (cellData.Data != null && !string.IsNullOrEmpty(cellData.Data.ListExpression))
                {
                    string parameterizedExpression = ReplacewithIndex(cellData.Data.ListExpression, CurrentIndexList);
                    IDREData data = this.BinderDataStore.DataReferenceEngine.GetDREData(parameterizedExpression, WorkpaperDataStore);
                    if (data != null)
                    {
                        cellData.CellType = cellData.Data.ListType;
                        this.CreateFloatieData(data, cellData);
                    }
                }
                else if (tableTemplateCell.ListDataReferenceBindingExpression.Trim() != string.Empty)
                {
                    //ListDataReferenceBindingExpression will be used to get the Floatie List Data
                    //Update the Cell Data
                    //Append the last index for the current index list
                    string parameterizedExpression = ReplacewithIndex(tableTemplateCell.ListDataReferenceBindingExpression, CurrentIndexList);
                    IDREData data = this.BinderDataStore.DataReferenceEngine.GetDREData(parameterizedExpression, WorkpaperDataStore);

                    //if the dynamic list key is attached to the binder data property, the newly resolved property should be listed too.
                    if (cellData.Data != null && cellData.Data is IObjectProperty && cellData.Data is IObjectProperty)
                    {
                        // A dynamic list key is attached only for non-GLOBAL lists, and only when
                        // the title uses the value key framework.
                        if ((!tableTemplateCell.ListDataReferenceBindingExpression.Trim().ToUpper().StartsWith("GLOBAL.")) && (WorkpaperDataStore.BinderDataStore.DoesTitleContainValueKeyFrameWork(WorkpaperDataStore.TitleID)))
                        {
                            (cellData.Data as IObjectProperty).DynamicListKey = tableTemplateCell.ListDataReferenceBindingExpression;
                        }
                    }

                    this.CreateFloatieData(data, cellData);
                }

                //get the self binding recommended answers (use case: $(IRS.VXRET1F.IN01_03.VALUE.RecommendedAnswer))

                if (cellData != null && cellData.Data != null && cellData.Data is BaseDREData && (cellData.Data as BaseDREData).RecommendedAnswer != null)
                {
                    // A change in the recommended answer marks the cell changed, with case and
                    // surrounding spaces ignored.
                    if (!cellData.IsChanged)
                    {
                        cellData.IsChanged = cellData.RecommendedAnswer.Trim().ToUpper() != cellData.CachedRecommendedAnswer.Trim().ToUpper();
                    }
                    cellData.CachedRecommendedAnswer = cellData.RecommendedAnswer;
                }

                if (cellData.CellTemplate.HasActionHandler)
                {
                    //Updated cells also should call cell data token
                    if (!string.IsNullOrEmpty(tableTemplateCell.SourceDataReferenceBindingExpression))
                    {
                        if (cellData.CellDataTokens != null) 
                        {
                            // The old tokens are marked clean before they are passed in, so the
                            // engine can mark them dirty again if it changes them.
                            cellData.CellDataTokens.Dirty = false;
                        }
                        //We wanted to get some missing values from the earlier computed token, so cellData.Cell Data Tokens object to be supplied
                        cellData.CellDataTokens = GetCellDataTokenList(rowData.Id, cellData);

                        //We check for either null(not processed for the first time) or processed for the first time but not loaded from the drilldown loaded, so check for the load from disposition flag.
                        if (cellData.CellDataTokens == null || cellData.CellDataTokens.CanLoadFromSourceData)
                        {
                            cellData.CellDataTokens = this.BinderDataStore.SetDrillDownToken(cellData.CellDataTokens, cellData.Data, cellData.CellTemplate.DrillDownType, cellData.CellTemplate.IsDrillFromSource);
                        }
                    }
                    else
                    {
                        cellData.CellDataTokens = this.BinderDataStore.SetDrillDownToken(cellData.CellDataTokens, cellData.Data, cellData.CellTemplate.DrillDownType, cellData.CellTemplate.IsDrillFromSource);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// GetCellDataTokenList method returns a CellDataTokenList object which is obtained by evaluating the source(can be more than one) and the target(should be one) source data reference expressions.
        /// Returns a CellDataToken list.
        /// </summary>
        /// <param name="strRowID"></param>
        /// <param name="cellData"></param>
        /// <returns>CellDataTokenList</returns>
        public CellDataTokenList GetCellDataTokenList(string strRowID, CellData cellData)
        {
            try
            {
                //Include the current WorkPaperElement which is to be resolved by the current DRE
                //since the DRE object is a shared object across all workpapers of an Intent.
                object[] dreParameters = new object[] { strRowID, cellData.Data, cellData.CellDataTokens, WorkpaperDataStore.DataBindingInfo.DataBindingKey, cellData.Id, cellData.CellTemplate.TargetContext, cellData, cellData.CellTemplate.DrillDownType, WorkpaperDataStore.DataBindingInfo, cellData.CellTemplate.IsDrillFromSource };
                object returnedObject = this.BinderDataStore.DataReferenceEngine.ExecuteDRE(cellData.CellTemplate.SourceDataReferenceBindingExpression, WorkpaperDataStore, dreParameters);

                if (returnedObject is CellDataTokenList)
                {
                    return returnedObject as CellDataTokenList;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// CleanOrphanRow method removes the stale reference of Row. This method removes the CellData which got attached to the ValueChangeWatcher.
        /// </summary>
        /// <param name="orphanRow"></param>
        private void CleanOrphanRow(RowData orphanRow)
        {
            try
            {
                foreach (CellData cellData in orphanRow.CellDataList)
                {
                    //Remove this Cell Data from the watched list of cell datas
                    WorkpaperDataStore.ObjectChangeWatcher.StopWatchingObjectProperty(cellData.Data);
                    WorkpaperDataStore.ObjectChangeWatcher.StopWatchingObjectDiagnostics(cellData);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// GetBindedObject method returns the IObject binded to a row identified by rowID.
        /// </summary>
        /// <param name="rowID"></param>
        /// <returns></returns>
        public IObject GetBindedObject(string rowID)
        {
            try
            {
                RowData rowData = TableRowDataList.ContainsRowData(rowID);
                if (rowData != null)
                {
                    return rowData.BindedObject;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// AcceptChanges from the user interface will call this flag to Accept Customization Status changes to the Data Model
        /// </summary>
        /// <param name="rowID"></param>
        public override void AcceptChanges(string rowID)
        {
            try
            {
                IObject bindedObject = GetBindedObject(rowID);
                if (bindedObject != null)
                {
                    bindedObject.OldCustomizationStatus = bindedObject.CustomizationStatus;
                    bindedObject.RFChangesApplied = true;
                    bindedObject.ShowInvisibleCustomization = false;
                    bindedObject.AcceptCustomization(false, true);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// CanAcceptChanges flag is used from the the user interface will call this flag to Check whether there is a scope of Accepting Customization Status changes to the Data Model
        /// </summary>
        /// <param name="rowID"></param>
        /// <returns></returns>
        public override bool CanAcceptChanges(string rowID)
        {
            return GetBindedObject(rowID) != null;
        }

        /// <summary>
        /// RejectChanges flag is used from the the user interface will call this flag to Reject Customization Status changes to the Data Model
        /// </summary>
        /// <param name="rowID"></param>
        public override void RejectChanges(string rowID)
        {
            try
            {
                IObject bindedObject = GetBindedObject(rowID);
                if (bindedObject != null)
                {
                    bindedObject.OldCustomizationStatus = bindedObject.CustomizationStatus;
                    bindedObject.RFChangesApplied = true;
                    bindedObject.ShowInvisibleCustomization = false;
                    bindedObject.RejectCustomization(false, true);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// CanRejectChanges flag is used from the the user interface will call this flag to Check whether there is a scope of Rejecting Customization Status changes to the Data Model
        /// </summary>
        /// <param name="rowID"></param>
        /// <returns></returns>
        public override bool CanRejectChanges(string rowID)
        {
            return GetBindedObject(rowID) != null;
        }

        /// <summary>
        /// BuildHideRule from the WorkpaperContainer Constructor will be called to construct Hide rule to be used by Expression Engine to decide, the hide column & to set the hide flags
        /// </summary>
        public override void BuildHideRule()
        {
            try
            {
                if (ElementTemplate == null)
                {
                    return;
                }

                // Columns are built only once. When Columns already holds entries, only the
                // element hide rule below is rebuilt.
                if (Columns == null || Columns.Count == 0)
                {
                    Columns.Clear();
                    ColumnData cd = null;

                    if (ElementTemplate != null)
                    {
                        //Fill Columns which is used to determine hide flag in addition to 
                        foreach (BaseTableTemplateColumn ctColumnTemplate in TableTemplate.Columns)
                        {
                            if (ctColumnTemplate != null)
                            {
                                cd = new ColumnData(ctColumnTemplate.Description, ctColumnTemplate.ID);

                                cd.DisplayTextForDiagnostics = ctColumnTemplate.Description;

                                Columns.Add(cd);

                                //Fill Columns(there should be 1-1 mapping with the columns(Intial & updated))
                            }

                            // Evalaute hide condition rule for visibility of column in table 
                            ctColumnTemplate.HideConditionalRuleInfo = GetHideConditonalRuleInfo(ctColumnTemplate.HideConditionalRuleInfo, ctColumnTemplate.HideConditionalExpression, new List<string>());
                        }

                        int templateColCount = 0;
                        BaseTableTemplateRow frm = null;
                        foreach (BaseTableTemplateRowTemplate ctRowTemplate in TableTemplate.Rows)
                        {
                            foreach (BaseTableTemplateRow item in ctRowTemplate.RowList)
                            {
                                if (item.Type == TemplateRowType.FORM)
                                {
                                    templateColCount++;
                                    frm = item;
                                }
                            }
                        }

                        // if there is more than 1 row of type form, then use col attribute for col header display.
                        if (templateColCount > 1 && frm != null)
                        {
                            foreach (BaseTableTemplateCell templateCell in frm.Cells)
                            {
                                if (!string.IsNullOrEmpty(templateCell.CellData))
                                {
                                    ColumnData temp = Columns.FirstOrDefault(pred => pred.ID.IsStringEqual(templateCell.ColumnID));

                                    if (temp != null)
                                    {
                                        temp.DisplayTextForDiagnostics = templateCell.CellData;
                                    }
                                }
                            }
                        }
                    }
                }

                if (ElementTemplate.HideConditionalExpression != string.Empty)
                {
                    ElementTemplate.HideConditionalRuleInfo = GetHideConditonalRuleInfo(ElementTemplate.HideConditionalRuleInfo, ElementTemplate.HideConditionalExpression, new List<string>());
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Serialize method
        /// </summary>
        /// <param name="xDocument"></param>
        /// <returns>the serialized data</returns>
        public override XmlNode Serialize(XmlDocument xDocument)
        {
            try
            {
                if (xDocument == null)
                {
                    xDocument = new XmlDocument();
                }

                XmlNode tableWorkpaperNode = base.Serialize(xDocument);

                Dictionary<string, string> rowIDs = new Dictionary<string, string>();

                // The first-time and visual-state flags are written as attributes so Deserialize
                // can restore them.
                XmlAttribute refreshingFirstTimeAttrib = xDocument.CreateAttribute("firsttime");
                refreshingFirstTimeAttrib.InnerText = RefreshingFirstTimeAfterOpen.ToString();
                tableWorkpaperNode.Attributes.Append(refreshingFirstTimeAttrib);

                XmlAttribute visualStateChangedAttrib = xDocument.CreateAttribute("isvizchngd");
                visualStateChangedAttrib.InnerText = IsVisualStateChanged.ToString();
                tableWorkpaperNode.Attributes.Append(visualStateChangedAttrib);  

                // Reset this flag.
                IsVisualStateChanged = false;

                //Insert this table's visibility in summary for lenient to reset this element's content.
                WorkpaperDataStore.RFSummary.UpdateElementVisiblity(this.ElementId, ElementTemplate.HideConditionalRuleInfo == null || this.HideElement);

                // A hidden element writes no rows and no columns, only its base data and flags.
                if (!this.HideElement)
                {
                    // Serialize RowContainers
                    XmlNode rowContainerList = xDocument.CreateNode(XmlNodeType.Element, "rclist", string.Empty);
                    foreach (RowContainer rowContainer in Rows)
                    {
                        // A duplicate ID is logged, but the container is still written.
                        if (rowIDs.ContainsKey(rowContainer.Id.Trim().ToUpper()))
                        {
                            GaldalinTrace.WriteLine("**** ERROR : Duplicate Id : " + rowContainer.Id + " is encountered, Please verify the row expressions in table template/defination, or OtherContent.");
                        }
                        else
                        {
                            rowIDs.Add(rowContainer.Id.Trim().ToUpper(), rowContainer.Id);
                        }

                        rowContainerList.AppendChild(rowContainer.Serialize(ref xDocument));
                    }
                    if (rowContainerList.ChildNodes.Count > 0)
                    {
                        tableWorkpaperNode.AppendChild(rowContainerList);
                    }

                    // Serialize Columns
                    XmlNode columnList = xDocument.CreateNode(XmlNodeType.Element, "cllist", string.Empty);
                    if (Columns != null)
                    {
                        foreach (ColumnData columnData in Columns)
                        {
                            // Visibility before and after is compared. Newly hidden gives
                            // ELEMENT_HIDDEN, and both the same-visible and same-hidden cases give
                            // SAME_STATE, while newly shown gives NO_CHANGE.
                            columnData.CurrentVisibleState = !columnData.HideColumn;
                            // This looks up the column template by list position, so Columns must
                            // line up one-to-one with TableTemplate.Columns.
                            columnData.HideColumn = EvaluateHideConditionalRule(TableTemplate.Columns[Columns.IndexOf(columnData)].HideConditionalRuleInfo, new List<string>());

                            if (columnData.CurrentVisibleState && columnData.HideColumn)
                            {
                                columnData.VisibleState = ElementVisibleState.ELEMENT_HIDDEN;
                            }
                            if (columnData.CurrentVisibleState && !columnData.HideColumn)
                            {
                                columnData.VisibleState = ElementVisibleState.SAME_STATE;
                            }
                            if (!columnData.CurrentVisibleState && columnData.HideColumn)
                            {
                                columnData.VisibleState = ElementVisibleState.SAME_STATE;
                            }
                            if (!columnData.CurrentVisibleState && !columnData.HideColumn)
                            {
                                columnData.VisibleState = ElementVisibleState.NO_CHANGE;
                            }
                            columnList.AppendChild(columnData.Serialize(ref xDocument));
                        }
                    }

                    tableWorkpaperNode.AppendChild(columnList);
                }

                return tableWorkpaperNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Deserialize method
        /// </summary>
        /// <param name="xNode"></param>
        public override void Deserialize(XmlNode xNode)
        {
            try
            {
                if (xNode == null)
                {
                    return;
                }
                //First Deserialize the Base Data
                base.Deserialize(xNode);

                // Missing attributes leave the flags as they were.
                if (xNode.Attributes["firsttime"] != null)
                {
                    RefreshingFirstTimeAfterOpen = Convert.ToBoolean(xNode.Attributes["firsttime"].InnerText.Trim());
                }

                if (xNode.Attributes["isvizchngd"] != null)
                {
                    IsVisualStateChanged = Convert.ToBoolean(xNode.Attributes["isvizchngd"].InnerText.Trim());
                }

                //Get RowContainer List of the Element
                XmlNode rowContainerList = xNode.SelectSingleNode("rclist");
                if (rowContainerList != null)
                {
                    if (Rows == null)
                    {
                        Rows = new RowContainerList();
                    }

                    // Rows and columns read from XML are appended to the ones that are already
                    // there.
                    foreach (XmlNode rowContainer in rowContainerList.ChildNodes)
                    {
                        RowContainer row = new RowContainer();
                        row.Deserialize(rowContainer);
                        Rows.Add(row);
                    }
                }

                //Construct the ColumnData List
                XmlNode columnDataList = xNode.SelectSingleNode("cllist");
                if (columnDataList != null)
                {
                    if (Columns == null)
                    {
                        Columns = new List<ColumnData>();
                    }

                    foreach (XmlNode columnData in columnDataList.ChildNodes)
                    {
                        ColumnData col = new ColumnData();
                        col.Deserialize(columnData);
                        Columns.Add(col);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Dispose Cleans all the allocated data of WorkpaperTable before deallocating WorkpaperTable Object.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                base.Dispose();
                
                // Every collection is cleared and then set to null. After Dispose the table must
                // not be refreshed.
                if (TableRowDataList != null)
                {
                    TableRowDataList.Dispose();
                }
                TableRowDataList = null;

                if (Columns != null)
                {
                    Columns.Clear();
                }
                Columns = null;

                if (Rows != null)
                {
                    Rows.Clear();
                }
                Rows = null;

                if (LastSavedTableRowIDs != null)
                {
                    LastSavedTableRowIDs.Clear();
                }
                LastSavedTableRowIDs = null;

                if (LastColumnHideElement != null)
                {
                    LastColumnHideElement.Clear();
                }
                LastColumnHideElement = null;

                if (DiagnosticList != null)
                {
                    DiagnosticList.Clear();
                }
                DiagnosticList = null;

                if (RowIDAndCollectionMap != null)
                {
                    RowIDAndCollectionMap.Clear();
                }
                RowIDAndCollectionMap = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// RefreshDrillDown method will refresh the drill down property of the Cell Data. This function will be useful whenever there is 
        /// a change in element visiblity.
        /// </summary>
        public void RefreshDrillDown()
        {
            try
            {
                foreach (RowData tableData in TableRowDataList)
                {
                    if (tableData != null && tableData.CellDataList != null && tableData.CellDataList.Count > 0)
                    {
                        foreach (CellData cellData in tableData.CellDataList)
                        {
                            if (cellData != null && cellData.CellTemplate != null && !string.IsNullOrEmpty(cellData.CellTemplate.SourceDataReferenceBindingExpression))
                            {
                                if (cellData.CellDataTokens != null)
                                {
                                    cellData.CellDataTokens.Dirty = false;
                                }

                                // After performing Opt changes skipped the Token present flag,
                                // So even if the process is in Presentation Phase compute it always.
                                object[] dreParameters = new object[] { tableData.Id, cellData.Data, cellData.CellDataTokens, WorkpaperDataStore.DataBindingInfo.DataBindingKey, cellData.Id, cellData.CellTemplate.TargetContext, cellData, cellData.CellTemplate.DrillDownType, WorkpaperDataStore.DataBindingInfo, cellData.CellTemplate.IsDrillFromSource };
                                object returnedObject = this.BinderDataStore.DataReferenceEngine.ExecuteDRE(cellData.CellTemplate.SourceDataReferenceBindingExpression, WorkpaperDataStore, dreParameters);
                                if (returnedObject is CellDataTokenList)
                                {
                                    cellData.CellDataTokens = returnedObject as CellDataTokenList;
                                    // Mark the Dirty Bit as Recently Changed Token to true, so that the Drilldown gets refreshed.
                                    if (cellData.CellDataTokens != null)
                                    {
                                        // The cell counts as changed only when the new tokens
                                        // report themselves as dirty.
                                        cellData.IsChanged = cellData.CellDataTokens.Dirty;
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
        /// RefreshFloatieForCell method will update/refreshes the FloatieData, mainly the drill down data.
        /// </summary>
        /// <param name="cellData"></param>
        public CellData RefreshFloatieForCell(CellData cellData)
        {
            try
            {
                //Update FloatieData for the Cell, which may have floatie list associated with the cell, get from List DataReferenceExpression
                if (cellData.Data != null && !string.IsNullOrEmpty(cellData.Data.ListExpression))
                {
                    // Unlike the refresh path, keywords are replaced here in place of index
                    // values.
                    string strListExpresssion= CommonFunctions.ReplaceKeywords(cellData.Data.ListExpression, cellData.WorkPaperDataStore);
                    IDREData data = this.BinderDataStore.DataReferenceEngine.GetDREData(strListExpresssion, WorkpaperDataStore);
                    if (data != null)
                    {
                        cellData.CellType = cellData.Data.ListType;
                        this.CreateFloatieData(data, cellData);
                    }
                }
                else if (cellData.CellTemplate.ListDataReferenceBindingExpression.Trim() != string.Empty)
                {
                    //ListDataReferenceBindingExpression will be used to get the Floatie List Data
                    //Update the Cell Data
                    string strListDataReferenceBindingExpression = CommonFunctions.ReplaceKeywords(cellData.CellTemplate.ListDataReferenceBindingExpression, WorkpaperDataStore);
                    IDREData data = this.BinderDataStore.DataReferenceEngine.GetDREData(strListDataReferenceBindingExpression, WorkpaperDataStore);

                    this.CreateFloatieData(data, cellData);
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return cellData;
        } 

        /// <summary>
        /// Overriden ToString() method.
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + " - " + RenderCollectionKey;
        }

        /// <summary>
        /// SetExtraProperty will associates the ExtraProperty details along with each row. This will be used for the ExtraProperty display.
        /// </summary>
        /// <param name="extraProperties"></param>
        public override void SetExtraProperty(List<string> extraProperties)
        {
            m_ExtraPropertyDetails = extraProperties;
        }

        /// <summary>
        /// Creates the WorkpaperTable data for unit testing driven from the controller's workpaper table data. It replicates the renderer's controller 
        /// table data document.
        /// </summary>
        /// <returns>The WorkpaperTable data for unit testing.</returns>
        public override System.Xml.Linq.XElement GetElementDataForUnitTest()
        {
            // The element built by the base class becomes the root. The row and cell methods below
            // append to it through these fields, so they must run only after this call has set it.
            m_processingTableElement = base.GetElementDataForUnitTest();

            try
            {
                // Add the table's structure ID.
                m_processingTableElement.SetAttributeValue("structureid", ((BaseTableTemplate)this.ElementTemplate).TableTemplateStructureID);

                // Process the current template.
                foreach (BaseTableTemplateRowTemplate rootRowTemplate in ((BaseTableTemplate)ElementTemplate).GroupTableTemplate(this.BinderDataStore.DoesTitleUseNewDataModel(WorkpaperDataStore.TitleID)))
                {
                    //Iterate recursively through the Data List to create a TableRowdataList
                    this.ProcessRowTemplate(rootRowTemplate, new List<string>(), string.Empty, 0);
                }

                // Create the columns node.
                System.Xml.Linq.XElement columnsNode = new System.Xml.Linq.XElement("columns");

                // Move to all cols.
                foreach (BaseTableTemplateColumn  column in ((BaseTableTemplate)ElementTemplate).Columns)
                {
                    // Get the visibility.
                    bool visible = true;

                    // Check if hide condition defined
                    if (!string.IsNullOrEmpty(column.HideConditionalExpression))
                    {
                        // Evalaute hide condition rule for visibility of column in table 
                        column.HideConditionalRuleInfo = GetHideConditonalRuleInfo(column.HideConditionalRuleInfo, column.HideConditionalExpression, new List<string>());
                        if (column.HideConditionalRuleInfo != null)
                        {
                            visible = !EvaluateHideConditionalRule(column.HideConditionalRuleInfo, new List<string>());
                        }
                    }

                    // Build the row.
                    System.Xml.Linq.XElement colElement = new System.Xml.Linq.XElement("column", new System.Xml.Linq.XAttribute("index", ((BaseTableTemplate)ElementTemplate).Columns.IndexOf(column) + 1),
                        new System.Xml.Linq.XAttribute("visible", visible.ToString()));

                    // Add row to parent.
                    columnsNode.Add(colElement);
                }

                // Add columns node to the table node.
                m_processingTableElement.Add(columnsNode);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            // Return the Table element.
            return m_processingTableElement; 
        }

        /// <summary>
        /// Function that creates the row data data from the row templates.
        /// </summary>
        /// <param name="rowTemplate">The row template to process.</param>
        /// <param name="LastIndexList">Lst inde xlist processed.</param>
        /// <param name="parentId">The Id of the parent row.</param>
        /// <param name="parentIndex">The index of the parent row.</param>
        protected void ProcessRowTemplate(BaseTableTemplateRowTemplate rowTemplate, List<string> LastIndexList, string parentId, int parentIndex)
        {
            try
            {
                // Check is speced.
                if (rowTemplate == null)
                {
                    return;
                }

                // If the workpaper data-store is null then exit.
                if (WorkpaperDataStore == null)
                {
                    return;
                }

                // Create a new list for accumelating index's processed.
                List<string> newIndexList = new List<string>();

                // Process the indices
                BinderObjectList collectionRef = null;

                // Add the existing index's. 
                newIndexList.AddRange(LastIndexList);

                // Evaluate the Row Expression, which may comprises of LastIndex predendency.
                string parameterizedExpression = ReplacewithIndex(rowTemplate.DataReference, newIndexList);

                // Determine whether the expression refers to a object collection, a object, or an object's property.
                ExpressionType expressionType = this.BinderDataStore.DataReferenceEngine.GetExpressionType(rowTemplate.DataReference, WorkpaperDataStore);

                // set the type to ExpressionType.OBJECT if the row expression is defined as DRE.
                if (expressionType == ExpressionType.COLLECTION && rowTemplate.IsObjectDRE)
                {
                    expressionType = ExpressionType.OBJECT;
                }

                //Evaluate the Hide Conditional Expression, if the result is true, then the current template is excluded from being
                // added into the RowData List.
                if (rowTemplate.HideConditionalExpression.Trim() != string.Empty)
                {
                    //Evaluate the hide rule and add it to the local container
                    rowTemplate.HideConditionalRuleInfo = GetHideConditonalRuleInfo(rowTemplate.HideConditionalRuleInfo, rowTemplate.HideConditionalExpression, newIndexList);
                    if (rowTemplate.HideConditionalRuleInfo != null)
                    {
                        bool hiddenRow = EvaluateHideConditionalRule(rowTemplate.HideConditionalRuleInfo, newIndexList);

                        if (hiddenRow)
                        {
                            return;
                        }
                    }
                }

                // Process the expression based on type.
                switch (expressionType)
                {
                    case ExpressionType.COLLECTION:
                        // This is the Critical Path where object collection exists plugged in with a row template.
                        System.Collections.ICollection collection = this.BinderDataStore.DataReferenceEngine.GetCollection(parameterizedExpression, WorkpaperDataStore);

                        // Every object collection MUST be a BinderObjectList.
                        IObject obj = null;
                        collectionRef = collection as BinderObjectList;

                        // Move through the items.
                        for (int collectionIndex = 0; collectionIndex < collectionRef.Count; collectionIndex++)
                        {
                            // Get the object.
                            obj = collectionRef[collectionIndex];

                            // Check if the object is visible OR (IsDeleted && Not CMO complient]
                            if (obj.IsVisible)
                            {
                                // Same filter as FillRowDataList: a visible object is kept unless
                                // it is deleted and has no customization.
                                if (!obj.IsDeleted || obj.CustomizationStatus != CustomizeStatus.CUST_STATUS_ORIGINAL)
                                {
                                    // Append on the Index with the latest key, as the Custom Data is associated with the Key for saving into disposition
                                    newIndexList.Add(((ICommonObject)obj).Key);

                                    // Process the row.
                                    this.ProcessRow(rowTemplate, obj, newIndexList, ((ICommonObject)obj).Identifier, parentId, parentIndex);

                                    // Remove the last Key(the last processed Index, so that the next index can be added subsequently), after processing each index
                                    newIndexList.RemoveAt(newIndexList.Count - 1);
                                }
                            }
                        }

                        break;

                    case ExpressionType.OBJECT:

                        // Get the object.
                        ICommonObject bindedObj = this.BinderDataStore.DataReferenceEngine.GetObject(parameterizedExpression, WorkpaperDataStore);
                        if (bindedObj != null)
                        {
                            // Get the object.
                            obj = bindedObj as IObject;

                            // Check if the object is visible OR (IsDeleted && Not CMO complient]
                            if (!obj.IsVisible)
                            {
                                return;
                            }

                            if (obj.IsDeleted && obj.CustomizationStatus == CustomizeStatus.CUST_STATUS_ORIGINAL)
                            {
                                return;
                            }

                            // Process the row.
                            this.ProcessRow(rowTemplate, obj, newIndexList, ((ICommonObject)obj).Identifier, parentId, parentIndex);
                        }

                        break;

                    case ExpressionType.STRING:
                        // Get the identifier.
                        string identifier = string.Empty;
                        if (rowTemplate.ID.Contains("-"))
                        {
                            string[] strIDarray = rowTemplate.ID.Split('-');
                            identifier = strIDarray[strIDarray.Length - 1] + parentId;
                        }
                        else if (rowTemplate.ID.Length > 5)
                        {
                            // Same identifier rules as in FillRowDataList, so the test XML rows
                            // get the same IDs as the live rows.
                            identifier = rowTemplate.ID.Substring(parentId.Length >= 5 && parentId.Length <= rowTemplate.ID.Length ? parentId.Length - 5 : rowTemplate.ID.Length - 5, 5) + parentId;
                        }
                        else
                        {
                            identifier = !string.IsNullOrEmpty(parentId) ? rowTemplate.ID + parentId : rowTemplate.ID + ElementId;
                        }

                        //If the ID does'nt exists, append the "-" - Seen in the interapt table data the ID can become -6 first followed by 6-, the concatenated string contains -!!!
                        identifier = identifier.Replace("-", "");
                        identifier = CommonFunctions.TrimId(identifier, false);

                        // Process the row.
                        this.ProcessRow(rowTemplate, null, newIndexList, identifier, parentId, parentIndex);
                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Process a single row.
        /// </summary>
        /// <param name="rowTemplate">The row template to be processed.</param>
        /// <param name="bindedObject">The binded object.</param>
        /// <param name="CurrentIndexList">The current index list so far processed.</param>
        /// <param name="rowIdentifier">The row identifier.</param>
        /// <param name="parentRowID">The parent identifier.</param>
        /// <param name="parentIndex">The parent index.</param>
        protected void ProcessRow(BaseTableTemplateRowTemplate rowTemplate, IObject bindedObject, List<string> CurrentIndexList, string rowIdentifier, string parentRowID, int parentIndex)
        {
            try
            {
                // Add the data in a row.
                string refTag = string.Empty;                
                CustomizeStatus customizationStatus = CustomizeStatus.CUST_STATUS_ORIGINAL;
                bool isUserEntry = false;
                string sourceInfo = string.Empty;
                string targetInfo = string.Empty;
                string mainCollectionName = string.Empty;

                // Iterate through all the rows in the binded object.
                for (int rowCount = 0; rowCount < rowTemplate.RowList.Count; rowCount++)
                {
                    // Populate all the local variables accoridngly.
                    refTag = rowIdentifier;

                    if (bindedObject != null)
                    {
                        refTag = ((ICommonObject)bindedObject).Key;
                        customizationStatus = bindedObject.CustomizationStatus;
                        isUserEntry = bindedObject.IsUserEntry;
                        IObjectProperty sourceProp = bindedObject.PropertyList.SearchBasedOnKey("SOURCEDATA");
                        IObjectProperty targetProp = bindedObject.PropertyList.SearchBasedOnKey("TARGETDATA");
                        sourceInfo = sourceProp != null ? sourceProp.Value : string.Empty;
                        targetInfo = targetProp != null ? targetProp.Value : string.Empty;
                    }
                    else
                    {
                        refTag = rowIdentifier;
                        customizationStatus = CustomizeStatus.CUST_STATUS_ORIGINAL;
                        isUserEntry = false;
                    }

                    // These repeat the values set in the branch above, with the same result.
                    refTag = bindedObject != null ? ((ICommonObject)bindedObject).Key : rowIdentifier;
                    customizationStatus = bindedObject != null ? bindedObject.CustomizationStatus : CustomizeStatus.CUST_STATUS_ORIGINAL;
                    isUserEntry = bindedObject != null ? bindedObject.IsUserEntry : false;

                    // Get the collection name.
                    mainCollectionName = bindedObject != null ? bindedObject.MainObjectCollection.Key : string.Empty;

                    // One "row" element per template row, numbered from 1. The "hdr" attribute
                    // marks FORM rows.
                    m_processingRowElement = new System.Xml.Linq.XElement("row", new System.Xml.Linq.XAttribute("id", rowIdentifier),
                        new System.Xml.Linq.XAttribute("reftag", refTag), new System.Xml.Linq.XAttribute("num", (rowCount + 1).ToString()),
                        new System.Xml.Linq.XAttribute("parentrowid", parentRowID),
                        new System.Xml.Linq.XAttribute("parentindex", parentIndex.ToString()),
                        new System.Xml.Linq.XAttribute("customizestatus", customizationStatus.ToString()),
                        new System.Xml.Linq.XAttribute("isuserentry", isUserEntry.ToString()),
                        new System.Xml.Linq.XAttribute("sourceinfo", sourceInfo),
                        new System.Xml.Linq.XAttribute("targetinfo", targetInfo),
                        new System.Xml.Linq.XAttribute("collectionname", mainCollectionName),
                        new System.Xml.Linq.XAttribute("index", rowTemplate.Index),
                        new System.Xml.Linq.XAttribute("hdr", (rowTemplate.RowList[rowCount].Type == TemplateRowType.FORM).ToString()));

                    // Add row node to the table waorkpaper node.
                    m_processingTableElement.Add(m_processingRowElement);

                    // Process its cells.
                    ProcessCell(rowTemplate, rowTemplate.RowList[rowCount], CurrentIndexList, bindedObject, parentRowID);
                }

                // Process child elements.
                foreach (BaseTableTemplateRowTemplate childRowTemplate in rowTemplate.ChildList)
                {
                    // Process the row.
                    this.ProcessRowTemplate(childRowTemplate, CurrentIndexList, rowIdentifier, parentIndex + 1);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Process a single cell.
        /// </summary>
        /// <param name="rowTemplate">The row template being processed.</param>
        /// <param name="rowTemplateItem">The row item that needs to be created.</param>
        /// <param name="CurrentIndexList">The current index list that should be processed.</param>
        /// <param name="bindedObject">The binded object to read info to.</param>
        /// <param name="parentRowID">The parent row identifier.</param>
        protected void ProcessCell(BaseTableTemplateRowTemplate rowTemplate, BaseTableTemplateRow rowTemplateItem, List<string> CurrentIndexList, IObject bindedObject, string parentRowID)
        {
            try
            {
                // Upadte all cells.
                BaseTableTemplateCell templateCell = null;
                bool isStockRow = false;
                ObjectPropertyType propertyType = ObjectPropertyType.NOT_SPECIFIED;
                string defaultValue = string.Empty;
                string defaultValueKey = string.Empty;
                string defaultValue2 = string.Empty;
                string defaultValueKey2 = string.Empty;
                string propertyKey = string.Empty;

                // Keys of the processed cells, skipped from being added under the "extra-property" tag.
                List<string> processedKeys = new List<string>();

                for (int cellIndex = 0; cellIndex < rowTemplateItem.Cells.Count; cellIndex++)
                {
                    // Reset parameters.
                    propertyType = ObjectPropertyType.NOT_SPECIFIED;
                    defaultValue = string.Empty;
                    defaultValueKey = string.Empty;
                    defaultValue2 = string.Empty;
                    defaultValueKey2 = string.Empty;

                    // each 'row' has a set of 'cells'
                    templateCell = rowTemplateItem.Cells[cellIndex];

                    // Check if this row is an add-row delta.
                    bool isStockCell = string.IsNullOrEmpty(templateCell.BusinessLogicDataReferenceBindingExpression) ? false : templateCell.BusinessLogicDataReferenceBindingExpression.IsStringEqual("InsertFromUserEntryRow");
                    if (isStockCell)
                    {
                        isStockRow = true;
                    }

                    // any cell data updation needs the 'expression' to be parameterized
                    string parameterizedExpression = ReplacewithIndex(templateCell.DataReferenceBindingExpression, CurrentIndexList);

                    // Find the IDRD data reference.
                    IDREData dreData = this.BinderDataStore.DataReferenceEngine.GetDREData(parameterizedExpression, WorkpaperDataStore);

                    // Cast the DRE data to object property cell
                    IObjectProperty objectPropertyCell = dreData as IObjectProperty;

                    // Update data if applies.
                    if (objectPropertyCell != null)
                    {
                        // Get the element type.
                        propertyType = objectPropertyCell.Type;

                        // Element default values.
                        defaultValue = objectPropertyCell.DefaultValue;
                        defaultValueKey = objectPropertyCell.DefaultValueKey;
                        defaultValue2 = objectPropertyCell.DefaultValue2;
                        defaultValueKey2 = objectPropertyCell.DefaultValueKey2;

                        // Get the property key.
                        propertyKey = objectPropertyCell.Key;

                        // Save the cell key for skipping it from being added under the "extra-property" tag.
                        processedKeys.Add(propertyKey.Trim().ToUpper());
                    }
                    
                    // Create a new cell resource.
                    m_processingCellElement = new System.Xml.Linq.XElement("cell", 
                        new System.Xml.Linq.XAttribute("key", templateCell.ID),
                        new System.Xml.Linq.XAttribute("val", dreData != null ? dreData.Value : templateCell.CellData),
                        new System.Xml.Linq.XAttribute("num", (cellIndex + 1).ToString()),
                        new System.Xml.Linq.XAttribute("isstockcell", isStockCell.ToString()),
                        new System.Xml.Linq.XAttribute("type", propertyType.ToString()),
                        new System.Xml.Linq.XAttribute("defaultvaluekey", defaultValueKey),
                        new System.Xml.Linq.XAttribute("defaultvaluekey2", defaultValueKey2),
                        new System.Xml.Linq.XAttribute("defaultvalue", defaultValue),
                        new System.Xml.Linq.XAttribute("defaultvalue2", defaultValue2),
                        new System.Xml.Linq.XAttribute("propertykeyname", propertyKey),
                        new System.Xml.Linq.XAttribute("valkey", dreData != null ? dreData.ValueKey : string.Empty),
                        new System.Xml.Linq.XAttribute("drilldown", templateCell.HasActionHandler)); // For whether drilldown is defined.

                    // Add cell node to row node.
                    m_processingRowElement.Add(m_processingCellElement);

                    // Process drilldown on the cell.
                    this.ProcessDrillDown(templateCell, parentRowID, dreData);

                    // Process any cell floaties.
                    this.ProcessCellFloatie(templateCell, dreData, CurrentIndexList);
                }

                // Check if any extra properties are requested for the row.
                if (bindedObject != null && m_ExtraPropertyDetails != null && m_ExtraPropertyDetails.Count > 0)
                {
                    // Iterate through properties.
                    foreach (string property in m_ExtraPropertyDetails)
                    {
                        // If the property is not in the populated list.
                        if (!processedKeys.Contains(property.Trim().ToUpper()))
                        {
                            // Check if the property exists.
                            IObjectProperty extraPropertyCell = bindedObject.SearchCellsBasedOnKey(property);

                            // If found.
                            if (extraPropertyCell != null)
                            {
                                // Get the element type.
                                propertyType = extraPropertyCell.Type;

                                // Element default values.
                                defaultValue = extraPropertyCell.DefaultValue;
                                defaultValueKey = extraPropertyCell.DefaultValueKey;
                                defaultValue2 = extraPropertyCell.DefaultValue2;
                                defaultValueKey2 = extraPropertyCell.DefaultValueKey2;

                                // Get the property key.
                                propertyKey = extraPropertyCell.Key;

                                // Process the extra cell.
                                m_processingCellElement = new System.Xml.Linq.XElement("extraproperty",
                                    new System.Xml.Linq.XAttribute("key", extraPropertyCell.Key),
                                    new System.Xml.Linq.XAttribute("val", extraPropertyCell.Value),
                                    new System.Xml.Linq.XAttribute("type", propertyType.ToString()),
                                    new System.Xml.Linq.XAttribute("defaultvaluekey", defaultValueKey),
                                    new System.Xml.Linq.XAttribute("defaultvaluekey2", defaultValueKey2),
                                    new System.Xml.Linq.XAttribute("defaultvalue", defaultValue),
                                    new System.Xml.Linq.XAttribute("defaultvalue2", defaultValue2),
                                    new System.Xml.Linq.XAttribute("valkey", extraPropertyCell.ValueKey));

                                // Add cell node to row node.
                                m_processingRowElement.Add(m_processingCellElement);
                            }
                        }
                    }
                }

                // Determine if any of the cells were marked as stock cells
                m_processingRowElement.Add(new System.Xml.Linq.XAttribute("isstockrow", isStockRow.ToString()));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Process any drill downs.
        /// </summary>
        /// <param name="cell">The cell template.</param>
        /// <param name="parentRowID">The parent row identifier.</param>
        /// <param name="dreData">The property that will be used to drilldown.</param>
        protected void ProcessDrillDown(BaseTableTemplateCell cell, string parentRowID, IDREData dreData)
        {
            try
            {
                // Init values.
                CellDataTokenList cellDataTokens = null;

                if (!string.IsNullOrEmpty(cell.SourceDataReferenceBindingExpression))
                {
                    // Get the cell datatoken list
                    cellDataTokens = GetCellDataTokenList1(parentRowID, cell.ID, cell, dreData);
                    // Same token rule as the live table: tokens are loaded from the source data
                    // only when there are none yet or the token list allows it.
                    if (cellDataTokens == null || cellDataTokens.CanLoadFromSourceData)
                    {
                        cellDataTokens = this.BinderDataStore.SetDrillDownToken(cellDataTokens, dreData, cell.DrillDownType, cell.IsDrillFromSource);
                    }
                }
                else
                {
                    cellDataTokens = this.BinderDataStore.SetDrillDownToken(cellDataTokens, dreData, cell.DrillDownType, cell.IsDrillFromSource);
                }

                // Check if the return result is not empty.
                if (cellDataTokens.Count > 0)
                {
                    Dictionary<CellDataToken, CellDataToken> removeNAddItemReferences = new Dictionary<CellDataToken, CellDataToken>();
                    foreach (CellDataToken cellDataToken in cellDataTokens)
                    {
                        // A token without action data is replaced by the one GetDrillDownInfo
                        // returns. The swap is collected first and applied after the loop, because
                        // the list cannot change while it is being enumerated.
                        if (cellDataToken.CellRegionAction == null || cellDataToken.CellRegionAction.ActionData == null)
                        {
                            CelldataTokenResponse response = (this.BinderDataStore as BinderDataStore).GetDrillDownInfo(dreData as IObjectProperty, cellDataToken, cell.DrillDownType, cell.IsDrillFromSource);
                            if (response != null && response.CellDataToken != null && response.CellDataToken.CellRegionAction.ActionData != null)
                            {
                                removeNAddItemReferences.Add(cellDataToken, response.CellDataToken);
                            }
                        }
                    }

                    foreach (KeyValuePair<CellDataToken, CellDataToken> keyValuePair in removeNAddItemReferences)
                    {
                        if (cellDataTokens.Contains(keyValuePair.Key))
                        {
                            cellDataTokens.Remove(keyValuePair.Key);
                        }
                        cellDataTokens.Add(keyValuePair.Value);
                    }

                    // The serialized token list is parsed back into XML and attached under the
                    // current cell element.
                    System.Xml.Linq.XElement returnedObject = System.Xml.Linq.XElement.Parse(cellDataTokens.Serialize());

                    // Add the child node to the cell data node.
                    m_processingCellElement.Add(returnedObject);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Cell data list
        /// </summary>
        /// <param name="rowID"></param>
        /// <param name="cellID"></param>
        /// <param name="cellTemplate"></param>
        /// <param name="data"></param>
        /// <returns>The datatoken list</returns>
        protected CellDataTokenList GetCellDataTokenList1(string rowID, string cellID, BaseTableTemplateCell cellTemplate, IDREData data)
        {
            try
            {
                // A new empty list is passed, so the engine has no earlier tokens to draw on.
                CellDataTokenList cellDataTokensList = new CellDataTokenList();
                //Include the current WorkPaperElement which is to be resolved by the current DRE
                //since the DRE object is a shared object across all workpapers of an Intent.
                object[] dreParameters = new object[] { rowID, data, cellDataTokensList, WorkpaperDataStore.DataBindingInfo.DataBindingKey, cellID, cellTemplate.TargetContext, null, cellTemplate.DrillDownType, WorkpaperDataStore.DataBindingInfo, cellTemplate.IsDrillFromSource };

                object returnedObject = this.BinderDataStore.DataReferenceEngine.ExecuteDRE(cellTemplate.SourceDataReferenceBindingExpression, WorkpaperDataStore, dreParameters);

                if (returnedObject is CellDataTokenList)
                {
                    return returnedObject as CellDataTokenList;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Process any requested floatie's.
        /// </summary>
        /// <param name="tableTemplateCell">The cell template instance.</param>
        /// <param name="cellData">The cell data.</param>
        /// <param name="CurrentIndexList">The current index list processed.</param>
        protected void ProcessCellFloatie(BaseTableTemplateCell tableTemplateCell, IDREData cellData, List<string> CurrentIndexList)
        {
            try
            {
                IDREData data = null;
                TemplateCellType floatieTypeCell = TemplateCellType.TEXT;

                //Update FloatieData for the Cell, which may have floatie list associated with the cell, get from List DataReferenceExpression
                if (cellData != null && !string.IsNullOrEmpty(cellData.ListExpression))
                {
                    string parameterizedExpression = ReplacewithIndex(cellData.ListExpression, CurrentIndexList);
                    data = this.BinderDataStore.DataReferenceEngine.GetDREData(parameterizedExpression, WorkpaperDataStore);
                    floatieTypeCell = cellData.ListType;
                }
                else if (tableTemplateCell.ListDataReferenceBindingExpression.Trim() != string.Empty)
                {
                    //ListDataReferenceBindingExpression will be used to get the Floatie List Data
                    //Update the Cell Data
                    //Append the last index for the current index list
                    string parameterizedExpression = ReplacewithIndex(tableTemplateCell.ListDataReferenceBindingExpression, CurrentIndexList);
                    data = this.BinderDataStore.DataReferenceEngine.GetDREData(parameterizedExpression, WorkpaperDataStore);

                    //if the dynamic list key is attached to the binder data property, the newly resolved property should be listed too.
                    if (cellData != null && cellData is IObjectProperty && cellData is IObjectProperty)
                    {
                        if ((!tableTemplateCell.ListDataReferenceBindingExpression.Trim().ToUpper().StartsWith("GLOBAL.")) && (WorkpaperDataStore.BinderDataStore.DoesTitleContainValueKeyFrameWork(WorkpaperDataStore.TitleID)))
                        {
                            // set the list key for dynamic modification and later retreival
                            (cellData as IObjectProperty).DynamicListKey = tableTemplateCell.ListDataReferenceBindingExpression;
                        }
                    }

                    floatieTypeCell = tableTemplateCell.Type;
                }

                // Determine if there is any data to be added for floatie.
                if (data != null)
                {
                    this.ProcessFloatie(data, cellData, floatieTypeCell);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Process floatie information for present in a cell.
        /// </summary>
        /// <param name="data">The IDREData containig the data key's ...</param>
        /// <param name="cellData">The cell that needs to be updated.</param>
        /// <param name="templateCellType">The type of floatie that needs to be put up.</param>
        protected void ProcessFloatie(IDREData data, IDREData cellData, TemplateCellType templateCellType)
        {
            try
            {
                string valueKey = data.ValueKey != null ? data.ValueKey : string.Empty;

                string[] floatieItems = data.Value.Split('|');
                string[] floatieItemsKey = valueKey.Split('|');

                string[] floatieArray;
                string floatieValue = string.Empty;
                int count = 0;

                OptionDataList floatieItemDataCollection = null;

                string keyValue = string.Empty;

                if (floatieItems != null && floatieItems.Length > 0)
                {
                    // Persist the type.
                    if (m_processingCellElement != null)
                    {
                        System.Xml.Linq.XAttribute persistTypeXML = new System.Xml.Linq.XAttribute("floatietype", templateCellType.ToString());
                        m_processingCellElement.Add(persistTypeXML);

                        if (data.CustomizeAnswer)
                        {
                            System.Xml.Linq.XElement customAnswerPickerText = new System.Xml.Linq.XElement("lst", 
                                new System.Xml.Linq.XAttribute("key", keyValue),
                                new System.Xml.Linq.XAttribute("val", floatieValue),
                                new System.Xml.Linq.XAttribute("customize", true));
                            m_processingCellElement.Add(customAnswerPickerText);
                        }

                        // Iterate thru the values in a floatie.
                        foreach (string floatieItem in floatieItems)
                        {
                            keyValue = floatieItemsKey.Length > count ? floatieItemsKey[count] : string.Empty;
                            if (!string.IsNullOrEmpty(floatieItem))
                            {
                                if (floatieItem.Contains('#'))
                                {
                                    floatieArray = floatieItem.Split('#');
                                    floatieValue = floatieArray[0];
                                    if (!string.IsNullOrEmpty(floatieValue))
                                    {
                                        System.Xml.Linq.XElement flotiePickerText = new System.Xml.Linq.XElement("lst",
                                            new System.Xml.Linq.XAttribute("key", keyValue),
                                            new System.Xml.Linq.XAttribute("val", floatieValue));
                                        m_processingCellElement.Add(flotiePickerText);
                                    }

                                    // As in CreateFloatieData, the part after "#" becomes a link
                                    // entry, and that link text is used as both its key and its
                                    // value.
                                    floatieValue = floatieArray[1];

                                    if (!string.IsNullOrEmpty(floatieValue))
                                    {
                                        System.Xml.Linq.XElement flotieLink = new System.Xml.Linq.XElement("lst",
                                            new System.Xml.Linq.XAttribute("key", floatieValue),
                                            new System.Xml.Linq.XAttribute("val", floatieValue),
                                            new System.Xml.Linq.XAttribute("linkcell", true.ToString()));
                                        m_processingCellElement.Add(flotieLink);
                                    }
                                }
                                else
                                {
                                    System.Xml.Linq.XElement flotiePickerText = new System.Xml.Linq.XElement("lst",
                                            new System.Xml.Linq.XAttribute("key", keyValue),
                                            new System.Xml.Linq.XAttribute("val", floatieItem));
                                    m_processingCellElement.Add(flotiePickerText);
                                }
                            }
                            count++;
                        }

                        //Add the other-content floatie to the existing floatie list
                        if (data is IObjectProperty && ((IObjectProperty)data).CustomDataList != null)
                        {
                            floatieItemDataCollection = ((IObjectProperty)data).CustomDataList;
                        }

                        // Process any other custom floaties.
                        if (floatieItemDataCollection != null && floatieItemDataCollection.Count > 0)
                        {
                            // Custom entries are written with their TextKey as both key and value,
                            // marked as custom.
                            for (int floatieCount = 0; floatieCount < floatieItemDataCollection.Count; floatieCount++)
                            {
                                System.Xml.Linq.XElement customFloatie = new System.Xml.Linq.XElement("lst",
                                    new System.Xml.Linq.XAttribute("key", floatieItemDataCollection[floatieCount].TextKey),
                                    new System.Xml.Linq.XAttribute("val", floatieItemDataCollection[floatieCount].TextKey),
                                    new System.Xml.Linq.XAttribute("iscustom", true.ToString()));
                                m_processingCellElement.Add(customFloatie);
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
    }
    #endregion
}
