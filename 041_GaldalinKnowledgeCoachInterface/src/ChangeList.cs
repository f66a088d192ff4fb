/*
 * Tracks row and cell edits to one table, kept separate for each workpaper: the dictionary maps a
 * workpaper instance ID to its WorkpaperBasedChangedList. Insert, delete and update calls go to
 * the list of the active workpaper, which GetActiveWorkpaperChangeList creates on first use. These
 * calls are skipped while the table reports IsReadFromCLInProgress. Deleting a row also pulls it
 * out of other workpapers' inserted and updated rows and records it against them, and updating a
 * cell removes it from every list first. Undo, rule and clear calls take an explicit workpaper ID
 * and do nothing for an unknown one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// List of changes in a particular table.
    /// </summary>
    public class ChangeList : Dictionary<Guid, WorkpaperBasedChangedList>, IDisposable
    {
        /// <summary>
        /// Table which this changelist is associated with.
        /// </summary>
        public IObjectCollection Table { get; set; }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="table">Table which this changelist is associated with.</param>
        public ChangeList(IObjectCollection table)
        {
            Table = table;
        }
        /// <summary>
        /// Insert a new row to a table.
        /// </summary>
        /// <param name="row">Row that has to be added.</param>
        public void InsertRow(IObject row)
        {
            try
            {
                // Edits made while the table is being read are not recorded as changes; DeleteRow
                // and UpdateCell apply the same guard.
                if (this.Table != null && this.Table.IsReadFromCLInProgress)
                {
                    return;
                }
                WorkpaperBasedChangedList changeList = GetActiveWorkpaperChangeList();
                // A null list means no active workpaper store could be reached, so the insert is
                // not recorded.
                if (changeList != null) changeList.InsertRow(row);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Delete row from table.
        /// </summary>
        /// <param name="row">Row that has to be removed from table.</param>
        public void DeleteRow(IObject row)
        {
            try
            {
                if (this.Table != null && this.Table.IsReadFromCLInProgress)
                {
                    return;
                }
                WorkpaperBasedChangedList changedList = GetActiveWorkpaperChangeList();
                // A non-null list also means GetActiveWorkpaperChangeList found the whole chain
                // from Table to the active store, which the loop below dereferences without
                // checks.
                if (changedList != null)
                {
                    WorkpaperBasedChangedList wpChangeLogForActivedWp = null;
                    // Every change list that belongs to another workpaper is examined and has the
                    // deleted row removed.
                    foreach (KeyValuePair<Guid, WorkpaperBasedChangedList> guidChangeListKvp in this)
                    {
                        // Ignore the active workpaper change list.
                        //Logically, other workpapers can't deletes the workpaper which is active in the current workpaper.
                        if (this.Table.Container.BinderDataStore.WorkpaperDataStores.ActiveWorkpaperDataStore.InstanceID != guidChangeListKvp.Key)
                        {
                            // Example: workpaper W1 inserted row R and the active W3 deletes it. R
                            // leaves W1's InsertedRows and is added to the InsertedRows of the W1
                            // entry in W3's DeletedRowsBasedOnConflictChangeList, before W3
                            // records the delete.
                            if (guidChangeListKvp.Value.InsertedRows != null && guidChangeListKvp.Value.InsertedRows.Contains(row))
                            {
                                guidChangeListKvp.Value.InsertedRows.Remove(row);
                                //Update the deletion list to other change list also which woudl be used based on conflict condition.
                                if (!changedList.DeletedRowsBasedOnConflictChangeList.TryGetValue(guidChangeListKvp.Key, out wpChangeLogForActivedWp))
                                {
                                    // One entry for each other workpaper is created on demand and
                                    // shared by the inserted and updated cases below.
                                    wpChangeLogForActivedWp = new WorkpaperBasedChangedList(this.Table, guidChangeListKvp.Key);
                                    changedList.DeletedRowsBasedOnConflictChangeList.Add(guidChangeListKvp.Key, wpChangeLogForActivedWp);
                                }
                                wpChangeLogForActivedWp.InsertedRows.Add(row);
                            }
                            // A row that is both inserted and updated in another workpaper ends up
                            // in both lists of that workpaper's entry.
                            if (guidChangeListKvp.Value.UpdatedRows != null && guidChangeListKvp.Value.UpdatedRows.Contains(row))
                            {
                                guidChangeListKvp.Value.UpdatedRows.Remove(row);
                                //Update the updation list to other change list so that the update can be done in W3 instead of W1 & W2
                                if (!changedList.DeletedRowsBasedOnConflictChangeList.TryGetValue(guidChangeListKvp.Key, out wpChangeLogForActivedWp))
                                {
                                    wpChangeLogForActivedWp = new WorkpaperBasedChangedList(this.Table, guidChangeListKvp.Key);
                                    changedList.DeletedRowsBasedOnConflictChangeList.Add(guidChangeListKvp.Key, wpChangeLogForActivedWp);
                                }
                                wpChangeLogForActivedWp.UpdatedRows.Add(row);
                            }
                        }
                    }
                    // The active workpaper's own lists are handled by its DeleteRow, which runs
                    // after all other lists are cleaned.
                    changedList.DeleteRow(row);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// To update the changed Property
        /// </summary>
        /// <param name="cell">property which has changed.</param>
        public void UpdateCell(IObjectProperty cell)
        {
            try
            {
                if (this.Table != null && this.Table.IsReadFromCLInProgress)
                {
                    return;
                }
                WorkpaperBasedChangedList changedList = GetActiveWorkpaperChangeList();
                // The cell is removed from every list, the active one included, before the active
                // list is given it, so no other workpaper keeps it as its own change. This loop
                // runs even when no active list was found.
                foreach (KeyValuePair<Guid, WorkpaperBasedChangedList> changelist in this)
                {
                    if (changelist.Value.UpdatedCells.Contains(cell))
                    {
                        changelist.Value.UpdatedCells.Remove(cell);
                    }
                }
                if (changedList != null) changedList.UpdateCell(cell);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Unlike the edit methods, BuildListForUndo, UndoChange and RunRulesAndResetUndoList never
        /// create a list; an unknown ID does nothing.
        /// </summary>
        public void BuildListForUndo(Guid workPaperInstanceID)
        {
            try
            {
                WorkpaperBasedChangedList changedList = null;
                TryGetValue(workPaperInstanceID, out changedList);
                if (changedList != null) changedList.BuildListForUndo();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        public void UndoChange(Guid workPaperInstanceID)
        {
            try
            {
                WorkpaperBasedChangedList changedList = null;
                TryGetValue(workPaperInstanceID, out changedList);
                if (changedList != null) changedList.Undo();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void RunRulesAndResetUndoList(Guid workPaperInstanceID)
        {
            try
            {
                WorkpaperBasedChangedList changedList = null;
                TryGetValue(workPaperInstanceID, out changedList);
                if (changedList != null) changedList.RunRulesAndResetUndoLists();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Clearing the change list contains 
        /// deleted rows, updated rows and updated cells.
        /// </summary>
        public void ClearChangeList(Guid referenceWorkPaperInstanceID)
        {
            try
            {
                WorkpaperBasedChangedList changedList = null;
                TryGetValue(referenceWorkPaperInstanceID, out changedList);

                if (changedList != null)
                {

                    // Saving copies each current Value and ValueKey into the last saved fields,
                    // for updated cells and for every cell of inserted rows. Deleted and updated
                    // rows get no such copy.
                    foreach (IObjectProperty cell in changedList.UpdatedCells)
                    {
                        cell.LastSavedValue = cell.Value;
                        cell.LastSavedValueKey = cell.ValueKey;
                    }
                    if (changedList.InsertedRows != null && changedList.InsertedRows.Count > 0)
                    {
                        foreach (IObject row in changedList.InsertedRows)
                        {
                            foreach (IObjectProperty cell in row.PropertyList)
                            {
                                cell.LastSavedValue = cell.Value;
                                cell.LastSavedValueKey = cell.ValueKey;
                            }
                        }
                    }

                    // Once the saved values are set, all pending, undo and conflict lists of this
                    // workpaper are emptied.
                    changedList.InsertedRows.Clear();
                    changedList.DeletedRows.Clear();
                    changedList.UpdatedCells.Clear();
                    changedList.UpdatedRows.Clear();

                    changedList.InsertedRowsToUndo.Clear();
                    changedList.DeletedRowsToUndo.Clear();
                    changedList.UpdatedRowsToUndo.Clear();
                    changedList.UpdatedCellsToUndo.Clear();

                    changedList.DeletedRowsBasedOnConflictChangeList.Clear();

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void ClearAllChangeList()
        {
            try
            {
                // Only the four pending lists are cleared for each workpaper; undo lists, conflict
                // lists and saved values are left as they are.
                foreach (KeyValuePair<Guid, WorkpaperBasedChangedList> wpChangeList in this)
                {
                    wpChangeList.Value.InsertedRows.Clear();
                    wpChangeList.Value.DeletedRows.Clear();
                    wpChangeList.Value.UpdatedCells.Clear();
                    wpChangeList.Value.UpdatedRows.Clear();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Checking if any customization exists for the given table.
        /// </summary>
        /// <param name="workPaperInstanceID"></param>
        /// <returns>True if exists, otherwise false.</returns>
        public bool IsCustomizationExists(Guid workPaperInstanceID)
        {
            try
            {
                WorkpaperBasedChangedList changedList = null;
                TryGetValue(workPaperInstanceID, out changedList);

                if (changedList != null)
                {
                    // Updated rows alone do not count; only inserted rows, deleted rows or updated
                    // cells make this true.
                    if (changedList.InsertedRows.Count > 0 || changedList.DeletedRows.Count > 0 || changedList.UpdatedCells.Count > 0) return true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }
        /// <summary>
        /// Dipose this object.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Each workpaper list is disposed before the map is cleared and the table
                // reference is dropped.
                foreach (KeyValuePair<Guid, WorkpaperBasedChangedList> wpChangeList in this)
                {
                    wpChangeList.Value.Dispose();
                }
                Clear();
                Table = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        private WorkpaperBasedChangedList GetActiveWorkpaperChangeList()
        {
            try
            {
                // Any missing link from Table to the active workpaper store gives null, and the
                // callers then record nothing.
                if (
                    this.Table == null ||
                    this.Table.Container == null ||
                    this.Table.Container.BinderDataStore == null ||
                    this.Table.Container.BinderDataStore.WorkpaperDataStores == null ||
                    this.Table.Container.BinderDataStore.WorkpaperDataStores.ActiveWorkpaperDataStore == null)
                {
                    return null;
                }
                WorkpaperBasedChangedList changedList = null;
                TryGetValue(this.Table.Container.BinderDataStore.WorkpaperDataStores.ActiveWorkpaperDataStore.InstanceID, out changedList);
                // The active workpaper's list is created and stored on first use, so later calls
                // share the same instance.
                if (changedList == null)
                {
                    changedList = new WorkpaperBasedChangedList(this.Table, this.Table.Container.BinderDataStore.WorkpaperDataStores.ActiveWorkpaperDataStore.InstanceID);
                    Add(this.Table.Container.BinderDataStore.WorkpaperDataStores.ActiveWorkpaperDataStore.InstanceID, changedList);
                }
                return changedList;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
    }
}
