/*
 * Reads a taxonomy XML file into nine sorted lookup tables of types and templates and serves them
 * by key. LoadData makes a TaxonomyData reader over the stored path, then runs the populate
 * methods in a fixed order, because later tables are built from earlier ones. Column, row and cell
 * types come first. Table types and cell constraints are built from those, then the row-column
 * matrix from column types, row types and constraints, then column, row and table templates. Each
 * populate step clears or creates its table, walks one XPath node list and keys each built object
 * by its type or name. Errors are traced and rethrown up to LoadData, which traces them and
 * returns false.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.DataAccess
{
    /// <summary>
    /// This class reads the taxonomy a workpaper must adhere to.
    /// </summary>
    internal sealed class TaxonomyDataAccess
    {

        /// <summary>
        /// Each table stays null until the first load. Later loads clear and refill the same
        /// instance, so a table already handed out by a getter shows the new contents.
        /// </summary>
        private SortedList<TableType, TaxonomyTableType> m_sortedListTableTypes;
        private SortedList<ColumnType, TaxonomyColumnType> m_sortedListColumnTypes;
        private SortedList<RowType, TaxonomyRowType> m_sortedListRowTypes;
        private SortedList<CellType, TaxonomyCellType> m_sortedListCellTypes;
        /// <summary>
        /// Keyed by column type, one entry for each rowColumnMatrix/column node.
        /// </summary>
        private SortedList<ColumnType, TaxonomyRowColumnMatrix> m_sortedListRowColumnMatrix;
        /// <summary>
        /// Keyed by the constraint's cellConstraint attribute. SortedList.Add throws on a duplicate
        /// key, which ends the whole load.
        /// </summary>
        private SortedList<string, TaxonomyCellConstraint> m_sortedListCellConstraints;
        /// <summary>
        /// Template tables are keyed by each template's Name, so two templates of one kind with the
        /// same name also end the load.
        /// </summary>
        private SortedList<string, TaxonomyRowTemplate> m_sortedListRowTemplates;
        private SortedList<string, TaxonomyColumnTemplate> m_sortedListColTemplates;
        private SortedList<string, TaxonomyTableTemplate> m_sortedListTableTemplates;







        /// <summary>
        /// Built by the static constructor through the parameterless constructor, so its path is
        /// empty until LoadData(string) is called on it.
        /// </summary>
        private static readonly TaxonomyDataAccess m_TaxonomyDAInstance;
        /// <summary>
        /// Path read by the parameterless LoadData; set by the path constructor or by
        /// LoadData(string).
        /// </summary>
        private string m_strXMLPath = string.Empty;
        /// <summary>
        /// Reader for the current file, replaced on every load. Each populate step queries it by
        /// XPath.
        /// </summary>
        private TaxonomyData m_TaxXMLData;

        /// <summary>
        /// Runs once, before the shared instance is first used.
        /// </summary>
        static TaxonomyDataAccess()
        {
            m_TaxonomyDAInstance = new TaxonomyDataAccess();
        }

        /// <summary>
        /// Default object
        /// </summary>
        public TaxonomyDataAccess()
        {

        }

        /// <summary>
        /// Only stores the path. Nothing is read until LoadData is called.
        /// </summary>
        public TaxonomyDataAccess(string strXMLPath)
        {
            m_strXMLPath = strXMLPath;
        }

        public static TaxonomyDataAccess TaxonomyDAInstance
        {
            get { return m_TaxonomyDAInstance; }
        }

        /// <summary>
        /// Stores the path and loads, timing the work under a label made of the quoted path. The
        /// new path is kept even when the load fails, so a later parameterless LoadData retries the
        /// same file.
        /// </summary>
        public bool LoadData(string strXMLPath)
        {
            bool bTimer = false;
            using (FunctionTimer functionTimer = new FunctionTimer("'" + strXMLPath + "'"))
            {
                m_strXMLPath = strXMLPath;
                bTimer = LoadData();
            }
            return bTimer;
        }

        /// <summary>
        /// Returns true only when all nine steps finish. Any exception is traced and gives false.
        /// Steps before the failing one keep their newly loaded contents, the failing table may be
        /// cleared or partly filled, and later tables keep whatever the previous load left in them.
        /// </summary>
        public bool LoadData()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    // Create an reference
                    m_TaxXMLData = new TaxonomyData(m_strXMLPath);

                    // Populate column types.
                    PopulateColumnTypes();

                    // Read in the row types
                    PopulateRowTypes();

                    // Read in the cell types
                    PopulateCellTypes();

                    // Populate table types
                    PopulateTableTypes();

                    // Populate cell constraints
                    PopulateCellConstraints();

                    // Read in the row column matrix
                    PopulateRowColumnMatrix();

                    // Read in the column templates
                    PopulateColTemplates();

                    // Read in the row templates
                    PopulateRowTemplates();

                    // Read in the table templates
                    PopulateTableTemplates();


                    // Reached only after every table has been rebuilt from the current file.
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Builds table types, each from its XML node plus the column and row type tables. Inside
        /// LoadData both are already filled by then, so the guard passes there.
        /// </summary>
        private void PopulateTableTypes()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    if (m_sortedListTableTypes == null)
                    {
                        m_sortedListTableTypes = new SortedList<TableType, TaxonomyTableType>();
                    }
                    else
                    {
                        m_sortedListTableTypes.Clear();
                    }

                    // If either table is missing, no table types are read, but the count of zero
                    // is still traced.
                    if (m_sortedListRowTypes != null && m_sortedListColumnTypes != null)
                    {

                        // Read all the table types
                        XmlNodeList nodeListTypes = m_TaxXMLData.GetSelectedNodeLists(@"/GaldalinTorreZaTaxonomy/tableTypes/tableType");
                        for (int i = 0; i < nodeListTypes.Count; i++)
                        {
                            XmlNode xmlNodeObject = nodeListTypes.Item(i);
                            TaxonomyTableType objType = new TaxonomyTableType(xmlNodeObject, m_sortedListColumnTypes, m_sortedListRowTypes);
                            // The key is the type parsed by TaxonomyTableType. A type repeated in
                            // the file throws here.
                            m_sortedListTableTypes.Add(objType.Type, objType);
                        }
                    }

                    GaldalinTrace.WriteLine(String.Format("{0} table types", m_sortedListTableTypes.Count));
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// First step of a load, with no dependency on other tables. Row and table structures later
        /// resolve column types against this table.
        /// </summary>
        private void PopulateColumnTypes()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    if (m_sortedListColumnTypes == null)
                    {
                        m_sortedListColumnTypes = new SortedList<ColumnType, TaxonomyColumnType>();
                    }
                    else
                    {
                        m_sortedListColumnTypes.Clear();
                    }

                    // Read all the column types
                    XmlNodeList nodeListTypes = m_TaxXMLData.GetSelectedNodeLists(@"/GaldalinTorreZaTaxonomy/columnTypes/columnType");
                    // Each columnType node becomes one entry. An empty node list leaves the table
                    // empty without error.
                    for (int i = 0; i < nodeListTypes.Count; i++)
                    {
                        XmlNode xmlNodeObject = nodeListTypes.Item(i);
                        TaxonomyColumnType objType = new TaxonomyColumnType(xmlNodeObject);
                        m_sortedListColumnTypes.Add(objType.Type, objType);
                    }

                    GaldalinTrace.WriteLine(String.Format("{0} column types", m_sortedListColumnTypes.Count));

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds row types from rowTypes/rowType nodes alone. Table types, the matrix and row
        /// templates depend on this table.
        /// </summary>
        private void PopulateRowTypes()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    if (m_sortedListRowTypes == null)
                    {
                        m_sortedListRowTypes = new SortedList<RowType, TaxonomyRowType>();
                    }
                    else
                    {
                        m_sortedListRowTypes.Clear();
                    }



                    XmlNodeList nodeListRowTypes = m_TaxXMLData.GetSelectedNodeLists(@"/GaldalinTorreZaTaxonomy/rowTypes/rowType");
                    for (int i = 0; i < nodeListRowTypes.Count; i++)
                    {
                        XmlNode xmlNodeObject = nodeListRowTypes.Item(i);
                        TaxonomyRowType objRowType = new TaxonomyRowType(xmlNodeObject);
                        // A repeated row type throws on Add and ends the load.
                        m_sortedListRowTypes.Add(objRowType.Type, objRowType);
                    }

                    GaldalinTrace.WriteLine(String.Format("{0} row types", m_sortedListRowTypes.Count));
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds cell types, which every cell constraint needs. TaxonomyCellConstraint looks up
        /// each child's cellType in this table with the indexer, so a type missing here throws
        /// KeyNotFoundException.
        /// </summary>
        private void PopulateCellTypes()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    if (m_sortedListCellTypes == null)
                    {
                        m_sortedListCellTypes = new SortedList<CellType, TaxonomyCellType>();
                    }
                    else
                    {
                        m_sortedListCellTypes.Clear();
                    }


                    XmlNodeList nodeListCellTypes = m_TaxXMLData.GetSelectedNodeLists(@"/GaldalinTorreZaTaxonomy/cellTypes/cellType");
                    for (int i = 0; i < nodeListCellTypes.Count; i++)
                    {
                        XmlNode xmlNodeObject = nodeListCellTypes.Item(i);
                        TaxonomyCellType objType = new TaxonomyCellType(xmlNodeObject);
                        m_sortedListCellTypes.Add(objType.Type, objType);
                    }
                    GaldalinTrace.WriteLine(String.Format("{0} cell types", m_sortedListCellTypes.Count));
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds one matrix entry per column from column types, row types and cell constraints. It
        /// must run after PopulateCellConstraints, or it would see an empty or outdated constraint
        /// table.
        /// </summary>
        private void PopulateRowColumnMatrix()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    if (m_sortedListRowColumnMatrix == null)
                    {
                        m_sortedListRowColumnMatrix = new SortedList<ColumnType, TaxonomyRowColumnMatrix>();
                    }
                    else
                    {
                        m_sortedListRowColumnMatrix.Clear();
                    }

                    if (m_sortedListColumnTypes != null && m_sortedListRowTypes != null && m_sortedListCellConstraints != null)
                    {
                        XmlNodeList nodeListCols = m_TaxXMLData.GetSelectedNodeLists(@"/GaldalinTorreZaTaxonomy/rowColumnMatrix/column");
                        for (int i = 0; i < nodeListCols.Count; i++)
                        {
                            XmlNode xmlNodeObject = nodeListCols.Item(i);
                            TaxonomyRowColumnMatrix rcMatrix = new TaxonomyRowColumnMatrix(xmlNodeObject, m_sortedListColumnTypes, m_sortedListRowTypes, m_sortedListCellConstraints);
                            // Keyed by the column type that the matrix object resolved, so two
                            // column nodes for the same type throw.
                            m_sortedListRowColumnMatrix.Add(rcMatrix.ColumnType.Type, rcMatrix);
                        }
                    }

                    GaldalinTrace.WriteLine(String.Format("{0} row column matrix", m_sortedListRowColumnMatrix.Count));

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds cell constraints against the cell type table, keyed by constraint name. An
        /// unknown or misspelled cellType in any child node aborts this step and the load.
        /// </summary>
        private void PopulateCellConstraints()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    if (m_sortedListCellConstraints == null)
                    {
                        m_sortedListCellConstraints = new SortedList<string, TaxonomyCellConstraint>();
                    }
                    else
                    {
                        m_sortedListCellConstraints.Clear();
                    }

                    if (m_sortedListCellTypes != null)
                    {
                        XmlNodeList nodeListColTemplates = m_TaxXMLData.GetSelectedNodeLists(@"/GaldalinTorreZaTaxonomy/cellConstraints/cellConstraint");
                        for (int i = 0; i < nodeListColTemplates.Count; i++)
                        {
                            XmlNode xmlNodeObject = nodeListColTemplates.Item(i);
                            TaxonomyCellConstraint colTemplateObj = new TaxonomyCellConstraint(xmlNodeObject, m_sortedListCellTypes);
                            m_sortedListCellConstraints.Add(colTemplateObj.CellConstraint, colTemplateObj);
                        }
                    }
                    GaldalinTrace.WriteLine(String.Format("{0} cell constraints", m_sortedListCellConstraints.Count));
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds column templates against column types, keyed by template name.
        /// </summary>
        private void PopulateColTemplates()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    if (m_sortedListColTemplates == null)
                    {
                        m_sortedListColTemplates = new SortedList<string, TaxonomyColumnTemplate>();
                    }
                    else
                    {
                        m_sortedListColTemplates.Clear();
                    }

                    if (m_sortedListColumnTypes != null)
                    {
                        XmlNodeList nodeListColTemplates = m_TaxXMLData.GetSelectedNodeLists(@"/GaldalinTorreZaTaxonomy/columnTemplates/columnTemplate");
                        for (int i = 0; i < nodeListColTemplates.Count; i++)
                        {
                            XmlNode xmlNodeObject = nodeListColTemplates.Item(i);
                            TaxonomyColumnTemplate colTemplateObj = new TaxonomyColumnTemplate(xmlNodeObject, m_sortedListColumnTypes);
                            m_sortedListColTemplates.Add(colTemplateObj.Name, colTemplateObj);
                        }
                    }
                    GaldalinTrace.WriteLine(String.Format("{0} column templates", m_sortedListColTemplates.Count));
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds row templates against row types, keyed by template name.
        /// </summary>
        private void PopulateRowTemplates()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    if (m_sortedListRowTemplates == null)
                    {
                        m_sortedListRowTemplates = new SortedList<string, TaxonomyRowTemplate>();
                    }
                    else
                    {
                        m_sortedListRowTemplates.Clear();
                    }

                    if (m_sortedListRowTypes != null)
                    {
                        XmlNodeList nodeListRowTemplates = m_TaxXMLData.GetSelectedNodeLists(@"/GaldalinTorreZaTaxonomy/rowTemplates/rowTemplate");
                        for (int i = 0; i < nodeListRowTemplates.Count; i++)
                        {
                            XmlNode xmlNodeObject = nodeListRowTemplates.Item(i);
                            TaxonomyRowTemplate rowTemplateObj = new TaxonomyRowTemplate(xmlNodeObject, m_sortedListRowTypes);
                            m_sortedListRowTemplates.Add(rowTemplateObj.Name, rowTemplateObj);
                        }
                    }

                    GaldalinTrace.WriteLine(String.Format("{0} row templates", m_sortedListRowTemplates.Count));

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds table templates from the column and row template tables, so it must stay the last
        /// step.
        /// </summary>
        private void PopulateTableTemplates()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    if (m_sortedListTableTemplates == null)
                    {
                        m_sortedListTableTemplates = new SortedList<string, TaxonomyTableTemplate>();
                    }
                    else
                    {
                        m_sortedListTableTemplates.Clear();
                    }

                    if (m_sortedListRowTemplates != null && m_sortedListColTemplates != null)
                    {
                        XmlNodeList nodeListTableTemplates = m_TaxXMLData.GetSelectedNodeLists(@"/GaldalinTorreZaTaxonomy/tableTemplates/tableTemplate");
                        for (int i = 0; i < nodeListTableTemplates.Count; i++)
                        {
                            XmlNode xmlNodeObject = nodeListTableTemplates.Item(i);
                            TaxonomyTableTemplate templateObj = new TaxonomyTableTemplate(xmlNodeObject, m_sortedListColTemplates, m_sortedListRowTemplates);
                            m_sortedListTableTemplates.Add(templateObj.Name, templateObj);
                        }
                    }

                    // Despite its wording, this message reports the number of table templates.
                    GaldalinTrace.WriteLine(String.Format("{0} template types", m_sortedListTableTemplates.Count));

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }



        /// <summary>
        /// Returns null when the type is not loaded. Before any load the table is null, so
        /// ContainsKey throws. That exception is traced and also gives null.
        /// </summary>
        public TaxonomyTableType GetTableByType(TableType typeTable)
        {
            try
            {
                if (m_sortedListTableTypes.ContainsKey(typeTable))
                {
                    return m_sortedListTableTypes[typeTable];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// Same null-on-miss rule as GetTableByType, looked up by the matrix's column type key.
        /// </summary>
        public TaxonomyRowColumnMatrix GetRowColumnMatrix(ColumnType typeCol)
        {
            try
            {
                if (m_sortedListRowColumnMatrix.ContainsKey(typeCol))
                {
                    return m_sortedListRowColumnMatrix[typeCol];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }


        /// <summary>
        /// These getters return the live table, or null before the first load. A caller that
        /// changes the returned table changes what every later lookup sees.
        /// </summary>
        public SortedList<TableType, TaxonomyTableType> GetTableTypes()
        {
            return m_sortedListTableTypes;
        }

        public SortedList<ColumnType, TaxonomyColumnType> GetColumnTypes()
        {
            return m_sortedListColumnTypes;
        }

        public SortedList<RowType, TaxonomyRowType> GetRowTypes()
        {
            return m_sortedListRowTypes;
        }

        public SortedList<CellType, TaxonomyCellType> GetCellTypes()
        {
            return m_sortedListCellTypes;
        }

        public SortedList<string, TaxonomyColumnTemplate> GetColumnTemplates()
        {
            return m_sortedListColTemplates;
        }

        public SortedList<string, TaxonomyRowTemplate> GetRowTemplates()
        {
            return m_sortedListRowTemplates;
        }

        public SortedList<string, TaxonomyTableTemplate> GetTableTemplates()
        {
            return m_sortedListTableTemplates;
        }
    }
}
