/*
 * Builds a report instance XML from a report definition XML, a parameter element and a data
 * source: header rows, body columns, body rows and cells, then the data sets. BuildReport runs the
 * steps in a fixed order because later ones read what earlier ones wrote, such as the sum table,
 * the last column header row and the dynamic columns. Body rows come from a recursive walk over
 * definition elements, and every binding is resolved by EvaluateExpression, which dispatches on a
 * text prefix or asks the data source. Totals, their source tags, visible-row counters and cached
 * cell lists are shared across that walk.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Galdalin.TrialBalance.Reports.Engine
{
    /// <summary>
    /// Holds the state of one build at a time: BuildReport fills it, ReportOutputXML or
    /// GetReportOutputXML hands back the result, and Reset empties the working collections.
    /// previousTagValue is cleared by neither BuildReport nor Reset, so it carries over between
    /// builds on the same instance.
    /// </summary>
    public class ReportEngine : Galdalin.TrialBalance.Reports.Interfaces.IReportEngine
    {

        #region Privae and Public Members

        /// <summary>
        /// Set only as the last step of a successful BuildReport, to the instance document root; if
        /// any step throws, it keeps whatever value it had before the call, which is null on a
        /// fresh instance.
        /// </summary>
        public XElement ReportOutputXML;

        /// <summary>
        /// Container for the report defination xml.
        /// </summary>
        public ReportDefinitionXML DefinitionXML;

        /// <summary>
        /// Container for report instance xml.
        /// </summary>
        public ReportInstanceXML InstanceXML;

        /// <summary>
        /// Container for report parameters.
        /// </summary>
        public XElement ReportParameter;

        /// <summary>
        /// Repoirt Data Provider
        /// </summary>
        public Interfaces.IDataSource ReportEngineData;

        /// <summary>
        /// DataTable used to maintain the addToSum variables.
        /// </summary>
        private DataTable SumDataTable;

        /// <summary>
        /// Dictionary to maintain visiblerowcount variable.
        /// </summary>
        private Dictionary<string, int> VisibleRowCount;

        /// <summary>
        /// List<string> used to maintain all used tag value.
        /// </summary>
        private List<string> allTagKeys = null;

        /// <summary>
        /// Tag of the most recently built body row; the next row takes it as its ptag. While it is
        /// empty, ProcessBodyElement seeds it from LastProcessedRow, which after ProcessColumns is
        /// the Col_Header_2 row.
        /// </summary>
        private string previousTagValue = string.Empty;

        /// <summary>
        /// List to hold Dynamic cells
        /// </summary>
        private IEnumerable<XElement> dynamicColumns = null;

        /// <summary>
        /// Filled on the first VARIANCETHRESHOLD dynamicCells element with a deferred query over
        /// the children of the usercolumns parameter; later rows reuse the query, so it is run
        /// again against ReportParameter on each enumeration.
        /// </summary>
        private IEnumerable<XElement> dynamicColumnsVariance = null;

        /// <summary>
        /// Row that the next body row links to: the new row's tag is written into its ntag.
        /// ProcessColumns sets it to Col_Header_2, and each row built in ProcessBodyElement
        /// replaces it, even a row that skipdisplay later leaves out of the output.
        /// </summary>
        private XElement LastProcessedRow;

        /// <summary>
        /// dicitionary to maintain tag name for sum formula.
        /// </summary>
        private Dictionary<string, StringBuilder> SumFormula;
        /// <summary>
        /// Rows processed
        /// </summary>
        public long RowCount;

        /// <summary>
        /// Keyed by the raw tag attribute text of a definition row, not by the evaluated tag, so
        /// every data row produced from one definition row reuses the cell list prepared the first
        /// time. Two definition rows whose tag text is identical share whichever list was built
        /// first.
        /// </summary>
        private Dictionary<string, List<XElement>> m_CellDefList = null;

        /// <summary>
        /// Set only by the five-argument BuildReport; the four-argument overload leaves it as it
        /// was, which is false on a new instance. ProcessParameters reads it to decide whether the
        /// whole parameter element is copied into the instance document.
        /// </summary>
        private bool m_MergeParamXML;

        #endregion Privae and Public Members

        #region Public Methods

        /// <summary>
        /// Four-argument build: resets per-run collections, wraps the definition, creates an empty
        /// instance document, then runs definition properties, header, columns and rows, and data
        /// sets in that order. Parameters come first because ProcessParameters creates
        /// SumDataTable, and ProcessColumns precedes ProcessRows because it sets LastProcessedRow
        /// and writes the dynamic columns that cell processing looks up. Any exception ends the
        /// build and is shown in a message box instead of reaching the caller.
        /// </summary>
        public void BuildReport(string reportDefinationName, XElement definitionXML, XElement reportParams, Interfaces.IDataSource reportEngineData)
        {
            try
            {
                // RowCount and the dictionaries are recreated for every build so totals and
                // counters from an earlier report do not leak in; m_MergeParamXML is not touched
                // here.
                RowCount = 0;
                SumFormula = new Dictionary<string, StringBuilder>();
                VisibleRowCount = new Dictionary<string, int>();
                DefinitionXML = new ReportDefinitionXML(definitionXML, reportDefinationName);
                InstanceXML = new ReportInstanceXML();
                m_CellDefList = new Dictionary<string, List<XElement>>();
                ReportEngineData = reportEngineData;
                ReportParameter = reportParams;
            
                ProcessDefinitionProperties();
                ProcessHeader();
                ProcessRowsAndColumns();
                AttachDataSet();

                // Reached only when every step above completed, so a failed build leaves
                // ReportOutputXML unchanged.
                ReportOutputXML = InstanceXML.ReportInstanceDoc;
            }
            catch (Exception ex)
            {
                // The exception text, which from ToString includes its stack trace, goes to a
                // modal dialog and the method returns normally, so a caller can detect failure
                // only through ReportOutputXML.
                MessageBox.Show("Error while Building Report : " + ex, "Ledger Report Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same pipeline as the four-argument overload, with mergerParamXML stored first so
        /// ProcessParameters can append the parameter element to the instance document.
        /// </summary>
        public void BuildReport(string reportDefinationName, XElement definitionXML, XElement reportParams, Interfaces.IDataSource reportEngineData, bool mergerParamXML)
        {
            try
            {
                RowCount = 0;
                m_MergeParamXML = mergerParamXML;
                SumFormula = new Dictionary<string, StringBuilder>();
                VisibleRowCount = new Dictionary<string, int>();
                DefinitionXML = new ReportDefinitionXML(definitionXML, reportDefinationName);
                InstanceXML = new ReportInstanceXML();
                m_CellDefList = new Dictionary<string, List<XElement>>();
                ReportEngineData = reportEngineData;
                ReportParameter = reportParams;

                ProcessDefinitionProperties();
                ProcessHeader();
                ProcessRowsAndColumns();
                AttachDataSet();

                ReportOutputXML = InstanceXML.ReportInstanceDoc;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while Building Report : " + ex, "Ledger Report Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Empties and drops the sum table, visible-row counters, tag list, sum formulas and
        /// cell-definition cache, and forgets the cached dynamic column queries so the next build
        /// queries them again; the instance XML and ReportOutputXML stay as they are. BuildReport
        /// recreates the collections it uses before using them.
        /// </summary>
        public void Reset()
        {
            // Each collection is emptied before its field is dropped, so any other holder of the
            // same reference also sees it empty.
            if (SumDataTable != null)
            {
                SumDataTable.Clear();
                SumDataTable = null;
            }
            if (VisibleRowCount != null)
            {
                VisibleRowCount.Clear();
                VisibleRowCount = null;
            }
            if (allTagKeys != null)
            {
                allTagKeys.Clear();
                allTagKeys = null;
            }
            dynamicColumns = null;
            dynamicColumnsVariance = null;
            if (SumFormula != null)
            {
                SumFormula.Clear();
                SumFormula = null;
            }
            if (m_CellDefList != null)
            {
                m_CellDefList.Clear();
                m_CellDefList = null;
            }
        }

        /// <summary>
        /// Returns the same reference as ReportOutputXML, which is null before the first successful
        /// build.
        /// </summary>
        public XElement GetReportOutputXML()
        {
            return ReportOutputXML;
        }

        #endregion Public methods

        #region Private Methods

        /// <summary>
        /// This method builds the instance document from the definition file fragment.
        /// </summary>
        private void ProcessDefinitionProperties()
        {
            try
            {
                // ProcessParameters runs first because it creates SumDataTable, which the sum
                // elements met during row processing rely on; ProcessCommonSettings has an empty
                // body.
                ProcessParameters();
                ProcessCommonSettings();
                ProcessOtherProperties();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Copies the parameter element's name attribute onto the instance root, optionally appends
        /// the whole parameter element, then creates SumDataTable and lets the data source define
        /// it. DeclareSumVariable, AddToSumVariable and GetSumVariable look rows up with Rows.Find,
        /// which needs the table to have a primary key, and the code writes total names into its
        /// SumVariableName column.
        /// </summary>
        public void ProcessParameters()
        {
            if(ReportParameter.Attribute("name") != null)
            {
                InstanceXML.ReportInstanceDoc.Add(new XAttribute("name", ReportParameter.Attribute("name").Value));
            }

            if (m_MergeParamXML)
            {
                InstanceXML.ReportInstanceDoc.Add(ReportParameter);
            }
            // A new table per build; every column the data source adds here other than
            // SumVariableName becomes a field that AddToSumVariable accumulates.
            SumDataTable = new DataTable();
            ReportEngineData.BuildSumDataTable(SumDataTable);
        }

        private void ProcessCommonSettings()
        {
        }

        /// <summary>
        /// Appends each property element of the definition's properties section to the body
        /// properties of the instance.
        /// </summary>
        private void ProcessOtherProperties()
        {
            InstanceXML.LayoutBodyPart.Element("properties").Add(DefinitionXML.ReportDefinitionPart.Element("properties").Elements("property"));
        }

        /// <summary>
        /// Appends the XML of all data sets held by the data source to the instance data part;
        /// BuildReport calls it last, after rows have been built from those data sets.
        /// </summary>
        public void AttachDataSet()
        {
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                InstanceXML.DataPart.Add(ReportEngineData.GetAllDataSetsXML());
            }
        }

        /// <summary>
        /// Builds the header area: header columns first, since their count bounds every header row,
        /// then header properties, then one instance row per headerItem. Cells are numbered from 1;
        /// a dynamic child expands into one cell per remaining column, taking values from the
        /// usercolumns parameter, and rows without a dynamic child are padded with placeholder
        /// cells up to the column count. Example: with 6 header columns and a headerItem holding
        /// two static cells, cells 1 and 2 carry bindings and cells 3 to 6 get v=cellHeaderEmpty.
        /// </summary>
        private void ProcessHeader()
        {
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                XMLHelper xmlHelper = new XMLHelper();
                int noOfColumns;

                // No need to process default columns, So get it directly from report definition
                noOfColumns = ProcessHeaderColumns();

                ProcessHeaderProperties();

                // Each headerItem becomes one instance row; its child elements are its cells, read
                // in document order.
                IEnumerable<XElement> DefinitionHeaderRows = DefinitionXML.HeaderPart.Element("layout").Element("headerItems").Elements("headerItem");
                XElement InstanceHeaderRows = InstanceXML.LayoutHeaderPart.Element("rows");

                // Parse Header rows and bind it with data
                foreach (XElement DefHeaderRow in DefinitionHeaderRows)
                {
                    XElement InstanceHeaderRow = xmlHelper.CreateXelement("row");
                    // The definition's rowStyle becomes the instance row's style; tag is copied
                    // under the same name.
                    xmlHelper.CopyAttribute(DefHeaderRow, InstanceHeaderRow, "rowStyle", "style");
                    xmlHelper.CopyAttribute(DefHeaderRow, InstanceHeaderRow, "tag", "tag");
                    // Header rows have no data rows, so any hidecondition here can only compare
                    // expressions that need no current or parent row, such as literals or
                    // settings.
                    EvaluateHideCondition(DefHeaderRow, InstanceHeaderRow, null, null);

                    // i is the next column position and is shared by static cells and the dynamic
                    // expansion, so positions stay consecutive across both.
                    int i = 1;
                    bool isDynamic = false;

                    foreach (XElement cell in DefHeaderRow.Elements())
                    {
                        // Check for any dynmaic sections and handle it properly.
                        if (Galdalin.TrialBalance.Reports.CommonLibrary.Extensions.IsStringEqual(cell.Name.LocalName, "dynamic"))
                        {
                            // The dynamic cell fills every position from i to noOfColumns, so
                            // cells written after it in the same headerItem get positions beyond
                            // noOfColumns. Example: i=3 and noOfColumns=6 gives cells at columns
                            // 3, 4, 5 and 6.
                            for (int counter = i; counter <= noOfColumns; counter++)
                            {
                                XElement instanceCell = xmlHelper.CreateXelement("cell");
                                xmlHelper.AddAttribute(instanceCell, "col", i.ToString());
                                xmlHelper.CopyAttribute(cell, instanceCell, "styleoverride", "styleoverride");
                                // The binding names an attribute of a usercolumns entry;
                                // GetFundDetails picks the entry at position counter minus 3, so
                                // column 3 reads the first entry.
                                string cellValue = GetFundDetails(cell.GetBindingAttributeValue(), counter);
                                xmlHelper.AddAttribute(instanceCell, "v", cellValue);
                                InstanceHeaderRow.Add(instanceCell);
                                i++;
                            }
                            // Marks the row so the padding loop below adds nothing, since the
                            // expansion already reached noOfColumns.
                            isDynamic = true;
                        }
                        else
                        {
                            // Each non-dynamic child becomes one cell at the next position, with
                            // its binding resolved without data rows.
                            XElement instanceCell = xmlHelper.CreateXelement("cell");
                            xmlHelper.AddAttribute(instanceCell, "col", i.ToString());
                            xmlHelper.CopyAttribute(cell, instanceCell, "styleoverride", "styleoverride");
                            // ProcessBindingAttrib returns an f or v attribute, or null when the
                            // cell has no binding, in which case Add ignores it and the cell keeps
                            // only col and styleoverride.
                            instanceCell.Add(ProcessBindingAttrib(cell));
                            InstanceHeaderRow.Add(instanceCell);
                            i++;
                        }
                    }
                   
                    if(!isDynamic)
                    {   
                        // Pads from the first unused position up to noOfColumns; when i is already
                        // past noOfColumns the loop runs zero times.
                        for (int counter = i; counter <= noOfColumns; counter++)
                        {
                            XElement cell = new XElement("cell", new XAttribute("col", counter.ToString()), new XAttribute("v", "cellHeaderEmpty"));
                            InstanceHeaderRow.Add(cell);
                        }                       
                        
                    }
                    InstanceHeaderRows.Add(InstanceHeaderRow);
                }
            }
        }

        /// <summary>
        /// Columns are processed before rows because row cells read dynamic columns from the
        /// instance column list and the first body row links to the last column header row.
        /// </summary>
        private void ProcessRowsAndColumns()
        {
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                ProcessColumns();

                ProcessRows();
            }
        }

        /// <summary>
        /// Walks each top-level rowSetReference with no data context, no foreach row list and an
        /// empty tag prefix, writing rows straight into the body rows part.
        /// </summary>
        private void ProcessRows()
        {
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                if (DefinitionXML.RowsPart != null)
                {
                    // Only rowSetReference children of the rows part are walked; other element
                    // names there are ignored.
                    IEnumerable<XElement> ProductionRowsElements = DefinitionXML.RowsPart.Elements("rowSetReference");
                    GaldalinTrace.WriteLine("Processing " + ProductionRowsElements.Count().ToString() + " rows...");
                    int processed = 0;
                    foreach (XElement RowSetReference in ProductionRowsElements)
                    {
                        ProcessBodyElement(RowSetReference, null, InstanceXML.LayoutBodyRowsPart, null, string.Empty, null, null);
                        // Progress is counted per top-level reference, not per emitted row, so a
                        // trace line appears after every 1000 references.
                        if(++processed % 1000 == 0)
                        {
                            GaldalinTrace.WriteLine(processed.ToString() + " rows processed");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each child of the body columns definition, appends instance columns (static ones for
        /// staticColumns, static then dynamic for compoundColumnSetReference, none for other names)
        /// and then four layout rows: two hidden metadata rows and two column name rows. The four
        /// rows are built inside the loop, so a definition with several column children gets the
        /// set repeated, each covering every instance column written so far.
        /// </summary>
        private void ProcessColumns()
        {
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                try
                {
                    XMLHelper xmlHelper = new XMLHelper();
                    XElement DefinitionColumnsElement = DefinitionXML.LayoutPart.Element("body").Element("columns");
                    XElement InstanceColumnElement = InstanceXML.LayoutBodyPart.Element("columns");

                    foreach (XElement DefinitionColumn in DefinitionColumnsElement.Elements())
                    {
                        switch (DefinitionColumn.Name.LocalName)
                        {
                            case "compoundColumnSetReference":
                                // Get Compound Column Set
                                string compoundColumnSetName = DefinitionColumn.GetNameAttributeValue();
                                // Resolves the named compound set from the definition; its
                                // staticColumns and dynamicColumns children supply the two halves
                                // of the column list.
                                XElement compoundColumnSet = DefinitionXML.GetCompoundColumnSet(compoundColumnSetName);


                                // Get Static Columns
                                List<XElement> staticColumnSet = DefinitionXML.GetStaticColumns(compoundColumnSet.Element("staticColumns").Element("staticColumnSetReference"));
                                // Static columns always start at position 1; the returned value is
                                // the next free position, where dynamic columns continue.
                                int columnpos = ProcessStaticColumns(staticColumnSet, InstanceColumnElement);

                                // Process Dynamic Column Sets                                    
                                columnpos = ProcessDynamicColumns(columnpos, compoundColumnSet, InstanceColumnElement);
                                break;

                            case "staticColumns":
                                // Get Static Columns
                                List<XElement> colSet = DefinitionXML.GetStaticColumns(DefinitionColumn.Element("staticColumnSetReference"));
                                ProcessStaticColumns(colSet, InstanceColumnElement);
                                break;
                        }

                        //Add Column metadata rows
                        XElement ColumnMetadataRow1 = xmlHelper.CreateXelement("row");
                        xmlHelper.AddAttribute(ColumnMetadataRow1, "tag", "Col_Metadata_row_1");
                        xmlHelper.AddAttribute(ColumnMetadataRow1, "fulltag", "Col_Metadata_row_1");
                        xmlHelper.AddAttribute(ColumnMetadataRow1, "ptag", string.Empty);
                        xmlHelper.AddAttribute(ColumnMetadataRow1, "ntag", "Col_Metadata_row_2");
                        xmlHelper.AddAttribute(ColumnMetadataRow1, "hideRow", "True");
                        xmlHelper.AddAttribute(ColumnMetadataRow1, "style", "ColumnMetadataRow");

                        XElement ColumnMetadataRow2 = xmlHelper.CreateXelement("row");
                        xmlHelper.AddAttribute(ColumnMetadataRow2, "tag", "Col_Metadata_row_2");
                        xmlHelper.AddAttribute(ColumnMetadataRow2, "fulltag", "Col_Metadata_row_2");
                        xmlHelper.AddAttribute(ColumnMetadataRow2, "ptag", "Col_Metadata_row_1");
                        xmlHelper.AddAttribute(ColumnMetadataRow2, "ntag", "Col_Header_1");
                        xmlHelper.AddAttribute(ColumnMetadataRow2, "hideRow", "True");
                        xmlHelper.AddAttribute(ColumnMetadataRow2, "style", "ColumnMetadataRow");

                        // Add Column Name rows
                        XElement ColumnNameRow1 = xmlHelper.CreateXelement("row");
                        xmlHelper.AddAttribute(ColumnNameRow1, "tag", "Col_Header_1");
                        xmlHelper.AddAttribute(ColumnNameRow1, "fulltag", "Col_Header_1");
                        xmlHelper.AddAttribute(ColumnNameRow1, "ptag", "Col_Metadata_row");
                        xmlHelper.AddAttribute(ColumnNameRow1, "ntag", "Col_Header_2");
                        // Both column name rows take their style from the columnHeaders element of
                        // the layout definition.
                        xmlHelper.CopyAttribute(DefinitionXML.LayoutPart.Element("columnHeaders"), ColumnNameRow1, "style", "style");

                        XElement ColumnNameRow2 = xmlHelper.CreateXelement("row");
                        xmlHelper.AddAttribute(ColumnNameRow2, "tag", "Col_Header_2");
                        xmlHelper.AddAttribute(ColumnNameRow2, "fulltag", "Col_Header_2");
                        xmlHelper.AddAttribute(ColumnNameRow2, "ptag", "Col_Header_1");
                        xmlHelper.CopyAttribute(DefinitionXML.LayoutPart.Element("columnHeaders"), ColumnNameRow2, "style", "style");
                        // Col_Header_2 is left without an ntag here; the first body row fills it
                        // in and takes Col_Header_2 as its ptag.
                        LastProcessedRow = ColumnNameRow2;

                        // Cells are numbered by each column's order in the instance column list,
                        // not by its pos attribute. Metadata row 2 gets each column's tag,
                        // Col_Header_1 its header text and Col_Header_2 its PeriodEndDate;
                        // metadata row 1 gets no cells.
                        int metaDataLoopCounter = 1;
                        foreach (XElement columnElement in InstanceColumnElement.Elements())
                        {
                            CreateCellForColumnMetadataRow(metaDataLoopCounter, ColumnMetadataRow2, columnElement);
                            CreateCellForColumnHeader(metaDataLoopCounter, ColumnNameRow1, columnElement, true);
                            CreateCellForColumnHeader(metaDataLoopCounter, ColumnNameRow2, columnElement, false);
                            metaDataLoopCounter++;
                        }

                        // Appended in chain order ahead of any body rows, since ProcessRows runs
                        // after this method.
                        InstanceXML.LayoutBodyRowsPart.Add(ColumnMetadataRow1);
                        InstanceXML.LayoutBodyRowsPart.Add(ColumnMetadataRow2);

                        InstanceXML.LayoutBodyRowsPart.Add(ColumnNameRow1);
                        InstanceXML.LayoutBodyRowsPart.Add(ColumnNameRow2);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is written to the trace before it propagates to BuildReport's
                    // handler.
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Adds one cell at columnpos whose v is the column's tag, or empty text when the column or
        /// its tag is absent; these values label the columns in the hidden metadata row.
        /// </summary>
        private void CreateCellForColumnMetadataRow(int columnpos, XElement instanceColumnMetadataRowElement, XElement columnElement)
        {
            try
            {
                XMLHelper xmlHelper = new XMLHelper();
                XElement instanceCellElement = xmlHelper.CreateXelement("cell");
                xmlHelper.AddAttribute(instanceCellElement, "col", columnpos.ToString());

                string columnnameValue = string.Empty;
                if (columnElement != null)
                {
                    if (columnElement.Attribute("tag") != null)
                    {
                        columnnameValue = columnElement.Attribute("tag").Value;
                    }
                    else
                    {
                        columnnameValue = string.Empty;
                    }
                }
                else
                {
                    columnnameValue = string.Empty;
                }

                xmlHelper.AddAttribute(instanceCellElement, "v", columnnameValue);
                instanceColumnMetadataRowElement.Add(instanceCellElement);
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Recursive dispatcher for body definition elements. dataContext is the current DataRow,
        /// parentDataContext the row of the enclosing foreach, foreachRows collects rows built in
        /// the current foreach iteration so one hidecondition can hide them together, and
        /// appendToChildTag is the pipe-separated tag prefix built up by nested foreach elements.
        /// Element names other than the handled cases are ignored.
        /// </summary>
        private void ProcessBodyElement(XElement definitionContext, Object dataContext, XElement instanceContext, List<XElement> foreachRows, string appendToChildTag, Object parentDataContext, List<string> operatorExpressions)
        {
            try
            {
                string definitionTagName = definitionContext.Name.LocalName;

                switch (definitionTagName)
                {
                    // A rowSetReference names a rowSet under the shared components; its layout
                    // children are processed in order with the same context, except that the
                    // parent row is not passed on.
                    case "rowSetReference":
                        {
                            //add row set to definition context
                            string rowSetReferenceName = definitionContext.GetNameAttributeValue();

                            // Evaluate conditional element
                            if (EvaluateRowSetReferenceCondition(definitionContext))
                            {
                                // Load Data 
                                XElement DefinitionRowSetLayout = DefinitionXML.SharedComponentsPart.Element("rowSets").Elements("rowSet").FirstOrDefault(pred => pred.GetNameAttributeValue().IsStringEqual(rowSetReferenceName));

                                // A name with no matching rowSet produces nothing, as does a
                                // conditional that evaluates false.
                                if (DefinitionRowSetLayout != null)
                                {
                                    foreach (XElement rowSetLayoutElement in DefinitionRowSetLayout.Element("layout").Elements())
                                    {
                                        ProcessBodyElement(rowSetLayoutElement, dataContext, instanceContext, foreachRows, appendToChildTag, null, operatorExpressions);
                                    }
                                }
                            }

                        }
                        break;

                    // foreach evaluates its binding against the current and parent rows and
                    // iterates only when the result is a sequence of DataRow; a single row, text
                    // or null yields no output.
                    case "foreach":
                        {
                            DataRow dataRow = dataContext as System.Data.DataRow;
                            string dataContextBindingValue = definitionContext.GetBindingAttributeValue();
                            object data = EvaluateExpression(dataContextBindingValue, dataRow, parentDataContext as DataRow).Value;

                            if (data is System.Collections.Generic.IEnumerable<DataRow>)
                            {
                                // tempAppendToChildTag keeps the incoming prefix so each iteration
                                // builds its prefix from it, not from the previous iteration's
                                // value. Example: prefix A| and an appendtochildtag value of B
                                // give A|B| for that iteration's children.
                                string tempAppendToChildTag = appendToChildTag;
                                foreach (DataRow rowData in data as System.Collections.Generic.IEnumerable<DataRow>)
                                {
                                    if (definitionContext.Attribute("appendtochildtag") != null)
                                    {
                                        string addTagbinding = definitionContext.Attribute("appendtochildtag").Value;
                                        // The appendtochildtag expression sees the iterated row as
                                        // current and the foreach's own data row as parent; only a
                                        // Text result changes the prefix.
                                        ResultData resultData = EvaluateExpression(addTagbinding, rowData, dataRow);
                                        if (resultData != null && resultData.Type == ResulDataType.Text)
                                        {
                                            appendToChildTag = tempAppendToChildTag + resultData.Value.ToString() + "|";
                                        }
                                    }

                                    IEnumerable<XElement> DefinitionRows = definitionContext.Elements();
                                    // A fresh list per iteration, so the foreach hidecondition
                                    // below applies only to rows this iteration produced,
                                    // including rows reached through nested rowSetReference
                                    // elements.
                                    foreachRows = new List<XElement>();
                                    foreach (XElement DefinitionRow in DefinitionRows)
                                    {
                                        // Children see the iterated row as their data and the row
                                        // that was current outside the foreach as their parent.
                                        ProcessBodyElement(DefinitionRow, rowData, instanceContext, foreachRows, appendToChildTag, dataRow, operatorExpressions);
                                    }
                                    // The foreach element's hidecondition is evaluated once per
                                    // iteration against the iterated row; when true it marks every
                                    // row in the list hidden, and when false it adds one to the
                                    // named visible-row counter, once per iteration rather than
                                    // once per row.
                                    EvaluateHideCondition(definitionContext, foreachRows, rowData, dataRow);
                                }
                            }
                        }
                        break;

                    // A sum element starts a named total: it creates or resets the row in
                    // SumDataTable and clears the list of tags that fed it, so totals restart each
                    // time the element is met.
                    case "sum":
                        {
                            XAttribute sumNameAttribure = definitionContext.Attribute("name");
                            if (sumNameAttribure != null)
                            {
                                DeclareSumVariable(sumNameAttribure.Value);
                                DeclareSumFormula(sumNameAttribure.Value);
                            }
                        }
                        break;

                    case "visiblerowcount":
                        {
                            XAttribute nameAttribure = definitionContext.Attribute("name");
                            if (nameAttribure != null)
                            {
                                // Counter names are trimmed and upper-cased, the same
                                // normalisation used by addToVisibleRowCount and
                                // VISIBLEROWCOUNT[...] lookups, so they match regardless of case.
                                string key = nameAttribure.Value.Trim().ToUpper();
                                // Declaring a counter that already exists sets it back to 0.
                                if (!VisibleRowCount.ContainsKey(key))
                                {
                                    VisibleRowCount.Add(key, 0);
                                }
                                else
                                {
                                    VisibleRowCount[key] = 0;
                                }
                            }
                        }
                        break;
                    case "add":
                        {
                            string bindingValue = definitionContext.GetBindingAttributeValue();

                            // As DataContext is passed by value, so use it to SET value using binding.
                            DataRow row = null;

                            if (bindingValue != string.Empty)
                            {
                                ResultData ret = EvaluateExpression(bindingValue, dataContext as DataRow, parentDataContext as DataRow);
                                if (ret != null && ret.Value != null && ret.Value is DataRow)
                                {
                                    row = ret.Value as DataRow;
                                }
                            }

                            if (row == null)
                            {
                                row = dataContext as DataRow;
                            }
                        }
                        break;
                    // A row element produces one instance row when displayafter allows it: its tag
                    // is evaluated against the data, it is linked to the previous row, it feeds
                    // any declared totals, its hidecondition and cells are evaluated, and it is
                    // added to the output unless skipdisplay matches.
                    case "row":
                        {
                            string displayAfter = String.Empty;
                            string[] skipdisplay = null;

                            // displayafter has the form value:column; for example Y:IsTotal shows
                            // the row only when the current data row's IsTotal column, as text,
                            // equals Y.
                            if (definitionContext.Attribute("displayafter") != null)
                            {
                                displayAfter = definitionContext.Attribute("displayafter").Value;
                            }

                            // skipdisplay is a semicolon list of value:column pairs; a match on
                            // any pair keeps the row out of the output but it is still counted,
                            // feeds totals and becomes LastProcessedRow.
                            if (definitionContext.Attribute("skipdisplay") != null)
                            {
                                skipdisplay = definitionContext.Attribute("skipdisplay").Value.Split(';');
                            }

                            // With displayafter set and no data context, the whole row is skipped,
                            // including RowCount, tag linking and sums.
                            if (String.IsNullOrEmpty(displayAfter) || (dataContext != null && !String.IsNullOrEmpty(displayAfter) && (dataContext as DataRow)[displayAfter.Split(':')[1]].ToString().IsStringEqual(displayAfter.Split(':')[0])))
                            {
                                // RowCount counts rows that passed displayafter, whether or not
                                // skipdisplay later keeps them out.
                                RowCount++;

                                string rowTag = string.Empty;
                                string dataBoundTag = string.Empty;
                                string operatorExpression = string.Empty;
                                bool setFullTag = false;

                                DataRow currentRow = null;

                                if (definitionContext.Attribute("tag") != null)
                                {
                                    rowTag = definitionContext.Attribute("tag").Value;
                                }

                                if (definitionContext.Attribute("operatorexpressions") != null)
                                {
                                    operatorExpression = definitionContext.Attribute("operatorexpressions").Value;
                                }

                                // setfulltag is read through GetBoolSafely with false as the
                                // fallback.
                                if (definitionContext.Attribute("setfulltag") != null)
                                {
                                    setFullTag = CommonFunctions.GetBoolSafely(definitionContext.Attribute("setfulltag").Value, false);
                                }

                           
                                // A missing tag is only traced here; ProcessCellElement later
                                // reads the definition's tag attribute directly.
                                if (String.IsNullOrEmpty(rowTag))
                                {
                                    GaldalinTrace.WriteLine("**** No row tag in report definition." + rowTag);
                                }

                                if (dataContext is DataRow)
                                {
                                    currentRow = dataContext as DataRow;
                                }

                                // Without a data row the tag text is used literally; with one it
                                // is evaluated as an expression, so a tag written as a binding
                                // yields a data-specific value per row.
                                if (String.IsNullOrEmpty(rowTag) || currentRow == null)
                                {
                                    dataBoundTag = rowTag;
                                }
                                else
                                {
                                    // A null result leaves the tag empty.
                                    ResultData result = EvaluateExpression(rowTag, currentRow, parentDataContext as DataRow);
                                    if (result != null)
                                    {
                                        dataBoundTag = result.Value.ToString();
                                    }                                    
                                }

                                // setfulltag folds the foreach prefix into the tag and turns its
                                // pipes into underscores. Example: prefix A|B| and tag X give tag
                                // A_B_X and fulltag A|B|A_B_X, since fulltag prepends the prefix
                                // again.
                                if (setFullTag)
                                {
                                    dataBoundTag = appendToChildTag + dataBoundTag;
                                    dataBoundTag = dataBoundTag.Replace("|", "_");
                                }

                                XMLHelper xmlHelper = new XMLHelper();
                                XElement RowElement = xmlHelper.CreateXelement("row");

                                // tag holds the evaluated and possibly prefixed tag, while fulltag
                                // always has the foreach prefix in front of it.
                                xmlHelper.AddAttribute(RowElement, "tag", dataBoundTag);
                                xmlHelper.AddAttribute(RowElement, "fulltag", appendToChildTag + dataBoundTag);

                                // previousTagValue stays empty only until a row with a non-empty
                                // tag is built, so normally just the first body row takes its ptag
                                // from LastProcessedRow.
                                if (string.IsNullOrEmpty(previousTagValue))
                                {
                                    previousTagValue = LastProcessedRow.Attribute("tag").Value;
                                }

                                xmlHelper.AddAttribute(RowElement, "ptag", previousTagValue);
                                if (LastProcessedRow != null)
                                {
                                    // Forward link: the previous row's ntag becomes this row's
                                    // tag, completing the ptag/ntag chain.
                                    xmlHelper.AddAttribute(LastProcessedRow, "ntag", dataBoundTag);
                                }
                                xmlHelper.CopyAttribute(definitionContext, RowElement, "style", "style");
                                xmlHelper.CopyAttribute(definitionContext, RowElement, "grouprows", "grouprows");
                                // Updated before cells are processed, so the next row links to
                                // this one whether or not it is displayed.
                                previousTagValue = dataBoundTag;

                                // getsumtable=True makes the row's binding choose the DataRow that
                                // feeds addToSum; any other value, or no attribute, uses the
                                // current data row.
                                if (definitionContext.Attribute("getsumtable") != null)
                                {
                                    if (definitionContext.Attribute("getsumtable").Value.IsStringEqual("True"))
                                    {
                                        string sumDataContextBindingValue = definitionContext.GetBindingAttributeValue();
                                        // The binding is evaluated against the current and parent
                                        // rows; a result that is not a DataRow passes a null row
                                        // on to ProcessAddToSumAttribute.
                                        DataRow sumDataRow = EvaluateExpression(sumDataContextBindingValue, dataContext as System.Data.DataRow, parentDataContext as DataRow).Value as DataRow;
                                        ProcessAddToSumAttribute(definitionContext, sumDataRow, parentDataContext as DataRow, dataBoundTag);
                                    }
                                    else
                                    {
                                        ProcessAddToSumAttribute(definitionContext, currentRow, parentDataContext as DataRow, dataBoundTag);
                                    }
                                }
                                else
                                {
                                    ProcessAddToSumAttribute(definitionContext, currentRow, parentDataContext as DataRow, dataBoundTag);
                                }

                                // Hide evaluation uses the same current and parent rows as the
                                // tag, and a row left visible may increment a visible-row counter.
                                EvaluateHideCondition(definitionContext, RowElement, currentRow, parentDataContext as DataRow);
                                // operatorexpressions is evaluated once per row; the resulting
                                // texts replace %1, %2 and so on in cell operator output.
                                List<string> operatorExpressions_Eval = EvaluateOperatorExpression(operatorExpression, currentRow, parentDataContext as DataRow);
                                // Cells see the same current and parent rows as the tag, plus the
                                // evaluated operator texts.
                                ProcessCellElement(definitionContext, currentRow, RowElement, parentDataContext as DataRow, operatorExpressions_Eval);
                                // Set after the cells are built so the next row's ntag write lands
                                // on this row.
                                LastProcessedRow = RowElement;
                      
                                // Present only inside a foreach iteration; it lets the foreach
                                // hidecondition reach this row afterwards.
                                if (foreachRows != null)
                                {
                                    foreachRows.Add(RowElement);
                                }

                                // skipdisplay set without a data context also keeps the row out of
                                // the output.
                                if (skipdisplay == null || (dataContext != null && skipdisplay != null && skipdisplay.Where<string>(param => (dataContext as DataRow)[param.Split(':')[1]].ToString().IsStringEqual(param.Split(':')[0])).FirstOrDefault() == null))
                                {
                                    instanceContext.Add(RowElement);
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds the cells of one instance row. On the first row for a given definition tag it
        /// prepares and caches the cell definitions: plain cells are renumbered, and a dynamicCells
        /// element expands into one cell per dynamic column or per usercolumns entry. It then
        /// evaluates each cell's binding, applies its operator and writes either f or v; zero and
        /// empty values are left out and their column numbers recorded in the row's zv and ev
        /// attributes.
        /// </summary>
        private void ProcessCellElement(XElement rowDefinitionContext, Object dataContext, XElement instanceContext, Object parentDataContext, List<string> operatorExpressions)
        {
            try
            {
                XMLHelper xmlHelper = new XMLHelper();
                IEnumerable<XElement> DefinitionCells = null;
                List<XElement> ListProcessedCells = new List<XElement>();
                XElement dynamicCellsElement = null;
                string cacheRowTag = null;

                DefinitionCells = rowDefinitionContext.Elements();

                // The definition row must carry a tag attribute; its raw text is the cache key.
                cacheRowTag = rowDefinitionContext.Attribute("tag").Value;

                // TryGetValue assigns the cached list or null, replacing the list created above;
                // on a miss a new list is built and registered before it is filled.
                if (!m_CellDefList.TryGetValue(cacheRowTag, out ListProcessedCells))
                {
                    ListProcessedCells = new List<XElement>();

                    m_CellDefList.Add(cacheRowTag, ListProcessedCells);

                    // Counts positions across plain and expanded cells together, so dynamic cells
                    // continue numbering after the plain cells that precede them.
                    int columnPosition = 0;

                    foreach (XElement cell in DefinitionCells)
                    {
                        // Only cell and dynamicCells children are used; any other child is skipped
                        // and takes no position.
                        if (cell.Name == "cell")
                        {
                            columnPosition++;

                            // Sets col on the definition element itself, so the definition XML is
                            // changed and a hand-written col value is replaced by the computed
                            // position.
                            if (cell.Attribute("col") == null)
                            {
                                xmlHelper.AddAttribute(cell, "col", columnPosition.ToString());
                            }
                            else
                            {
                                cell.Attribute("col").Value = columnPosition.ToString();
                            }
                            ListProcessedCells.Add(cell);
                        }
                        else if (cell.Name == "dynamicCells")
                        {
                            // Bindings beginning with VARIANCETHRESHOLD expand from the
                            // usercolumns parameter; all other dynamicCells expand from the
                            // dynamic columns in the instance column list.
                            if (cell.GetBindingAttributeValue().StartsWith("VARIANCETHRESHOLD", StringComparison.OrdinalIgnoreCase))
                            {
                                if (dynamicColumnsVariance == null)
                                {
                                    dynamicColumnsVariance = ReportParameter.Element("parameters").Elements("parameter").Where(p => (p.Attribute("name") != null && p.Attribute("name").Value.IsStringEqual("usercolumns"))).Elements();
                                    GaldalinTrace.WriteLine("Total dynamic column processed." + dynamicColumnsVariance.Count());
                                }

                                foreach (XElement currentColumns in dynamicColumnsVariance)
                                {
                                    columnPosition++;
                                    string columnNameBinding = string.Empty;

                                    // Example: a usercolumns entry with HeaderText Q1 yields
                                    // binding ENGINEFUNCTION.GetVariance.Q1, which
                                    // EvaluateExpression sends to GetVariance with the argument
                                    // Q1.
                                    columnNameBinding = "ENGINEFUNCTION.GetVariance."+ currentColumns.Attribute("HeaderText").Value;
                                    // Entries whose HeaderText ends in @ produce no cell, but
                                    // columnPosition has already advanced, so the following cells
                                    // keep their positions.
                                    if (!columnNameBinding.EndsWith("@", StringComparison.OrdinalIgnoreCase))
                                    {                                       
                                        XElement dynamicCell = new XElement("cell",
                                            new XAttribute("col", columnPosition.ToString()),
                                            new XAttribute("colName", currentColumns.Attribute("HeaderText").Value),
                                            new XAttribute("binding", columnNameBinding));

                                        ListProcessedCells.Add(dynamicCell);
                                    }
                                }
                            }
                            else
                            {
                                if (dynamicColumns == null)
                                {
                                    // Picks instance body columns whose isdynamic attribute reads
                                    // true; every column this engine writes to the body column
                                    // list carries that attribute.
                                    dynamicColumns = InstanceXML.ReportInstanceDoc.Element("layout").Element("reportBody").Element("columns").Elements("column").Where(pred => CommonFunctions.GetBoolSafely(pred.Attribute("isdynamic").Value, false));
                                    GaldalinTrace.WriteLine("Total dynamic column processed." + dynamicColumns.Count());
                                }

                                foreach (XElement currentColumns in dynamicColumns)
                                {
                                    columnPosition++;
                                    string columnNameBinding = string.Empty;

                                    string functionText = currentColumns.Attribute("binding").Value;
                                    // A column binding that starts with FUNCTION is used as is;
                                    // any other is appended to the dynamicCells binding after a
                                    // dot. Example: dynamicCells binding Src and column binding
                                    // Amt give Src.Amt.
                                    if (!functionText.Trim().StartsWith("FUNCTION", StringComparison.OrdinalIgnoreCase))
                                    {
                                        columnNameBinding = cell.GetBindingAttributeValue() + "." + functionText;
                                    }
                                    else
                                    {
                                        columnNameBinding = functionText;
                                    }

                                    // Each dynamic cell carries colName from the column's
                                    // headerText, which the evaluation below inspects for WPRef.
                                    XElement dynamicCell = new XElement("cell",
                                            new XAttribute("col", columnPosition.ToString()),
                                            new XAttribute("colName", currentColumns.Attribute("headerText").Value),
                                            new XAttribute("binding", columnNameBinding));

                                    ListProcessedCells.Add(dynamicCell);
                                }
                            }
                        }                        
                    }
                }

                // workingDataRow is the row that dynamic cell bindings are evaluated against; it
                // stays null when the row has no dynamicCells or only a VARIANCETHRESHOLD one.
                ResultData asOfDateObj = null;
                DataRow workingDataRow = null;

                // Prepare variance/formula bindings
                dynamicCellsElement = DefinitionCells.FirstOrDefault(e => e.Name.LocalName.IsStringEqual("dynamicCells"));
                if (dynamicCellsElement != null)
                {
                    string DynamicCellDataBinding = dynamicCellsElement.GetBindingAttributeValue();
                    // Only the exact VARIANCETHRESHOLD binding is skipped here, while the
                    // expansion above matched any binding starting with it.
                    if (!DynamicCellDataBinding.IsStringEqual("VARIANCETHRESHOLD"))
                    {// exclude varience thresold as it alreadt exists in lists
                        // The dynamicCells binding is evaluated with the current row and its
                        // parent; a DataRow result becomes the working row and feeds the
                        // dynamicCells element's own addToSum, tagged with this row's evaluated
                        // tag.
                        asOfDateObj = EvaluateExpression(DynamicCellDataBinding, dataContext as DataRow, parentDataContext as DataRow);
                        workingDataRow = asOfDateObj.Value as DataRow;

                        if (asOfDateObj.Value != null && workingDataRow != null)
                        {
                            ProcessAddToSumAttribute(dynamicCellsElement, workingDataRow, dataContext as DataRow, instanceContext.Attribute("tag").Value);
                        }

                        //To process dynamic funds and income from other source - Start
                        if (DynamicCellDataBinding.StartsWith("NETINCOME", StringComparison.OrdinalIgnoreCase))
                        {
                            // For a NETINCOME binding the first row of the first table of the
                            // NETINCOME data set also feeds the totals and becomes the working row
                            // for the cells.
                            Dictionary<string, DataSet> allDataSets = ReportEngineData.GetAllDataSets();
                            if (allDataSets != null && allDataSets["NETINCOME"] != null && allDataSets["NETINCOME"].Tables.Count > 0 && allDataSets["NETINCOME"].Tables[0].Rows != null && allDataSets["NETINCOME"].Tables[0].Rows.Count > 0)
                            {
                                workingDataRow = allDataSets["NETINCOME"].Tables[0].Rows[0];
                                ProcessAddToSumAttribute(dynamicCellsElement, workingDataRow, dataContext as DataRow, instanceContext.Attribute("tag").Value);
                            }
                        }
                        //To process dynamic funds and income from other source - End
                    }
                }

                // Comma lists of column numbers whose value came out zero or empty; each is built
                // with a leading comma that is trimmed after the loop.
                string zeroValueColumns = string.Empty;
                string emptyValueColumns = string.Empty;

                foreach (XElement cell in ListProcessedCells)
                {
                    ResultData result = null;

                    string bindingValue = cell.GetBindingAttributeValue();
                    string trimmedBindingValue = bindingValue.Trim();

                    // A SUM[name] binding on a declared total attaches the comma list of tags that
                    // have fed it so far; only the first such cell in a row sets sumFormulaTags,
                    // later ones leave it.
                    if (trimmedBindingValue.StartsWith("SUM[", StringComparison.OrdinalIgnoreCase))
                    {
                        // Extract sum formula name and attach its tags to the row
                        int indexOfOpenBracket = bindingValue.IndexOf('[');
                        int indexOfCloseBraket = bindingValue.IndexOf(']');
                        // Example: SUM[Net] gives the name Net, the text between the first [ and
                        // the first ].
                        string sumFormulaName = bindingValue.Substring(indexOfOpenBracket + 1, indexOfCloseBraket - indexOfOpenBracket - 1);
                        if(SumFormula.ContainsKey(sumFormulaName))
                        {
                            if (instanceContext.Attribute("sumFormulaTags") == null)
                                instanceContext.Add(new XAttribute("sumFormulaTags", SumFormula[sumFormulaName]));

                        }                              
                    }
                    // Bindings in square brackets, other than [SUM..., are evaluated against the
                    // current row and its parent; the rest go to the working row with the current
                    // row as parent.
                    if (trimmedBindingValue.StartsWith("[", StringComparison.OrdinalIgnoreCase) && !trimmedBindingValue.StartsWith("[SUM", StringComparison.OrdinalIgnoreCase))
                    {
                        result = EvaluateExpression(bindingValue, dataContext as DataRow, parentDataContext as DataRow);
                    }
                    else if (!trimmedBindingValue.StartsWith("SUM[", StringComparison.OrdinalIgnoreCase) || (!trimmedBindingValue.Contains("@") && !trimmedBindingValue.Contains("#") && cell.Attribute("colName") != null && !cell.Attribute("colName").Value.Contains("WPRef")))
                    {
                        // Reached by every binding that does not start with SUM[, and by SUM[
                        // bindings only on cells with a colName that contains no WPRef and whose
                        // binding has neither @ nor #.
                        result = EvaluateExpression(bindingValue, workingDataRow, dataContext as DataRow);
                    }
                    else
                    {
                        // Other SUM[ cells get no value and are recorded as empty.
                        result = null;
                    }

                    XElement instanceElementCell = xmlHelper.CreateXelement("cell");
                    xmlHelper.CopyAttribute(cell, instanceElementCell, "col", "col");
                    xmlHelper.CopyAttribute(cell, instanceElementCell, "span", "span");

                    string opOperandValue = string.Empty;

                    // The operator sees the working row as current and the data row as parent,
                    // with operatorExpressions filling %n placeholders.
                    if (result != null)
                        opOperandValue = ResolveOperator(cell, result.Value.ToString(), operatorExpressions, workingDataRow, dataContext as System.Data.DataRow);

                    bool IsOperatorOperandEmpty = false;
                    bool IsOperatorOperandZero = false;

                    if (string.IsNullOrEmpty(opOperandValue))
                    {
                        IsOperatorOperandEmpty = true;
                    }
                    else
                    {
                        double parsedOpOperandValue;
                        // Any text that parses as the number 0, such as 0.00, counts as zero;
                        // other text is kept as a value.
                        if (double.TryParse(opOperandValue, out parsedOpOperandValue))
                        {
                            if (parsedOpOperandValue == 0)
                                IsOperatorOperandZero = true;
                        }
                    }

                    // Zero and empty values add no cell at all; the row's zv and ev attributes
                    // list their columns instead.
                    if (!IsOperatorOperandZero && !IsOperatorOperandEmpty)
                    {
                        // Check values and assign proper attribute
                        if (result.Type == ResulDataType.Function)
                        {
                            // Function results go into f, every other result type into v.
                            xmlHelper.AddAttribute(instanceElementCell, "f", opOperandValue);
                        }
                        else
                        {
                            xmlHelper.AddAttribute(instanceElementCell, "v", opOperandValue);
                        }
                        instanceContext.Add(instanceElementCell);
                    }
                    else if (IsOperatorOperandZero)
                    {
                        zeroValueColumns = zeroValueColumns + "," + cell.Attribute("col").Value;
                    }
                    else if (IsOperatorOperandEmpty)
                    {
                        emptyValueColumns = emptyValueColumns + "," + cell.Attribute("col").Value;
                    }
                }

                // Example: zero values in columns 3 and 7 give zv=3,7. An existing zv or ev value
                // is overwritten, not merged.
                zeroValueColumns = zeroValueColumns.TrimStart(',');
                emptyValueColumns = emptyValueColumns.TrimStart(',');

                if (zeroValueColumns.Length != 0)
                {
                    if (instanceContext.Attribute("zv") == null)
                        xmlHelper.AddAttribute(instanceContext, "zv", zeroValueColumns);
                    else
                        instanceContext.Attribute("zv").Value = zeroValueColumns;
                }
                if (emptyValueColumns.Length != 0)
                {
                    if (instanceContext.Attribute("ev") == null)
                        xmlHelper.AddAttribute(instanceContext, "ev", emptyValueColumns);
                    else
                        instanceContext.Attribute("ev").Value = emptyValueColumns;
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Splits the row's operatorexpressions on commas and evaluates each piece against the
        /// current and parent rows; only Text results are kept, in order, so they become %1, %2 and
        /// so on in EvaluateOperator. A piece whose result is not Text is dropped and later pieces
        /// move up one place. An empty string yields an empty list.
        /// </summary>
        private List<string> EvaluateOperatorExpression(string operatorExpressions, DataRow dataRow, DataRow parentDataRow) 
        { 
            try 
            { 
                        List<string> processedOperatorExpressions = new List<string>(); 
                        

                string[] operatorArray = operatorExpressions.Split(','); 
               
                foreach (string op in operatorArray) 
                { 
                    if (!string.IsNullOrEmpty(op)) 
                    { 
                        ResultData rs = this.EvaluateExpression(op, dataRow, parentDataRow); 
                        if ( rs != null && rs.Type == ResulDataType.Text) 
                        { 
                            processedOperatorExpressions.Add(rs.Value.ToString()); 
                        } 
                    } 
                } 
                return processedOperatorExpressions; 
            } 
            catch (Exception ex) 
            { 
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex); 
                throw; 
            } 
        } 

        /// <summary>
        /// Appends a row tag to the comma list of a declared total; undeclared names are ignored.
        /// Example: tags R1 then R2 give R1,R2.
        /// </summary>
        private void ProcessAddToSumFormula(string sumFormulaName, string tagValue)
        {
            try
            {
                if (SumFormula.ContainsKey(sumFormulaName))
                {
                    // Add sum formula property while building Instance XMl
                    if (SumFormula[sumFormulaName].Length == 0)
                    {
                        SumFormula[sumFormulaName].Append(tagValue);
                    }
                    else
                    {
                        SumFormula[sumFormulaName].Append(",");
                        SumFormula[sumFormulaName].Append(tagValue);
                    }
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Starts or restarts the tag list for a total, so a sum element met again forgets the tags
        /// collected before it.
        /// </summary>
        private void DeclareSumFormula(string sumFormulaName)
        {
            try
            {
                if (SumFormula.ContainsKey(sumFormulaName))
                {
                    SumFormula[sumFormulaName] = new StringBuilder();
                }
                else
                {
                    SumFormula.Add(sumFormulaName, new StringBuilder());
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This method add data to sum variable - from element or current data context as you require.
        /// </summary>
        private void ProcessAddToSumAttribute(XElement element, DataRow currentRow, DataRow parentRow, string rowTag)
        {
            try
            {
                // Get add to sum declaration
                var sumAttribute = element.Attribute("addToSum");
                if (sumAttribute != null)
                {
                    // addToSum holds semicolon-separated statements; each is a total name,
                    // optionally followed by - and a values:column condition on the parent row.
                    // Example: Net;Gross-A,B:Type adds the row to Net always and to Gross only
                    // when the parent row's Type column equals A or B. Each addition also records
                    // rowTag in the total's tag list, and a total name containing - is read as
                    // name plus condition.
                    string[] sumFormulaAndVariablesNames = sumAttribute.Value.Split(';'); // Split Sum formula and items
                    foreach (string sumStatement in sumFormulaAndVariablesNames)
                    {
                        string[] sumFormulaAndVariables = sumStatement.Split('-'); // Split Sum formula and items
                        if (sumFormulaAndVariables.Count() > 1)
                        {
                            // Example: A,B:Type splits into the values A and B and the column
                            // Type.
                            string[] parentRowCondtion = sumFormulaAndVariables[1].Split(':');
                            string[] parentRowValues = parentRowCondtion[0].Split(',');

                            foreach (string item in parentRowValues)
                            {
                                // The condition is skipped when there is no parent row or the
                                // parent's table lacks the column, since DataColumnCollection
                                // returns null for an unknown name.
                                if (parentRow != null && parentRow.Table.Columns[parentRowCondtion[1]] != null && item.IsStringEqual(parentRow[parentRowCondtion[1]].ToString()))
                                {
                                    AddToSumVariable(currentRow, sumFormulaAndVariables[0]);
                                    ProcessAddToSumFormula(sumFormulaAndVariables[0], rowTag);
                                    // Stops after the first matching value so the row is added
                                    // once even if several listed values match.
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Without a condition the row always feeds the total.
                            AddToSumVariable(currentRow, sumFormulaAndVariables[0]);
                            ProcessAddToSumFormula(sumFormulaAndVariables[0], rowTag);
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// This method evaluates the hidecondition attribute within the element passed. If the condition is true then
        /// it goes to the instancexml and sets the attribute hideRow attribute for the instance.
        /// </summary>
        private void EvaluateHideCondition(XElement rowDefn, XElement rowInstance, DataRow currentRow, DataRow parentRow)
        {
            // Wraps the single row so the list version handles both single rows and foreach
            // groups.
            List<XElement> forEachRowInstance = new List<XElement>();
            forEachRowInstance.Add(rowInstance);
            EvaluateHideCondition(rowDefn, forEachRowInstance, currentRow, parentRow);                
        }

        /// <summary>
        /// When hidecondition evaluates true every row in the list gets hideRow=True; otherwise,
        /// including when there is no hidecondition, the addToVisibleRowCount counter named on the
        /// definition goes up by one, provided a visiblerowcount element declared it.
        /// </summary>
        private void EvaluateHideCondition(XElement rowDefn, List<XElement> forEachRowInstance, DataRow currentRow, DataRow parentRow)
        {
            try
            {
                bool hideCondition = false;
                XAttribute hideConditionSource = rowDefn.Attribute("hidecondition");

                // evalaute condition
                if (hideConditionSource != null)
                {
                    // Evaluation errors are caught inside EvaluateConditionExpression and count as
                    // false, so the row stays visible.
                    hideCondition = EvaluateConditionExpression(hideConditionSource.Value, currentRow, parentRow);
                }

                // check if hideCondition is true and set hideRow attribute
                if (hideCondition)
                {
                    foreach (XElement rowInstance in forEachRowInstance)
                    {
                        XAttribute hideRow = rowInstance.Attribute("hideRow");

                        if (hideRow != null)
                        {
                            // An existing hideRow is overwritten with True; this method never
                            // makes a hidden row visible again.
                            hideRow.Value = true.ToString();
                        }
                        else
                        {
                            rowInstance.Add(new XAttribute("hideRow", true.ToString()));
                        }
                    }
                }
                else
                {
                    XAttribute addVisibleRowCount = rowDefn.Attribute("addToVisibleRowCount");

                    if (addVisibleRowCount != null)
                    {
                        // Same trim and upper-case as the visiblerowcount declaration; an
                        // undeclared name is ignored rather than added.
                        string key = addVisibleRowCount.Value.Trim().ToUpper();
                        if (VisibleRowCount.ContainsKey(key))
                        {
                            VisibleRowCount[key] += 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This Method used to Create cell of column name values. This will create wrapper rows before you and after cell header row to facilitate for merging feature 
        /// We will call this method twice to process two columnnameRow 1 and row 2 with usexynb set to true false respectively
        /// 
        /// </summary>
        /// <param name="columnpos">Column position</param>
        /// <param name="instanceColumnNameRowElement">Column name row</param>
        /// <param name="defstaticColmn">Column Definition</param>
        /// <param name="useXElement">bool flag to use column either from xelement or from PeriodEnddata</param>
        private void CreateCellForColumnHeader(int columnpos, XElement instanceColumnNameRowElement, XElement defstaticColmn, bool useXElement)
        {
            // With useXElement true the cell shows the column's headerText, evaluated as an
            // expression when it contains [; with false it shows the column's PeriodEndDate.
            // Absent attributes give an empty value.
            try
            {
                XMLHelper xmlHelper = new XMLHelper();
                XElement instanceCellElement = xmlHelper.CreateXelement("cell");
                xmlHelper.AddAttribute(instanceCellElement, "col", columnpos.ToString());

                string columnnameValue = string.Empty;
                if (useXElement)
                {
                    if (defstaticColmn != null)
                    {
                        if (defstaticColmn.Attribute("headerText") != null)
                        {
                            if (defstaticColmn.Attribute("headerText").Value.Contains("["))
                            {
                                // Evaluated with no data rows, so only expressions that need no
                                // current row, such as literals, settings or engine functions,
                                // give a value here.
                                columnnameValue = EvaluateExpression(defstaticColmn.Attribute("headerText").Value, null, null).Value.ToString();
                            }
                            else
                            {
                                columnnameValue = defstaticColmn.Attribute("headerText").Value;
                            }
                        }
                        else
                        {
                            columnnameValue = string.Empty;
                        }
                    }
                    else
                    {
                        columnnameValue = string.Empty;
                    }
                }
                else
                {
                    if (defstaticColmn.Attribute("PeriodEndDate") != null)
                    {
                        columnnameValue = defstaticColmn.Attribute("PeriodEndDate").Value;
                    }
                    else
                    {
                        columnnameValue = string.Empty;
                    }
                }
                xmlHelper.AddAttribute(instanceCellElement, "v", columnnameValue);
                instanceColumnNameRowElement.Add(instanceCellElement);
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Appends the dynamic columns of a compound set: for each dynamicColumnSetReference it
        /// finds the named set and walks its layout children, threading the next column position
        /// through each call and returning the final one.
        /// </summary>
        private int ProcessDynamicColumns(int columnPos, XElement compoundColumnSet, XElement instanceColumnElement)
        {
            try
            {
                // The compound set must have a dynamicColumns child; each reference inside it is
                // looked up by name.
                IEnumerable<XElement> DynamicColumnsReference = compoundColumnSet.Element("dynamicColumns").Elements("dynamicColumnSetReference");
                string dynamicColNameref = string.Empty;
                foreach (XElement dynamicColumn in DynamicColumnsReference)
                {
                    dynamicColNameref = dynamicColumn.GetNameAttributeValue();
                    XElement dynamicColSetLayout = DefinitionXML.GetDynamicColumnSet(dynamicColNameref).Element("layout");
                    foreach (XElement dynamicColumnLayoutElement in dynamicColSetLayout.Elements())
                    {
                        // The position returned by one layout element is where the next one
                        // starts.
                        columnPos = ProcessDynamicColumnLayout(columnPos, dynamicColumnLayoutElement, null, null, instanceColumnElement);
                    }
                }
                return columnPos;
            }

            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Handles one element of a dynamic column layout, comparing its name trimmed and
        /// upper-cased. FOREACH evaluates its binding with no data rows and, when the result is an
        /// XElement, runs its children once per child of that element, moving the position on by
        /// one after each child element processed. COLUMN writes one instance column at the current
        /// position from the data element's attributes. Other names do nothing. Example: starting
        /// at 8 with two data entries and one column child gives columns at 8 and 9 and returns 10.
        /// </summary>
        private int ProcessDynamicColumnLayout(int columnPos, XElement definitionElement, XElement parentElement, Object dataElement, XElement instanceColumnElement)
        {
            try
            {
                string definitionTagName = definitionElement.Name.LocalName.Trim().ToUpper();
                
                switch (definitionTagName)
                {
                    case "FOREACH":

                        ResultData data = EvaluateExpression(definitionElement.GetBindingAttributeValue(), null, null);
                        // Any other result type, including empty text, yields no columns.
                        if (data.Type == ResulDataType.XElement)
                        {
                            XElement rowData = data.Value as XElement;
                            foreach (XElement rowDataElement in rowData.Elements())
                            {
                                foreach (XElement definitionChildElement in definitionElement.Elements())
                                {
                                    columnPos = ProcessDynamicColumnLayout(columnPos, definitionChildElement, definitionElement, rowDataElement, instanceColumnElement);
                                    columnPos++;
                                }
                            }
                        }
                        break;


                    case "COLUMN":
                        {
                            XMLHelper xmlHelper = new XMLHelper();
                            // pos and isdynamic=True mark the column for ProcessCellElement, which
                            // expands non-variance dynamicCells over exactly these columns.
                            XElement column = new XElement("column");
                            xmlHelper.AddAttribute(column, "pos", columnPos.ToString());
                            xmlHelper.AddAttribute(column, "isdynamic", (true).ToString());

                            // HeaderText and binding are read on every data entry; PeriodEndDate,
                            // tag, colWidth and TotalColumns are optional.
                            xmlHelper.AddAttribute(column, "headerText", (dataElement as XElement).Attribute("HeaderText").Value);
                            if ((dataElement as XElement).Attribute("PeriodEndDate") != null)
                            {
                                xmlHelper.AddAttribute(column, "PeriodEndDate", (dataElement as XElement).Attribute("PeriodEndDate").Value);
                            }
                            xmlHelper.AddAttribute(column, "binding", (dataElement as XElement).Attribute("binding").Value);
                            // Tag falls back to binding plus - F when the entry has a FundNone
                            // attribute, otherwise to binding alone. Example: binding X with
                            // FundNone gives tag X - F.
                            if ((dataElement as XElement).Attribute("tag") != null)
                            {
                                xmlHelper.AddAttribute(column, "tag", (dataElement as XElement).Attribute("tag").Value);
                            }
                            else if ((dataElement as XElement).Attribute("FundNone") != null)
                            {
                                xmlHelper.AddAttribute(column, "tag", (dataElement as XElement).Attribute("binding").Value + " - F");
                            }
                            else
                            {
                                xmlHelper.AddAttribute(column, "tag", (dataElement as XElement).Attribute("binding").Value);
                            }
                            // The entry's columnStyle is stored as style, as static columns do.
                            xmlHelper.CopyAttribute(dataElement as XElement, column, "columnStyle", "style");
                            xmlHelper.CopyAttribute(dataElement as XElement, column, "formula", "formula");
                            if ((dataElement as XElement).Attribute("colWidth") != null)
                            {
                                xmlHelper.CopyAttribute(dataElement as XElement, column, "colWidth", "colWidth");
                            }
                            if ((dataElement as XElement).Attribute("TotalColumns") != null)
                            {
                                xmlHelper.CopyAttribute(dataElement as XElement, column, "TotalColumns", "TotalColumns");
                            }
                            instanceColumnElement.Add(column);

                        }
                        break;


                }
                // COLUMN returns the position unchanged; advancing it is left to the FOREACH loop.
                return columnPos;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Writes static columns from position 1, each with isdynamic=False and with headerText and
        /// binding both set to its evaluated headerText. From position 3 on, columns get a width of
        /// 15 for the WPRefCol tag or 19.29 otherwise, and a 4-wide spacer column follows each one
        /// once the next position passes 3. Example: four static columns land at 1, 2, 3 and 5,
        /// with spacers SpacerCol1@ at 4 and SpacerCol2@ at 6, and the method returns 7.
        /// </summary>
        private int ProcessStaticColumns(List<XElement> staticColumns, XElement instanceColumnsElement)
        {
            int startPosition = 1;
            int spaceLoopCounter = 1;

            foreach (XElement col in staticColumns)
            {
                XMLHelper xmlHelper = new XMLHelper();
                XElement instanceColumn = xmlHelper.CreateXelement("column");
                xmlHelper.AddAttribute(instanceColumn, "pos", startPosition.ToString());
                xmlHelper.AddAttribute(instanceColumn, "isdynamic", (false).ToString());
                // headerText is evaluated with no data rows; text with no known prefix is resolved
                // by the data source.
                xmlHelper.AddAttribute(instanceColumn, "headerText", EvaluateExpression(col.Attribute("headerText").Value, null, null).Value.ToString());
                // binding is taken from the evaluated headerText as well, not from a binding
                // attribute of the definition column.
                xmlHelper.AddAttribute(instanceColumn, "binding", EvaluateExpression(col.Attribute("headerText").Value, null, null).Value.ToString());
                xmlHelper.CopyAttribute(col, instanceColumn, "columnStyle", "style");
                xmlHelper.CopyAttribute(col, instanceColumn, "tag", "tag");
                if(startPosition > 2)
                {
                    // Reads the tag copied just above; a WPRefCol column also copies the
                    // definition's formula.
                    if (instanceColumn.Attribute("tag").Value.IsStringEqual("WPRefCol"))
                    {
                        xmlHelper.AddAttribute(instanceColumn, "colWidth", (15d).ToString());
                        if (col.Attribute("formula") != null)
                        {
                            xmlHelper.AddAttribute(instanceColumn, "formula", col.Attribute("formula").Value);
                        }
                    }
                    else
                    {
                        xmlHelper.AddAttribute(instanceColumn, "colWidth", (19.29).ToString());
                    }
                }

                instanceColumnsElement.Add(instanceColumn);
                startPosition++;
                // The spacer rule applies once the next position is past 3, so the first two
                // columns never get a spacer after them and the third and later ones always do.
                if (startPosition > 3)
                {
                    instanceColumn = xmlHelper.CreateXelement("column");
                    xmlHelper.AddAttribute(instanceColumn, "pos", startPosition.ToString());
                    xmlHelper.AddAttribute(instanceColumn, "isdynamic", (false).ToString());
                    xmlHelper.AddAttribute(instanceColumn, "headerText",string.Empty);
                    xmlHelper.AddAttribute(instanceColumn,"style","SpacerCol");
                    // Spacer tags and bindings end in @, the marker that ProcessCellElement checks
                    // when deciding how to evaluate a binding.
                    xmlHelper.AddAttribute(instanceColumn,"tag","SpacerCol"+spaceLoopCounter+"@");
                    xmlHelper.AddAttribute(instanceColumn, "binding", "SpacerCol" + spaceLoopCounter + "@");
                    xmlHelper.AddAttribute(instanceColumn, "colWidth", (4d).ToString());
                    instanceColumnsElement.Add(instanceColumn);
                    spaceLoopCounter++;
                    startPosition++;
                }
            }
            // The next free position, which ProcessDynamicColumns uses as the first dynamic
            // column's pos.
            return startPosition;
        }

        /// <summary>
        /// Evaluates an element's binding with no data rows, applies its operator, and returns an f
        /// attribute for Function results or a v attribute otherwise; returns null when the binding
        /// is absent or empty.
        /// </summary>
        private XAttribute ProcessBindingAttrib(XElement element)
        {
            try
            {
                XAttribute instanceAttributeForValue = null;

                if (element.Attribute("binding") != null && !string.IsNullOrEmpty(element.Attribute("binding").Value))
                {
                    ResultData data = EvaluateExpression(element.Attribute("binding").Value, null, null);
                    if (data != null)
                    {
                        // The operator runs without operator expressions, so %n placeholders are
                        // left in the text.
                        data.Value = ResolveOperator(element, data.Value.ToString(), null, null, null);

                        instanceAttributeForValue = data.Type == ResulDataType.Function ? new XAttribute("f", data.Value.ToString()) : new XAttribute("v", data.Value.ToString());
                    }
                }

                return instanceAttributeForValue;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw (ex);
            }
        }

        /// <summary>
        /// Returns the operand unchanged unless the element has a non-empty operator attribute, in
        /// which case EvaluateOperator rewrites it with an empty right-hand value and the given
        /// placeholder texts.
        /// </summary>
        private string ResolveOperator(XElement element, string operandSource, List<string> operatorExpressions, DataRow currentContext, DataRow parentContext)
        {

            try
            {
                if (element.Attribute("operator") != null && !string.IsNullOrEmpty(element.Attribute("operator").Value))
                {
                    return EvaluateOperator(operandSource, "", element.Attribute("operator").Value, operatorExpressions, currentContext, parentContext).ToString();
                }
                else
                {
                    return operandSource;
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw (ex);
            }
        }

        private void ProcessHeaderProperties()
        {
            try
            {
                // Swaps the whole properties element of the instance header for the definition
                // header's properties element.
                InstanceXML.LayoutHeaderPart.Element("properties").ReplaceWith(DefinitionXML.HeaderPart.Element("properties"));
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Writes header columns from the definition and returns how many were written. A column
        /// with a span attribute, whatever its value, expands to as many columns as there are
        /// entries in the usercolumns parameter or, with no such parameter, the count of static
        /// body columns plus one; zero entries remove it. Example: two plain columns and one
        /// spanned column with four user columns give positions 1 to 6 and a return of 6.
        /// </summary>
        private int ProcessHeaderColumns()
        {
            try
            {
                IEnumerable<XElement> DefinitionHeaderColumns = DefinitionXML.HeaderPart.Element("columns").Elements();
                XElement InstanceHeaderColumns = InstanceXML.LayoutHeaderPart.Element("columns");

                int i = 0;
                // Get Columns as it is from Report Definition... no processing required
                foreach (XElement DefHeaderCol in DefinitionHeaderColumns)
                {
                    i++;
                    // Every definition header column must carry columnStyle; it becomes the
                    // instance column's style.
                    XElement InstanceHeaderCol = new XElement("column", new XAttribute("pos", i), new XAttribute("style", DefHeaderCol.Attribute("columnStyle").Value));
                    InstanceHeaderColumns.Add(InstanceHeaderCol);

                    if(DefHeaderCol.Attribute("span") != null)
                    {
                        int noOfUserColumns = 0;
                        // The usercolumns parameter is looked up again for each spanned column.
                        XElement userDefinedColumnsPara = ReportParameter.Element("parameters").Elements("parameter").Where(predicate => predicate.GetNameAttributeValue().IsStringEqual("usercolumns")).FirstOrDefault();
                        if (userDefinedColumnsPara != null)
                        {
                            noOfUserColumns = userDefinedColumnsPara.Elements().Count();
                        }
                        else
                        {
                            // Without a usercolumns parameter the count comes from the
                            // staticColumns reference in the body definition, plus one.
                            noOfUserColumns = DefinitionXML.GetStaticColumns(DefinitionXML.LayoutPart.Element("body").Element("columns").Element("staticColumns").Element("staticColumnSetReference")).Count + 1;
                        }

                        // Removing the spanned column and stepping i back keeps positions
                        // consecutive; the loop below then adds nothing.
                        if(noOfUserColumns == 0)
                        {
                            InstanceHeaderCol.Remove();
                            i--;
                        }

                        // The spanned column itself is the first of the count, so counter starts
                        // at 1 and adds count minus one more.
                        for (int counter = 1; counter < noOfUserColumns; counter++)
                        {
                            i++;
                            XElement InstanceHeaderSpannedCol = new XElement("column", new XAttribute("pos", i), new XAttribute("style", DefHeaderCol.Attribute("columnStyle").Value));
                            InstanceHeaderColumns.Add(InstanceHeaderSpannedCol);
                        }
                    }
                }

                return i;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        #endregion Private Methods

        #region Sum Variable Management Methods

        /// <summary>
        /// Finds or creates the SumDataTable row for a total by its key, then lets the data source
        /// reset its values, so declaring an existing total restarts it.
        /// </summary>
        public void DeclareSumVariable(string sumName)
        {
            {
                try
                {
                    // Rows.Find searches on the table's primary key, so the total name must be the
                    // key value.
                    DataRow sumVariable = SumDataTable.Rows.Find(sumName);

                    if (sumVariable == null)
                    {
                        // A new row has only its name set before the data source resets its value
                        // fields.
                        sumVariable = SumDataTable.NewRow();
                        sumVariable["SumVariableName"] = sumName;
                        SumDataTable.Rows.Add(sumVariable);
                    }
                    ReportEngineData.ResetSumVariableValue(sumVariable);
                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Adds a data row into a declared total field by field. For each column other than
        /// SumVariableName the incoming value comes from the data source's GetValue; a numeric
        /// value is added to the running value, an empty value keeps a non-empty running value, and
        /// anything else sets the field to empty text. Example: running 10 plus 5 gives 15, then
        /// empty stays 15, then abc makes it empty. An undeclared total name is ignored.
        /// </summary>
        public void AddToSumVariable(DataRow currentDataRow, string sumVariableName)
        {
            try
            {
                DataRow sumVariable = SumDataTable.Rows.Find(sumVariableName);

                if (sumVariable != null)
                {
                    foreach (DataColumn column in SumDataTable.Columns)
                    {
                        if (column.ColumnName != "SumVariableName")
                        {
                            double value = CommonFunctions.GetDoubleSafely(sumVariable[column], 0);

                            
                            string valueIncoming = ReportEngineData.GetValue(currentDataRow, column.ColumnName);

                            double valueIncomingDouble = 0;

                            if (double.TryParse(valueIncoming, out valueIncomingDouble))
                            {
                                value = value + valueIncomingDouble;
                                sumVariable[column] = value;
                            }
                            else 
                            { 
                                // When both the incoming value and the running value are empty,
                                // the field stays empty rather than becoming 0.
                                if (string.IsNullOrEmpty(valueIncoming) && sumVariable[column].ToString() != string.Empty) 
                                    { 
                                        value = value + valueIncomingDouble; 
                                        sumVariable[column] = value; 
                                    } 
                                    else { 
                                        sumVariable[column] = string.Empty;
                                } 
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the total's row by key, or null when no sum element has declared it.
        /// </summary>
        public DataRow GetSumVariable(string sumVariableName)
        {
            DataRow dr;
            dr = SumDataTable.Rows.Find(sumVariableName);
            return dr;
        }

        #endregion

        #region Expression Parsing And Evaluation

        /// <summary>
        /// Resolves a binding string to a value and a result type by testing prefixes in a fixed
        /// order: LITERAL, NUMBER, FUNCTION, DATASOURCEFUNCTION, ENGINEFUNCTION, SETTINGS, SUM[,
        /// VISIBLEROWCOUNT; anything else, including PARENT bindings, is resolved by the data
        /// source against the current or parent row. Prefix tests use the trimmed text and ignore
        /// case, while the parsing below works on the untrimmed text.
        /// </summary>
        private ResultData EvaluateExpression(string expression, DataRow currentContext, DataRow parentContext)
        {
            try
            {
                string key;
                ResultData result = null;

                // Only the exact empty string lands here; it yields an empty value typed XElement,
                // not Text.
                if (expression == string.Empty)
                {
                    result = new ResultData { Value = string.Empty, Type = ResulDataType.XElement };
                }
                else
                {
                    string trimmedExpression = expression.Trim();
                    if (trimmedExpression.StartsWith("LITERAL", StringComparison.OrdinalIgnoreCase))
                    {
                        // Example: LITERAL[Title] gives the key Title, looked up in the
                        // definition's literals.
                        key = expression.Split('[')[1].TrimEnd(']');
                        result = new ResultData { Value = DefinitionXML.GetLiteralValue(key), Type = ResulDataType.Text };
                    }
                    else if (trimmedExpression.StartsWith("NUMBER", StringComparison.OrdinalIgnoreCase))
                    {
                        // The bracketed text is returned as is. Example: NUMBER[2] gives the text
                        // 2.
                        key = expression.Split('[')[1].TrimEnd(']');
                        result = new ResultData { Value = key, Type = ResulDataType.Text };
                    }
                    else if (trimmedExpression.StartsWith("FUNCTION", StringComparison.OrdinalIgnoreCase))
                    {
                        // Builds formula text rather than a value. Only the lower-case prefix
                        // function. is removed; the text between the first ( and the first ) is
                        // split on <>, each piece in braces is replaced by the current row's
                        // value, and the pieces are joined again with <>. Example:
                        // function.Total({Amt}<>2) with Amt of 40 gives Total(40<>2), typed
                        // Function.
                        string functionText = expression.Replace("function.", string.Empty);
                        string functionParam = "()";
                        int openBracketIndex = expression.IndexOf('(') + 1;
                        int closeBracketIndex = expression.IndexOf(')') - 1;
                        if (closeBracketIndex > openBracketIndex)
                        {
                            string enclosedString = expression.Substring(openBracketIndex, closeBracketIndex - openBracketIndex + 1);
                            string[] indivudalBindings = System.Text.RegularExpressions.Regex.Split(enclosedString, "<>");
                            functionText = functionText.Replace(enclosedString,string.Empty).Replace("(", string.Empty).Replace(")", string.Empty);

                            functionParam = "(";
                            foreach (string s in indivudalBindings)
                            {
                                // A piece in braces such as {Amt} becomes the binding
                                // [CurrentRow].Amt, resolved against the current row.
                                if (s.StartsWith("{"))
                                {
                                    string binding = "[CurrentRow]." + s.Replace("{", string.Empty).Replace("}", string.Empty);
                                    functionParam += ReportEngineData.ResolveBindingExpressionAndGetData(binding, currentContext);
                                    functionParam += "<>";
                                }
                                else
                                {
                                    // Other pieces are copied unchanged.
                                    functionParam = functionParam + s + "<>";
                                }
                            }
                            // TrimEnd removes every trailing < and > character, which drops the
                            // final separator and also any such character at the end of the last
                            // piece.
                            functionParam = functionParam.TrimEnd("<>".ToArray());
                            functionParam += ")";
                        }

                        result = new ResultData { Value = functionText + functionParam, Type = ResulDataType.Function };
                    }
                    else if (trimmedExpression.StartsWith("DATASOURCEFUNCTION", StringComparison.OrdinalIgnoreCase))
                    {
                        // Splits on dots: the second part is the function name and the third,
                        // split on commas and trimmed, its arguments; further parts are ignored.
                        // Example: DATASOURCEFUNCTION.Rate.A, B calls Rate with A and B against
                        // the current row.
                        string[] contextArray = expression.Split('.');
                        string functionName = contextArray[1];
                        object[] functionParam = null;
                        // Without a third part the function receives a null argument array.
                        if (contextArray.Length > 2)
                        {
                            string[] paramsArray = contextArray[2].Split(',');
                            functionParam = new object[paramsArray.Length];
                            for (int count = 0; count < paramsArray.Length; count++)
                            {
                                functionParam[count] = paramsArray[count].Trim();
                            }
                        }

                        // The data source runs the function with the current row; the result is
                        // typed Text.
                        object value = ReportEngineData.ExecuteFunction(functionName, functionParam, currentContext);

                        result = new ResultData { Value = value, Type = ResulDataType.Text };
                    }
                    else if (trimmedExpression.StartsWith("ENGINEFUNCTION", StringComparison.OrdinalIgnoreCase))
                    {
                        // The third dot-separated part becomes the argument only when there are
                        // exactly three parts; otherwise the function gets an empty argument.
                        // Example: ENGINEFUNCTION.GetVariance.Q1 calls GetVariance with Q1.
                        string[] contextArray = expression.Split('.');
                        string functionName = string.Empty;
                        string functionParam = string.Empty;

                        functionName = contextArray[1];
                        if (contextArray.Length == 3)
                        {
                            functionParam = contextArray[2];
                        }

                        object functionValue = ExecuteFunction(functionName, functionParam);

                        result = new ResultData { Value = functionValue, Type = ResulDataType.Text };
                    }
                    else if (trimmedExpression.StartsWith("SETTINGS", StringComparison.OrdinalIgnoreCase))
                    {
                        // SETTINGS.name returns the value of the matching setting under the
                        // parameters' commonSettings element, or empty text when there is none.
                        result = new ResultData { Value = string.Empty, Type = ResulDataType.Text };
                        string[] settingArray = expression.Split('.');
                        if (settingArray.Length > 1)
                        {
                            string settingName = settingArray[1];
                            var commonSettings = ReportParameter.Element("commonSettings");

                            if (commonSettings != null)
                            {
                                // Setting names are matched with IsStringEqual; each setting
                                // element needs a name attribute.
                                var setting = commonSettings.Elements("setting").FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual(settingName));

                                if (setting != null)
                                {
                                    result.Value = setting.Attribute("value").Value;
                                }
                            }
                        }
                    }
                    else if (trimmedExpression.StartsWith("SUM[", StringComparison.OrdinalIgnoreCase))
                    {
                        int indexOfOpenBracket = expression.IndexOf('[');
                        int indexOfCloseBraket = expression.IndexOf(']');
                        string sumVariableName = expression.Substring(indexOfOpenBracket + 1, indexOfCloseBraket - indexOfOpenBracket - 1);   // get foo from SUM[foo]
                        // The total's SumDataTable row, or null when undeclared, replaces the
                        // current row and the full SUM[...] text goes to the data source to pick
                        // the field; the result is typed DataRow whatever value comes back.
                        currentContext = GetSumVariable(sumVariableName);
                        object value = ReportEngineData.ResolveBindingExpressionAndGetData(expression, currentContext);
                        result = new ResultData { Value = value, Type = ResulDataType.DataRow };
                    }
                    else if (trimmedExpression.StartsWith("VISIBLEROWCOUNT", StringComparison.OrdinalIgnoreCase))
                    {
                        int indexOfOpenBracket = expression.IndexOf('[');
                        int indexOfCloseBraket = expression.IndexOf(']');
                        string visibleRowCountName = expression.Substring(indexOfOpenBracket + 1, indexOfCloseBraket - indexOfOpenBracket - 1);

                        // Normalised like the declaration; an undeclared counter reads as 0.
                        visibleRowCountName = visibleRowCountName.Trim().ToUpper();

                        int visibleRowCount = 0;
                        if (VisibleRowCount.ContainsKey(visibleRowCountName))
                        {
                            visibleRowCount = VisibleRowCount[visibleRowCountName];
                        }

                        result = new ResultData { Value = visibleRowCount.ToString(), Type = ResulDataType.Text };
                    }
                    else
                    {
                        // A PARENT binding is resolved against the parent row instead of the
                        // current one.
                        if (trimmedExpression.StartsWith("PARENT", StringComparison.OrdinalIgnoreCase))
                        {
                            currentContext = parentContext;
                        }

                        // The data source result decides the type: null becomes empty Text, a
                        // sequence of DataRow is DataTable, an exact DataRow or XElement keeps its
                        // own type, and anything else is Text.
                        object value = ReportEngineData.ResolveBindingExpressionAndGetData(expression, currentContext);

                        ResulDataType type = ResulDataType.Text;
                        if (value == null)
                        {
                            value = string.Empty;
                        }
                        else if (value is IEnumerable<DataRow>)
                        {
                            type = ResulDataType.DataTable;
                        }
                        else if (value.GetType() == typeof(System.Data.DataRow))
                        {
                            type = ResulDataType.DataRow;
                        }
                        else if (value.GetType() == typeof(System.Xml.Linq.XElement))
                        {
                            type = ResulDataType.XElement;
                        }
                        result = new ResultData { Value = value, Type = type };
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Dispatches ENGINEFUNCTION names, compared upper-cased, to the four engine functions; an
        /// unknown name or any exception returns null, the exception being written to the trace
        /// only.
        /// </summary>
        private object ExecuteFunction(string functionName, string functionParam)
        {
            try
            {
                switch (functionName.Trim().ToUpper())
                {
                    case "GETFUNDSLEVEL":
                        return GetFundsLevel();
                       
                    case "GETFUNDSINDEX":
                        return GetFundsIndex();
                        
                    case "GETFUNDS":
                        return GetFunds();
                    case "GETVARIANCE":
                        return GetVariance(functionParam);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the value of the attribute named fundInfo on the usercolumns entry at position
        /// columnindex minus 3, or empty text when that entry lacks it. Example: columnindex 5
        /// reads the third entry. An index outside the entries makes ElementAt throw, which is
        /// traced and rethrown.
        /// </summary>
        private string GetFundDetails(string fundInfo,int columnindex)
        {
            string fundDetails=string.Empty ;
            try
            {
                var userColumnElement = ReportParameter.Element("parameters").Elements("parameter").Where(p => (p.Attribute("name") != null && p.Attribute("name").Value.IsStringEqual("usercolumns"))).Elements().ElementAt(columnindex-3);
                if (userColumnElement != null)
                {
                    foreach (XAttribute xann in userColumnElement.Attributes())
                    {
                        if (xann.Name.LocalName.IsStringEqual(fundInfo))
                        {
                            fundDetails=xann.Value;
                            break;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return fundDetails;
        }
        /// <summary>
        /// Scans the attributes of every parameter element and returns the value of the last one
        /// named exactly FundLevel, or empty text when none is found.
        /// </summary>
        private string GetFundsLevel()
        {
            
            string fundLevel = string.Empty;
            try
            {
                IEnumerable<XAttribute> GetFundsLevel = ReportParameter.Element("parameters").Elements("parameter").Attributes();
                if (GetFundsLevel != null)
                {
                    foreach (XAttribute xAttribute in GetFundsLevel)
                    { 
                        // The name comparison is exact and case-sensitive, and a later match
                        // overwrites an earlier one.
                        if(xAttribute.Name.LocalName.Equals("FundLevel"))
                        {
                            fundLevel = xAttribute.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return fundLevel;
        }

        /// <summary>
        /// Same scan as GetFundsLevel, for an attribute named exactly FundIndex.
        /// </summary>
        private string GetFundsIndex()
        {

            string fundIndex = string.Empty;
            try
            {
                IEnumerable<XAttribute> GetFundsLevel = ReportParameter.Element("parameters").Elements("parameter").Attributes();
                if (GetFundsLevel != null)
                {
                    foreach (XAttribute xAttribute in GetFundsLevel)
                    {
                        if (xAttribute.Name.LocalName.Equals("FundIndex"))
                        {
                            fundIndex = xAttribute.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return fundIndex;
        }

        /// <summary>
        /// Joins the name attributes of the children of the parameter named Funds with commas.
        /// Example: children A and B give A,B; no such parameter gives empty text.
        /// </summary>
        private string GetFunds()
        {
            string funds = string.Empty;
            try
            {
                IEnumerable<XElement> userFunds = ReportParameter.Element("parameters").Elements("parameter").Where(p => (p.Attribute("name") != null && p.Attribute("name").Value.IsStringEqual("Funds"))).Elements();
                if (userFunds != null)
                {
                    foreach (XElement xElement in userFunds)
                    {
                        funds = funds + xElement.Attribute("name").Value + ",";
                    }
                    // The trailing comma is removed; with no children the result stays empty.
                    funds = funds.TrimEnd(',');
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return funds;
        }

        /// <summary>
        /// Finds the usercolumns entry whose HeaderText matches the trimmed argument and returns
        /// its varianceThreshold. When the entry's binding, from its tenth character on with
        /// trailing ) removed, starts with PDIFF or APDIFF, the threshold is read as a percentage
        /// and divided by 100. Example: threshold 5 gives 0.05 for those bindings and 5 for others.
        /// No entry, no attribute or an empty threshold gives empty text.
        /// </summary>
        private string GetVariance(string headerText)
        {
            string value = string.Empty;

            try
            {
                var args = ReportParameter.Element("parameters").Elements("parameter").Where(p => (p.Attribute("name") != null && p.Attribute("name").Value.IsStringEqual("usercolumns"))).Elements().FirstOrDefault(i => (i.Attribute("HeaderText") != null && i.Attribute("HeaderText").Value.IsStringEqual(headerText.Trim())));
                if (args != null && args.Attribute("varianceThreshold")!=null)
                {
                    if (!string.IsNullOrEmpty(args.Attribute("varianceThreshold").Value))
                    {
                        var ConditionToEvaluate = args.Attribute("binding").Value.Substring(9).TrimEnd(')').Trim();

                        if (ConditionToEvaluate.StartsWith("PDIFF", StringComparison.OrdinalIgnoreCase) ||
                            ConditionToEvaluate.StartsWith("APDIFF", StringComparison.OrdinalIgnoreCase))
                        {
                            // Convert.ToDecimal throws on a threshold that is not a number; the
                            // exception is traced and rethrown.
                            var variancePercentage = Convert.ToDecimal(args.Attribute("varianceThreshold").Value) / 100;
                            value = variancePercentage.ToString();
                        }
                        else
                        {
                            value = args.Attribute("varianceThreshold").Value;
                        }
                    }
                    else
                    {
                        value = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return value;
        }

        /// <summary>
        /// Rewrites the left value with a pipe-separated list of OP=operand steps applied in order:
        /// APPEND adds the operand after, PREPEND before, and APPENDEXPR appends the evaluated
        /// operand. Unknown operators are skipped, and each step must contain =. Then %1, %2 and so
        /// on are replaced by the operator expression texts. Example: left 100, operator
        /// PREPEND=$|APPEND= %1 and expressions [USD] give $100 USD.
        /// </summary>
        public object EvaluateOperator(object left, object right, string expressionoperator, List<string> operatorExpressions, DataRow currentContext, DataRow parentContext)
        {
            try
            {
                string[] operatorArray = expressionoperator.Split('|');
                string leftExpression = left.ToString();
                foreach (string operatorAndOperand in operatorArray)
                {
                    // Only the text between the first and second = is used as the operand.
                    string[] operatorAndoperandArray = operatorAndOperand.Split('=');
                    string op = operatorAndoperandArray[0];
                    string operandExpression = operatorAndoperandArray[1];
                    
                    // Operator names are trimmed and upper-cased, so append and APPEND behave the
                    // same.
                    switch (op.Trim().ToUpper())
                    {
                        case "APPEND":
                            leftExpression = leftExpression + operandExpression;
                            break;
                        case "PREPEND":
                            leftExpression = operandExpression + leftExpression;
                            break;
                        // The operand is evaluated with the same current and parent rows passed to
                        // ResolveOperator; a null value appends nothing.
                        case "APPENDEXPR":
                            string expr = leftExpression; 
                            object expr2Value = EvaluateExpression(operandExpression, currentContext, parentContext).Value;
                            string expr2 = expr2Value == null ? null : expr2Value.ToString();
                            leftExpression = expr + expr2; 
                            break;
                    }
                }
                // A null list, as passed for header bindings, skips placeholder handling entirely.
                if (operatorExpressions != null)
                {
                    if (operatorExpressions.Count != 0)
                    {
                        for (int count = 0; count < operatorExpressions.Count; count++)
                        {
                            // Placeholder n is replaced by the nth text produced by
                            // EvaluateOperatorExpression.
                            leftExpression = leftExpression.Replace("%" + (count + 1), operatorExpressions[count]);
                        }
                    }
                    else if (operatorExpressions.Count == 0 && left.ToString().Equals("") && right.ToString().Equals(""))
                    {
                        // With no expressions and both operands empty, the literal text [] %1
                        // becomes None. Example: an empty value with operator APPEND=[] %1 gives
                        // None.
                        int count = 0;
                        leftExpression = leftExpression.Replace("[] %" + (count + 1), "None");
                    }
                }

                return leftExpression;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// This method evaluates the condition expression absed on the element passed.
        /// </summary>
        /// <returns>the condition value</returns>
        public bool EvaluateRowSetReferenceCondition(XElement definitionElement)
        {
            // Without a conditional child the row set is always processed; otherwise its condition
            // attribute decides, evaluated with no data rows.
            try
            {
                XElement conditional = definitionElement.Element("conditional");

                if (conditional != null)
                {
                    return EvaluateConditionExpression(conditional.Attribute("condition").Value, null, null);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

            return true;
            
        }

        /// <summary>
        /// Evaluates a chain of comparisons joined by || and &amp;&amp;, strictly left to right
        /// with no precedence: the first comparison sets the result and each later one is ORed or
        /// ANDed into it. Example: A==1&amp;&amp;B==2||C==3 is read as (A==1 &amp;&amp; B==2) ||
        /// C==3. All spaces are removed first, including spaces inside compared values. Any
        /// exception yields false after being traced.
        /// </summary>
        public bool EvaluateConditionExpression(string conditionalExpression, DataRow currentRow, DataRow parentRow)
        {
            try
            {
                int currentIndex = 0;
                int orIndex = 0;
                int andIndex = 0;
                int cutOffIndex = 0;
                string expr = string.Empty;
                string conditionalExpressionString = string.Empty;
                bool evaluatedResult = false;
                bool finalResult = false;
                bool end = false;
                int length = 0;

                // Remove extra spaces as it might be present at any location
                conditionalExpression = conditionalExpression.Trim();
                conditionalExpression = conditionalExpression.Replace(" ", string.Empty);

                //start loop over entire while expression
                while (conditionalExpression.Length != currentIndex && !end)
                {
                    // Get expression indentifier value
                    expr = conditionalExpression.Substring(currentIndex, 2);

                    // Move counter if required
                    if (expr.Equals("||", StringComparison.OrdinalIgnoreCase) || expr.Equals("&&", StringComparison.OrdinalIgnoreCase))
                    {
                        // The two characters at the current position tell how the next comparison
                        // combines; an operator found there is stepped over before the comparison
                        // is cut out.
                        currentIndex = currentIndex + 2;
                    }

                    // Get nearest 
                    orIndex = conditionalExpression.IndexOf("||", currentIndex, StringComparison.OrdinalIgnoreCase);
                    // The nearer of the next || and the next && ends the comparison; when neither
                    // is found both are -1 and the comparison runs to the end of the text.
                    andIndex = conditionalExpression.IndexOf("&&", currentIndex, StringComparison.OrdinalIgnoreCase);

                    // Get Actual Cutoff Index
                    if (andIndex == orIndex)
                    {
                        cutOffIndex = conditionalExpression.Length;
                    }
                    else if (andIndex == -1 || (orIndex != -1 && orIndex < andIndex))
                    {
                        cutOffIndex = orIndex;
                    }
                    else if (andIndex < orIndex || orIndex == -1)
                    {
                        cutOffIndex = andIndex;
                    }

                    // Extract Expression
                    length = cutOffIndex - currentIndex;
                    if (length <= 0)
                    {
                        end = true;
                        length = cutOffIndex;
                    }
                    conditionalExpressionString = conditionalExpression.Substring(currentIndex, length).Trim();

                    // Evaluate Actual Expression
                    evaluatedResult = EvaluateCondition(conditionalExpressionString, currentRow, parentRow);

                    // Example trace for A==1&&B==2: the first pass sets the result from A==1 and
                    // stops at index 4; the second sees &&, evaluates B==2 and ANDs it in.
                    if (expr.Equals("||", StringComparison.OrdinalIgnoreCase))
                    {
                        finalResult |= evaluatedResult;
                    }
                    else if (expr.Equals("&&", StringComparison.OrdinalIgnoreCase))
                    {
                        finalResult &= evaluatedResult;
                    }
                    else
                    {
                        // With no operator at the position, as at the very start, the comparison
                        // replaces the result.
                        finalResult = evaluatedResult;
                    }

                    // increment current index to cut off index
                    currentIndex = cutOffIndex;
                }
                return finalResult;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// Applies a hide condition built from a data element's attributes to columnElement. The
        /// condition is cut into comparisons at || and &amp;&amp; as in
        /// EvaluateConditionExpression; in a comparison with more than two dot-separated parts, the
        /// third part up to == names an attribute of dataElement whose value, after any text before
        /// a colon is dropped, replaces that name. The comparison is stored as dataElement's
        /// hidecondition and run through EvaluateHideCondition, which may set hideRow on
        /// columnElement. Processing stops at the first comparison that leaves columnElement
        /// without hideRow=True.
        /// </summary>
        private void EvauluateHideCondition(XElement dataElement, bool isParementElement, XElement columnElement, string hideCondition)
        {
            try
            {
                int currentIndex = 0;
                int orIndex = 0;
                int andIndex = 0;
                int cutOffIndex = 0;
                string expr = string.Empty;
                string conditionalExpressionString = string.Empty;
                bool evaluatedResult = true;
                bool finalResult = false;
                bool end = false;
                int length = 0;


                // Remove extra spaces as it might be present at any location
                hideCondition = hideCondition.Trim();
                hideCondition = hideCondition.Replace(" ", string.Empty);

                while (evaluatedResult)
                {
                    if (hideCondition.Length == currentIndex || end)
                        break;
                    // Get expression indentifier value
                    expr = hideCondition.Substring(currentIndex, 2);

                    // Move counter if required
                    if (expr.Equals("||", StringComparison.OrdinalIgnoreCase) || expr.Equals("&&", StringComparison.OrdinalIgnoreCase))
                    {
                        currentIndex = currentIndex + 2;
                    }

                    // Get nearest 
                    orIndex = hideCondition.IndexOf("||", currentIndex, StringComparison.OrdinalIgnoreCase);
                    andIndex = hideCondition.IndexOf("&&", currentIndex, StringComparison.OrdinalIgnoreCase);

                    // Get Actual Cutoff Index
                    if (andIndex == orIndex)
                    {
                        cutOffIndex = hideCondition.Length;
                    }
                    else if (andIndex == -1 || (orIndex != -1 && orIndex < andIndex))
                    {
                        cutOffIndex = orIndex;
                    }
                    else if (andIndex < orIndex || orIndex == -1)
                    {
                        cutOffIndex = andIndex;
                    }

                    // Extract Expression
                    length = cutOffIndex - currentIndex;
                    if (length <= 0)
                    {
                        end = true;
                        length = cutOffIndex;
                    }
                    conditionalExpressionString = hideCondition.Substring(currentIndex, length).Trim();

                    // Bind the hide condition.
                    if (conditionalExpressionString != null)
                    {
                        string[] splittedCondition = conditionalExpressionString.Split('.');
                        string conditionalAttributeName = null;
                        string conditionalAttributeValue = null;
                        int indexOfCondtranslator = 0;
                        // Comparisons with two or fewer dot-separated parts are used unchanged.
                        if (splittedCondition.Length > 2)
                        {
                            conditionalAttributeName = splittedCondition[2];
                            if (conditionalAttributeName.IndexOf("==", StringComparison.OrdinalIgnoreCase) > 0)
                            {
                                indexOfCondtranslator = conditionalAttributeName.IndexOf("==", StringComparison.OrdinalIgnoreCase);
                            }
                            conditionalAttributeName = conditionalAttributeName.Substring(0, indexOfCondtranslator).Trim();
                            if (dataElement.Attribute(conditionalAttributeName) != null)
                            {
                                conditionalAttributeValue = dataElement.Attribute(conditionalAttributeName).Value;
                                // Example: an attribute value Code:XYZ is used as XYZ.
                                if (conditionalAttributeValue.Contains(":"))
                                {
                                    conditionalAttributeValue = conditionalAttributeValue.Split(':')[1].Trim();
                                }
                                // A value of NONE, or an absent attribute, drops the comparison
                                // and clears hideRow on columnElement.
                                if (conditionalAttributeValue.IsStringEqual("NONE"))
                                {
                                    conditionalExpressionString = null;
                                }
                                else
                                {
                                    // Every occurrence of the attribute name in the comparison is
                                    // replaced by its value.
                                    conditionalExpressionString = conditionalExpressionString.Replace(conditionalAttributeName, conditionalAttributeValue);
                                }

                            }
                            else
                            {
                                conditionalExpressionString = null;
                            }
                        }
                        if (conditionalExpressionString != null)
                        {
                            // hidecondition is written on dataElement so the shared
                            // EvaluateHideCondition can read it from there.
                            if (dataElement.Attribute("hidecondition") == null)
                            {
                                dataElement.Add(new XAttribute("hidecondition", ""));
                            }
                            dataElement.Attribute("hidecondition").Value = conditionalExpressionString;
                            // For a parent element any earlier hideRow is removed first so this
                            // comparison alone decides, and the temporary hidecondition is removed
                            // again afterwards.
                            if (columnElement.Attribute("hideRow") != null & isParementElement)
                            {
                                columnElement.Attribute("hideRow").Remove();
                            }
                            EvaluateHideCondition(dataElement, columnElement, null, null);

                            if (isParementElement)
                                dataElement.Attribute("hidecondition").Remove();
                        }
                        else
                        {
                            if (columnElement.Attribute("hideRow") != null)
                                columnElement.Attribute("hideRow").Remove();
                        }
                    }

                    // The loop continues only while columnElement carries hideRow=True, so a
                    // comparison that leaves it visible ends the evaluation.
                    if (columnElement.Attribute("hideRow") != null)
                    {
                        evaluatedResult = bool.Parse(columnElement.Attribute("hideRow").Value);
                    }
                    else
                    {
                        evaluatedResult = false;
                    }

                    if (expr.Equals("||", StringComparison.OrdinalIgnoreCase))
                    {
                        finalResult |= evaluatedResult;
                    }
                    else if (expr.Equals("&&", StringComparison.OrdinalIgnoreCase))
                    {
                        finalResult &= evaluatedResult;
                    }
                    else
                    {
                        finalResult = evaluatedResult;
                    }

                    // increment current index to cut off index
                    currentIndex = cutOffIndex;
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Compares two expressions with == or !=. == is looked for first and must not be at the
        /// very start; both sides are evaluated with the given rows and compared with
        /// IsStringEqual. Example: NUMBER[1]==NUMBER[1] is true. A condition with neither operator
        /// returns false.
        /// </summary>
        public bool EvaluateCondition(string condition, DataRow currentRow, DataRow parentRow)
        {
            try
            {
                int translatorIndex = 0;
                int translator = 0;
                string leftCondition;
                string rightCondition;
                // Determine the translator
                if (condition.IndexOf("==", StringComparison.OrdinalIgnoreCase) > 0)
                {
                    translatorIndex = condition.IndexOf("==", StringComparison.OrdinalIgnoreCase);
                    translator = 1;
                }
                else if (condition.IndexOf("!=", StringComparison.OrdinalIgnoreCase) > 0)
                {
                    translatorIndex = condition.IndexOf("!=", StringComparison.OrdinalIgnoreCase);
                    translator = 2;
                }

                // Extract Left and Right Conditoin
                leftCondition = condition.Substring(0, translatorIndex);
                // The right side starts two characters after the operator, so it excludes both
                // operator characters.
                rightCondition = condition.Substring(translatorIndex + 2, condition.Length - (translatorIndex + 2));

                // Evaluate Expression
                leftCondition = EvaluateExpression(leftCondition, currentRow, parentRow).Value.ToString();
                rightCondition = EvaluateExpression(rightCondition, currentRow, parentRow).Value.ToString();

                // Return result
                switch (translator)
                {
                    case 1:
                        if (leftCondition.IsStringEqual(rightCondition))
                        {
                            return true;
                        }
                        break;
                    case 2:
                        if (!leftCondition.IsStringEqual(rightCondition))
                        {
                            return true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
            // Reached when the comparison does not hold or no operator was found.
            return false;
        }
        #endregion
    }
}
