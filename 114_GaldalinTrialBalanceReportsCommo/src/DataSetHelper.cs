using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.Wrapper;

namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    /// <summary>
    /// Helper Class to Handle DataSet Operations
    /// </summary>
    [CLAuditAspect]
    public class DataSetHelper
    {
        /// <summary>
        /// To get a ChangeSet from 2 Datasets
        /// </summary>
        /// <param name="dsOriginal">Original Dataset loaded for editing</param>
        /// <param name="dsChanged">New Dataset with latest modifications passed for saving</param>
        /// <param name="MyComparer">Compare Logic used to get the changeset</param>
        /// <returns>ChangeSet Dataset</returns>
        public DataSet GetChangeSet(DataSet dsOriginal, DataSet dsChanged, IEqualityComparer<DataRow> MyComparer)
        {
            try
            {
                DataSet changeSet = new DataSet();

                var originalT1 = dsOriginal.Tables[0].AsEnumerable();
                // Except also removes duplicates, so two identical changed rows appear once. Only
                // rows of dsChanged are returned, never rows that exist only in dsOriginal.
                var changeResult = dsChanged.Tables[0].AsEnumerable().Except(originalT1, MyComparer);

                DataTable dtChangeSet = new DataTable();
                // CopyToDataTable throws when there are no rows. The guard leaves an empty table
                // with no columns instead of the source schema.
                if (changeResult.Count() > 0)
                {
                    dtChangeSet = changeResult.CopyToDataTable();

                }

                changeSet.Tables.Add(dtChangeSet);

                return changeSet;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }

        }

        /// <summary>
        /// To get a ChangeSet from 2 Datasets
        /// </summary>
        /// <param name="dsOriginal">Original Dataset loaded for editing</param>
        /// <param name="dsChanged">New Dataset with latest modifications passed for saving</param>
        /// <returns>ChangeSet Dataset</returns>
        public DataSet GetChangeSet(DataSet dsOriginal, DataSet dsChanged)
        {
            try
            {
                DataSet changeSet = new DataSet();

                var originalT1 = dsOriginal.Tables[0].AsEnumerable();
                // DataRowComparer.Default compares every column value, so any edited cell makes
                // the row count as new.
                var changeResult = dsChanged.Tables[0].AsEnumerable().Except(originalT1, DataRowComparer.Default);

                DataTable dtChangeSet = new DataTable();
                if (changeResult.Count() > 0)
                {
                    dtChangeSet = changeResult.CopyToDataTable();

                }

                changeSet.Tables.Add(dtChangeSet);

                return changeSet;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }

        }

        /// <summary>
        /// To Merge the original dataset and changed dataset and create the new dataset
        /// </summary>
        /// <param name="dsOriginal">
        /// Original Dataset loaded for editing
        /// </param>
        /// <param name="dsChanged">
        /// New Dataset with latest modifications passed for saving
        /// </param>
        /// <returns>
        /// Merged Dataset with ACD columns to mark records as
        /// added/changed/deleted
        /// </returns>
        public DataSet MergeDataSet(DataSet dsOriginal, DataSet dsChanged)
        {
            // Rows are tagged by comparing the first three columns as a key ("key comparer") or
            // every column as strings ("full comparer"). Both comparers hash every row to the same
            // value, so Equals alone decides each match.
            using (new FunctionTimer())
            {
                try
                {
                    var datasetHelper = new DataSetHelper();
                    DataSet mergedDataSet = new DataSet();

                    MyDataRowComparer MyDataRowComparer = new MyDataRowComparer();
                    // This returns rows of dsChanged with no full match in dsOriginal, which
                    // carry the edited values. These rows are tagged "M" below.
                    var dsModifiedDataSet = datasetHelper.GetChangeSet(dsOriginal, dsChanged, MyDataRowComparer);
                    MyUnionDataRowComparer MyUnionDataRowComparer = new MyUnionDataRowComparer();
                    // This returns rows of dsChanged whose key is not in dsOriginal, tagged "A"
                    // below.
                    var dsAddedDataSet = datasetHelper.GetChangeSet(dsOriginal, dsChanged, MyUnionDataRowComparer);
                    MyUnionDataRowComparer = new MyUnionDataRowComparer();
                    // Arguments are reversed, so this returns rows of dsOriginal whose key
                    // is not in dsChanged, tagged "D" below.
                    var dsDeletedDataSet = datasetHelper.GetChangeSet(dsChanged, dsOriginal, MyUnionDataRowComparer);
                    var ChangeTypeColumnAdded = new DataColumn("ChangeType", typeof(String));
                    // Adding a column with a DefaultValue fills rows already in the table with
                    // that value, so every row in this set gets "A".
                    ChangeTypeColumnAdded.DefaultValue = "A";
                    dsAddedDataSet.Tables[0].Columns.Add(ChangeTypeColumnAdded);

                    var ChangeTypeColumnModified = new DataColumn("ChangeType", typeof(String));
                    ChangeTypeColumnModified.DefaultValue = "M";
                    dsModifiedDataSet.Tables[0].Columns.Add(ChangeTypeColumnModified);

                    var ChangeTypeColumnDelete = new DataColumn("ChangeType", typeof(String));
                    ChangeTypeColumnDelete.DefaultValue = "D";
                    dsDeletedDataSet.Tables[0].Columns.Add(ChangeTypeColumnDelete);

                    var addedT = dsAddedDataSet.Tables[0].AsEnumerable();
                    var modifiedT = dsModifiedDataSet.Tables[0].AsEnumerable();
                    var deletedT = dsDeletedDataSet.Tables[0].AsEnumerable();
                    // Set of changes

                    MyUnionDataRowComparer = new MyUnionDataRowComparer();
                    // Union keeps the first row seen for each key. A key present in both sets
                    // keeps its added row.
                    var addModify = addedT.Union(modifiedT, MyUnionDataRowComparer);

                    // The deleted rows go first, so a key found in them wins over the same key in
                    // the added or modified sets.
                    var Changeset = deletedT.Union(addModify, MyUnionDataRowComparer);

                    DataTable dtChangeSet = new DataTable();
                    // CopyToDataTable throws on an empty sequence. With no changes the result is a
                    // table with no columns.
                    if (Changeset.Count() > 0)
                    {
                        dtChangeSet = Changeset.CopyToDataTable();
                    }

                    mergedDataSet.Tables.Add(dtChangeSet);


                    return mergedDataSet;
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// To compare 2 dataset for any changes
        /// </summary>
        /// <param name="dsOriginal">Original Dataset loaded for editing</param>
        /// <param name="dsChanged">New Dataset with latest modifications passed for saving</param>
        /// <returns>If any changes are detected in the Datasets</returns>
        public bool HasChanges(DataSet dsOriginal, DataSet dsChanged)
        {
            try
            {
                var originalT1 = dsOriginal.Tables[0].AsEnumerable();
                var currentT2 = dsChanged.Tables[0].AsEnumerable();
                var MyComparer = new MyDataRowComparer();

                // This counts rows of either dataset with no full match in the other, so rows
                // removed from dsChanged also count as a change.
                if (currentT2.Except(originalT1, MyComparer).Count() > 0 || originalT1.Except(currentT2, MyComparer).Count() > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }

        }

        /// <summary>
        /// To compare the datatable for any changes
        /// </summary>
        /// <param name="dtOriginal">the dtOriginal</param>
        /// <param name="dtChanged">the dtChanged</param>
        /// <returns>the HasAnyChanges</returns>
        public bool HasAnyChanges(DataTable dtOriginal, DataTable dtChanged)
        {
            try
            {
                // From here on, rows are compared by position. The same rows in a different order
                // count as a change.
                if (dtOriginal.Rows.Count != dtChanged.Rows.Count)
                {
                    return true;
                }
                else
                {
                    // The "Balance" table is matched by column name and skips the column-count
                    // check. Every column of dtChanged must exist in dtOriginal or the indexer
                    // throws.
                    bool isChangedtableBalance = dtChanged.TableName.IsStringEqual("Balance") ? true : false;
                    string columnName = null;
                    if (!isChangedtableBalance)
                    {
                        // When both tables have zero rows, differing schemas are ignored and the
                        // method returns false.
                        if (dtOriginal.Rows.Count > 0 || dtChanged.Rows.Count > 0)
                        {
                            if (dtOriginal.Columns.Count != dtChanged.Columns.Count)
                            {
                                return true;
                            }
                        }
                    }

                    for (int j = 0; j < dtOriginal.Rows.Count; j++)
                    {
                        for (int i = 0; i < dtChanged.Columns.Count; i++)
                        {
                            if (isChangedtableBalance)
                            {
                                columnName = dtChanged.Columns[i].ColumnName;

                                if (dtOriginal.Rows[j][columnName].ToString() != dtChanged.Rows[j][columnName].ToString())
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                // Columns are matched by ordinal, so a column order that differs
                                // counts as a change. DBNull and an empty string compare equal
                                // here because both give "".
                                if (dtOriginal.Rows[j][i].ToString() != dtChanged.Rows[j][i].ToString())
                                {
                                    return true;
                                }
                            }
                        }
                    }

                    return false;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// To compare the datatable for any changes using the new checksum value
        /// </summary>
        /// <param name="dtOriginal">the dtOriginal</param>
        /// <param name="changedCheckSumValue">the dtChanged</param>
        /// <returns>the HasAnyChanges</returns>
        public bool HasAnyChanges(DataTable dtOriginal, string changedCheckSumValue)
        {
            try
            {
                // Both sides must come from GetChecksum, an uppercase hex MD5 string of 32
                // characters, or they never match.
                return GetChecksum(dtOriginal).CompareTo(changedCheckSumValue) != 0;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// To compare the datatable for any changes
        /// </summary>
        /// <param name="dtNew">Changed datatable from the client requiest</param>
        /// <param name="dtOld"> The XmlDatatable</param>
        /// <returns>the DSetChanged</returns>
        public bool HasAnyChanges(DataTable dtNew, XElement dtOld)
        {
            try
            {

                long balanceRows = dtOld.Elements().Count();
                // A row count of zero makes the column count zero, which avoids FirstOrDefault
                // returning null.
                int balaneColumns = dtOld.FirstNode != null ? dtOld.Elements().FirstOrDefault().Elements().Count() : 0;

                if (dtNew.Rows.Count != balanceRows)
                {
                    return true;
                }

                string columnName = String.Empty;
                string columnValue = String.Empty;
                string itemObject = String.Empty;

                var dataSetItems = dtOld.Elements();
                XElement xmlDataSetRow = null;
                XElement xmlDataSetColums = null;

                for (int i = 0; i < dataSetItems.Count(); i++)
                {
                    xmlDataSetRow = dataSetItems.ElementAt(i);
                    balaneColumns = xmlDataSetRow.Elements().Count();

                    for (int j = 0; j < balaneColumns; j++)
                    {
                        xmlDataSetColums = xmlDataSetRow.Elements().ElementAt(j);
                        columnName = xmlDataSetColums.Name.LocalName;

                        // XML encodes a name that starts with a digit, for example "1st" as
                        // "_x0031_st". Removing "_x003" and then every underscore gives back
                        // "1st". This also removes any other underscores in such a name.
                        if (columnName.StartsWith("_x003"))
                        {
                            columnName = columnName.Replace("_x003", string.Empty);
                            columnName = columnName.Replace("_", string.Empty);
                        }

                        // Row i of dtNew is matched to the i-th item element, so both must keep
                        // the same order. Every element name must map to a column of dtNew.
                        string itemOld = dtNew.Rows[i][columnName].ToString();
                        columnValue = xmlDataSetColums.Value;

                        if (itemOld != columnValue)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// To Convert XML to DataTable Object
        /// </summary>
        /// <param name="xmlDataTable">
        /// Serialized X-DataElement for parsing
        /// </param>
        /// <returns>
        /// Deserialized DataTable
        /// </returns>
        public DataTable GetTable(XElement xmlDataTable)
        {
            try
            {
                DataTable dtSourceTable = new DataTable();
                // The list ends with "[|]", so splitting yields a final empty entry. That entry
                // still becomes a column with a default generated name but is never filled.
                string[] cols = this.GetDataSetStringArray(xmlDataTable.Attribute("col").Value);

                foreach (string col in cols)
                {
                    dtSourceTable.Columns.Add(new DataColumn(col));
                }


                IEnumerable<XElement> items = xmlDataTable.Elements("row");

                string[] cellLines = null;
                DataRow dr = null;

                foreach (XElement item in items)
                {
                    cellLines = this.GetDataSetStringArray(item.Attribute("cell").Value);
                    dr = dtSourceTable.NewRow();

                    // Every row's cell list must have at least as many entries as cols, or
                    // indexing throws.
                    for (int i = 0; i < cols.Count(); i++)
                    {
                        if (!string.IsNullOrEmpty(cols[i]))
                        {
                            dr[cols[i]] = cellLines[i];
                        }
                    }

                    dtSourceTable.Rows.Add(dr);
                }

                return dtSourceTable;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// To Convert Datatable to XElement Format
        /// </summary>
        /// <param name="dsetName">
        /// Name of the Datatable to be serialized
        /// </param>
        /// <param name="dTable">
        /// Datatable to be serialized as XElement
        /// </param>
        /// <returns>
        /// Serialized XML String from DataTable
        /// </returns>
        public XElement GetTableXML(string dsetName, DataTable dTable)
        {
            try
            {
                XElement dsetRow = null;
                XElement dset = new XElement(dsetName);


                string colList = string.Empty;
                foreach (DataColumn dcol in dTable.Columns)
                {
                    // Every name is followed by the separator, for example "Id[|]Name[|]".
                    // GetTable relies on the trailing empty entry that this produces.
                    colList += dcol.ColumnName + "[|]";
                }

                dset.Add(new XAttribute("col", colList));

                foreach (DataRow drow in dTable.Rows)
                {
                    dsetRow = new XElement("row");
                    // Values are written as text, so DBNull comes back as an empty string and
                    // typed columns come back as strings. A value that contains "[|]" would split
                    // into extra cells.
                    dsetRow.Add(new XAttribute("cell", this.GetDataSetStringConcat(drow.ItemArray)));
                    dset.Add(dsetRow);
                }

                return dset;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// To Serialize a Dictionary of datasets to XElement format
        /// </summary>
        /// <param name="dataSets">
        /// Dictionary containing different datasets to be serlialized
        /// </param>
        /// <returns>
        /// Serialized string of the datasets
        /// </returns>
        public XElement Serialize(Dictionary<string, DataSet> dataSets)
        {
            try
            {
                using (new FunctionTimer("Data Serialize Function"))
                {
                    string rowVal = string.Empty;

                    XElement dSetRoot = new XElement("datasets");

                    XElement cols = null;
                    XElement rows = null;

                    int tableIndex = 0;
                    DataSet dsetTable = null;

                    cols = new XElement("cols");
                    dSetRoot.Add(cols);
                    rows = new XElement("rows");
                    dSetRoot.Add(rows);

                    // The table with the most rows is written first because only the first table
                    // creates an item element per row. Every later table must have no more rows,
                    // or walking NextNode runs past the end. On a tie, the first one enumerated
                    // wins because the test is strict.
                    foreach (DataSet dset in dataSets.Values)
                    {
                        // Datasets named "FUNDACCOUNTS" are never written.
                        if (!dset.DataSetName.IsStringEqual("FUNDACCOUNTS") && dset.Tables[0].Rows.Count > tableIndex)
                        {
                            dsetTable = dset;
                            tableIndex = dsetTable.Tables[0].Rows.Count;
                        }
                    }
                    // When every table is empty, dsetTable stays null and GetDataSetXML writes
                    // nothing for it.
                    this.GetDataSetXML(cols, rows, true, dsetTable);

                    foreach (DataSet dset in dataSets.Values)
                    {
                        // Each table's name becomes an attribute name on "cols", so names must be
                        // unique and valid as XML names.
                        if (!dset.DataSetName.IsStringEqual("FUNDACCOUNTS") && dset != dsetTable)
                        {
                            this.GetDataSetXML(cols, rows, false, dset);
                        }
                    }

                    return dSetRoot;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// To Deserialize an XElement containing multiple datasets
        /// </summary>
        /// <param name="xmlDataSet">
        /// XElement containing multiple datasets
        /// </param>
        /// <returns>
        /// Dictionary of Datasets deseriallized from the XElement
        /// </returns>
        public Dictionary<string, DataSet> Deserialize(XElement xmlDataSet)
        {
            try
            {
                using (new FunctionTimer("Data DeSerialize Function"))
                {
                    Dictionary<string, DataSet> dSet = new Dictionary<string, DataSet>();

                    DataTable dtSourceTable = null;
                    DataSet dsSource = null;

                    XElement cols = xmlDataSet.Element("cols");
                    var items = xmlDataSet.Element("rows").Elements();

                    string[] tableCol = null;
                    string[] cols1 = null;

                    string xmlItemIndex = null;

                    DataRow dr = null;

                    foreach (XAttribute XDSet in cols.Attributes())
                    {
                        dsSource = new DataSet();
                        dtSourceTable = new DataTable(XDSet.Name.LocalName);
                        tableCol = this.GetDataSetStringArray(XDSet.Value);
                        // The last entry is the empty string after the trailing "[|]", so it is
                        // skipped.
                        for (int i = 0; i < tableCol.Count() - 1; i++)
                        {
                            dtSourceTable.Columns.Add(new DataColumn(tableCol[i]));
                        }

                        if (dtSourceTable.TableName.IsStringEqual("BALANCE"))
                        {
                            xmlItemIndex = "bl";
                        }
                        else if (dtSourceTable.TableName.IsStringEqual("GROUPS"))
                        {
                            xmlItemIndex = "gp";
                        }
                        else if (dtSourceTable.TableName.IsStringEqual("ACCOUNTS"))
                        {
                            xmlItemIndex = "ac";
                        }
                        else if (dtSourceTable.TableName.IsStringEqual("TYPES"))
                        {
                            xmlItemIndex = "ty";
                        }
                        else if (dtSourceTable.TableName.IsStringEqual("NETINCOME"))
                        {
                            xmlItemIndex = "ni";
                        }

                        foreach (XElement item in items)
                        {
                            // Items beyond a table's row count keep the empty attribute from
                            // CreateXMLDataItem. Because the first table has the most rows, each
                            // table's rows are a leading run of items, and the first empty one
                            // ends that table.
                            if (item.Attribute(xmlItemIndex).Value.Length == 0)
                            {
                                break;
                            }

                            cols1 = this.GetDataSetStringArray(item.Attribute(xmlItemIndex).Value);
                            dr = dtSourceTable.NewRow();

                            // Cells are matched by position with the column list written by
                            // GetDataSetXML. For BALANCE this is the column list after the
                            // excluded columns are removed.
                            for (int i = 0; i < tableCol.Count() - 1; i++)
                            {
                                dr[tableCol[i]] = cols1[i];
                            }

                            dtSourceTable.Rows.Add(dr);
                        }

                        dsSource.Tables.Add(dtSourceTable);
                        // The dictionary key is the table name, not the original DataSetName.
                        dSet.Add(XDSet.Name.LocalName, dsSource);
                    }

                    return dSet;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// To Convert a dataset into XML format
        /// </summary>
        /// <param name="rootColsElement">
        /// serialized element containing list of datasets with its
        /// columns
        /// </param>
        /// <param name="rootRowsElement">
        /// serialized element containing the values for the coresponding
        /// datasets and its columns
        /// </param>
        /// <param name="firstTable">
        /// if the dataset is the first serialize than a row is created
        /// </param>
        /// <param name="dSet">
        /// Dataset to be serialized into XML format
        /// </param>
        private void GetDataSetXML(XElement rootColsElement, XElement rootRowsElement, bool firstTable, DataSet dSet)
        {
            try
            {
                if (dSet != null)
                {
                    DataTable dTable = dSet.Tables[0];
                    bool firstElement = true;
                    XElement xmlRoot = null;

                    string columns = string.Empty;

                    bool isBalanceTable = false;
                    bool isGroupsTable = false;
                    bool isAccountsTable = false;
                    bool isTypesTable = false;
                    bool isNetIncomeTable = false;

                    string[] nonSerializeColumns = null;
                    List<string> actualColumns = new List<string>();

                    if (dTable.TableName.IsStringEqual("BALANCE"))
                    {
                        isBalanceTable = true;
                        nonSerializeColumns = this.GetNonSerializableColumn(isBalanceTable);
                    }
                    else if (dTable.TableName.IsStringEqual("GROUPS"))
                    {
                        isGroupsTable = true;
                    }
                    else if (dTable.TableName.IsStringEqual("ACCOUNTS"))
                    {
                        isAccountsTable = true;
                    }
                    else if (dTable.TableName.IsStringEqual("TYPES"))
                    {
                        isTypesTable = true;
                    }
                    else if (dTable.TableName.IsStringEqual("NETINCOME"))
                    {
                        isNetIncomeTable = true;
                    }

                    foreach (DataColumn col in dSet.Tables[0].Columns)
                    {
                        // The short-circuit means nonSerializeColumns, which is null for other
                        // tables, is only read for BALANCE.
                        if (!isBalanceTable || !nonSerializeColumns.Contains(col.ColumnName))
                        {
                            columns += col.ColumnName + "[|]";
                            actualColumns.Add(col.ColumnName);
                        }
                    }

                    rootColsElement.Add(new XAttribute(dTable.TableName, columns));

                    foreach (DataRow row in dTable.Rows)
                    {
                        // The first table creates one item per row. Later tables reuse those items
                        // in order, starting at the first one.
                        if (firstTable)
                        {
                            xmlRoot = this.CreateXMLDataItem();
                            rootRowsElement.Add(xmlRoot);
                        }
                        else if (firstElement)
                        {
                            xmlRoot = (XElement)rootRowsElement.FirstNode;
                            firstElement = false;
                        }
                        else
                        {
                            xmlRoot = (XElement)xmlRoot.NextNode;
                        }

                        if (isBalanceTable)
                        {
                            // Only the retained columns are written, in table order, so the cell
                            // list lines up with the column list written just above.
                            object[] configColumnValues = new object[actualColumns.Count];
                            for (int i = 0; i < actualColumns.Count; i++)
                            {
                                configColumnValues[i] = row[actualColumns[i]];
                            }
                            xmlRoot.SetAttributeValue("bl", this.GetDataSetStringConcat(configColumnValues));
                        }
                        else if (isGroupsTable)
                        {
                            xmlRoot.SetAttributeValue("gp", this.GetDataSetStringConcat(row.ItemArray));
                        }
                        else if (isAccountsTable)
                        {
                            xmlRoot.SetAttributeValue("ac", this.GetDataSetStringConcat(row.ItemArray));
                        }
                        else if (isTypesTable)
                        {
                            xmlRoot.SetAttributeValue("ty", this.GetDataSetStringConcat(row.ItemArray));
                        }
                        else if (isNetIncomeTable)
                        {
                            xmlRoot.SetAttributeValue("ni", this.GetDataSetStringConcat(row.ItemArray));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// To Create an XML element
        /// </summary>
        /// <returns>
        /// Created XML element
        /// </returns>
        private XElement CreateXMLDataItem()
        {
            // All five attributes start empty so that Deserialize can read every attribute on
            // every item and stop at an empty one.
            XElement xmlRoot = new XElement("item",
            new XAttribute("bl", string.Empty),
            new XAttribute("gp", string.Empty),
            new XAttribute("ac", string.Empty),
            new XAttribute("ty", string.Empty),
            new XAttribute("ni", string.Empty));

            return xmlRoot;
        }

        /// <summary>
        /// To Convert Object array to string
        /// </summary>
        /// <param name="values">
        /// Object Array to be Converted to string
        /// </param>
        /// <returns>
        /// String created from the object array
        /// </returns>
        public string GetDataSetStringConcat(object[] values)
        {
            // Starting from null means an empty array returns null, not an empty string. Each
            // value is followed by "[|]", for example {1,"x"} gives "1[|]x[|]". A null element
            // throws; DBNull gives "".
            string serializedValue = null;

            try
            {
                foreach (var item in values)
                {
                    serializedValue += item.ToString() + "[|]";
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }

            return serializedValue;
        }

        /// <summary>
        /// To Convert String and DeSerialize it to Array
        /// </summary>
        /// <param name="values">
        /// String of values concatenated by '[|]'
        /// </param>
        /// <returns>
        /// String array of the concatenated string
        /// </returns>
        public string[] GetDataSetStringArray(string values)
        {
            string[] deSerializedValue = null;

            try
            {
                // StringSplitOptions.None keeps empty entries: "a[|][|]b[|]" gives "a", "", "b",
                // "".
                deSerializedValue = values.Split(new[] { "[|]" }, StringSplitOptions.None);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }

            return deSerializedValue;
        }

        /// <summary>
        /// To get Columns that needs to be serialized and not within a
        /// dataset
        /// </summary>
        /// <param name="balance">
        /// To denote if the dataset being worked upon is
        /// a balance table
        /// </param>
        /// <returns>
        /// Columns to be serialized as element of XML and not within the
        /// dataset
        /// </returns>
        public string[] GetNonSerializableColumn(bool balance)
        {
            if (balance)
            {
                // These BALANCE columns are left out of the serialized form, so they are absent
                // after Deserialize.
                return new string[] { "FirstLevelIndex", "SecondLevelIndex", "SubGroupingAccoutType", "SubGroupingAccoutTypeDescription", "GroupingAccoutType", "GroupingIntID", "GroupingAccountClassIntID", "SubGroupingAccountClassName", "GroupingName", "SubGroupingIntID", "SubGroupingAccountClassIntID", "AD_UID", "AD_Description", "SubGroupingAccountClassAbbreviation", "AccountTypeSequence", "AccountClassSequence", "FirstLevelSequence", "SecondLevelSequence", "FundSequence", "FundCharID", "AccountCharNo1" };
            }

            // Every other table serializes all its columns.
            return null;
        }

        /// <summary>
        /// To Serialize a Dictionary of datasets to XElement format
        /// </summary>
        /// <param name="dataSets">
        /// Dictionary containing different datasets to be serlialized
        /// </param>
        /// <returns>
        /// Serialized string of the datasets
        /// </returns>
        public XElement SerializeCheckSum(Dictionary<string, DataSet> dataSets)
        {
            try
            {
                using (new FunctionTimer("Data Serialize Function"))
                {
                    string rowVal = string.Empty;

                    XElement dSetRoot = new XElement("datasets");

                    XElement table = null;
                    string checkSumValue = string.Empty;

                    // This writes one table element per dataset except "FUNDACCOUNTS", keyed by
                    // DataSetName, holding the checksum of its first table.
                    foreach (DataSet dset in dataSets.Values)
                    {
                        if (!dset.DataSetName.IsStringEqual("FUNDACCOUNTS"))
                        {

                            checkSumValue = GetChecksum(dset.Tables[0]);
                            table = new XElement("table");
                            dSetRoot.Add(table);
                            table.SetAttributeValue("name", dset.DataSetName);
                            table.SetAttributeValue("value", checkSumValue);
                        }
                    }

                    return dSetRoot;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// To generate the checksum value for each data table
        /// </summary>
        /// <param name="dTable">the dTable</param>
        /// <returns>the checksum value</returns>
        private static string GetChecksum(DataTable dTable)
        {
            try
            {
                string checkSumValue;
                // The DataTable is serialized to a temporary stream, and the checksum is taken
                // from those bytes. Any change to data, schema or table name changes the result.
                using (Stream stream = LargeStreamFactory.CreateStream(LargeStreamFactory.LargeStreamType.FileStream))
                {
                    DataContractSerializer datasetSerializer = new DataContractSerializer(typeof(DataTable));
                    var jsonWriter = XmlDictionaryWriter.CreateBinaryWriter(stream);
                    datasetSerializer.WriteObject(stream, dTable);
                    // Writing leaves the position at the end. Without rewinding, the hash would
                    // cover zero bytes.
                    stream.Position = 0;

                    // For example, a 16-byte hash "0A-1B-..." becomes 32 hex characters without
                    // dashes.
                    checkSumValue = BitConverter.ToString(new MD5CryptoServiceProvider().ComputeHash(stream)).Replace("-", String.Empty);
                }


                return checkSumValue;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Comparer use to compare Changeset Datarows
        /// </summary>
        private class MyDataRowComparer : IEqualityComparer<DataRow>
        {
            /// <summary>
            /// Check if 2 rowss are equal
            /// </summary>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <returns></returns>
            public bool Equals(DataRow x, DataRow y)
            {
                // The first three columns are checked before the rest, so every row must have at
                // least three columns. The column count comes from x's table, so y must have at
                // least as many columns.
                if (x[0].ToString() == y[0].ToString() && x[1].ToString() == y[1].ToString() && x[2].ToString() == y[2].ToString())
                {
                    for (int i = 3; i < x.Table.Columns.Count; i++)
                    {
                        if (x[i].ToString() != y[i].ToString())
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return false;
            }

            public int GetHashCode(DataRow obj)
            {
                Int32 hasCode = obj.ToString().GetHashCode();
                return hasCode;
            }

        }

        /// <summary>
        /// Comparer use to compare Changeset Datarows
        /// </summary>
        private class MyUnionDataRowComparer : IEqualityComparer<DataRow>
        {
            /// <summary>
            /// Check if 2 rowss are equal
            /// </summary>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <returns></returns>
            public bool Equals(DataRow x, DataRow y)
            {
                // The non-short-circuit & evaluates all three columns, and the result is the same
                // as with &&. Only these three columns form the key; other columns are ignored.
                if (x[0].ToString() == y[0].ToString() & x[1].ToString() == y[1].ToString() & x[2].ToString() == y[2].ToString())
                {

                    return true;

                }
                else
                {
                    return false;
                }
            }

            public int GetHashCode(DataRow obj)
            {
                Int32 hasCode = obj.ToString().GetHashCode();
                return hasCode;
            }

        }
    }
}
