/*
 * Builds a tree of data rows grouped by successive column values, so rows can be read back level
 * by level through a path of keys. AddItem walks one source row down the tree, one level per
 * column spec, and creates a node wherever no child has that level's value. Each new node's row is
 * a string copy of the source row or of a cached row. GetRows follows a path of keys and returns
 * the rows stored at that depth.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galdalin.TrialBalance.Reports.CommonLibrary.DataPattern;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    /// <summary>
    /// Tree node: Key is the column value this node groups by, Value its row, and ChildStore the
    /// next level down.
    /// </summary>
    internal class DataStore
    {
        public string Key;
        public DataRow Value;
        public DataStoreList ChildStore;
        public DataStore(string key, DataRow value)
        {
            Key = string.Empty;
            Key = key;
            Value = value;
            ChildStore = new DataStoreList();
        }
    }

    internal class DataStoreList : List<DataStore>
    {
        /// <summary>
        /// Cache of created rows keyed by upper-cased "prefix:value:column"; only the list that
        /// AddItem is called on reads and fills it, so it is shared by every level below it.
        /// </summary>
        private Dictionary<string, System.Data.DataRow> RowDicts;
        public DataStoreList()
        {
            RowDicts = new Dictionary<string, System.Data.DataRow>();
        }
        public IEnumerable<DataRow> GetRows(params string[] parents)
        {
            var ds = this;
            for (var i = 0; i < parents.Length; i++)
            {
                var parent = parents[i];
                // A key with no matching node makes FirstOrDefault return null, and reading
                // ChildStore then throws.
                ds = ds.FirstOrDefault(pred => pred.Key == parent).ChildStore;
            }

            // Nodes keyed by an empty string or "(blank)" are left out of the result.
            return ds.FindAll(pred => pred.Key != string.Empty && pred.Key != "(blank)").ConvertAll(Convert);
        }
        private DataRow Convert(DataStore a)
        {
            return a.Value;
        }
        public void AddItem(DataRow value, bool resetValueOnCopy, string resetColumnNameValue, params string[] allColumns)
        {
            try
            {
                var ds = this;
                var uniqString = string.Empty;
                // Each spec is "groupColumn|extraColumn|..."; only the first name chooses the node
                // key for that level.
                for (var cnt = 0; cnt < allColumns.Length; cnt++)
                {
                    var colName = allColumns[cnt].Split('|')[0].ToString();
                    var parent = colName;

                    var parentValue = value[colName].ToString();
                    var child = ds.FirstOrDefault(pred => pred.Key == parentValue);
                    if (child == null)
                    {
                        DataRow dr = null;
                        // For specs {"Region", "Account"} and a row with Region East and Account
                        // 100, the keys are ":EAST:REGION" and then "REGION:EAST:100:ACCOUNT".
                        if (!this.RowDicts.TryGetValue((uniqString + ":" + parentValue + ":" + colName).ToUpper(), out dr))
                        {
                            dr = value.Table.NewRow();

                            this.RowDicts.Add((uniqString + ":" + parentValue + ":" + colName).ToUpper(), dr);
                            for (int i = 0; i < value.ItemArray.Length; i++)
                                dr[i] = value[i].ToString();
                        }
                        else
                        {
                            var nDr = dr.Table.NewRow();
                            for (int j = 0; j < dr.ItemArray.Length; j++)
                                nDr[j] = dr[j].ToString();

                            // resetColumnNameValue holds "column,value" pairs split by '|'; pairs
                            // without a comma or naming a missing column are skipped.
                            if (resetValueOnCopy)
                            {
                                foreach (var rstCol in resetColumnNameValue.Split('|'))
                                {
                                    var rstVal = rstCol.Split(',');
                                    if (rstVal.Length > 1 && nDr.Table.Columns[rstVal[0]] != null)
                                        nDr[rstVal[0]] = rstVal[1];
                                }
                            }

                            dr = nDr;

                        }
                        // Copies every column of each earlier spec from the source row, so a row
                        // taken from the cache carries this row's parent values.
                        for (var i = 0; i < cnt; i++)
                        {
                            foreach (var sCol in allColumns[i].Split('|'))
                                dr[sCol] = value[sCol].ToString();
                        }

                        child = new DataStore(parentValue, dr);

                        ds.Add(child);
                    }
                    ds = child.ChildStore;
                    // Only the immediate parent column and value prefix the next level's cache
                    // key, not the full path.
                    uniqString = parent + ":" + parentValue;
                }
            }
            catch (Exception ex)
            {
                // The exception is traced and rethrown, so callers still see the failure.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
    }
}
