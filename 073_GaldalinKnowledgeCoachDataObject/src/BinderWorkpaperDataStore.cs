/*
 * Holds the in-memory data for one open workpaper in a binder: it builds table, paragraph and
 * picture element data from element templates, answers cell, row and paragraph lookups from the
 * document host, applies edits through the data reference engine, and writes the workpaper back to
 * storage as XML. Most lookups find a table in WorkpaperElementList by id and then take rows whose
 * trimmed, upper-cased Id starts with the requested row id, so the first such row in table order
 * wins. HasCreateDataOccurred is the shared flag that gates behaviour: before content is
 * generated, diagnostics are read from and deleted in persistent storage, and afterwards from the
 * in-memory WorkPaperDiagnostics. Saving moves the rollforward state from its initial form to
 * pending and possibly to None, and writes only when the user is the current editor or the
 * workpaper is not yet stored. Nearly every public method traces exceptions and returns an empty
 * or default result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataModel;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.PersistentBDS;



namespace Galdalin.KnowledgeCoach.DataObjects
{
    /// <summary>
    /// Workpaper data store bound to an IBinderDataStore; the binder store supplies container
    /// lists, the data reference engine, the deleted-diagnostics list and storage locations for
    /// every operation below.
    /// </summary>
    public class BinderWorkpaperDataStore : WorkpaperDataStore, IDisposable
    {
        /// <summary>
        /// Cached container for this workpaper's object collections. VolatileContainer resolves it
        /// lazily, RefreshWorkpaper fills it as a fallback, and Dispose clears it; while it is
        /// null, every read of VolatileContainer repeats the whole search.
        /// </summary>
        private IObjectContainer m_VolatileContainer;

        /// <summary>
        /// Creates the helper objects that receive this store (diagnostics, watcher, notification
        /// dispatchers) and resets the flags that later methods test. HasCreateDataOccurred stays
        /// false until CreateDataForPhysicalWorkpaper runs, so until then diagnostics are served
        /// from persistent storage.
        /// </summary>
        public BinderWorkpaperDataStore(IBinderDataStore binderDataStore) : base(binderDataStore)
        {
            try
            {
                // HasRefreshOccuredOnce becomes true only when RefreshWorkpaper reaches its last
                // step without an exception.
                HasRefreshOccuredOnce = false;

                DiagnosticsObjects = new WorkPaperDiagnostics(this);
                CustomizedObjects = new List<WorkpaperBasedChangedList>();
                RFSummary = new RollforwardSummary();
                ObjectChangeWatcher = new WorkpaperObjectWatcher(this);
                NotificationDispatcher = new NotificationDispatcher(this);
                NotificationDiagnosticDispatcher = new NotificationDiagnosticDispatcher(this);
                // Threshold used by RefreshWorkpaper: the rollforward summary pane is notified
                // only when WorkpaperChangeCount is greater than this. With 1, a single change
                // does not trigger the notification and two changes do.
                MinimumNumberOfChangesRequiredForRefresh = Convert.ToInt32(1); 

                // An empty element list exists from construction, so enumerating it before content
                // generation sees no elements.
                WorkpaperElementList = new WorkpaperElementList();


                // BinderDataStore is read later for container lists, the data reference engine,
                // the deleted-diagnostics list and storage paths.
                BinderDataStore = binderDataStore;
                HasCreateDataOccurred = false;
                WorkpaperReferenceDetails = new WorkpaperReferenceDetailList();
                // SaveForceFully starts false, and both save paths set it back to false after each
                // attempt that reaches the binder section.
                SaveForceFully = false;

                this.IsCloseWorkpaperActivatedFromOutside = Convert.ToInt32(0);

                RenderState = WorkpaperRenderState.Undefined;


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Change lists collected for this workpaper. The older Save format serializes each one
        /// into its InsertOrUpdate and Delete sections, and Dispose disposes each before dropping
        /// the list.
        /// </summary>
        public List<WorkpaperBasedChangedList> CustomizedObjects { get; set; }
        public WorkPaperDiagnostics DiagnosticsObjects { get; set; }
        /// <summary>
        /// Rollforward summary whose entries, each with an element id and a row id, drive the
        /// accept and reject methods by index or by element id. It is reset whenever content is
        /// regenerated or fully refreshed.
        /// </summary>
        public RollforwardSummary RFSummary { get; set; }
        /// <summary>
        /// GenerateWorkpaperContent removes this workpaper's objects from the watcher's list before
        /// rebuilding. ElementVisibilityChangedByOtherWorkpaper reads the watcher's
        /// ElementVisiblePropertyList.
        /// </summary>
        public WorkpaperObjectWatcher ObjectChangeWatcher { get; set; }

        /// <summary>
        /// 0 = No Diagnostics, 1 = WorkpaperDiagnostics only, 2 = WorkpaperDiagnostics and RollForwardDiagnostics
        /// It it must be set before it is requested
        /// </summary>
        public int DiagnosticStatusForIconFromPersistent { get; set; }
        /// <summary>
        /// True once data exists in the newer layout. Read sets it from the presence of a workpaper
        /// node in the stored other-info XML, and Save2 sets it after a successful write, so the
        /// older-layout delete in Save2 runs at most once per store.
        /// </summary>
        public bool IsSaveInNewFormat { get; set; }


        /// <summary>
        /// Resolves the container holding this workpaper's object collections on first use and
        /// caches it. The search first asks every container list in every BinderDataObjects entry
        /// for a container keyed by this store, stopping at the first hit. If none is found, it
        /// takes the common list for titles on the new data model, or the title- and
        /// binding-type-specific list otherwise, and asks that list by key. An exception is traced
        /// and the cached value, possibly null, is returned.
        /// </summary>
        public override IObjectContainer VolatileContainer
        {
            get
            {
                try
                {
                    if (m_VolatileContainer == null)
                    {
                        IObjectContainer objectContainer = null;
                        foreach (KeyValuePair<string, BinderDataObjects> reviewCollectionsByKeyAndDataType in BinderDataStore.DataObjectsList)
                        {
                            foreach (KeyValuePair<string, ContainerList> kp in reviewCollectionsByKeyAndDataType.Value)
                            {
                                // A null from the ContainerList indexer moves on to the next list;
                                // the first non-null result ends both loops.
                                objectContainer = kp.Value[this];
                                if (objectContainer != null)
                                    break;
                            }
                            if (objectContainer != null)
                                break;
                        }


                        if (objectContainer == null)
                        {
                            ContainerList containerList = null;
                            // Fallback used only when no existing list already holds a container
                            // for this store.
                            if (BinderDataStore.DoesTitleUseNewDataModel(TitleID))
                                containerList = BinderDataStore.GetCommonSpecificDataContainerList(DataBindingInfo.MajorContainerList);
                            else
                                containerList = BinderDataStore.GetContainerList(DataBindingInfo.MajorContainerList, TitleID, DataBindingInfo.DataBindingTypeID);
                            // If the chosen list also yields null, m_VolatileContainer stays null
                            // and the full search runs again on the next access.
                            objectContainer = containerList.GetContainerByKey(this);
                        }

                        m_VolatileContainer = objectContainer;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return m_VolatileContainer;
            }
        }


        /// <summary>
        /// This function determine if the change that occurred on the other workpaper 
        /// has affected visibility property of an ioject, that is refereed in the workpaper
        /// </summary>
        /// <returns></returns>
        public bool ElementVisibilityChangedByOtherWorkpaper(Guid referenceWorkpaperId)
        {
            try
            {
                IObjectCollection objCol = null;
                IObjectProperty objProp = null;
                WorkpaperBasedChangedList wpCL = null;

                // Only watched properties on collections outside this workpaper's own container
                // are considered. For each one, the change list recorded for the other workpaper
                // counts if it updated that very cell or inserted the row that owns the property.
                // The first such hit returns true; no hit, or any exception, gives false.
                foreach (IDREData idreData in ObjectChangeWatcher.ElementVisiblePropertyList)
                {
                    if (idreData is IObjectProperty)
                    {
                        objProp = (IObjectProperty)idreData;
                        objCol = objProp.MainObjectCollection;
                        if (!VolatileContainer.ContentList.ContainsValue(objCol))
                        {
                            if (objCol.ChangeList.TryGetValue(referenceWorkpaperId, out wpCL))
                            {
                                if (wpCL.UpdatedCells.Contains(objProp) ||
                                    wpCL.InsertedRows.Contains(objProp.ParentPropertyList.ParentRow))
                                    return true;
                            }
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Builds element data and marks the store as created. HasCreateDataOccurred is set even
        /// when GenerateWorkpaperContent returns early for lack of templates, because that method
        /// handles its own exceptions. From then on, diagnostics come from the in-memory objects.
        /// </summary>
        public void CreateDataForPhysicalWorkpaper()
        {
            try
            {
                GenerateWorkpaperContent();

                // Binding type 1 with a non-blank key marks the program step as registered; once
                // true, the flag is not cleared here.
                if (IsProgramStepRegistered == false && DataBindingInfo.DataBindingTypeID == 1)
                {
                    if (DataBindingInfo.DataBindingKey.Trim() != string.Empty)
                        IsProgramStepRegistered = true;
                }
                HasCreateDataOccurred = true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Recovers element state from last saved state.
        /// Used in Do/Undo operations.
        /// </summary>
        public void RecoverElementStateFromLastSaved()
        {
            try
            {
                // Before content has been created, recovery is skipped entirely. Each element is
                // cast to BaseWorkpaperElementData, the base of the table, paragraph and picture
                // elements that GenerateWorkpaperContent creates.
                if (HasCreateDataOccurred)
                {
                    foreach (IWorkpaperElementData elementData in WorkpaperElementList)
                    {
                        ((BaseWorkpaperElementData)elementData).RecoverElementStateFromLastSaved();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Saves the current element state.
        /// Used in Do/Undo operations.
        /// </summary>
        public void SaveCurrentElementState()
        {
            try
            {
                // Snapshots each element's state for a later RecoverElementStateFromLastSaved.
                // Like recovery, it does nothing until content has been created.
                if (HasCreateDataOccurred)
                {
                    foreach (IWorkpaperElementData elementData in WorkpaperElementList)
                    {
                        ((BaseWorkpaperElementData)elementData).SaveCurrentElementState();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Generates the workpaper content
        /// </summary>
        public void GenerateWorkpaperContent()
        {
            try
            {
                BaseWorkpaperElementData element = null;

                // Without templates, the existing element list, watch list and summary are all
                // left untouched.
                if (ElementTemplates == null)
                    return;

                // The watch list, rollforward summary and element list are cleared before
                // rebuilding, so no element or summary entry from an earlier generation survives.
                ObjectChangeWatcher.RemoveWorkpaperObjectFromWatchList();
                RFSummary.Reset();
                WorkpaperElementList.Clear();

				foreach (BaseElementTemplate elementTemp in ElementTemplates)
				{
					GaldalinTrace.WriteLine(elementTemp.ElementId.ToString());
					GaldalinTrace.WriteLine(elementTemp.DefinitionID.ToString());
					GaldalinTrace.WriteLine(elementTemp.MetadataXML);

					// Table, paragraph and picture templates each get their own element class,
					// which receives the template, the binder store and this workpaper.
					switch (elementTemp.ElementType)
					{
						case ElementType.Table:

							element = new WorkpaperTable(elementTemp, BinderDataStore, this);
							GaldalinTrace.WriteLine(((WorkpaperTable) element).TableTemplate.TableDefinitionId);
							break;
						case ElementType.Paragraph:
							element = new WorkpaperParagraph(elementTemp, BinderDataStore, this);
							break;
						case ElementType.Picture:
							element = new WorkpaperPicture(elementTemp, BinderDataStore, this);
							break;
					}

					if (element != null)
					{
						// Refresh runs before the snapshot, so the saved state that
						// RecoverElementStateFromLastSaved returns to matches freshly refreshed
						// data.
						element.Refresh();

						element.SaveCurrentElementState();

						WorkpaperElementList.Add(element);
					}
				}
			}
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Returns the serialized cell of the first row whose Id starts with rowID and that has
        /// cellID, after updating its display flags. Empty ids, an absent table or cell, a
        /// non-table element or an exception give an empty string. Because matching is by prefix,
        /// rowID R1 also matches a row R10 if that row comes first.
        /// </summary>
        public string GetCellData(string tableID, string rowID, string cellID)
        {
            try
            {
                if (String.IsNullOrEmpty(tableID) || string.IsNullOrEmpty(rowID) || String.IsNullOrEmpty(cellID))
                    return String.Empty;

                BaseWorkpaperElementData element = null;
                CellData cellData = null;

                element = ((WorkpaperElementList)WorkpaperElementList)[tableID] as BaseWorkpaperElementData;
                if (element != null)
                {
                    if (element is WorkpaperTable)
                    {
                        foreach (RowData rowData in ((WorkpaperTable)element).TableRowDataList)
                        {
                            cellData = null;
                            if (rowData.Id.Trim().ToUpper().StartsWith(rowID.Trim().ToUpper()))
                            {
                                cellData = rowData.CellDataList[cellID];

                                if (cellData != null)
                                {
                                    // The answer-change notification is recomputed only for
                                    // response properties on rows whose bound object asks for it:
                                    // the notification shows unless the current value equals
                                    // either default. Keys are compared when the defaults are
                                    // given as keys, and texts are compared otherwise.
                                    if (rowData.BindedObject != null && rowData.BindedObject.ShowAnsChangeNotification)
                                    {
                                       

                                        if (cellData.Data != null && ((IObjectProperty)cellData.Data).Type == ObjectPropertyType.Response)
                                        {
                                            //here clear the notification icon
                                            if (((IObjectProperty)cellData.Data).IsDefaultValueSpecifiedAsKey)
                                            {
                                                IObjectProperty property = (IObjectProperty)cellData.Data;
                                                if (property.ValueKey.IsStringEqual(property.DefaultValueKey) || property.ValueKey.IsStringEqual(property.DefaultValueKey2))
                                                {
                                                    cellData.ShowNotification = false;
                                                }
                                                else
                                                {
                                                    cellData.ShowNotification = true;
                                                }
                                            }
                                            else
                                            {
                                                IObjectProperty property = (IObjectProperty)cellData.Data;
                                                if (property.Value.IsStringEqual(property.DefaultValue) || property.Value.IsStringEqual(property.DefaultValue2))
                                                {
                                                    cellData.ShowNotification = false;
                                                }
                                                else
                                                {
                                                    cellData.ShowNotification = true;
                                                }
                                            }
                                           
                                        }
                                    }

                                    //here validation for reset button state
                                    if (cellData.Data!=null && ((IObjectProperty)cellData.Data).IsDefaultValueSpecifiedAsKey)
                                    {
                                        //here compare the value key
                                        if (((IObjectProperty)cellData.Data).DefaultValueKey2.Trim().ToUpper() != ((IObjectProperty)cellData.Data).ValueKey.Trim().ToUpper())
                                        {
                                            // CanDoReset is only raised here and never lowered: it
                                            // turns true when the trimmed, upper-cased second
                                            // default differs from the current value or key. For
                                            // example, ValueKey ' y ' against DefaultValueKey2 'Y'
                                            // compares equal, so the flag keeps its earlier value.
                                            cellData.CanDoReset = true;
                                        }
                                    }
                                    else if(cellData.Data != null )
                                    {
                                        if (((IObjectProperty)cellData.Data).DefaultValue2.Trim().ToUpper() != ((IObjectProperty)cellData.Data).Value.Trim().ToUpper())
                                        {
                                            cellData.CanDoReset = true;
                                        }
                                    }
                                    // For cells bound to a list, through either the template's
                                    // list reference expression or the data's list expression, the
                                    // table rebuilds the floatie content. The cell it returns is
                                    // the one that gets serialized.
                                    if (!string.IsNullOrEmpty(cellData.CellTemplate.ListDataReferenceBindingExpression) ||
                                            (cellData.Data!=null &&  !string.IsNullOrEmpty(cellData.Data.ListExpression)))
                                    {
                                        cellData = ((WorkpaperTable)element).RefreshFloatieForCell(cellData);
                                    }

                                    return cellData.Serialize();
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
            return String.Empty;
        }

        /// <summary>
        /// Finds a matching row and returns the first of its cells whose bound property sits in a
        /// property list that contains a Notes property. That cell need not be the Notes cell
        /// itself. If no cell in a row qualifies, later rows matching the prefix are tried.
        /// </summary>
        public string GetDescriptionCellData(string tableID, string rowID)
        {
            try
            {
                if (String.IsNullOrEmpty(tableID) || String.IsNullOrEmpty(rowID))
                    return String.Empty;

                BaseWorkpaperElementData element = null;

                element = ((WorkpaperElementList)WorkpaperElementList)[tableID] as BaseWorkpaperElementData;
                if (element != null)
                {
                    if (element is WorkpaperTable)
                    {
                        foreach (RowData rowData in ((WorkpaperTable)element).TableRowDataList)
                        {
                            if (rowData.Id.Trim().ToUpper().StartsWith(rowID.Trim().ToUpper()))
                            {
                                foreach (CellData cell in rowData.CellDataList)
                                {
                                    if (cell.Data != null && ((IObjectProperty)cell.Data).ParentPropertyList != null)
                                    {
                                        foreach (IObjectProperty property in ((IObjectProperty)cell.Data).ParentPropertyList)
                                        {
                                            if (property.Type == ObjectPropertyType.Notes)
                                            {
                                                return cell.Serialize();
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
            return String.Empty;
        }



        /// <summary>
        /// Uses the same row and cell search as GetCellData, but returns the live CellData without
        /// recomputing any flags; it gives null for empty ids, no match or an exception. A matching
        /// row that lacks the cell does not stop the search.
        /// </summary>
        public CellData GetWorkPaperCellData(string tableID, string rowID, string cellID)
        {
            try
            {
                BaseWorkpaperElementData element = null;
                CellData cellData = null;

                if (String.IsNullOrEmpty(tableID) || string.IsNullOrEmpty(rowID) || String.IsNullOrEmpty(cellID))
                    return null;

                element = ((WorkpaperElementList)WorkpaperElementList)[tableID] as BaseWorkpaperElementData;
                if (element != null)
                {
                    if (element is WorkpaperTable)
                    {
                        foreach (RowData rowData in ((WorkpaperTable)element).TableRowDataList)
                        {
                            cellData = null;
                            if (rowData.Id.Trim().ToUpper().StartsWith(rowID.Trim().ToUpper()))
                            {
                                cellData = rowData.CellDataList[cellID];

                                if (cellData != null)
                                {
                                    return cellData;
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
            return null;
        }

        public string GetRowData(string tableID, string rowID)
        {
            try
            {
                // Serializes only the first row whose Id starts with rowID, ignoring case and
                // surrounding blanks.
                BaseWorkpaperElementData element = null;

                if (String.IsNullOrEmpty(tableID) || string.IsNullOrEmpty(rowID))
                    return String.Empty;

                element = ((WorkpaperElementList)WorkpaperElementList)[tableID] as BaseWorkpaperElementData;
                if (element != null)
                {
                    if (element is WorkpaperTable)
                    {
                        foreach (RowData rowData in ((WorkpaperTable)element).TableRowDataList)
                        {
                            if (rowData.Id.Trim().ToUpper().StartsWith(rowID.Trim().ToUpper()))
                            {
                                return rowData.Serialize();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return String.Empty;
        }

        public RowData GetWorkPaperRowData(string tableID, string rowID)
        {
            try
            {
                // Object-returning twin of GetRowData: gives the first prefix-matching RowData, or
                // null.
                BaseWorkpaperElementData element = null;

                if (String.IsNullOrEmpty(tableID) || string.IsNullOrEmpty(rowID))
                    return null;

                element = ((WorkpaperElementList)WorkpaperElementList)[tableID] as BaseWorkpaperElementData;
                if (element != null)
                {
                    if (element is WorkpaperTable)
                    {
                        foreach (RowData rowData in ((WorkpaperTable)element).TableRowDataList)
                        {
                            if (rowData.Id.Trim().ToUpper().StartsWith(rowID.Trim().ToUpper()))
                            {
                                return rowData;
                            }
                        }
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
        /// Retruns a List of RowData based on rowID
        /// A Tickmark can be set on  sequential multiple rows with same workpaper reference
        /// In version 6.2 onwords a Tickmark can be set on only on one row with an workpaper reference.
        /// </summary>
        public RowContainer GetWorkPaperRowDataList(string tableID, string rowID)
        {
            try
            {
                BaseWorkpaperElementData element = null;

                // Unlike the single-row lookups, this collects every row whose Id starts with
                // rowID, in table order. An absent or non-table element gives an empty container,
                // while empty ids give null.
                RowContainer rowDataList = new RowContainer();


                if (string.IsNullOrEmpty(tableID) || string.IsNullOrEmpty(rowID))
                    return null;

                element = ((WorkpaperElementList)WorkpaperElementList)[tableID] as BaseWorkpaperElementData;
                if (element != null)
                {
                    if (element is WorkpaperTable)
                    {
                        foreach (RowData rowData in ((WorkpaperTable)element).TableRowDataList)
                        {
                            if (rowData.Id.Trim().ToUpper().StartsWith(rowID.Trim().ToUpper()))
                            {
                                rowDataList.RowDataList.Add(rowData);
                            }
                        }
                    }
                }

                return rowDataList;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }





        /// <summary>
        /// Returns a WorkpaperTable of a given WordTableType Type
        /// </summary>
        public WorkpaperTable GetWorkPaperTable(TemplateTableType TemplateTableType)
        {
            try
            {
                // Returns the first table whose template type equals the argument; paragraphs and
                // pictures are skipped, and null means no table of that type exists.
                foreach (BaseWorkpaperElementData baseWorkpaperElementData in WorkpaperElementList)
                {
                    if (baseWorkpaperElementData is WorkpaperTable)
                    {
                        if (baseWorkpaperElementData != null && ((WorkpaperTable)baseWorkpaperElementData).TableTemplate.Type == TemplateTableType)
                        {
                            return baseWorkpaperElementData as WorkpaperTable;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }


            return null;

        }



        public string GetRuleInfoExpression(string tableId, string selectedRowID)
        {
            // The result is the bound object's RuleInfoExpression for the selected row. It is an
            // empty string when the id is empty, the element is not a table, no object is bound,
            // or an exception occurs. WorkpaperTable.GetBindedObject resolves the row.
            string ruleInfoExpression = string.Empty;
            try
            {
                WorkpaperTable wpTable = null;
                if (!string.IsNullOrEmpty(tableId))
                {
                    wpTable = ((WorkpaperElementList)WorkpaperElementList)[tableId] as WorkpaperTable;


                    if (wpTable != null)
                    {
                        IObject bindedObject = wpTable.GetBindedObject(selectedRowID);
                        if (bindedObject != null)
                        {
                            return bindedObject.RuleInfoExpression;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return ruleInfoExpression;
        }


        public string GetTipData(string elementID)
        {
            try
            {
                // Element ids are compared with IsStringEqual and the first match wins. The tip
                // expression has its WorkpaperKey token replaced by this workpaper's binding key,
                // so the same template tip differs per binding.
                if (!string.IsNullOrEmpty(elementID))
                {
                    if (WorkpaperElementList != null)
                    {
                        foreach (BaseWorkpaperElementData element in WorkpaperElementList)
                        {
                            if ((element.ElementId).IsStringEqual(elementID))
                                return element.ElementTemplate.TipExpression.ReplaceString("WorkpaperKey", DataBindingInfo.DataBindingKey);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return string.Empty;
        }


        public string GetParagraphData(string paragraphID)
        {
            try
            {

                if (!string.IsNullOrEmpty(paragraphID))
                {
                    foreach (BaseWorkpaperElementData element in WorkpaperElementList)
                    {
                        // Both ids are trimmed and upper-cased. The loop stops at the first id
                        // match, so an element with that id that is not a paragraph yields an
                        // empty string rather than a further search.
                        if (element.ElementId.ToString().Trim().ToUpper() == paragraphID.Trim().ToUpper())
                        {
                            if (element.ElementType == ElementType.Paragraph)
                                return ((WorkpaperParagraph)element).Data.Serialize();

                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return String.Empty;
        }

        public void UpdateCell(string tableID, string rowID, string cellID, string value)
        {
            // Applies a committed cell value. The row is chosen either by Id prefix or by its
            // bound object's key being equal to rowID, and the first such row that has the cell is
            // the only one handled. A business-logic DRE expression on the cell template runs
            // first, with the value and its derived value key.
            bool matchedRow = false; ;
            try
            {
                if (String.IsNullOrEmpty(tableID) || string.IsNullOrEmpty(rowID) || String.IsNullOrEmpty(cellID))
                    return;

                BaseWorkpaperElementData element = ((WorkpaperElementList)WorkpaperElementList)[tableID] as BaseWorkpaperElementData;
                if (element != null)
                {
                    if (element is WorkpaperTable)
                    {
                        foreach (RowData rowData in ((WorkpaperTable)element).TableRowDataList)
                        {
                            // BindedObject can be null here if it is an header row
                            matchedRow = rowData.BindedObject != null && rowData.BindedObject.Key.IsStringEqual(rowID);
                            if (rowData.Id.Trim().ToUpper().StartsWith(rowID.Trim().ToUpper()) || matchedRow)
                            {
                                CellData cellData = rowData.CellDataList[cellID];
                                if (cellData != null)
                                {
                                    if (cellData.CellTemplate.BusinessLogicDataReferenceBindingExpression != null && cellData.CellTemplate.BusinessLogicDataReferenceBindingExpression != string.Empty)
                                    {
                                        string valueKey = GetValueKey(value,cellData,cellData.CustomDataList);
                                        // The DRE runs even for data-entry cells and invisible
                                        // objects, because the checks that skip the text update
                                        // come after it.
                                        BinderDataStore.DataReferenceEngine.ExecuteDRE(cellData.CellTemplate.BusinessLogicDataReferenceBindingExpression, this, rowID, cellID, value, this, element, rowData, cellData,valueKey);
                                    }

                                    // In case of notes programmer can alter the data of the cell.
                                    // In that case updation won't happen.

                                    IObject objData = rowData.BindedObject;

                                    // When no row object is bound, the row that owns the cell's
                                    // property is used instead for the visibility check below.
                                    if (objData == null && cellData.Data != null && cellData.Data is IObjectProperty)
                                        objData = ((IObjectProperty)cellData.Data).ParentPropertyList.ParentRow;

                                    // Generally we should not have a case wher we have a empty binded object.
                                    // But generally in review tables we can - we need to check if that is ok
                                    // the best way would be to make a ViewerWorkpaperTable and REnderWorkpaperTable
                                    if (cellData.CellTemplate.IsDataEntryCell || objData == null || !objData.IsVisible)
                                    {
                                        // Data-entry cells, cells without an object, and cells of
                                        // hidden objects stop here without their text being
                                        // changed.
                                        break;
                                    }

                                    if (cellData.IsFloatieCell && cellData.Data is IObjectProperty)
                                    {
                                        // The floatie cells are saved with openxml format in value. Since valueKey is not
                                        // available through  DataReferenceEngine. As of now only kloatie cells are coming
                                        //through this DRE as other cells are normal string.
                                        // because of this special case is hadled here. Whenever value key divergence occur in the DRE,
                                        // we can remove this and replace with the it.
                                        // So the value is coming with openxml format is removed as it is followed by value key
                                        // and the custom datalist is appended with this as <customlstdata/> is invalid XML.
                                        // from the actual value the correct value key is extracted here and updated.
                                        // for titles that do not have value key frame work that is the case with most of the titles.

                                        /// Bug 24374: ST4.5 Rel 05/10/2010 - SFS users are watermarked with signed off date when database contains modified answer
                                        /// Now titleversion id paramter taken from data store instead of datareference engine , to identify wheteher the title contais the valuekey framework or not .
                                        /// 

                                        BaseTitleVersionData baseTitleVersionData = null;
                                        // The title version decides whether floatie values get a
                                        // value key: only titles with the value key framework
                                        // derive one from the options and the custom list.
                                        baseTitleVersionData = ContentLibrary.ContentLibrary.GetTitleVersion(this.TitleID);

                                        if(baseTitleVersionData!=null && baseTitleVersionData.DoesTitleContainValueKeyFramework)
                                        {
                                            IObjectProperty property = (IObjectProperty)cellData.Data;
                                            property.ValueKey = GetValueKey(value, cellData, property.CustomDataList);
                                            if (string.IsNullOrEmpty(property.ValueKey) && property.IsDefaultValueSpecifiedAsKey)
                                            {
                                                // When no option matched and the defaults are given
                                                // as keys, the plain text is compared with each
                                                // default in turn, and a match copies that default's
                                                // key. A text matching neither default leaves
                                                // ValueKey empty.
                                                string originalValue = CommonFunctions.GetActualTextFromOpenXMLFormat(value);

                                                // CASE there is string duplication value 
                                                // user might select "Inquiry of a select group" that string value might 
                                                // match the response "Inquiry" string exact match.

                                                if (originalValue.IsStringEqual(property.DefaultValue))
                                                {
                                                    property.ValueKey = property.DefaultValueKey;
                                                }
                                                else if (originalValue.IsStringEqual(property.DefaultValue2))
                                                {
                                                    property.ValueKey = property.DefaultValueKey2;
                                                }
                                            }
                                        }
                                    }

                                    // A null value is stored as an empty string, and the cached
                                    // text below copies whatever was stored.
                                    cellData.Text = value != null ? value : string.Empty;

                                    // This function is invoked while the value is commited
                                    // when instantly click on the dog ear or show answer buttons
                                    // can delete on user entry even if user has entered a new value
                                    // that is why caching it here
                                    cellData.CachedText = cellData.Text;

                                    if (cellData.Data is IObjectProperty)
                                    {
                                        IObjectProperty data = (IObjectProperty)cellData.Data;
                                        // SetState on the bound property follows the text update
                                        // and happens only for property-bound cells.
                                        data.SetState();
                                    }

                                    break;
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
        /// This method will find the value keys corresponding to selected(value) options.
        /// This will loop through data list of the binded cell, and will check whether
        /// the value option is from any of the option choosen by the user.
        /// </summary>
        public string GetValueKey(string value,CellData cellData,OptionDataList customDataList)
        {
            // Builds a separator-joined key string from an OpenXML-formatted value. Each piece of
            // the plain text is looked up first among the cell's list options, contributing that
            // option's TextKey, and then in customDataList, contributing the text itself. Pieces
            // found in neither are dropped. For texts Yes and Other, where Yes has key Y1 and
            // Other is only a custom entry, the result is Y1, the separator, then Other. No match
            // at all gives an empty string.
            string[] values = CommonFunctions.GetActualTextFromOpenXMLFormat(value).Split(Constants.FloatieSeparator);
            string valueKey = string.Empty;
            foreach (string valueText in values)
            {
                OptionData valueOption = cellData.ListData.FirstOrDefault(pred => pred.Text.IsStringEqual(valueText));
                if (valueOption != null)
                {
                    valueKey += valueOption.TextKey + Constants.FloatieSeparator;
                }
                else if (customDataList.FirstOrDefault(pred => pred.Text.IsStringEqual(valueText)) != null)
                {
                    valueKey += valueText + Constants.FloatieSeparator;
                }
            }
            // TrimEnd removes every trailing separator, not just the one appended last.
            valueKey = valueKey.EndsWith(Constants.FloatieSeparator.ToString()) ? valueKey.TrimEnd(Constants.FloatieSeparator) : valueKey;
            return valueKey;
        }

        /// <summary>
        /// Validates cell entry through DRE
        /// </summary>
        public ErrorInfo ValidateCellEntry(string tableID, string rowID, string cellID, string value)
        {
            // The result is a fresh, empty ErrorInfo when no row or cell matches or the DRE
            // returns null, and null for empty ids or an exception. The ValidateData DRE call
            // receives the cell's data, the proposed value and the row's bound object. A result
            // that is not an ErrorInfo becomes null through the as cast.
            ErrorInfo retVal = new ErrorInfo();
            try
            {
                if (String.IsNullOrEmpty(tableID) || string.IsNullOrEmpty(rowID) || String.IsNullOrEmpty(cellID))
                    return null;

                BaseWorkpaperElementData element = ((WorkpaperElementList)WorkpaperElementList)[tableID] as BaseWorkpaperElementData;
                if (element != null)
                {
                    if (element is WorkpaperTable)
                    {
                        foreach (RowData rowData in ((WorkpaperTable)element).TableRowDataList)
                        {
                            if (!string.IsNullOrEmpty(rowID) && rowData.Id.Trim().ToUpper().StartsWith(rowID.Trim().ToUpper()))
                            {
                                CellData cellData = rowData.CellDataList[cellID];
                                if (cellData != null)
                                {
                                    object errorInfo = BinderDataStore.DataReferenceEngine.ExecuteDRE("ValidateData", this, cellData.Data, value, rowData.BindedObject, element, rowData, cellData, this);

                                    if (errorInfo != null)
                                    {
                                        retVal = errorInfo as ErrorInfo;
                                    }

                                    return retVal;
                                }
                            }
                        }
                    }
                }

                return retVal;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        public void SetViewResponses(string tableID, bool viewKeepResponse, bool viewResetResponse)
        {
            try
            {
                // Sets both response view flags on the table and marks its visual state as
                // changed. If tableID does not name a table, the exception that follows is traced
                // and nothing is set.
                WorkpaperTable workpapertable = ((WorkpaperElementList)WorkpaperElementList)[tableID] as WorkpaperTable;
                workpapertable.ViewKeepResponse = viewKeepResponse;
                workpapertable.ViewResetResponse = viewResetResponse;
                workpapertable.IsVisualStateChanged = true;
            }
            catch (Exception ex)
            {

                GaldalinTrace.WriteException(ex);
            }
        }

        public void UpdateParagraph(string paragraphID, string value)
        {
            try
            {

                if (!string.IsNullOrEmpty(paragraphID))
                {
                    // Paragraph text is replaced only when the id names a paragraph; a null value
                    // is stored as an empty string.
                    WorkpaperParagraph element = ((WorkpaperElementList)WorkpaperElementList)[paragraphID] as WorkpaperParagraph;

                    if (element != null)
                    {
                        element.Data.Text = value != null ? value : string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This event is invoked from doc host view(Javascript) whenever focus is set.
        /// </summary>
        public void RefreshWorkpaper()
        {
            // The function timer covers the whole refresh and is labelled with the workpaper name.
            using (new FunctionTimer(WorkpaperName))
            {
                try
                {
                    // The first refresh after opening only refreshes the drill-downs of non-empty
                    // tables. Later refreshes reset the rollforward summary and fully refresh
                    // every element.
                    if (RefreshingFirstTimeAfterOpen)
                    {
                        RefreshDrillDown();
                    }
                    else
                    {
                        RFSummary.Reset();

                        if (WorkpaperElementList != null && WorkpaperElementList.Count > 0)
                        {
                            foreach (IWorkpaperElementData workpaperElement in WorkpaperElementList)
                            {
                                ((BaseWorkpaperElementData)workpaperElement).Refresh();
                            }
                        }
                    }

                    // Pending diagnostic-pane changes raise the refresh flag before the pane is
                    // notified. The summary pane is notified only after more changes than
                    // MinimumNumberOfChangesRequiredForRefresh.
                    if (NotificationDispatcher.DiagnosticPaneChangeCount > 0)
                    {
                        NotificationDispatcher.DiagnosticPaneRefreshNotification = true;
                        NotificationDispatcher.NotifyDiagnosticPane();
                    }

                    if (NotificationDispatcher.WorkpaperChangeCount > MinimumNumberOfChangesRequiredForRefresh)
                    {
                        NotificationDispatcher.NotifyRFSummaryPane();
                    }

                    // If the lazy lookup found nothing, the COMMON entry under the major container
                    // list is tried; an absent entry leaves the container null.
                    if (VolatileContainer == null)
                    {
                        ContainerList containerList = null;
                        BinderDataStore.DataObjectsList[DataBindingInfo.MajorContainerList].TryGetValue("COMMON", out containerList);
                        if (containerList != null)
                            m_VolatileContainer = containerList.GetContainerByKey(this);
                    }

                    // Set last, so it is true only after a refresh that did not throw before this
                    // point.
                    HasRefreshOccuredOnce = true;

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Serialize function is helper function used to save the data store object
        /// to the temprary space and deserialize function to retrive them back
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            try
            {
                // Writes identity and binding attributes on a datastore element and appends the
                // element list as its only child, which Deserialize reads back as FirstChild. A
                // failure gives an empty string.
                XmlDocument doc = new XmlDocument();
                XmlElement dataStoreElement = doc.CreateElement("datastore");

                dataStoreElement.SetAttribute("wpname", WorkpaperName);
                dataStoreElement.SetAttribute("instanceid", InstanceID.ToString());
                dataStoreElement.SetAttribute("bndkey", DataBindingInfo.DataBindingKey);
                dataStoreElement.SetAttribute("bndtype", DataBindingInfo.DataBindingTypeID.ToString());
                dataStoreElement.SetAttribute("wpdefid", ReferenceTag);
                dataStoreElement.SetAttribute("wptitleid", TitleID);
                dataStoreElement.SetAttribute("wprendertype", WorkpaperRenderType.ToString());
                dataStoreElement.SetAttribute("showpspane", ShowPSPane.ToString());
                dataStoreElement.SetAttribute("workpaperfamily", WorkpaperFamily);
                dataStoreElement.SetAttribute("groupid", GroupID);

                if (WorkpaperElementList != null)
                {
                    dataStoreElement.AppendChild(WorkpaperElementList.Serialize(doc));
                }

                return dataStoreElement.OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return String.Empty;
            }

        }

        public string InfoSerialize()
        {
            try
            {
                // Writes the same attributes as Serialize but no element list, so the result
                // describes the workpaper without its content.
                XmlDocument doc = new XmlDocument();
                XmlElement dataStoreElement = doc.CreateElement("datastore");

                dataStoreElement.SetAttribute("wpname", WorkpaperName);
                dataStoreElement.SetAttribute("instanceid", InstanceID.ToString());
                dataStoreElement.SetAttribute("bndkey", DataBindingInfo.DataBindingKey);
                dataStoreElement.SetAttribute("bndtype", DataBindingInfo.DataBindingTypeID.ToString());
                dataStoreElement.SetAttribute("wpdefid", ReferenceTag);
                dataStoreElement.SetAttribute("wptitleid", TitleID);
                dataStoreElement.SetAttribute("wprendertype", WorkpaperRenderType.ToString());
                dataStoreElement.SetAttribute("showpspane", ShowPSPane.ToString());
                dataStoreElement.SetAttribute("workpaperfamily", WorkpaperFamily);
                dataStoreElement.SetAttribute("groupid", GroupID);
                return dataStoreElement.OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return String.Empty;
            }
        }


        public void Deserialize(string xmlString)
        {
            try
            {
                // Empty input leaves the store unchanged.
                if (string.IsNullOrEmpty(xmlString))
                    return;

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmlString);

                XmlElement dataStoreElement = doc.SelectSingleNode("datastore") as XmlElement;

                if (dataStoreElement != null)
                {
                    // Attributes are assigned one by one, so a parse failure part way, such as an
                    // invalid Guid in instanceid or an unknown render type name, is traced with
                    // earlier fields already overwritten. The render type is parsed ignoring case.
                    // The bndtype and showpspane readers receive the current values as their
                    // fallbacks.
                    WorkpaperName = dataStoreElement.GetAttribute("wpname");
                    InstanceID = new Guid(dataStoreElement.GetAttribute("instanceid"));
                    ReferenceTag = dataStoreElement.GetAttribute("wpdefid");
                    TitleID = dataStoreElement.GetAttribute("wptitleid");
                    DataBindingInfo.DataBindingKey = dataStoreElement.GetAttribute("bndkey");
                    DataBindingInfo.DataBindingTypeID = CommonFunctions.GetIntSafely(dataStoreElement.GetAttribute("bndtype"), DataBindingInfo.DataBindingTypeID);
                    WorkpaperRenderType = (WorkpaperRenderType)Enum.Parse(typeof(WorkpaperRenderType), dataStoreElement.GetAttribute("wprendertype"), true);
                    ShowPSPane = CommonFunctions.GetBoolSafely(dataStoreElement.GetAttribute("showpspane"), ShowPSPane);
                    WorkpaperFamily = dataStoreElement.GetAttribute("workpaperfamily");
                    GroupID = dataStoreElement.GetAttribute("groupid");

                    // A new element list replaces the old one before loading, so previous elements
                    // are not merged with the loaded ones.
                    WorkpaperElementList = new WorkpaperElementList();
                    WorkpaperElementList.Deserialize(doc.SelectSingleNode("datastore").FirstChild);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        public void Save()
        {
            // The registry setting routes every save to Save2. The older format below also writes
            // the change lists in InsertOrUpdate and Delete sections.
            if (CommonFunctions.RegistrySettingToSaveInNewFormat)
            {
                Save2();
                return;
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement element = null;
                XmlElement root = doc.CreateElement("ROOT");
                XmlElement binder = doc.CreateElement("Binder");
                XmlElement workpaper = doc.CreateElement("Workpaper");
                XmlElement insertUpdateElement = doc.CreateElement("InsertOrUpdate");
                XmlElement deleteElement = doc.CreateElement("Delete");
                if (BinderDataStore != null)
                {
                    binder.SetAttribute("KCBinderGuid", BinderDataStore.ID.ToUpper());

                    // Unless an undo is in progress, a save advances the rollforward state. An
                    // initial state becomes its pending form, and a pending state becomes None
                    // when no customization remains and content was created. A New workpaper
                    // meeting both conditions goes from New to NewPending to None in one save.
                    if (!BinderDataStore.IsUndoInProgress)
                    {
                        if (IsWorkpaperInInitialState())
                            UpdateStateFromInitialToPending();
                        if (IsWorkpaperInPendingState() && !RFSummary.IsCustomizationExists() && HasCreateDataOccurred == true)
                            UpdateStateFromPendingToNone();
                    }

                    workpaper.SetAttribute("KCBinderGuid", BinderDataStore.ID.ToUpper());

                    workpaper.SetAttribute("WorkpaperGuid", InstanceID.ToString().ToUpper());
                    workpaper.SetAttribute("TitleVersionID", TitleID);
                    workpaper.SetAttribute("AssociationTypeID", Convert.ToInt32(DataBindingInfo.DataBindingTypeID).ToString());
                    // AssociationName packs nine fields joined by a bar: the binding key twice,
                    // the container's customized flag (false without a container), a literal
                    // false, the binding name, the render type number, the major container list,
                    // the old title id, and the level-2 key. Read splits it on
                    // Constants.WorkPaperPropertyDelmiter and reads positions 1, 4, 6, 7 and 8.
                    workpaper.SetAttribute("AssociationName", DataBindingInfo.DataBindingKey + "|" +
                                                              DataBindingInfo.DataBindingKey + "|" +
                                                              ((VolatileContainer == null) ? false.ToString() : VolatileContainer.IsCustomized.ToString())
                                                              + "|" + false.ToString()
                                                              + "|" + BinderDataStore.GetBindingNameFromSourceCollection(TitleID, ReferenceTag, DataBindingInfo.DataBindingKey, DataBindingInfo.MajorContainerList)
                                                              + "|" + ((int) WorkpaperRenderType).ToString()
                                                              + "|" + DataBindingInfo.MajorContainerList
                                                              + "|" + (!string.IsNullOrEmpty(OldTitleID) ? OldTitleID : string.Empty)
                                                              + "|" + Level2AssociationKey);


                    workpaper.SetAttribute("WorkpaperDefinitionID", ReferenceTag.ToString().ToUpper());
                    workpaper.SetAttribute("NotificationDataChangeFlg", NotificationDataChangeFlg ? "T" : "F");
                    // State is written as its integer value, which Read casts back with 0 as the
                    // fallback.
                    workpaper.SetAttribute("WorkpaperState", ((int) State).ToString());
                    workpaper.SetAttribute("WorkpaperReferencesInfo", String.Empty);

                    if (CustomizedObjects != null)
                    {
                        foreach (WorkpaperBasedChangedList bl in CustomizedObjects)
                        {
                            element = bl.GetSerializedInsertAndUpdateForDB(doc, InstanceID);
                            if (element != null)
                                insertUpdateElement.AppendChild(element);

                            element = bl.GetSerializedDeletedForDB(doc, InstanceID);
                            if (element != null)
                                deleteElement.AppendChild(element);
                        }
                    }
                    // Orphans contribute only deletions. The list is cleared once serialized,
                    // whether or not the write below happens.
                    if (OtherRFOrphanObjects != null)
                    {
                        foreach (WorkpaperBasedChangedList bl in OtherRFOrphanObjects)
                        {
                            element = bl.GetSerializedDeletedForDB(doc, InstanceID);
                            if (element != null)
                                deleteElement.AppendChild(element);
                        }
                        OtherRFOrphanObjects.Clear();
                    }

                    workpaper.AppendChild(insertUpdateElement);
                    workpaper.AppendChild(deleteElement);

                    binder.AppendChild(workpaper);
                    root.AppendChild(binder);

                    // Writing is allowed for the current editor, or for anyone when the workpaper
                    // does not exist in storage yet. Otherwise nothing is written, although the
                    // state changes made above remain in memory.
                    bool isCurrentEditor = IsUserCurrentEditor();
                    if (!isCurrentEditor)
                    {
                        isCurrentEditor = !DataStorage.IsWorkpaperExists(BinderDataStore, InstanceID);
                    }


                    if (isCurrentEditor)
                    {
                        // Diagnostics are requested for saving, so the persistent path adds no
                        // synthetic refresh or obsolete entries.
                        string diaognostics = GetDiagnostics(true);
                        string otherInfo = GetWorkpaperOtherInfo();
                        string dataLinks = WorkpaperReferenceDetails.Serialize();

                        DataStorage.SaveWorkpaperData(BinderDataStore, this.InstanceID, root, diaognostics, otherInfo, dataLinks, isCurrentEditor);

                    }
                    // SaveForceFully is reset whether or not the data was written.
                    SaveForceFully = false;
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void Save2()
        {
            // The binder guid and path are read before the try, so that both the sync-mismatch log
            // and the exception handler can use them. Without a binder store or engagement data,
            // both are empty.
            string wmBinderGuid = (BinderDataStore != null && BinderDataStore.EngagementData != null) ? BinderDataStore.EngagementData.GetWMBinderGuid(BinderDataStore.ID) : string.Empty;

            string wmBinderPath = (BinderDataStore != null && BinderDataStore.EngagementData != null) ? BinderDataStore.EngagementData.GetBinderPath(BinderDataStore.ID) : string.Empty;
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement("ROOT");
                XmlElement binder = doc.CreateElement("Binder");
                XmlElement workpaper = doc.CreateElement("Workpaper");
                // Only the workpaper header goes into root. Object data travels in the other-info
                // XML from GetWorkpaperOtherInfo, which adds the user-data section when the
                // registry setting is on.
                if (BinderDataStore != null)
                {
                    binder.SetAttribute("KCBinderGuid", BinderDataStore.ID.ToUpper());

                    if (!BinderDataStore.IsUndoInProgress)
                    {
                        if (IsWorkpaperInInitialState())
                            UpdateStateFromInitialToPending();
                        if (IsWorkpaperInPendingState() && !RFSummary.IsCustomizationExists() && HasCreateDataOccurred == true)
                            UpdateStateFromPendingToNone();
                    }

                    workpaper.SetAttribute("KCBinderGuid", BinderDataStore.ID.ToUpper());

                    workpaper.SetAttribute("WorkpaperGuid", InstanceID.ToString().ToUpper());
                    workpaper.SetAttribute("TitleVersionID", TitleID);
                    workpaper.SetAttribute("AssociationTypeID", Convert.ToInt32(DataBindingInfo.DataBindingTypeID).ToString());
                    workpaper.SetAttribute("AssociationName", DataBindingInfo.DataBindingKey + "|" +
                                                              DataBindingInfo.DataBindingKey + "|" +
                                                              (VolatileContainer == null ? false.ToString() : VolatileContainer.IsCustomized.ToString())
                                                              + "|" + false.ToString()
                                                              + "|" + BinderDataStore.GetBindingNameFromSourceCollection(TitleID, ReferenceTag, DataBindingInfo.DataBindingKey, DataBindingInfo.MajorContainerList)
                                                              + "|" + ((int)WorkpaperRenderType).ToString()
                                                              + "|" + DataBindingInfo.MajorContainerList
                                                              + "|" + (!string.IsNullOrEmpty(OldTitleID) ? OldTitleID : string.Empty)
                                                              + "|" + Level2AssociationKey);

                    workpaper.SetAttribute("WorkpaperDefinitionID", ReferenceTag.ToString().ToUpper());
                    workpaper.SetAttribute("NotificationDataChangeFlg", NotificationDataChangeFlg ? "T" : "F");
                    workpaper.SetAttribute("WorkpaperState", ((int)State).ToString());
                    workpaper.SetAttribute("WorkpaperReferencesInfo", String.Empty);
                    

                   
                    binder.AppendChild(workpaper);
                    root.AppendChild(binder);
                  


                    bool isCurrentEditor = IsUserCurrentEditor();
                    if (!isCurrentEditor)
                    {
                        isCurrentEditor = !DataStorage.IsWorkpaperExists(BinderDataStore, InstanceID);
                    }

                    if (isCurrentEditor)
                    {
                        string diaognostics = GetDiagnostics(true);
                        string otherInfo = GetWorkpaperOtherInfo();
                        string dataLinks = WorkpaperReferenceDetails.Serialize();

                        // Data from the older layout is removed only on the first save in the new
                        // format, and only when the sync check below lets the save go ahead.
                        // IsSaveInNewFormat is set to true once that save is written, so later
                        // saves skip this delete.
                        bool hasSyncDateChanged = this.HasWorkpaperSyncDateChanged(wmBinderGuid, wmBinderPath);
                        if (!IsSaveInNewFormat && hasSyncDateChanged == false)
                            DataStorage.DeleteWorkpaperDataFromOtherTables(BinderDataStore, InstanceID);

                        if (hasSyncDateChanged == false)
                        {
                            DataStorage.SaveWorkpaperData(BinderDataStore, this.InstanceID, root, diaognostics, otherInfo, dataLinks, isCurrentEditor);
                            IsSaveInNewFormat = true;
                        }
                        else
                        {
                            // On a sync mismatch the save is abandoned: the message goes to the
                            // critical log, the trace and a message box, and IsSaveInNewFormat is
                            // left unchanged.
                            CommonFunctions.AppendToCriticalLog(wmBinderGuid, wmBinderPath, $"Your changes could not be saved to the following Knowledge Coach workpaper because of a synchronization timing mismatch. Close and reopen your binder to resolve the timing mismatch.{Environment.NewLine}WorkpaperGuid=>{this.InstanceID.ToString()}");

                            GaldalinTrace.WriteLine($"Your changes could not be saved to the following Knowledge Coach workpaper because of a synchronization timing mismatch. Close and reopen your binder to resolve the timing mismatch.{Environment.NewLine}WorkpaperGuid=>{this.InstanceID.ToString()}");

                            MessageBox.Show("Your changes could not be saved to the following Knowledge Coach workpaper because of a synchronization timing mismatch. Close and reopen your binder to resolve the timing mismatch." + Environment.NewLine + "WorkpaperGuid=>" + this.InstanceID.ToString(), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);

                        }
                    }
                    SaveForceFully = false;
                }

            }
            catch (Exception ex)
            {
                // Unlike Save, a failure here is shown to the user and written to the critical log
                // as well as traced.
                GaldalinTrace.WriteException(ex);
                string msg = "Workpaper " + InstanceID.ToString() + " not saved !!! " + Environment.NewLine + ex.Message;
                MessageBox.Show(msg, ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);

                CommonFunctions.AppendToCriticalLog(wmBinderGuid, wmBinderPath, msg);
            }
        }


        public bool HasWorkpaperSyncDateChanged(string wmBinderGuid, string wmBinderPath)
        {
            // Reports true only when this workpaper has a cached sync timestamp that differs from
            // the stored one, and logs the mismatch in that case. A workpaper absent from the
            // cache, or no cache or store at all, gives false, so the save proceeds.
            if (BinderDataStore != null && ((BinderDataStore)BinderDataStore).SyncLastUpdatedDtTm != null)
            {
                if (((BinderDataStore)BinderDataStore).SyncLastUpdatedDtTm.ContainsKey(this.InstanceID.ToString().ToUpper()))
                {
                    // The cache is keyed by the upper-cased instance id, while storage is queried
                    // with the id as formatted. The two doubles must be exactly equal for the save
                    // to go ahead.
                    double lastUpdatedDatetime = DataStorage.GetSyncLastUpdatedDtTimeForWorkpaper(BinderDataStore.ID, this.InstanceID.ToString());
                    double syncDate = ((BinderDataStore)BinderDataStore).SyncLastUpdatedDtTm[this.InstanceID.ToString().ToUpper()];
                    if (lastUpdatedDatetime.CompareTo(syncDate) != 0)
                    {
                        CommonFunctions.AppendToCriticalLog(wmBinderGuid, wmBinderPath, "Workpaper save prevented due to Sync time mismatched.=>" + this.InstanceID.ToString());

                        GaldalinTrace.WriteLine("Workpaper save prevented due to Sync time mismatched.=>" + this.InstanceID.ToString());
                        return true;
                    }
                }
                else
                {
                    GaldalinTrace.WriteLine("Workpaper NOT found in sync date time cache.=>" + this.InstanceID.ToString());
                }
            }
            return false;
        }

        /// <summary>
        /// Updates the workpaper state from old to new state and saves it to the persistent.
        /// </summary>
        public void UpdateNewState()
        {
            try
            {
                // Applies the same state transitions as a save, but writes only the state, and
                // only when it actually changed. For example, EditInProgress with customizations
                // left becomes EditInProgressPending and is written, while a workpaper already in
                // None writes nothing. The current-editor fallback for unsaved workpapers matches
                // Save.
                WorkpaperState oldState = State;

                if (IsWorkpaperInInitialState())
                    UpdateStateFromInitialToPending();
                if (IsWorkpaperInPendingState() && !RFSummary.IsCustomizationExists() && HasCreateDataOccurred == true)
                    UpdateStateFromPendingToNone();

                bool isCurrentEditor = IsUserCurrentEditor();


                if (oldState != State)
                {
                    if (!isCurrentEditor)
                    {
                        isCurrentEditor = !DataStorage.IsWorkpaperExists(BinderDataStore, InstanceID);
                    }
                    DataStorage.UpdateWorkpaperState(BinderDataStore, this.InstanceID, State, isCurrentEditor);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public bool IsUserCurrentEditor()
        {

            // Decides whether this user may write the workpaper. Without a host application
            // object, or on an exception, the answer is true. With a host, a shared file room
            // gives false. Otherwise the licence's IgnoreCECheck gives true, a workpaper absent
            // from the list received from WM gives true, and a listed one uses its IsCurrentEditor
            // flag.
            try
            {
                if (Factory.GetHostAppIntefaceObject() != null)
                {
                    bool isCurrentEditor = false;
                    if (CommonFunctions.IsSharedFileRoom == false)
                    {

                        if (((BinderDataStore)BinderDataStore).WorkpaperLicence.IgnoreCECheck == false)
                        {
                            WorkpaperInformation workpaperInfo = BinderDataStore.WorkpaperInformationListFromWM.FirstOrDefault(x => x.WorkpaperInstanceID.IsStringEqual(this.InstanceID.ToString()));
                            if (workpaperInfo == null)
                            {
                                isCurrentEditor = true;
                            }
                            else
                            {
                                isCurrentEditor = workpaperInfo.IsCurrentEditor;
                            }
                        }
                        else
                        {
                            isCurrentEditor = true;
                        }
                    }

                    return isCurrentEditor;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return true;
        }


        public void SaveDeletedDiagnostics()
        {
            try
            {
                // Rewrites the deleteddiagnostics section of the stored other-info XML with the
                // binder's current deleted list for this workpaper, then writes the XML back. The
                // stored XML needs that section, which GetWorkpaperOtherInfo adds.
                BinderInfo ibinder = new BinderInfo(BinderDataStore.ID, BinderDataStore.Name, BinderDataStore.Path, String.Empty);
                XmlDocument doc = new XmlDocument();

                string otherInfo = DataStorage.GetWorkpaperOtherInfo(ibinder, InstanceID);

                doc.LoadXml(otherInfo);

                doc.DocumentElement.SelectSingleNode("deleteddiagnostics").InnerXml =
                    BinderDataStore.DeletedDiagnosticsList.Serialize(doc, InstanceID.ToString(), TitleID).OuterXml;

                bool isCurrentEditor = IsUserCurrentEditor();

                XmlNode workpaperNode = doc.DocumentElement.SelectSingleNode("workpaper");
                // A missing or empty workpaper node is only logged to the critical log; the update
                // still goes ahead.
                if (workpaperNode == null || workpaperNode.ChildNodes.Count == 0)
                {
                    string wmBinderGuid = BinderDataStore.EngagementData.GetWMBinderGuid(BinderDataStore.ID);
                    string wmBinderPath = BinderDataStore.EngagementData.GetBinderPath(BinderDataStore.ID);
                    CommonFunctions.AppendToCriticalLog(wmBinderGuid, wmBinderPath, "SaveDeletedDiagnostics : Workpaper Node found empty while updating deleted diagnostics");
                }

                DataStorage.UpdateWorkpaperOtherInfo(ibinder, InstanceID, doc.OuterXml, isCurrentEditor);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }


        public void Read(XElement xmlWorkpaper)
        {
            try
            {
                // Loads identity, binding, settings and state from a workpaper record read from
                // storage. Setting attributes that are absent or unparsable default to 0, the
                // state defaults to 0, and an empty major container list falls back to the common
                // list. Any failure is traced and rethrown after some fields are already set.
                TitleID = xmlWorkpaper.GetAttribute("TitleVersionID");
                InstanceID = new Guid(xmlWorkpaper.GetAttribute("WorkpaperGuid"));
                ReferenceTag = xmlWorkpaper.GetAttribute("WorkpaperDefinitionID");
                DataBindingInfo.DataBindingTypeID = Convert.ToInt32(xmlWorkpaper.GetAttribute("AssociationTypeID"));
                string[] associationNameInfo = xmlWorkpaper.GetAttribute("AssociationName").Split(Constants.WorkPaperPropertyDelmiter);
                // Index 1 holds the binding key (index 0 repeats it in the saved form), index 4
                // the binding name, 6 the major container list, 7 the old title id and 8 the
                // level-2 key. Shorter arrays give empty strings, or the common list for the
                // container.
                DataBindingInfo.DataBindingKey = associationNameInfo.Length > 1 ? associationNameInfo[1] : string.Empty;
                DataBindingInfo.MajorContainerList = associationNameInfo.Length > 6 ? associationNameInfo[6] : Constants.CommonSpecificMajorDataContainerList;
                BindingName = associationNameInfo.Length > 4 ? associationNameInfo[4] : string.Empty;

                // the old title id is not used any where up the code , it is added debedding since 6.1.0.0 as a part of bug fixing (22885)
                OldTitleID = associationNameInfo.Length > 7 ? associationNameInfo[7] : string.Empty;
                Level2AssociationKey = associationNameInfo.Length > 8 ? associationNameInfo[8] : string.Empty;


                // Only the exact trimmed value T counts as true.
                NotificationDataChangeFlg = xmlWorkpaper.GetAttribute("NotificationDataChangeFlg").Trim() == "T" ? true : false;

                RFSettings.ReadFromBit(CommonFunctions.GetIntSafely(xmlWorkpaper.GetAttribute("RollForwardSettings"), 0));
                CopyPasteSettings.ReadFromBit(CommonFunctions.GetIntSafely(xmlWorkpaper.GetAttribute("CopyPasteSettings"), 0));
                UpdateWorkpaperSettings.ReadFromBit(CommonFunctions.GetIntSafely(xmlWorkpaper.GetAttribute("UpdateWorkpaperSettings"), 0));
                State = (WorkpaperState)CommonFunctions.GetIntSafely(xmlWorkpaper.GetAttribute("WorkpaperState").Trim(), 0);
                WorkpaperReferenceDetails.Deserialize(xmlWorkpaper.GetAttribute("WorkpaperReferencesInfo"));


                // In workpaper installation case on services 5.6 version bde is coming as an empty string 
                if (DataBindingInfo.MajorContainerList.Trim() == string.Empty)
                    DataBindingInfo.MajorContainerList = Constants.CommonSpecificMajorDataContainerList;

                string workpaperOtherInfo = xmlWorkpaper.GetAttribute("WorkpaperOtherInfo");
                if (!string.IsNullOrEmpty(workpaperOtherInfo))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(workpaperOtherInfo);

                    XmlElement otherInfos = doc.DocumentElement.SelectSingleNode("otherinfos") as XmlElement;
                    if (otherInfos != null)
                    {
                        OtherInfos.Deserialize((otherInfos.SelectSingleNode("otherinfo")) as XmlElement);
                    }

                    XmlElement deletedDiagnostics = doc.DocumentElement.SelectSingleNode("deleteddiagnostics") as XmlElement;
                    if (deletedDiagnostics != null && deletedDiagnostics.ChildNodes.Count > 0)
                    {
                        XmlElement diagnosticsNode = deletedDiagnostics.ChildNodes[0] as XmlElement;
                        BinderDataStore.DeletedDiagnosticsList.Deserialize(diagnosticsNode, InstanceID.ToString(), TitleID);
                    }

                    // The workpaper node is the user-data section that GetWorkpaperUserDataXML
                    // produces, so its presence means the newer layout has already been saved.
                    IsSaveInNewFormat = doc.DocumentElement.SelectSingleNode("workpaper") != null;
                }

                IsWorkpaperFromPersistant = true;

                // The icon status comes from the raw diagnostics attribute, so the icon can be
                // shown without deserializing any diagnostics.
                SetDiagnosticStatusForIconFromPersistent(xmlWorkpaper);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Sets diam status for icon accessible without getting to the diagjnostics information.
        /// To impove the performance as well as wpDiagnenu wuold be called very frequntly.
        /// create data is called only when the wp is opend.
        /// </summary>
        public void SetDiagnosticStatusForIconFromPersistent(XElement xmlWorkpaper)
        {

            // Counts occurrences of diadata in the attribute text: none gives 0, one gives 1, and
            // two or more give 2. An empty value or an empty dglist element also gives 0. The
            // reset comes first, so a failure before any match leaves 0.
            DiagnosticStatusForIconFromPersistent = 0;
            try
            {
                string wpDiagInfo = xmlWorkpaper.GetAttribute("WorkpaperDiagnosticsInfo");

                if (!string.IsNullOrEmpty(wpDiagInfo) && wpDiagInfo != "<dglist />")
                {
                    int IndexCount = wpDiagInfo.IndexOf("diadata");
                    if (IndexCount >= 0)
                    {
                        // The second search starts one character after the first hit, so it only
                        // finds a later occurrence.
                        IndexCount = wpDiagInfo.IndexOf("diadata", IndexCount + 1);
                        if (IndexCount >= 0)
                        {
                            DiagnosticStatusForIconFromPersistent = 2;
                        }
                        else
                        {
                            DiagnosticStatusForIconFromPersistent = 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void AcceptChanges(int changeIndex)
        {
            try
            {
                // An index at or beyond the summary count only logs a warning. Otherwise the
                // entry's element accepts changes for the entry's row.
                if (RFSummary.Count <= changeIndex)
                {
                    GaldalinTrace.WriteLine("Warning ! change index not proper." + changeIndex);
                    return;
                }
                CustomizedInfo info = RFSummary[changeIndex];
                AcceptChanges(info);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void RejectChanges(int changeIndex)
        {
            try
            {
                // Mirror of the index-based accept, handing the entry to its element's
                // RejectChanges.
                if (RFSummary.Count <= changeIndex)
                {
                    GaldalinTrace.WriteLine("Warning ! change index not proper." + changeIndex);
                    return;
                }
                CustomizedInfo info = RFSummary[changeIndex];
                RejectChanges(info);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void AcceptChanges(string elementId)
        {
            try
            {
                // Every summary entry whose element id matches, ignoring case and blanks, is
                // accepted in summary order.
                if (RFSummary != null && RFSummary.Count > 0)
                {
                    foreach (var rfInfo in RFSummary)
                    {
                        if (rfInfo.ElementID.Trim().ToUpper() == elementId.Trim().ToUpper())
                            AcceptChanges(rfInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void RejectChanges(string elementId)
        {
            try
            {
                // Every summary entry whose element id matches, ignoring case and blanks, is
                // rejected in summary order.
                if (RFSummary != null && RFSummary.Count > 0)
                {
                    foreach (var rfInfo in RFSummary)
                    {
                        if (rfInfo.ElementID.Trim().ToUpper() == elementId.Trim().ToUpper())
                            RejectChanges(rfInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void AcceptAllChanges()
        {
            try
            {
                // Walks from the last entry to the first, so if accepting an entry removes it from
                // RFSummary, the indices still to visit stay valid.
                for (int i = RFSummary.Count - 1; i >= 0; i--)
                {
                    AcceptChanges(RFSummary[i]);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void RejectAllChanges()
        {
            try
            {
                // Uses the same backward walk as AcceptAllChanges, applying RejectChanges to each
                // entry.
                for (int i = RFSummary.Count - 1; i >= 0; i--)
                {
                    RejectChanges(RFSummary[i]);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public bool CanAcceptChanges(int changeIndex)
        {
            try
            {
                // Returns false for an out-of-range index or an exception; otherwise the element
                // answers for the entry's row.
                if (RFSummary.Count <= changeIndex)
                {
                    GaldalinTrace.WriteLine("Warning ! change index not proper." + changeIndex);
                    return false;
                }
                CustomizedInfo info = RFSummary[changeIndex];
                return CanAcceptChanges(info);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        public bool CanRejectChanges(int changeIndex)
        {
            try
            {
                if (RFSummary.Count <= changeIndex)
                {
                    GaldalinTrace.WriteLine("Warning ! change index not proper." + changeIndex);
                    return false;
                }
                CustomizedInfo info = RFSummary[changeIndex];
                return CanRejectChanges(info);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        public bool CanAcceptChanges(string elementId)
        {
            try
            {
                // Returns true unless some entry for the element cannot be accepted; an element
                // with no entries, or an empty summary, gives true.
                if (RFSummary != null && RFSummary.Count > 0)
                {
                    foreach (var rfInfo in RFSummary)
                    {
                        if (rfInfo.ElementID.Trim().ToUpper() == elementId.Trim().ToUpper() && !CanAcceptChanges(rfInfo))
                            return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        public bool CanRejectChanges(string elementId)
        {
            try
            {
                // Returns true unless some entry for the element cannot be rejected; no matching
                // entries gives true.
                if (RFSummary != null && RFSummary.Count > 0)
                {
                    foreach (var rfInfo in RFSummary)
                    {
                        if (rfInfo.ElementID.Trim().ToUpper() == elementId.Trim().ToUpper() && !CanRejectChanges(rfInfo))
                            return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        public bool CanAcceptAllChanges()
        {
            try
            {
                // All-or-nothing check: the first entry that cannot be accepted gives false, and
                // an empty summary gives true.
                for (int i = RFSummary.Count - 1; i >= 0; i--)
                {
                    if (!CanAcceptChanges(RFSummary[i]))
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        public bool CanRejectAllChanges()
        {
            try
            {
                // All-or-nothing check for rejection, with the same empty-summary result of true.
                for (int i = RFSummary.Count - 1; i >= 0; i--)
                {
                    if (!CanRejectChanges(RFSummary[i]))
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        //  Rollforward state management                                     //
        ///////////////////////////////////////////////////////////////////////
        public void UpdateStateFromInitialToPending()
        {
            try
            {
                // Maps each initial state to its pending form. Any other state, including one
                // already pending or None, is left as it is.
                switch (State)
                {
                    case WorkpaperState.EditInProgress:
                        State = WorkpaperState.EditInProgressPending;
                        break;
                    case WorkpaperState.New:
                        State = WorkpaperState.NewPending;
                        break;
                    case WorkpaperState.NewEditInProgress:
                        State = WorkpaperState.NewEditInProgressPending;
                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public bool IsWorkpaperInPendingState()
        {
            // The pending states are exactly the three that UpdateStateFromInitialToPending
            // produces.
            return State == WorkpaperState.EditInProgressPending ||
                State == WorkpaperState.NewPending || State == WorkpaperState.NewEditInProgressPending;
        }


        public bool IsWorkpaperInInitialState()
        {
            // The initial states are exactly those UpdateStateFromInitialToPending converts.
            return State == WorkpaperState.EditInProgress ||
                   State == WorkpaperState.New || State == WorkpaperState.NewEditInProgress;
        }

        public void UpdateStateFromPendingToNone()
        {
            try
            {
                // Any of the three pending states collapses to None. The callers in this class
                // also require that no customization exists and that content was created.
                switch (State)
                {
                    case WorkpaperState.EditInProgressPending:
                    case WorkpaperState.NewPending:
                    case WorkpaperState.NewEditInProgressPending:
                        State = WorkpaperState.None;
                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void SetCellAnswerList(string tableID, string rowID, string cellID, OptionDataList cellAnswerList)
        {
            try
            {
                // Merges answer options into the first matching row's cell. For a property-bound
                // cell, each option is added to the property's custom list if its text is new
                // there, and appended at the end of the cell's list data if new there. Other cells
                // only get the option in their own custom list. An option whose text already
                // exists keeps the existing entry, whose Text is set to that same text.
                BaseWorkpaperElementData element = null;
                CellData cellData = null;
                IObjectProperty property = null;

                element = ((WorkpaperElementList)WorkpaperElementList)[tableID] as BaseWorkpaperElementData;
                if (element != null)
                {
                    if (element is WorkpaperTable)
                    {
                        foreach (RowData rowData in ((WorkpaperTable)element).TableRowDataList)
                        {
                            cellData = null;
                            if (rowData.Id.Trim().ToUpper().StartsWith(rowID.Trim().ToUpper()))
                            {
                                cellData = rowData.CellDataList[cellID];

                                if (cellData != null)
                                {
                                    if (cellData.Data is IObjectProperty)
                                    {
                                        property = (IObjectProperty)cellData.Data;
                                        foreach (OptionData data in cellAnswerList)
                                        {
                                            if (property.CustomDataList[data.Text] == null)
                                                property.CustomDataList.Add(data);
                                            else
                                                property.CustomDataList[data.Text].Text = data.Text;
                                            if (cellData.ListData[data.Text] == null)
                                                cellData.ListData.Insert(cellData.ListData.Count, data);
                                            else
                                                cellData.ListData[data.Text].Text = data.Text;

                                        }
                                    }
                                    else
                                    {

                                        foreach (OptionData data in cellAnswerList)
                                        {
                                            if (cellData.CustomDataList[data.Text] == null)
                                                cellData.CustomDataList.Add(data);
                                            else
                                                cellData.CustomDataList[data.Text].Text = data.Text;

                                        }
                                    }
                                    // Only the first prefix-matching row that has the cell is
                                    // updated.
                                    break;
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
        public DiagnosticDataList GetCellDiagnostics(string cellId)
        {
            // Filters the in-memory diagnostics by exact, case-sensitive cell id. Unlike most
            // methods here, exceptions reach the caller.
            DiagnosticDataList diagnosticsList = new DiagnosticDataList();
            try
            {
                if (DiagnosticsObjects != null)
                {
                    if (DiagnosticsObjects.Count > 0)
                    {
                        foreach (DiagnosticData diaData in DiagnosticsObjects)
                        {
                            if (((DiagnosticInfo)diaData).CellID == cellId)
                                diagnosticsList.Add(diaData);
                        }
                    }
                }
            }
            catch (Exception exData)
            {
                throw exData;
            }

            return diagnosticsList;
        }

        /// <summary>
        /// This function will clear all notifications.
        /// This function will be invoked from Okay button(signoff,refresh) or rollback(Cancel)
        /// </summary>
        public void UndoChanges()
        {

            try
            {
                // Clears the answer-change notification on every cell of every table; values are
                // not touched.
                foreach (IWorkpaperElementData element in WorkpaperElementList)
                {
                    if (element is WorkpaperTable)
                    {
                        foreach (RowData rowData in ((WorkpaperTable)element).TableRowDataList)
                        {
                            foreach (CellData cellData in rowData.CellDataList)
                            {
                                if (cellData.ShowNotification)
                                {
                                    cellData.ShowNotification = false;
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

        public void ResetAnswer(string tableID, string rowID, string cellID)
        {
            try
            {
                // Restores a cell's default answer. A business-logic DRE on the cell template runs
                // first, with the default value and no value key. For cells that are not
                // data-entry cells, the property resets its value and key, the text and cached
                // text take the new value, and SetState runs. The notification is cleared in both
                // cases, and only the first matching row with a property-bound cell is handled.
                if (String.IsNullOrEmpty(tableID) || string.IsNullOrEmpty(rowID) || String.IsNullOrEmpty(cellID))
                    return;

                BaseWorkpaperElementData element = ((WorkpaperElementList)WorkpaperElementList)[tableID] as BaseWorkpaperElementData;
                if (element != null)
                {
                    if (element is WorkpaperTable)
                    {
                        foreach (RowData rowData in ((WorkpaperTable)element).TableRowDataList)
                        {
                            if (!string.IsNullOrEmpty(rowID) && rowData.Id.Trim().ToUpper().StartsWith(rowID.Trim().ToUpper()))
                            {
                                CellData cellData = rowData.CellDataList[cellID];
                                if (cellData != null && cellData.Data is IObjectProperty)
                                {
                                    if (cellData.CellTemplate.BusinessLogicDataReferenceBindingExpression != null && cellData.CellTemplate.BusinessLogicDataReferenceBindingExpression != string.Empty)
                                    {
                                        BinderDataStore.DataReferenceEngine.ExecuteDRE(cellData.CellTemplate.BusinessLogicDataReferenceBindingExpression, this, rowID, cellID, ((IObjectProperty)cellData.Data).DefaultValue, this, element, rowData, cellData);
                                    }

                                    if (!cellData.CellTemplate.IsDataEntryCell)
                                    {
                                        (cellData.Data as IObjectProperty).SetDefaultValueAndValueKey();
                                        // Assigns the backing field m_Text directly, whereas
                                        // UpdateCell goes through Text.
                                        cellData.m_Text = ((IObjectProperty)cellData.Data).Value;

                                        cellData.CachedText = cellData.Text;

                                        if (cellData.Data is IObjectProperty)
                                        {
                                            IObjectProperty data = (IObjectProperty)cellData.Data;
                                            data.SetState();
                                        }
                                    }


                                    cellData.ShowNotification = false;

                                    break;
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

        public string GetWorkpaperOtherInfo()
        {
            try
            {
                // Builds the other-info XML: an empty orphancontainers element, deleteddiagnostics
                // holding this workpaper's deleted list, otherinfos holding OtherInfos, and the
                // workpaper user-data section when the registry setting is on.
                // SaveDeletedDiagnostics and Read later look these sections up by name. Failures
                // are traced and rethrown, so the save that asked for the XML catches them.
                XElement workpaperOtherInformation = new XElement("workpaperotherinformation");
                XElement orphanContainers = new XElement("orphancontainers");
                XElement deletedDiagNode = new XElement("deleteddiagnostics");
                XElement otherInfos = new XElement("otherinfos");
                XmlDocument doc = new XmlDocument();

                workpaperOtherInformation.Add(orphanContainers);

                string strDeletedDiagNode = string.Empty;
                // Both fragments are built with XmlDocument and then parsed into XElement, so they
                // can join the LINQ to XML tree.
                strDeletedDiagNode = BinderDataStore.DeletedDiagnosticsList.Serialize(doc, InstanceID.ToString(), TitleID).OuterXml;

                if (!string.IsNullOrEmpty(strDeletedDiagNode))
                {
                    XElement xelement = XElement.Parse(strDeletedDiagNode);
                    deletedDiagNode.Add(xelement);
                }

                string otherInfosString = string.Empty;
                otherInfosString = OtherInfos.Serialize(doc).OuterXml;

                if (!string.IsNullOrEmpty(otherInfosString))
                {
                    XElement xelement = XElement.Parse(otherInfosString);
                    otherInfos.Add(xelement);
                }

                workpaperOtherInformation.Add(deletedDiagNode);
                workpaperOtherInformation.Add(otherInfos);

                if (CommonFunctions.RegistrySettingToSaveInNewFormat)
                    workpaperOtherInformation.Add(GetWorkpaperUserDataXML());

                return workpaperOtherInformation.ToString();

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public List<IObjectCollection> GetObjectCollectionsThatRefersThisForSave()
        {
            // Collects collections, from any container of the same title, whose save binding
            // points at this workpaper's binding key, so data held elsewhere but saved with this
            // workpaper is included. The scan is skipped when no user data object model of the
            // title has that binding key. An exception is traced and the collections found so far
            // are returned.
            List<IObjectCollection> sourceObjectCollectionListForSave = new List<IObjectCollection>();

            try
            {
                if (WrapperUserDataObjectModel.GetData(TitleID).Where(pred => pred.Value.SaveWorkpaperBindingInfo.DataBindingKey.IsStringEqual(DataBindingInfo.DataBindingKey)).Count() > 0)
                {
                    foreach (KeyValuePair<string, BinderDataObjects> reviewCollectionsByKeyAndDataType in BinderDataStore.DataObjectsList)
                    {
                        foreach (KeyValuePair<string, ContainerList> kp in reviewCollectionsByKeyAndDataType.Value)
                        {
                            foreach (IObjectContainer simContainer in kp.Value)
                            {
                                if (simContainer.TitleID.IsStringEqual(TitleID))
                                {
                                    foreach (KeyValuePair<string, IObjectCollection> kv in simContainer.ContentList)
                                    {
                                        if (kv.Value.UserDataObjectModel != null &&
                                            kv.Value.UserDataObjectModel.SaveWorkpaperBindingInfo.DataBindingKey.IsStringEqual(DataBindingInfo.DataBindingKey))
                                        {
                                            sourceObjectCollectionListForSave.Add(kv.Value);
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

            return sourceObjectCollectionListForSave;
        }

        

        public XElement GetWorkpaperUserDataXML()
        {
            try
            {
                // Serializes this workpaper's user data. Collections in its own container that
                // have no save binding key are written without container info. Collections found
                // by GetObjectCollectionsThatRefersThisForSave are written with ckey, mckey and
                // di, identifying the container they came from.
                IObjectContainer container = VolatileContainer;

                XElement workpaperElement = new XElement("workpaper");
                foreach (KeyValuePair<string, IObjectCollection> kp in container.ContentList)
                {
                    if (kp.Value.UserDataObjectModel == null ||
                        kp.Value.UserDataObjectModel.SaveWorkpaperBindingInfo.DataBindingKey == string.Empty)
                    {
                        SerializeCollection(workpaperElement, kp.Value, false);
                    }
                }


                List<IObjectCollection> sourceObjectCollectionListForSave = GetObjectCollectionsThatRefersThisForSave();
                foreach (IObjectCollection collection in sourceObjectCollectionListForSave)
                {
                    SerializeCollection(workpaperElement, collection, true);
                }


                // Besides being returned, the element is saved to a file named after the instance
                // id in the binder path, replacing any earlier file of that name.
                workpaperElement.Save(Path.Combine(BinderDataStore.Path, this.InstanceID.ToString() + ".xml"));
                
                return workpaperElement;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public void SerializeCollection(XElement workpaperElement, IObjectCollection collection, bool includeContainerInfo)
        {
            try
            {
                // Writes one oc element keyed by the collection key, with each object and all its
                // descendants flattened into it. An oc element with no object elements is dropped.
                XElement objectCollectionElement = new XElement("oc", new XAttribute("k", collection.Key));

                if (includeContainerInfo)
                {
                    objectCollectionElement.Add(
                        new XAttribute("ckey", collection.Container.DataBindingInfo.DataBindingKey),
                        new XAttribute("mckey", collection.Container.DataBindingInfo.MajorContainerList),
                        new XAttribute("di", collection.Container.DataBindingInfo.DataBindingTypeID.ToString()));

                }

                foreach (IObject objectData in collection.ObjectList)
                {
                    SerializeObject(objectData, objectCollectionElement);
                }


                if (objectCollectionElement.Elements().Count() > 0)
                    workpaperElement.Add(objectCollectionElement);
                
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public void SerializeObject(IObject objectData, XElement objectCollectionElement)
        {
            try
            {
                // Serializes one object as an o element with its key, parent row key and previous
                // link key. Its child objects follow, recursively, in the same collection element.
                // Properties are written selectively, and the o element is kept only if at least
                // one property is written, though the children are visited either way.
                bool forceSave = false;
                forceSave = objectData.Identifier.IsStringEqual(objectData.Key);

                // forceSave holds only for user-entered objects whose Identifier equals their Key.
                // For those objects, every property without a special rule is written.
                if (forceSave && objectData.IsUserEntry == false)
                    forceSave = false;

                XElement objectSerializableData = null;
                objectSerializableData = new XElement("o", new XAttribute("k", objectData.Key));
                if (objectSerializableData != null)
                {
                    var parentRowKey = (objectData.ParentObjectList != null && objectData.ParentObjectList.ParentRow != null) ?  objectData.ParentObjectList.ParentRow.Key : string.Empty;

                    if (!string.IsNullOrEmpty(parentRowKey))
                        objectSerializableData.Add(new XAttribute("pk", parentRowKey));

                    if (!string.IsNullOrEmpty(objectData.PrevLinkKey))
                        objectSerializableData.Add(new XAttribute("prk", objectData.PrevLinkKey));


                    XElement propertySerializableData = null;

                    foreach (IObjectProperty objectProperty in objectData.PropertyList)
                    {
                        bool proceedSerializeProperty = false;

                        // Special properties have fixed rules. Source, target and tip data are
                        // written when non-empty, visible when it differs from its default, and
                        // isuserentry and isdeleted when not false. The two customization statuses
                        // are written when not Reviewer, rfchangesapplied when true, and
                        // notapplicablediagnostics never.
                        switch (objectProperty.Key.ToLower())
                        {
                            case "sourcedata":
                                if (((IDREData)objectProperty).Value != string.Empty)
                                    proceedSerializeProperty = true;
                                break;
                            case "targetdata":
                                if (((IDREData)objectProperty).Value != string.Empty)
                                    proceedSerializeProperty = true;
                                break;
                            case "visible":
                                if (((IDREData)objectProperty).Value.IsStringEqual(objectProperty.DefaultValue) == false)
                                    proceedSerializeProperty = true;
                                break;
                            case "isuserentry":
                                if (((IDREData)objectProperty).Value.IsStringEqual("false") == false)
                                    proceedSerializeProperty = true;
                                break;
                            case "isdeleted":
                                if (((IDREData)objectProperty).Value.IsStringEqual("false") == false)
                                    proceedSerializeProperty = true;
                                break;
                            case "customizationstatus":
                                if (objectData.CustomizationStatus != CustomizeStatus.Reviewer)
                                    proceedSerializeProperty = true;
                                break;
                            case "oldcustomizationstatus":
                                if (objectData.OldCustomizationStatus != CustomizeStatus.Reviewer)
                                    proceedSerializeProperty = true;
                                break;
                            case "rfchangesapplied":
                                if (objectData.RFChangesApplied == true)
                                    proceedSerializeProperty = true;
                                break;
                            case "tip":
                                if (((IDREData)objectProperty).Value != string.Empty)
                                    proceedSerializeProperty = true;
                                break;
                            case "notapplicablediagnostics":
                                break;

                            default:
                                // Other properties are written when forced, or when already
                                // Modified or Original. For titles on the new data model, no
                                // further check applies. Otherwise a value or key differing from
                                // its default is written, and the property is marked Modified as a
                                // side effect, so later saves take the state branch.
                                if (forceSave == true)
                                    proceedSerializeProperty = true;
                                else if (objectProperty.State == PropertyState.Modified || objectProperty.State == PropertyState.Original)
                                    proceedSerializeProperty = true;
                                else if (BinderDataStore.DoesTitleUseNewDataModel(TitleID))
                                {
                                    // Not doing anything as the all the properties details are getting saved as a part of awp
                                    // file
                                }
                                else if (objectProperty.IsDefaultValueSpecifiedAsKey)
                                {
                                    if (!((IDREData)objectProperty).ValueKey.IsStringEqual(objectProperty.DefaultValueKey))
                                    {
                                        proceedSerializeProperty = true;
                                        objectProperty.State = PropertyState.Modified;
                                    }
                                }
                                else
                                {
                                    if (CommonFunctions.CompareText(((IDREData)objectProperty).Value, objectProperty.DefaultValue) == false)
                                    {
                                        proceedSerializeProperty = true;
                                        objectProperty.State = PropertyState.Modified;
                                    }
                                }
                                break;
                        }

                        if (proceedSerializeProperty == true)
                        {
                            // Each p element carries the key and value, plus the value key, state
                            // number, dynamic list key and custom list only when present. The
                            // state is omitted when Unset.
                            propertySerializableData = new XElement("p", new XAttribute("k", objectProperty.Key),
                                                                         new XAttribute("v", ((IDREData)objectProperty).Value));
                            if (!string.IsNullOrEmpty(((IDREData)objectProperty).ValueKey))
                                propertySerializableData.Add(new XAttribute("vk", ((IDREData)objectProperty).ValueKey));

                            if (objectProperty.State != PropertyState.Unset)
                                propertySerializableData.Add(new XAttribute("st", ((int)objectProperty.State).ToString()));
                            if (!string.IsNullOrEmpty(objectProperty.DynamicListKey))
                                propertySerializableData.Add(new XAttribute("dlk", (objectProperty.DynamicListKey)));
                            if (objectProperty.CustomDataList != null && objectProperty.CustomDataList.Count > 0)
                                propertySerializableData.Add(objectProperty.CustomDataList.SerializeCustomList());

                            objectSerializableData.Add(propertySerializableData);
                        }
                    }
                    // Attributes alone do not count: an object with no written property produces
                    // no o element.
                    if (objectSerializableData.Elements().Count() > 0)
                        objectCollectionElement.Add(objectSerializableData);

                    foreach (IObject childObject in objectData.ChildObjectList)
                    {
                        SerializeObject(childObject, objectCollectionElement);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }


        /// <summary>
        /// This function deletes the data and recreates it for phsical workpaper to reflect the 
        /// changes occurred in the environment after the physical workpaper is opened editted.
        /// This function calls to CreateDataForPhysicalWorkpaper after deleting the existing
        /// information. This function is being called from wp explorer menu
        /// </summary>
        public void RegenerateWorkpaperData()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Clearing the flag first means diagnostics come from persistent storage while
                    // the element list is rebuilt from scratch.
                    HasCreateDataOccurred = false;
                    CreateDataForPhysicalWorkpaper();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public Int32 GetDiagnosticsStatus()
        {
            try
            {
                // Before content creation, the status is the icon value taken from storage during
                // Read; afterwards, the in-memory diagnostics compute it. An exception gives 0.
                if (HasCreateDataOccurred)
                {
                    return GetDiagnosticsStatusFromVolatile();
                }
                else
                {
                    return GetDiagnosticsStatusFromPersistent();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return Convert.ToInt32(0);
        }


        public string GetDiagnostics(bool bIsThisForSave)
        {
            try
            {
                
                // bIsThisForSave only affects the persistent path, where false adds synthetic
                // refresh and obsolete entries for display.
                if (HasCreateDataOccurred)
                {
                    return GetDiagnosticsFromVolatile();
                }
                else
                {
                    return GetDiagnosticsFromPersistent(bIsThisForSave);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }


        public void DeleteDiagnostics(string diagID)
        {
            try
            {
                // A blank id means delete all. Both paths end by persisting the deleted list
                // through SaveDeletedDiagnostics, except for synthetic ids on the persistent path,
                // which return early.
                if (HasCreateDataOccurred)
                {
                    DeleteDiagnosticsFromVolatile(diagID);
                }
                else
                {
                    DeleteDiagnosticsFromPersistent(diagID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void DeleteAllDiagnostics()
        {
            try
            {
                // Passes an empty id, which both delete paths treat as all diagnostics.
                DeleteDiagnostics(string.Empty);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public override void Dispose()
        {
            try
            {
                // Disposes the base first, then drops the binder store and the cached container.
                // Each owned helper and change list is disposed, and each reference is set to
                // null.
                base.Dispose();
                

                BinderDataStore = null;
                

                m_VolatileContainer = null;

                if (WorkpaperElementList != null)
                {
                    WorkpaperElementList.Dispose();
                    WorkpaperElementList = null;
                }


                if (DiagnosticsObjects != null)
                {
                    DiagnosticsObjects.Dispose();
                    DiagnosticsObjects = null;
                }

                if (RFSummary != null)
                {
                    RFSummary.Dispose();
                    RFSummary = null;
                }

                if (ObjectChangeWatcher != null)
                {
                    ObjectChangeWatcher.Dispose();
                    ObjectChangeWatcher = null;
                }

                if (NotificationDispatcher != null)
                {
                    NotificationDispatcher.Dispose();
                    NotificationDispatcher = null;
                }

                if (NotificationDiagnosticDispatcher != null)
                {
                    NotificationDiagnosticDispatcher.Dispose();
                    NotificationDiagnosticDispatcher = null;
                }


                if (CustomizedObjects != null)
                {
                    foreach (WorkpaperBasedChangedList bl in CustomizedObjects)
                    {
                        bl.Dispose();
                    }
                }
                CustomizedObjects = null;




            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public WorkpaperTable GetWorkpaperTable(IObject sourceObjectData, out RowData retRowData)
        {
            // Finds the table and row whose bound object is the same instance as sourceObjectData,
            // compared by reference. When nothing matches, it returns null and sets the row to
            // null.
            retRowData = null;
            try
            {
                WorkpaperElementList eleList = ((WorkpaperElementList)WorkpaperElementList);
                foreach (IWorkpaperElementData ele in eleList)
                {
                    if (ele != null && ele is WorkpaperTable)
                    {
                        foreach (RowData rowData in ((WorkpaperTable)ele).TableRowDataList)
                        {
                            if (rowData.BindedObject != null && ((IObject)rowData.BindedObject) == sourceObjectData)
                            {
                                retRowData = rowData;
                                return ele as WorkpaperTable;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        public IObject GetBindedObject(string tableId, string rowId)
        {
            try
            {
                // Returns the bound object of the first row whose Id starts with rowId, ignoring
                // case and blanks, or null when no row matches.
                IWorkpaperElementData element = WorkpaperElementList[tableId];
                if (element != null && element is WorkpaperTable)
                {
                    foreach (RowData row in ((WorkpaperTable)(element)).TableRowDataList)
                    {
                        if (row.Id.Trim().ToUpper().StartsWith(rowId.Trim().ToUpper()))
                        {
                            return row.BindedObject;
                        }
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }


        private void AcceptChanges(CustomizedInfo info)
        {
            // Looks up the entry's element by id and lets it accept changes for the entry's row.
            // An absent element ends in a traced exception.
            try
            {
                (WorkpaperElementList[info.ElementID] as BaseWorkpaperElementData).AcceptChanges(info.RowID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void RejectChanges(CustomizedInfo info)
        {
            try
            {
                (WorkpaperElementList[info.ElementID] as BaseWorkpaperElementData).RejectChanges(info.RowID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private bool CanAcceptChanges(CustomizedInfo info)
        {
            try
            {
                // The Can variants return false when the element is absent, through the traced
                // exception.
                return (WorkpaperElementList[info.ElementID] as BaseWorkpaperElementData).CanAcceptChanges(info.RowID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        private bool CanRejectChanges(CustomizedInfo info)
        {
            try
            {
                return (WorkpaperElementList[info.ElementID] as BaseWorkpaperElementData).CanRejectChanges(info.RowID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        private void RefreshDrillDown()
        {
            try
            {

                // Only tables that have rows refresh their drill-downs; paragraphs and pictures
                // are untouched on the first refresh after opening.
                if (WorkpaperElementList != null && WorkpaperElementList.Count > 0)
                {
                    foreach (BaseWorkpaperElementData element in WorkpaperElementList)
                    {
                        if (element is WorkpaperTable && ((WorkpaperTable)element).TableRowDataList != null && ((WorkpaperTable)element).TableRowDataList.Count > 0)
                        {
                            ((WorkpaperTable)element).RefreshDrillDown();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private string GetDiagnosticsFromVolatile()
        {
            try
            {
                // The in-memory diagnostics are serialized with the signed-off flag; a null
                // diagnostics object gives an empty string.
                if (DiagnosticsObjects != null)
                {
                    return DiagnosticsObjects.Serialize(HasBeenSignedOff, null, null);
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        private Int32 GetDiagnosticsStatusFromVolatile()
        {
            try
            {
                if (DiagnosticsObjects != null)
                {
                    return DiagnosticsObjects.GetDiagnosticsStatus();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return Convert.ToInt32(0);
        }

        private string GetDiagnosticsFromPersistent(bool bIsThisForSave)
        {
            try
            {
                // Reads the stored diagnostics and drops entries listed as deleted for this title,
                // so deletions take effect at read time. DeleteDiagnosticsFromPersistent only
                // records them. For display, synthetic entries are prepended; each is inserted
                // before the first child, so the last one added ends up first.
                string diagData = DataStorage.GetDiagnosticsData(new BinderInfo(BinderDataStore.ID, BinderDataStore.Name, BinderDataStore.Path, String.Empty), InstanceID);
                string deletedDiagnosticID = string.Empty;

                XmlDocument doc = new XmlDocument();

                doc.LoadXml(diagData);

                XmlElement diagnosticNode = null;
                XmlNodeList diagnosticNodeList = null;

                diagnosticNodeList = doc.DocumentElement.ChildNodes;
                // Loop backwards to efficiently delete links.
                for (int i = diagnosticNodeList.Count; i >= 0; i--)
                {

                    // Walking backwards means a removal does not shift the nodes still to be
                    // visited; an index that yields no element is skipped.
                    diagnosticNode = diagnosticNodeList[i] as XmlElement;

                    if (diagnosticNode != null)
                    {
                        deletedDiagnosticID = diagnosticNode.GetAttribute("id");

                        if (BinderDataStore.DeletedDiagnosticsList.IsDiagnosticsDeleted(deletedDiagnosticID.Trim().ToUpper(), TitleID))
                        {
                            doc.DocumentElement.RemoveChild(diagnosticNode);
                        }
                    }
                }
                if (bIsThisForSave == false)
                {
                    // The refresh entry is always added when diagnostics are requested for
                    // display.
                    DiagnosticInfo diaInfo = DiagnosticInfo.GetStaticDiagnosticsInfo("<RefreshWpDiagnostics>", ResourceHelper.GetString("Msg_RefreshDiagnostics"), "Refresh Diagnostics");
                    doc.DocumentElement.InsertBefore(diaInfo.Serialize(doc), doc.DocumentElement.FirstChild);
                    BaseWorkpaperDefinition wpDef = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(this.ReferenceTag, TitleID);
                    if (wpDef != null)
                    {
                        // For a definition that is obsolete in a newer version and has a message,
                        // any stored obsolete entry is removed before a fresh one is prepended, so
                        // the entry appears once.
                        if (wpDef.IsObsoleteInNewerVersion == true && !string.IsNullOrEmpty(wpDef.ObsoleteWorkpaperDiagnostics))
                        {
                            //Bug#17872 
                            foreach (XmlElement diagElement in doc.DocumentElement.ChildNodes)
                            {
                                if (diagElement.GetAttribute("id").IsStringEqual("<ObsoleteWpDDiagnostics>"))
                                {
                                    doc.DocumentElement.RemoveChild(diagElement);
                                    break;
                                }
                            }
                            diaInfo = DiagnosticInfo.GetStaticDiagnosticsInfo("<ObsoleteWpDDiagnostics>", wpDef.ObsoleteWorkpaperDiagnostics, "Obsolete Workpaper");
                            doc.DocumentElement.InsertBefore(diaInfo.Serialize(doc), doc.DocumentElement.FirstChild);
                        }
                    }
                    // A dead workpaper gets its own obsolete entry, which likewise replaces any
                    // stored copy.
                    if (IsDeadWorkpaper)
                    {
                        foreach (XmlElement diagElement in doc.DocumentElement.ChildNodes)
                        {
                            if (diagElement.GetAttribute("id").IsStringEqual("<ObsoleteWpNDDiagnostics>"))
                            {
                                doc.DocumentElement.RemoveChild(diagElement);
                                break;
                            }
                        }
                        diaInfo = DiagnosticInfo.GetStaticDiagnosticsInfo("<ObsoleteWpNDDiagnostics>", ResourceHelper.GetString("Msg_DeadWorkpaperDiagnostics"), "Obsolete Workpaper");
                        doc.DocumentElement.InsertBefore(diaInfo.Serialize(doc), doc.DocumentElement.FirstChild);
                    }
                }
                return doc.OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        private int GetDiagnosticsStatusFromPersistent()
        {
            // Returns the value SetDiagnosticStatusForIconFromPersistent stored during Read.
            return DiagnosticStatusForIconFromPersistent;
        }

        private void DeleteDiagnosticsFromVolatile(string diagID)
        {
            try
            {
                //Clear all Diagnostics from volatile workpaper
                if (diagID.Trim() == string.Empty)
                {
                    // A blank id clears all in-memory diagnostics, otherwise only the one with
                    // that id is deleted; SaveDeletedDiagnostics then writes the binder's deleted
                    // list.
                    DiagnosticsObjects.DeleteAllDiagnostics();
                }
                else
                {
                    DiagnosticsObjects.DeleteDiagnostics(diagID);
                }
                //Push the changes to workpaperInfo on binderContext and to database.
                SaveDeletedDiagnostics();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void DeleteDiagnosticsFromPersistent(string diagID)
        {
            try
            {
                // Synthetic entries, recognised by their fixed ids, exist only in the displayed
                // list and are ignored here. Otherwise the stored diagnostics are loaded into a
                // temporary collection, and each one to delete is recorded in the binder's deleted
                // list: all of them for a blank id, or the first whose id matches ignoring case.
                // The temporary collection is then discarded, and only the deleted list is saved.
                if (diagID.IsStringEqual("<RefreshWpDiagnostics>") || diagID.IsStringEqual("<DuplicateWpDiagnostics>") 
                    || diagID.IsStringEqual("<ObsoleteWpDDiagnostics>") || diagID.IsStringEqual("<ObsoleteWpNDDiagnostics>"))
                    return;

                string diagData = DataStorage.GetDiagnosticsData(new BinderInfo(BinderDataStore.ID, BinderDataStore.Name, BinderDataStore.Path, String.Empty), InstanceID);

                WorkPaperDiagnostics tempWorkpaperDiagnostics = new WorkPaperDiagnostics(this);
                tempWorkpaperDiagnostics.Deserialize(diagData);

                for (int i = tempWorkpaperDiagnostics.Count - 1; i >= 0; i--)
                {
                    if (diagID.Trim() == string.Empty)
                    {
                        BinderDataStore.DeletedDiagnosticsList.DeleteDiagnostic(tempWorkpaperDiagnostics[i].ID, InstanceID.ToString(), TitleID);
                        tempWorkpaperDiagnostics.RemoveAt(i);
                    }
                    else
                    {
                        if (tempWorkpaperDiagnostics[i].ID.Trim().ToUpper() == diagID.Trim().ToUpper())
                        {
                            BinderDataStore.DeletedDiagnosticsList.DeleteDiagnostic(tempWorkpaperDiagnostics[i].ID, InstanceID.ToString(), TitleID);
                            tempWorkpaperDiagnostics.RemoveAt(i);
                            break;
                        }
                    }
                }

                //Push the changes to workpaperInfo on binderContext and to database.
                SaveDeletedDiagnostics();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public DiagnosticInfo GetDiagnosticInfo(DiagnosticData diagData)
        {
            try
            {

                // Wraps a diagnostic in a DiagnosticInfo; an exception from the constructor gives
                // null.
                return new DiagnosticInfo(diagData);

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }
    }
}
