/*
 * Keeps a list of tickmark entries in step with a database table. ReadFromDB matches each row's
 * reference field to an entry's Tag, refreshes or adds entries, drops entries with no row, and
 * sorts by ShowIndex when the table has that column. UpdateRecent moves an entry to the front,
 * UpdateNewIDs renumbers ControlIDs from positions, and UpdateShowIndexInDB writes positions back,
 * but only after a ReadFromDB that found the ShowIndex column. ReadFromDB and UpdateShowIndexInDB
 * cast every entry to TickData and call Tag.ToString(), so each entry must be a TickData with a
 * non-null Tag.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using System.Data;
using System.Collections.Generic;

namespace Galdalin.Ribbon.Common
{
    public class TickMarkList : RibbonDataList
    {
        /// <summary>
        /// Hides the protected base lookup with a public one typed as TickData; a missing ID or a
        /// non-TickData entry gives null.
        /// </summary>
        public TickData this[string rControlID]
        {
            get
            {
                try
                {
                    RibbonData objRibbon = base[rControlID];
                    if(objRibbon != null)
                    {
                        if(objRibbon is TickData)
                        {
                            return objRibbon as TickData;
                        }
                    }
                }
                catch(Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        // Pushes the selected tickmark to the beginning of the list
        public void UpdateRecent(int RecentAccessedIndex)
        {
            try
            {
                // This is a list index, not an ID. Example: [A, B, C] with index 2 becomes [C, A,
                // B]; ControlIDs keep their old positions until UpdateNewIDs runs, and an
                // out-of-range index is logged and leaves the list unchanged.
                TickData objTickData = base[RecentAccessedIndex] as TickData;
                this.Remove(objTickData);
                this.Insert(0, objTickData);
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
        }

        /// <summary>
        /// Set by each ReadFromDB from the table's columns; UpdateShowIndexInDB does nothing while
        /// it is false.
        /// </summary>
        private bool m_ShowIndexExistsinDB = false;
        
        public void ReadFromDB(IDbConnection pDbOpenConnection, string pTickmarkImageDirectory,
            string pTableName, string pRefFldID, string pNameFld, string pDescFld, string pFileNameFld, string pParentBoxID)
        {
            using (new FunctionTimer(3))
            {
                try
                {
                    // The connection must arrive closed and with a connection string: it is opened
                    // here, and the finally block closes it if it is still open.
                    if(pDbOpenConnection == null || pDbOpenConnection.ConnectionString.Trim() == string.Empty)
                    {
                        return;
                    }
                    pDbOpenConnection.Open();
                    TickData objTickData = null;
                    IDbCommand objCmdRecentTickMarks = pDbOpenConnection.CreateCommand();
                    objCmdRecentTickMarks.CommandText = "Select * from " + pTableName;
                    IDataReader idr = objCmdRecentTickMarks.ExecuteReader();
                    this.m_ShowIndexExistsinDB = false;
                    for (int c = 0; c < idr.FieldCount; c++)
                    {
                        if (string.Equals(idr.GetName(c), "ShowIndex", StringComparison.OrdinalIgnoreCase))
                        {
                            this.m_ShowIndexExistsinDB = true;
                        }
                    }
                    string strShowIndex = null;
                    // Set all check flags to false initially
                    foreach(RibbonData objTick in this)
                    {
                        ((TickData)objTick).CheckFlag = false;
                    }
                    // Each row either refreshes the entry whose Tag text equals the row's
                    // reference field or becomes a new entry; only entries matched in this read
                    // end up flagged.
                    while (idr.Read())
                    {
                        objTickData = null;

                        for (int i = 0; i < this.Count; i++)
                        {
                            // A linear scan per row; if two entries share a Tag, only the first is
                            // refreshed.
                            if (((TickData)this[i]).Tag.ToString() == idr[pRefFldID].ToString())
                            {
                                objTickData = (TickData)this[i];
                                objTickData.Label = idr[pNameFld].ToString();
                                objTickData.ScreenTip = idr[pNameFld].ToString();
                                objTickData.SuperTip = idr[pDescFld].ToString();
                                objTickData.Image = RibbonImageConvertor.ConvertImage(pTickmarkImageDirectory + @"\" + idr[pFileNameFld].ToString());
                                objTickData.CheckFlag = true;

                                if (!this.m_ShowIndexExistsinDB)
                                {
                                    break;
                                }
                                // An existing entry's sort key is its current position, not the
                                // stored ShowIndex, so a read keeps the current order of known
                                // entries.
                                objTickData.ShowIndex = i;
                                break;
                            }
                        }

                        // No entry matched, so this row becomes a new entry. A DBNull ShowIndex
                        // reads as empty text. Without a ShowIndex column the entry keeps its
                        // default ShowIndex.
                        if (objTickData == null)
                        {
                            objTickData = new TickData(idr[pNameFld].ToString(),
                                                                    idr[pDescFld].ToString(),
                                                                    pTickmarkImageDirectory + @"\" + idr[pFileNameFld].ToString(),
                                                                    pParentBoxID);
                            // Tag holds the reference value as text, which later reads compare
                            // against each row and UpdateShowIndexInDB sends as UID.
                            objTickData.Tag = idr[pRefFldID].ToString();
                            objTickData.CheckFlag = true;
                            objTickData.ScreenTip = idr[pNameFld].ToString();
                            objTickData.SuperTip = idr[pDescFld].ToString();

                            if (this.m_ShowIndexExistsinDB)
                            {
                                if (idr["ShowIndex"] != null)
                                {
                                    strShowIndex = idr["ShowIndex"].ToString();
                                }
                                else
                                {
                                    strShowIndex = String.Empty;
                                }
                                // Rows without a stored position get 1000, so they sort after
                                // entries below that value; non-numeric text makes Convert.ToInt32
                                // throw, which ends the read in the catch block before unflagged
                                // entries are removed.
                                objTickData.ShowIndex = (strShowIndex.Trim() == String.Empty ? 1000 : Convert.ToInt32(strShowIndex.Trim()));
                            }
                            this.Add(objTickData);
                        }
                    }
                    if (idr != null)
                    {
                        idr.Close();
                        idr.Dispose();
                        idr = null;
                    }

                    // Remove irrelevant items
                    for (int i = this.Count - 1; i >= 0; i--)
                    {
                        // Walking backward keeps RemoveAt from shifting entries not yet checked.
                        if (!((TickData)this[i]).CheckFlag)
                        {
                            this.RemoveAt(i);
                        }
                    }

                    if (this.m_ShowIndexExistsinDB)
                    {
                        // Example: entries X (Tag 5) and Y (Tag 9), rows 9 and 12 with an empty
                        // ShowIndex: Y gets 1, row 12 gets 1000, X is removed, giving [Y, 12].
                        // Without the column no sort happens: kept entries stay in place and new
                        // ones follow in reader order.
                        this.Sort(CompareBasedOnShowIndex);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    if (pDbOpenConnection != null && pDbOpenConnection.State == ConnectionState.Open)
                    {
                        pDbOpenConnection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Ascending by ShowIndex; a non-TickData argument is logged and compares as equal.
        /// </summary>
        private static int CompareBasedOnShowIndex(RibbonData leftData, RibbonData rightData)
        {
            int nRes = 0;

            try
            {
                nRes = ((TickData)leftData).ShowIndex;
                nRes = nRes.CompareTo(((TickData)rightData).ShowIndex);
            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                return 0;
            }
            
            return nRes;
        }

        public void UpdateShowIndexInDB(IDbConnection pDbOpenConnection, string pTableName)
        {
            try
            {
                // Writes each entry's list position as its ShowIndex, matching rows by a column
                // named UID rather than by the reference field given to ReadFromDB.
                if (this.m_ShowIndexExistsinDB)
                {
                    if (pDbOpenConnection == null || pDbOpenConnection.ConnectionString.Trim() == string.Empty)
                    {
                        return;
                    }
                    pDbOpenConnection.Open();
                    IDbCommand objCmd = pDbOpenConnection.CreateCommand();
                    // One command and one parameter are reused for every row; only the command
                    // text and the parameter value change per entry.
                    IDbDataParameter objUidParam = objCmd.CreateParameter();
                    objUidParam.ParameterName = "@UID";
                    objCmd.Parameters.Add(objUidParam);
                    TickData objTickData = null;
                    long nUid;

                    for (int i = 0; i < this.Count; i++)
                    {
                        objTickData = (TickData)this[i];
                        objCmd.CommandText = "UPDATE " + pTableName + " SET ShowIndex = " + i.ToString() + " WHERE UID = @UID";
                        // A numeric Tag is sent as a long and any other Tag as text, e.g. "42"
                        // becomes 42 while "A7" stays "A7".
                        if (long.TryParse(objTickData.Tag.ToString(), out nUid))
                        {
                            objUidParam.Value = nUid;
                        }
                        else
                        {
                            objUidParam.Value = objTickData.Tag.ToString();
                        }
                        objCmd.ExecuteNonQuery();
                    }

                    if (objCmd != null)
                    {
                        objCmd.Connection.Close();
                        objCmd.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                if (pDbOpenConnection != null && pDbOpenConnection.State == ConnectionState.Open)
                {
                    pDbOpenConnection.Close();
                }
            }
        }
        
        public void UpdateNewIDs(int EndIndex)
        {
            try
            {
                // -1 means the whole list; otherwise positions 0 through EndIndex inclusive are
                // renumbered, e.g. three entries under parent P become Tick_P_0, Tick_P_1,
                // Tick_P_2. An EndIndex past the end renumbers the valid entries, then throws and
                // is logged.
                EndIndex = (EndIndex == -1 ? this.Count - 1 : EndIndex);
                for (int i = 0; i <= EndIndex; i++)
                {
                    ((TickData)this[i]).SetTickID(i);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

    }
}
