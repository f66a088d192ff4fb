/*
 * Two DataTable subclasses build grid tables for binder types and binder statuses, each with a
 * boolean CanShowInHideList column after its data columns. The constructor creates the columns.
 * SetUnReferenceditems then records the IDs from a given table. Each AddRow sets CanShowInHideList
 * to false only when the row's ID is among those recorded IDs. The flag is computed once when a
 * row is added, so SetUnReferenceditems must run before rows are added; rows already in the table
 * are never updated later.
 */
using System;
using System.Collections;
using System.Data;
using Galdalin.CommonLibrary.Tracing;

namespace MasterListsLib
{
    #region CGridDataSet Class
    internal class CGridDataSet : DataTable
    {
        /// <summary>
        /// IDs taken from SetUnReferenceditems, stored as boxed objects; ArrayList.Contains
        /// compares with Equals, so a stored Int16 7 does not match an Int32 7.
        /// </summary>
        private ArrayList m_arrUnRefNotSyncedItems;

        public CGridDataSet()
        {
            using (new FunctionTimer())
            {
                m_arrUnRefNotSyncedItems = new ArrayList();
                SetBinderTypeColumns();
            }
        }

        #region Columns functions
        /// <summary>
        /// Adds one column and traps any failure, such as a duplicate name; the exception is traced
        /// and false is returned instead of throwing.
        /// </summary>
        private bool AddColumn(string Caption, System.Type type)
        {
            bool pass = true;

            try
            {
                Columns.Add(Caption, type);
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);

                pass = false;
            }

            return pass;
        }

        public void SetBinderTypeColumns()
        {
            using (new FunctionTimer())
            {
                AddColumn("BinderTypeid", System.Type.GetType("System.Int16", false, true));
                // The lookup ignores case, so "System.string" still resolves to System.String.
                AddColumn("description", System.Type.GetType("System.string", false, true));
                AddColumn("DCDcalc", System.Type.GetType("System.string", false, true));
                AddColumn("RetentionCalc", System.Type.GetType("System.string", false, true));
                AddColumn("Sequence", System.Type.GetType("System.Int16", false, true));
                AddColumn("Deleted", System.Type.GetType("System.Int16", false, true));
                AddColumn("Synced", System.Type.GetType("System.Int16", false, true));
                // Must stay the last column: AddRow(ArrayList) appends the flag after the caller's
                // values, so the seven columns above have to be supplied first, in this order.
                AddColumn("CanShowInHideList", System.Type.GetType("System.Boolean", false, true));
            }
        }
        #endregion Columns functions

        #region ReferencedItems
        /// <summary>
        /// Appends and never clears, so repeated calls accumulate IDs; duplicates are harmless
        /// because only membership is checked.
        /// </summary>
        public void SetUnReferenceditems(DataTable itemsTable)
        {
            using (new FunctionTimer())
            {
                foreach (DataRow row in itemsTable.Rows)
                {
                    m_arrUnRefNotSyncedItems.Add(row["bindertypeid"]);
                }
            }
        }
        #endregion ReferencedItems

        #region Overridden function to add row (at the locaction of the referenced Items "NOt Syned")
        /// <summary>
        /// arrList[0] must be the BinderTypeid value. The caller's list is changed in place by
        /// appending the flag. Example: recorded IDs {3, 7}; a row whose first value is 7 gets
        /// false, and one with 5 gets true.
        /// </summary>
        public DataRow AddRow(ArrayList arrList)
        {
            bool showInHideList = !m_arrUnRefNotSyncedItems.Contains(arrList[0]);

            arrList.Add(showInHideList);

            return Rows.Add(arrList.ToArray());
        }

        /// <summary>
        /// The row is expected to come from this table's NewRow, since DataRowCollection.Add
        /// rejects a row that belongs to another table.
        /// </summary>
        public void AddRow(DataRow row)
        {
            bool showInHideList = !m_arrUnRefNotSyncedItems.Contains(row["bindertypeid"]);

            row["CanShowInHideList"] = showInHideList;

            Rows.Add(row);
        }

        /// <summary>
        /// Answers for an ID without adding a row; the short is boxed as Int16, so it matches only
        /// IDs stored as Int16.
        /// </summary>
        public bool  CanShowInHideList(short nBinderTypeId)
        {
            using (new FunctionTimer())
            {
                return !(m_arrUnRefNotSyncedItems.Contains(nBinderTypeId));
            }
        }
        #endregion Adding row (at the locaction of the referenced Items "NOt Syned")
    }
    #endregion CGridDataSet Class

    #region CGridDataSet_BindetStatus Class
    /// <summary>
    /// Same scheme as CGridDataSet, keyed on StatusID, with five data columns ahead of the flag.
    /// </summary>
    internal class CGridDataSet_BindetStatus : DataTable
    {
        private ArrayList m_arrUnRefNotSyncedItems;

        public CGridDataSet_BindetStatus()
        {
            using (new FunctionTimer())
            {
                m_arrUnRefNotSyncedItems = new ArrayList();
                SetBinderStatusColumns();
            }
        }

        #region Columns functions
        private bool AddColumn(string Caption, System.Type type)
        {
            bool pass = true;

            try
            {
                Columns.Add(Caption, type);
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);

                pass = false;
            }

            return pass;
        }

        public void SetBinderStatusColumns()
        {
            using (new FunctionTimer())
            {
                AddColumn("StatusID", System.Type.GetType("System.Int16", false, true));
                AddColumn("Name", System.Type.GetType("System.string", false, true));
                AddColumn("System", System.Type.GetType("System.Int16", false, true));
                AddColumn("Deleted", System.Type.GetType("System.Int16", false, true));
                AddColumn("Synced", System.Type.GetType("System.Int16", false, true));
                AddColumn("CanShowInHideList", System.Type.GetType("System.Boolean", false, true));
            }
        }
        #endregion Columns functions

        #region ReferencedItems
        public void SetUnReferenceditems(DataTable itemsTable)
        {
            using (new FunctionTimer())
            {
                foreach (DataRow row in itemsTable.Rows)
                {
                    m_arrUnRefNotSyncedItems.Add(row["StatusID"]);
                }
            }
        }
        #endregion ReferencedItems

        #region Overridden function to add row (at the locaction of the referenced Items "NOt Syned")
        public DataRow AddRow(ArrayList arrList)
        {
            // arrList[0] must be the StatusID and is matched against the recorded IDs; the list
            // must hold the five data columns in order before the flag is appended.
            bool showInHideList = !m_arrUnRefNotSyncedItems.Contains(arrList[0]);

            arrList.Add(showInHideList);

            return Rows.Add(arrList.ToArray());
        }

        public void AddRow(DataRow row)
        {
            bool showInHideList = !m_arrUnRefNotSyncedItems.Contains(row["StatusID"]);

            row["CanShowInHideList"] = showInHideList;

            Rows.Add(row);
        }

        public bool CanShowInHideList(short nBinderStatusId)
        {
            using (new FunctionTimer())
            {
                return !(m_arrUnRefNotSyncedItems.Contains(nBinderStatusId));
            }
        }
        #endregion Adding row (at the locaction of the referenced Items "NOt Syned")
    }
    #endregion CGridDataSet_BindetStatus Class
}
