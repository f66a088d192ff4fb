/*
 * Keeps the pending row inserts, row deletes and cell updates made to one table for one workpaper
 * instance, and serializes them into XML elements for the database. InsertRow, DeleteRow and
 * UpdateCell merge opposing edits, so a row recorded through them sits in no more than one pending
 * row list. Undo runs in three steps that must come in order: BuildListForUndo moves the pending
 * lists into the undo lists, Undo puts the table rows and cell values back, and
 * RunRulesAndResetUndoLists reruns rules and empties the undo lists. Each public method traces its
 * exceptions and does not rethrow them.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    using System;
    using System.Xml;
    using System.Linq;
    using System.Xml.Linq;
    using Galdalin.CommonLibrary.Tracing;
    using System.Collections.Generic;

    /// <summary>
    /// This class represents a changed list, based on the current workpaper
    /// </summary>
    public class WorkpaperBasedChangedList : IDisposable
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkpaperBasedChangedList"/> class.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="workPaperInstanceGuid">The work paper instance GUID.</param>
        public WorkpaperBasedChangedList(IObjectCollection table, Guid workPaperInstanceGuid)
        {
            // Every list starts empty. Each pending list has an undo counterpart of the same
            // element type, which only BuildListForUndo fills.
            Table = table;
            InsertedRows = new List<IObject>();
            DeletedRows = new List<IObject>();
            UpdatedRows = new List<IObject>();
            UpdatedCells = new List<IObjectProperty>();

            InsertedRowsToUndo = new List<IObject>();
            DeletedRowsToUndo = new List<IObject>();
            UpdatedRowsToUndo = new List<IObject>();
            UpdatedCellsToUndo = new List<IObjectProperty>();

            WorkpaperInstanceGuid = workPaperInstanceGuid;
            DeletedRowsBasedOnConflictChangeList = new Dictionary<Guid, WorkpaperBasedChangedList>();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the table.
        /// </summary>
        /// <value>The table.</value>
        public IObjectCollection Table
        {
            // Serialization reads ObjectList, Container and Id from this table. Undo writes into
            // its ChangeList, so the table must be set before either runs.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the inserted rows.
        /// </summary>
        /// <value>The inserted rows.</value>
        public List<IObject> InsertedRows
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the deleted rows.
        /// </summary>
        /// <value>The deleted rows.</value>
        public List<IObject> DeletedRows
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the updated rows.
        /// </summary>
        /// <value>The updated rows.</value>
        public List<IObject> UpdatedRows
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the updated cells.
        /// </summary>
        /// <value>The updated cells.</value>
        public List<IObjectProperty> UpdatedCells
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the inserted rows to undo.
        /// </summary>
        /// <value>The inserted rows to undo.</value>
        public List<IObject> InsertedRowsToUndo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the deleted rows to undo.
        /// </summary>
        /// <value>The deleted rows to undo.</value>
        public List<IObject> DeletedRowsToUndo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the updated rows to undo.
        /// </summary>
        /// <value>The updated rows to undo.</value>
        public List<IObject> UpdatedRowsToUndo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the updated cells to undo.
        /// </summary>
        /// <value>The updated cells to undo.</value>
        public List<IObjectProperty> UpdatedCellsToUndo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the deleted rows based on conflict change list.
        /// </summary>
        /// <value>The deleted rows based on conflict change list.</value>
        public Dictionary<Guid, WorkpaperBasedChangedList> DeletedRowsBasedOnConflictChangeList
        {
            // Keyed by workpaper instance GUID. Undo copies each entry's inserted and updated rows
            // into Table.ChangeList under the same key, creating that change list if it is
            // missing. RunRulesAndResetUndoLists empties this dictionary.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the work paper instance GUID.
        /// </summary>
        /// <value>The work paper instance GUID.</value>
        public Guid WorkpaperInstanceGuid
        {
            get;
            set;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the list for undo.
        /// Navigates the inserted, updated and delete rows and copies it to InsertedRowsToUndo, UpdatedRowsToUndo, and DeletedRowsToUndo
        /// </summary>
        public void BuildListForUndo()
        {
            // The undo lists are cleared first, so a second call replaces the last snapshot
            // instead of adding to it. For example, with 2 inserted rows and 3 updated cells,
            // InsertedRowsToUndo ends with 2 entries, UpdatedCellsToUndo with 3, and all pending
            // lists end empty.
            try
            {
                this.InsertedRowsToUndo.Clear();
                this.DeletedRowsToUndo.Clear();
                this.UpdatedRowsToUndo.Clear();
                this.UpdatedCellsToUndo.Clear();

                foreach (IObject insertedObject in this.InsertedRows)
                {
                    this.InsertedRowsToUndo.Add(insertedObject);
                }

                foreach (IObject deletedRow in this.DeletedRows)
                {
                    this.DeletedRowsToUndo.Add(deletedRow);
                }

                foreach (IObject updatedRow in this.UpdatedRows)
                {
                    this.UpdatedRowsToUndo.Add(updatedRow);
                }

                foreach (IObjectProperty updatedCell in this.UpdatedCells)
                {
                    this.UpdatedCellsToUndo.Add(updatedCell);
                }

                // Clearing the pending lists after the copy means the same changes are not
                // serialized again after an undo. Any change recorded later starts a new pending
                // set.
                this.InsertedRows.Clear();
                this.DeletedRows.Clear();
                this.UpdatedRows.Clear();
                this.UpdatedCells.Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Function which reverts all the changes the user has done.
        /// </summary>
        public void Undo()
        {
            try
            {
                // For every conflict entry, its inserted and updated rows are appended to the
                // table's change list for that workpaper GUID. The row objects are copied into the
                // target lists, and the lists themselves are not shared.
                WorkpaperBasedChangedList temp = null;
                List<IObject> objectCausedDeleteRestore = new List<IObject>();

                foreach (KeyValuePair<Guid, WorkpaperBasedChangedList> deletedRows in this.DeletedRowsBasedOnConflictChangeList)
                {
                    if (!this.Table.ChangeList.TryGetValue(deletedRows.Key, out temp))
                    {
                        temp = new WorkpaperBasedChangedList(this.Table, deletedRows.Key);
                        this.Table.ChangeList.Add(deletedRows.Key, temp);
                    }

                    if (deletedRows.Value.InsertedRows != null && deletedRows.Value.InsertedRows.Count > 0)
                    {
                        temp.InsertedRows.AddRange(deletedRows.Value.InsertedRows);
                        objectCausedDeleteRestore.AddRange(deletedRows.Value.InsertedRows);
                    }

                    if (deletedRows.Value.UpdatedRows != null && deletedRows.Value.UpdatedRows.Count > 0)
                    {
                        temp.UpdatedRows.AddRange(deletedRows.Value.UpdatedRows);
                        objectCausedDeleteRestore.AddRange(deletedRows.Value.UpdatedRows);
                    }
                }

                // Each row is removed from its parent list only when it is still there, so a row
                // already gone causes no error. Its cells are still reset to their last saved
                // values. The loop runs from the last entry to the first.
                for (int undoInsertedRowCount = this.InsertedRowsToUndo.Count - 1; undoInsertedRowCount >= 0; undoInsertedRowCount--)
                {
                    if (this.InsertedRowsToUndo[undoInsertedRowCount].ParentObjectList.Contains(this.InsertedRowsToUndo[undoInsertedRowCount]))
                    {
                        this.InsertedRowsToUndo[undoInsertedRowCount].ParentObjectList.Remove(this.InsertedRowsToUndo[undoInsertedRowCount]);
                    }

                    ResetPropertyOnUndo(this.InsertedRowsToUndo[undoInsertedRowCount].PropertyList);
                }

                // Cells are reset before the row goes back into its parent list. The key search
                // keeps the row from being inserted twice when a row with that key is already
                // present.
                foreach (IObject deletedRow in DeletedRowsToUndo)
                {
                    ResetPropertyOnUndo(deletedRow.PropertyList);

                    if (deletedRow.ParentObjectList.SearchBasedOnKey(deletedRow.Key) == null)
                    {
                        deletedRow.ParentObjectList.Insert(deletedRow);
                    }
                }

                // Updated rows are not walked here. Their changed values come back through the
                // cells listed in UpdatedCellsToUndo.
                ResetPropertyOnUndo(this.UpdatedCellsToUndo);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Runs the rules of the undone rows and cells and clears all the undo lists
        /// </summary>
        public void RunRulesAndResetUndoLists()
        {
            try
            {
                // Call this only after Undo, because it empties the lists Undo reads. Restored
                // deleted rows rebuild their rules before their property rules run. Removed
                // inserted rows only run their property rules.
                if (DeletedRowsToUndo != null)
                {
                    foreach (IObject deleted in DeletedRowsToUndo)
                    {
                        deleted.BuildRule();
                        deleted.PropertyList.RunRules(null);
                    }
                }

                if (InsertedRowsToUndo != null)
                {
                    foreach (IObject added in InsertedRowsToUndo)
                    {
                        added.PropertyList.RunRules(null);
                    }
                }

                // Only updated cells that are a BaseDREData run their rules here. Other types
                // are skipped, so the clears that follow still run.
                if (UpdatedCellsToUndo != null)
                {
                    foreach (IObjectProperty updatedCell in UpdatedCellsToUndo)
                    {
                        (updatedCell as BaseDREData)?.RunRules();
                    }
                }

                // The conflict dictionary is also emptied here, so a later Undo does not copy the
                // same conflict rows into Table.ChangeList again.
                InsertedRowsToUndo.Clear();
                DeletedRowsToUndo.Clear();
                UpdatedRowsToUndo.Clear();
                UpdatedCellsToUndo.Clear();
                this.DeletedRowsBasedOnConflictChangeList.Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This function insert the row into the inserted row collection.
        /// </summary>
        /// <param name="row">The row.</param>
        public void InsertRow(IObject row)
        {
            try
            {
                // A delete followed by an insert of the same row cancels out. The row leaves
                // DeletedRows and is tracked only as inserted.
                if (DeletedRows != null && DeletedRows.Contains(row))
                {
                    this.DeletedRows.Remove(row);
                }

                // Cell-level updates for the row are dropped. For example, row R with cells A and
                // B in UpdatedCells ends with neither cell there and R only in InsertedRows.
                if (this.UpdatedRows != null && UpdatedRows.Contains(row))
                {
                    this.DeleteUpdatedCell(row);
                    this.UpdatedRows.Remove(row);
                }

                if (this.InsertedRows != null)
                {
                    // There is no duplicate check here. Calling InsertRow twice for the same row
                    // adds it twice.
                    this.InsertedRows.Add(row);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Deletes the row.
        /// </summary>
        /// <param name="row">The row.</param>
        public void DeleteRow(IObject row)
        {
            try
            {
                // An insert followed by a delete cancels out completely. For example, a new row N
                // inserted and then deleted leaves every pending list without N, so nothing is
                // saved for it.
                if (this.InsertedRows != null && this.InsertedRows.Contains(row))
                {
                    this.InsertedRows.Remove(row);
                }
                else
                {
                    // Otherwise, any recorded updates for the row are dropped before it is marked
                    // deleted. An existing row E that was updated and then deleted ends only in
                    // DeletedRows.
                    if (this.UpdatedRows != null && UpdatedRows.Contains(row))
                    {
                        this.DeleteUpdatedCell(row);
                        this.UpdatedRows.Remove(row);
                    }

                    if (this.DeletedRows != null)
                    {
                        this.DeletedRows.Add(row);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Updates the cell.
        /// </summary>
        /// <param name="cell">The cell.</param>
        public void UpdateCell(IObjectProperty cell)
        {
            try
            {
                // Changes to a cell whose row is already inserted or deleted are not tracked
                // separately, and each cell is recorded once. For example, updating cells A and B
                // of row R adds both cells but adds R to UpdatedRows only once.
                if (!IsCellCustomizationExistsInInsertOrDelete(cell) && !this.UpdatedCells.Contains(cell))
                {
                    this.UpdatedCells.Add(cell);

                    // A row already tracked as inserted or updated is not added to UpdatedRows
                    // again.
                    if (!this.InsertedRows.Contains(cell.ParentPropertyList.ParentRow)
                        && !this.UpdatedRows.Contains(cell.ParentPropertyList.ParentRow))
                    {
                        UpdatedRows.Add(cell.ParentPropertyList.ParentRow);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Gets the serialized insert and update for DB.
        /// </summary>
        /// <param name="xmlDocument">The XML document.</param>
        /// <param name="sourceWorkpaperGuid">The source workpaper GUID.</param>
        /// <returns></returns>
        public XmlElement GetSerializedInsertAndUpdateForDB(XmlDocument xmlDocument, Guid sourceWorkpaperGuid)
        {
            try
            {
                XmlElement workpaperContent = null;
                bool foundInInsert = false;

                // The wrapper element is created only when there are pending inserts or updates.
                // It can still end up with no children when every row fails the checks below.
                if ((this.InsertedRows != null && this.InsertedRows.Count > 0) || (this.UpdatedRows != null && this.UpdatedRows.Count > 0))
                {
                    workpaperContent = xmlDocument.CreateElement("WorkpaperContentType");
                    XmlElement temporaryXmlElement = null;

                    if (this.InsertedRows != null)
                    {
                        foreach (IObject insertRow in this.InsertedRows)
                        {
                            // check whether row exist in source document, if yes then serialize
                            if (this.Table.ObjectList != null && this.Table.ObjectList.SearchBasedOnKey(insertRow.Key) != null)
                            {
                                temporaryXmlElement = insertRow.GetSerializedInsert(ref xmlDocument, sourceWorkpaperGuid) as XmlElement;

                                if (temporaryXmlElement != null)
                                {
                                    workpaperContent.AppendChild(temporaryXmlElement);
                                }
                            }
                        }
                    }

                    if (this.UpdatedRows != null)
                    {
                        foreach (IObject row in this.UpdatedRows)
                        {
                            foundInInsert = false;

                            //// check whether row exist in source document, if yes then serialize
                            ////if row already found in row insert then skip it for update
                            if (this.InsertedRows != null && this.InsertedRows.Count > 0 && this.InsertedRows.Find(objectInserted => objectInserted.Key.IsStringEqual(row.Key)) != null)
                            {
                                foundInInsert = true;
                            }

                            // Rows are matched to inserted rows by key string, not by reference.
                            // The full UpdatedCells list is passed along with each updated row.
                            if (!foundInInsert && this.Table.ObjectList != null && this.Table.ObjectList.SearchBasedOnKey(row.Key) != null)
                            {
                                temporaryXmlElement = row.GetSerializedUpdate(ref xmlDocument, sourceWorkpaperGuid, this.UpdatedCells) as XmlElement;

                                if (temporaryXmlElement != null)
                                {
                                    workpaperContent.AppendChild(temporaryXmlElement);
                                }
                            }
                        }
                    }
                }

                // An element that received no children is dropped, so callers get null rather than
                // an empty WorkpaperContentType element.
                if (workpaperContent != null && workpaperContent.ChildNodes != null && workpaperContent.ChildNodes.Count > 0)
                {
                    workpaperContent.SetAttribute("KCBinderGuid", this.Table.Container.BinderDataStore.ID.ToUpper());
                    workpaperContent.SetAttribute("WorkpaperGuid", sourceWorkpaperGuid.ToString().ToUpper());
                    workpaperContent.SetAttribute("ContentTypeIntID", this.Table.Id);
                    // This holds six pipe-separated fields, in order: binding type ID, binding
                    // key, binding key again, IsCustomized, the literal False, and
                    // MajorContainerList. GetSerializedDeletedForDB builds the same value, so the
                    // two must be changed together.
                    workpaperContent.SetAttribute("ContentTypeInfomation", this.Table.Container.DataBindingInfo.DataBindingTypeID.ToString() + "|" + this.Table.Container.DataBindingInfo.DataBindingKey + "|" + this.Table.Container.DataBindingInfo.DataBindingKey + "|" + this.Table.Container.IsCustomized.ToString() + "|" + false.ToString() + "|" + this.Table.Container.MajorContainerList);
                    workpaperContent.SetAttribute("ContainerCharID", this.Table.GetContainerIDSaveKey());
                }
                else
                {
                    workpaperContent = null;
                }

                return workpaperContent;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Gets the serialized deleted for DB.
        /// </summary>
        /// <param name="xmlDocument">The XML document.</param>
        /// <param name="sourceWorkpaperGuid">The source workpaper GUID.</param>
        /// <returns></returns>
        public XmlElement GetSerializedDeletedForDB(XmlDocument xmlDocument, Guid sourceWorkpaperGuid)
        {
            try
            {
                bool foundInInsert = false;
                XmlElement workpaperContent = null;

                // Deleted rows whose key matches an inserted row are skipped. Unlike the insert
                // path, no lookup in Table.ObjectList is made here.
                if (this.DeletedRows != null && this.DeletedRows.Count > 0)
                {
                    XmlElement temporaryXmlElement = null;

                    foreach (IObject row in this.DeletedRows)
                    {
                        foundInInsert = false;

                        ////if row already found in row insert then skip it for update
                        if (this.InsertedRows != null && this.InsertedRows.Count > 0 && this.InsertedRows.Find(objectInserted => objectInserted.Key.IsStringEqual(row.Key)) != null)
                        {
                            foundInInsert = true;
                        }

                        if (!foundInInsert)
                        {
                            temporaryXmlElement = row.GetSerializedDelete(ref xmlDocument, sourceWorkpaperGuid) as XmlElement;

                            if (temporaryXmlElement != null)
                            {
                                // The wrapper is created lazily on the first serialized delete. If
                                // every delete is skipped or serializes to null, the method
                                // returns null.
                                if (workpaperContent == null)
                                {
                                    workpaperContent = xmlDocument.CreateElement("WorkpaperContentType");
                                    workpaperContent.SetAttribute("KCBinderGuid", this.Table.Container.BinderDataStore.ID.ToUpper());
                                    workpaperContent.SetAttribute("WorkpaperGuid", sourceWorkpaperGuid.ToString().ToUpper());
                                    workpaperContent.SetAttribute("ContentTypeIntID", this.Table.Id);
                                    workpaperContent.SetAttribute("ContentTypeInfomation", this.Table.Container.DataBindingInfo.DataBindingTypeID.ToString() + "|" + this.Table.Container.DataBindingInfo.DataBindingKey + "|" + this.Table.Container.DataBindingInfo.DataBindingKey + "|" + this.Table.Container.IsCustomized.ToString() + "|" + false.ToString() + "|" + this.Table.Container.MajorContainerList);
                                    workpaperContent.SetAttribute("ContainerCharID", this.Table.GetContainerIDSaveKey());
                                }

                                workpaperContent.AppendChild(temporaryXmlElement);
                            }
                        }
                    }
                }

                // This is null when there are no deleted rows.
                return workpaperContent;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Each list is cleared before its reference is dropped. Because the setters are
                // public, this also empties a list that another holder still references. After
                // Dispose, methods that touch these lists fail inside their own try blocks.
                this.Table = null;

                if (this.InsertedRows != null)
                {
                    this.InsertedRows.Clear();
                }

                this.InsertedRows = null;

                if (this.DeletedRows != null)
                {
                    this.DeletedRows.Clear();
                }

                this.DeletedRows = null;

                if (this.UpdatedRows != null)
                {
                    this.UpdatedRows.Clear();
                }

                this.UpdatedRows = null;

                if (this.UpdatedCells != null)
                {
                    this.UpdatedCells.Clear();
                }

                this.UpdatedCells = null;

                if (this.InsertedRowsToUndo != null)
                {
                    this.InsertedRowsToUndo.Clear();
                }

                this.InsertedRowsToUndo = null;

                if (this.DeletedRowsToUndo != null)
                {
                    this.DeletedRowsToUndo.Clear();
                }

                this.DeletedRowsToUndo = null;

                if (this.UpdatedRowsToUndo != null)
                {
                    this.UpdatedRowsToUndo.Clear();
                }

                this.UpdatedRowsToUndo = null;

                if (this.DeletedRowsBasedOnConflictChangeList != null)
                {
                    this.DeletedRowsBasedOnConflictChangeList.Clear();
                }

                this.DeletedRowsBasedOnConflictChangeList = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region Helper Functions

        /// <summary>
        /// Determines whether [is cell customization exists in insert or delete] [the specified cell].
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <returns>
        /// <c>true</c> if [is cell customization exists in insert or delete] [the specified cell]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsCellCustomizationExistsInInsertOrDelete(IObjectProperty cell)
        {
            try
            {
                // Matching is by reference on the cell's parent row. The method returns false when
                // the row is in neither list, or when any step throws.
                if (this.InsertedRows.Contains(cell.ParentPropertyList.ParentRow))
                {
                    return true;
                }

                if (this.DeletedRows.Contains(cell.ParentPropertyList.ParentRow))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return false;
        }

        /// <summary>
        /// Deletes the updated cell.
        /// </summary>
        /// <param name="row">The row.</param>
        private void DeleteUpdatedCell(IObject row)
        {
            try
            {
                // Each property of the row is removed from UpdatedCells. List.Remove takes out
                // only the first matching occurrence and ignores properties that are not present.
                if (this.UpdatedCells != null && this.UpdatedCells.Count > 0)
                {
                    foreach (IObjectProperty objectPropert in row.PropertyList)
                    {
                        this.UpdatedCells.Remove(objectPropert);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Resets the property on undo.
        /// </summary>
        /// <param name="propertyList">The property list.</param>
        private void ResetPropertyOnUndo(List<IObjectProperty> propertyList)
        {
            try
            {
                if (propertyList != null && propertyList.Count > 0)
                {
                    // RunRuleBlocked is set for BaseDREData while its value is rewritten, and
                    // cleared again at the end of each iteration.
                    foreach (IObjectProperty objectProperty in propertyList)
                    {
                        // add check for BaseDREData
                        if (objectProperty is BaseDREData)
                        {
                            (objectProperty as BaseDREData).RunRuleBlocked = true;
                        }

                        var parentRow = objectProperty.ParentPropertyList.ParentRow;
                        // A visible cell of the title's program-step collection is not written
                        // back directly. Its last saved value is converted to a bool and passed to
                        // the title's ApplicationBaseExtension. If the title has no such
                        // extension, nothing is reset for that cell.
                        if (objectProperty.Key.IsStringEqual("visible") && (
                            parentRow.MainObjectCollection.Key.IsStringEqual(parentRow.MainObjectCollection.Container.BinderDataStore.GetProgramStepObjectCollectionKey(parentRow.MainObjectCollection.Container.TitleID))))
                        {
                            if (parentRow.MainObjectCollection.Container.BinderDataStore.GetTitleExtensionObject(parentRow.MainObjectCollection.Container.TitleID) is ApplicationBaseExtension appExtension)
                            {
                                appExtension.MarkProgramStepVisible(Convert.ToBoolean(objectProperty.LastSavedValue), parentRow);
                            }

                        }
                        else
                        {
                            //// reset cell value and description
                            objectProperty.ValueKey = objectProperty.LastSavedValueKey;
                            // The value key and value both return to their last saved state.
                            // SetState then runs, so the cell's state reflects the restored value.
                            objectProperty.Value = objectProperty.LastSavedValue;

                            objectProperty.SetState();
                        }

                        // This inner try lets a failure while pruning CustomDataList still reach
                        // the line that clears RunRuleBlocked.
                        try
                        {
                            if (objectProperty.CustomDataList != null)
                            {
                                // The restored value key is trimmed and upper-cased as a whole,
                                // then split. If it yields segments A and B, a custom data entry
                                // with TextKey " b " is kept and one with C is removed. Spaces
                                // around separators inside the key are kept, so they must match
                                // the TextKey after trimming.
                                var textKeyCollection = objectProperty.ValueKey.Trim().ToUpper().Split(Constants.FloatieSeparator);
                                //// remove newly added hypperlinks
                                for (int nCount = objectProperty.CustomDataList.Count - 1; nCount >= 0; nCount--)
                                {
                                    if (!textKeyCollection.Contains(objectProperty.CustomDataList[nCount].TextKey.Trim().ToUpper()))
                                    {
                                        objectProperty.CustomDataList.Remove(objectProperty.CustomDataList[nCount]);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                        }

                        // Reset the flag for BaseDREData
                        if (objectProperty is BaseDREData)
                        {
                            (objectProperty as BaseDREData).RunRuleBlocked = false;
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
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>The <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.</returns>
        public override string ToString()
        {
            // This sums seven counts, and UpdatedCells and UpdatedCellsToUndo are not included.
            // For example, 2 updated rows, 1 deleted row and 3 inserted rows give "Changes: 6"
            // followed by the type name. The lists are read without null checks, so call this
            // before Dispose.
            var count = this.UpdatedRows.Count + 
                        this.UpdatedRowsToUndo.Count +
                        this.DeletedRows.Count +
                        this.DeletedRowsBasedOnConflictChangeList.Count +
                        this.DeletedRowsToUndo.Count +
                        this.InsertedRows.Count +
                        this.InsertedRowsToUndo.Count;

            return string.Format("Changes: {0} ({1})", count, this.GetType().FullName);
        }
        #endregion
    }
}
