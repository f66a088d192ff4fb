/*
 * Loads tick mark records from the Tickmark table into this list and keeps a separate DataSet,
 * OleDb adapter and command builder for editing the same table in a grid. ReadTickMark fills the
 * list row by row and raises OnAddTickMark for each record. GetDataSet builds the adapter and
 * DataSet and adds an Image byte column. AddRows, InitializeRow, DiscardInvalidRow, both
 * CheckForDuplicate overloads and ValidateEntry then work on Tables[0]. UpdateDataSet writes the
 * changes back, can rebuild the list, and disposes the adapter, so GetDataSet must run before the
 * edit helpers and again before every further update. Exceptions are logged through GaldalinTrace
 * rather than thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using System.IO;

using Galdalin.CommonLibrary.Tracing;

using Galdalin.TickMarkModel.Helper.Messages;
namespace Galdalin.TickMarkModel
{
    /// <summary>
    /// Raised by ReadTickMark once for each record, after that record has been added to the list.
    /// </summary>
    public delegate void EventAddTickMark(TickMarkData tickData);

    /// <summary>
    /// Raised by UpdateDataSet right after the list is emptied and before it is reloaded.
    /// </summary>
    public delegate void EventClearAllTickMarkData();

    public delegate void EventDisplayHelp();

    public class TickMarkDataList : List<TickMarkData>
    {
        /// <summary>
        /// Created by GetDataSet; UpdateDataSet and DisposeDataSet dispose it and set it to null.
        /// </summary>
        private OleDbDataAdapter m_TickMarkDataAdapter;
        /// <summary>
        /// Base directory joined with each FileName value, both for list entries and for the Image
        /// column.
        /// </summary>
        private string m_TickMarkImageDirectory = String.Empty;
        /// <summary>
        /// Filled by GetDataSet into a table named TickMark, which every helper reaches as
        /// Tables[0].
        /// </summary>
        private DataSet m_TickDataSet;
        /// <summary>
        /// GetDataSet casts this to OleDbConnection, so it must hold an OleDb connection before
        /// that call.
        /// </summary>
        private IDbConnection m_dbConnection;
        private EventAddTickMark m_OnAddTickMark;
        private EventClearAllTickMarkData m_OnClearAllTickMark;

        #region Public Properties

        public IDbConnection DatabaseConnection
        {
            get { return m_dbConnection; }
            set { m_dbConnection = value; }
        }

        public string TickMarkImageDirectory
        {
            get { return m_TickMarkImageDirectory; }
            set { m_TickMarkImageDirectory = value; }
        }

        public EventAddTickMark OnAddTickMark
        {
            get { return m_OnAddTickMark; }
            set { m_OnAddTickMark = value; }
        }

        public EventClearAllTickMarkData OnClearAllTickMark
        {
            get { return m_OnClearAllTickMark; }
            set { m_OnClearAllTickMark = value; }
        }

        #endregion

        /// <summary>
        /// Read TickMark database records
        /// </summary>
        /// <param name="pTickImageDirectory">TickMark image directory</param>
        /// <param name="pDbOpenConnection">Open database connection</param>
        public void ReadTickMark(string pTickImageDirectory, IDbConnection pDbOpenConnection)
        {
            using (FunctionTimer timer = new FunctionTimer(3u))
            {
                IDataReader _dbReader = null;
                try
                {
                    TickMarkData _TickData = null;
                    // Both values are stored so that UpdateDataSet can later reload the list with
                    // the same connection and directory.
                    m_dbConnection = pDbOpenConnection;
                    m_TickMarkImageDirectory = pTickImageDirectory;
                    IDbCommand _dbCommand = pDbOpenConnection.CreateCommand();
                    // No ORDER BY is given, so records are added in whatever order the provider
                    // returns them.
                    _dbCommand.CommandText = "Select * from Tickmark";
                    _dbReader = _dbCommand.ExecuteReader();
                    while (_dbReader.Read())
                    {
                        _TickData = new TickMarkData();
                        //UID
                        _TickData.ID = _dbReader["UID"].ToString();
                        //Image Name
                        _TickData.Name = _dbReader["Name"].ToString();
                        //Description
                        _TickData.Description = _dbReader["Description"].ToString();
                        //File Name
                        _TickData.ImageFileName = Path.Combine(pTickImageDirectory, _dbReader["FileName"].ToString());
                        // The item is added before the callback is raised, so a handler already
                        // finds it in the list.
                        Add(_TickData);
                        if (OnAddTickMark != null)
                            OnAddTickMark(_TickData);
                    }
                }
                catch (Exception _Error)
                {
                    // An error stops the loop, and records read before the failure stay in the
                    // list.
                    GaldalinTrace.WriteException(_Error);
                }
                finally
                {
                    // The reader is closed here, both after every row has been read and when an
                    // exception occurs.
                    if (_dbReader != null)
                    {
                        _dbReader.Close();
                        _dbReader.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Sets up DataAdapter and fills DataSet
        /// </summary>
        public DataSet GetDataSet()
        {
            using (FunctionTimer timer = new FunctionTimer(3u))
            {
                try
                {
                    // Each call replaces both references with new objects and resets the adapter
                    // used by UpdateDataSet.
                    m_TickMarkDataAdapter = new OleDbDataAdapter();
                    m_TickDataSet = new DataSet();
                    string _strSelect = "Select * from TickMark";
                    OleDbCommand _dbCommand = new OleDbCommand(_strSelect, (OleDbConnection)m_dbConnection);
                    // The builder generates the insert, update and delete commands for the adapter
                    // from its select command.
                    OleDbCommandBuilder _dbCommandBuilder = new OleDbCommandBuilder(m_TickMarkDataAdapter);
                    // Rows with an empty Name are filtered out here when they are written back.
                    m_TickMarkDataAdapter.RowUpdating += new OleDbRowUpdatingEventHandler(TickMarkAdapter_RowUpdating);
                    m_TickMarkDataAdapter.SelectCommand = _dbCommand;
                    m_TickMarkDataAdapter.Fill(m_TickDataSet, "TickMark");
                    // Called after Fill, so the Image column exists only in the in-memory table.
                    UpdateTickImage();
                    return m_TickDataSet;
                }
                catch (Exception _Error)
                {
                    GaldalinTrace.WriteException(_Error);
                    // Callers get null on any failure and must check for it before binding.
                    return null;
                }
            }
        }

        /// <summary>
        /// Updates DataSet
        /// </summary>
        public void UpdateDataSet(bool doUpdateList)
        {
            using (FunctionTimer timer = new FunctionTimer(3u))
            {
                try
                {
                    // Sends pending inserts, updates and deletes; RowUpdating may skip some of
                    // them.
                    m_TickMarkDataAdapter.Update(m_TickDataSet, "TickMark");
                    if (doUpdateList)
                    {
                        // The list is cleared and OnClearAllTickMark is raised before ReadTickMark
                        // adds the records again and raises OnAddTickMark for each.
                        this.Clear();
                        if (OnClearAllTickMark != null)
                            OnClearAllTickMark();
                        ReadTickMark(TickMarkImageDirectory, m_dbConnection);
                    }
                    // After a successful update the adapter is gone, so GetDataSet must be called
                    // again before the next update; if Update throws, this step is skipped and the
                    // adapter is kept.
                    if (m_TickMarkDataAdapter != null)
                    {
                        m_TickMarkDataAdapter.Dispose();
                        m_TickMarkDataAdapter = null;
                    }
                }
                catch (Exception _Error)
                {
                    GaldalinTrace.WriteException(_Error);
                }
            }
        }

        /// <summary>
        /// Disposes dataset
        /// </summary>
        public void DisposeDataSet()
        {
            try
            {
                // After this, methods that use the DataSet throw on their first access to it and
                // only log the error.
                if (m_TickDataSet != null)
                {
                    m_TickDataSet.Dispose();
                    m_TickDataSet = null;
                }
                if (m_TickMarkDataAdapter != null)
                {
                    m_TickMarkDataAdapter.Dispose();
                    m_TickMarkDataAdapter = null;
                }
            }
            catch (Exception _Error)
            {
                GaldalinTrace.WriteException(_Error);
            }
        }


        /// <summary>
        /// Reads the TickMark image bytes for each entry in the dataset for display purpose
        /// </summary>
        private void UpdateTickImage()
        {
            using (FunctionTimer timer = new FunctionTimer(3u))
            {
                try
                {
                    string _ImageFileName = string.Empty;
                    // The column is added to a freshly filled table; the same table cannot take a
                    // second column with this name.
                    m_TickDataSet.Tables[0].Columns.Add("Image", typeof(System.Byte[]));
                    foreach (DataRow _Row in m_TickDataSet.Tables[0].Rows)
                    {
                        _ImageFileName = Path.Combine(m_TickMarkImageDirectory, _Row["FileName"].ToString());
                        _Row["Image"] = TickMarkStatic.GetByteFromImage(_ImageFileName);
                    }
                    // AcceptChanges sets every row back to Unchanged, so filling the Image column
                    // is not seen as an edit by the next Update.
                    m_TickDataSet.Tables[0].AcceptChanges();
                }
                catch (Exception _Error)
                {
                    GaldalinTrace.WriteException(_Error);
                }
            }
        }

        /// <summary>
        /// Handles the row updating event for dataset.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TickMarkAdapter_RowUpdating(object sender, OleDbRowUpdatingEventArgs e)
        {
            using (FunctionTimer timer = new FunctionTimer(3u))
            {
                try
                {
                    // A deleted row's current values cannot be read, so such rows are passed on
                    // without the Name check.
                    if (e.Row.RowState != DataRowState.Deleted)
                    {
                        // Skipped rows are not written to the database in this update.
                        if (e.Row["Name"].ToString() == string.Empty)
                            e.Status = UpdateStatus.SkipCurrentRow;
                    }
                }
                catch (Exception _Error)
                {
                    GaldalinTrace.WriteException(_Error);
                }
            }
        }

        /// <summary>
        /// Adds a new row to the TickMark data grid.
        /// </summary>
        public void AddRows()
        {
            try
            {
                DataRow _Row = null;
                // The loop leaves i at the 1-based position of the last row that is not deleted;
                // for rows in the states Unchanged, Deleted, Added, Deleted, n runs to 4 and i
                // ends at 3, so Rows[2] is checked below.
                int i = 0, n = 0;
                foreach (DataRow _tmpRow in m_TickDataSet.Tables[0].Rows)
                {
                    n++;
                    if (_tmpRow.RowState != DataRowState.Deleted)
                        i = n;
                }
                // Only the last live row is checked: when it still carries the default name, no
                // second blank row is added. The index i - 1 is the position of the last live
                // row.
                if (i == 0 || m_TickDataSet.Tables[0].Rows[i - 1][1].ToString().Trim() != TickMarkStatic.DEFAULTNAME)
                {
                    //Adding a new row
                    _Row = m_TickDataSet.Tables[0].NewRow();
                    //Initializing new row
                    InitializeRow(_Row);
                    // The new row is in Added state, and Update inserts it unless its Name is
                    // empty.
                    m_TickDataSet.Tables[0].Rows.Add(_Row);
                }
            }
            catch (Exception _Error)
            {
                GaldalinTrace.WriteException(_Error);
            }
        }

        /// <summary>
        /// Initializes a new row in the grid.
        /// </summary>
        /// <param name="Row"></param>
        public void InitializeRow(DataRow Row)
        {
            try
            {
                // Indexes 1 and 2 depend on the column order returned by the select; the other
                // methods read the same columns by name.
                Row[1] = TickMarkStatic.DEFAULTNAME;
                Row[2] = TickMarkStatic.DEFAULTDESC;
            }
            catch (Exception _Error)
            {
                GaldalinTrace.WriteException(_Error);
            }
        }


        /// <summary>
        /// Checks for duplicate names
        /// </summary>
        /// <returns>If duplicate entries found returns true else false</returns>
        public bool CheckForDuplicate()
        {
            try
            {
                DataTable dt = m_TickDataSet.Tables[0];
                bool bResult = false;
                // Every pair of live rows is compared once, trimmed and upper-cased, and the first
                // match ends both loops. A DBNull value is not null and turns into an empty
                // string, so two rows with empty names count as duplicates.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int j = i + 1; j < dt.Rows.Count; j++)
                    {
                        if (dt.Rows[i].RowState != DataRowState.Deleted && dt.Rows[j].RowState != DataRowState.Deleted)
                        {
                            if (dt.Rows[i][1] != null &&
                                dt.Rows[j][1] != null)
                            {
                                if (dt.Rows[i][1].ToString().Trim().ToUpper() ==
                                    dt.Rows[j][1].ToString().Trim().ToUpper())
                                {
                                    bResult = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (bResult)
                        break;
                }
                return bResult;
            }
            catch (Exception _Error)
            {
                GaldalinTrace.WriteException(_Error);
                // A failure is reported as a duplicate, so the caller does not accept the data.
                return true;
            }
        }

        /// <summary>
        /// Checks for duplicate names
        /// </summary>
        /// <returns>If duplicate entries found returns true else false</returns>
        public bool CheckForDuplicate(string FieldName, string FieldValue)
        {
            try
            {
                // Only the Name column is checked; any other field name counts as no duplicate.
                if (FieldName != "Name")
                    return false;
                DataTable dt = m_TickDataSet.Tables[0];
                int count = 0;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i].RowState != DataRowState.Deleted)
                    {
                        if (dt.Rows[i][FieldName] != null)
                        {
                            if (dt.Rows[i][FieldName].ToString().Trim().ToUpper() ==
                                FieldValue.Trim().ToUpper())
                            {
                                count++;
                            }
                        }
                    }
                }
                // The row that holds the value matches itself, so only a second match means a
                // duplicate; for the names "A", "a " and "B" and the value "A", count is 2 and the
                // result is true.
                if (count > 1)
                    return true;
                else
                    return false;

            }
            catch (Exception _Error)
            {
                GaldalinTrace.WriteException(_Error);
                return true;
            }
        }

        public void DiscardInvalidRow()
        {
            try
            {
                if (m_TickDataSet.Tables[0].Rows.Count == 0)
                    return;
                DataTable dt = m_TickDataSet.Tables[0];
                // The loop runs backwards so that RemoveAt does not shift rows that are still to
                // be visited. Removed rows leave the table completely, so no database delete is
                // sent for them.
                for (int i = dt.Rows.Count - 1; i >= 0; i--)
                {
                    if (dt.Rows[i].RowState != DataRowState.Deleted &&
                        dt.Rows[i]["Name"].ToString().Trim() == TickMarkStatic.DEFAULTNAME)
                        dt.Rows.RemoveAt(i);
                }
            }
            catch (Exception _Error)
            {
                GaldalinTrace.WriteException(_Error);
            }
        }

        /// <summary>
        /// Validates valid rows
        /// </summary>
        /// <returns></returns>
        public TickError ValidateEntry()
        {
            try
            {
                if (m_TickDataSet.Tables.Count == 0 || m_TickDataSet.Tables[0].Rows.Count == 0)
                    return TickError.NONE;

                string columnName = string.Empty, columnDesc = string.Empty;
                DataTable dt = m_TickDataSet.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i].RowState == DataRowState.Deleted)
                        continue;
                    // Empty file names are not checked, and the first invalid name returns at
                    // once. The whole table is checked for file names before any default-entry
                    // check.
                    if (dt.Rows[i]["FileName"].ToString().Trim() != String.Empty)
                    {
                        if (!TickMarkStatic.VaidateString(dt.Rows[i]["FileName"].ToString().Trim())) //is filename valiated
                            return TickError.INVALIDFILENAME;
                    }
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    if (dt.Rows[i].RowState == DataRowState.Deleted)
                        continue;
                    columnName = dt.Rows[i]["Name"].ToString().Trim();
                    columnDesc = dt.Rows[i]["Description"].ToString().Trim();
                    // The default name and the default description must be kept together or
                    // changed together; a row whose name was changed but whose description is
                    // still the default returns DEFAULTENTRYCHANGE.
                    if ((columnName == TickMarkStatic.DEFAULTNAME && columnDesc != TickMarkStatic.DEFAULTDESC) ||
                       (columnDesc == TickMarkStatic.DEFAULTDESC && columnName != TickMarkStatic.DEFAULTNAME))
                        return TickError.DEFAULTENTRYCHANGE;
                }
                return TickError.NONE;
            }
            catch (Exception _Error)
            {
                GaldalinTrace.WriteException(_Error);
                // When validation throws, an error is returned, so the entry is not treated as valid.
                return TickError.INVALIDFILENAME;
            }
        }

    }

    /// <summary>
    /// ValidateEntry returns NONE only when no check fails; otherwise it returns the first failure
    /// it finds.
    /// </summary>
    public enum TickError
    {
        /// <summary>
        /// INVALIDFILENAME is also returned when validation fails with an exception.
        /// </summary>
        INVALIDFILENAME, DEFAULTENTRYCHANGE, NONE
    };


}
