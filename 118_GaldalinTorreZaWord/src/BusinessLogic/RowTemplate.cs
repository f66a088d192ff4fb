/*
 * Loads the row templates once, offers the names of those allowed for the selected table's type,
 * and applies a chosen template to the selected rows. Reading the combo data source property
 * rebuilds a filtered template list in the same order as the names, and ApplyRowTemplate(int)
 * indexes that list, so the property must be read before an index is used. Applying a template
 * sets a row type on each selected workpaper row and then restyles every cell of those rows from
 * the taxonomy data for its column, row and cell types.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Microsoft.Office.Interop.Word;
using Galdalin.TorreZa.DataAccess;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Word.Helper.Messages;
using Galdalin.TorreZa.Word.Common;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    internal class RowTemplate
    {
        /// <summary>
        /// All row templates keyed by string, loaded in the constructor; the property enumerates
        /// them in key order.
        /// </summary>
        private SortedList<string, TaxonomyRowTemplate> slRowTemplates;
        /// <summary>
        /// Templates that passed the last filter, index-aligned with the names the property
        /// returned; null until the property is first read.
        /// </summary>
        private List<TaxonomyRowTemplate> listFilterTaxonomyRowTemplate;

        #region Constructor

        public RowTemplate()
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // Load failures are traced and rethrown, so no instance exists without the
                    // template list.
                    this.slRowTemplates = Globals.ThisDocument.KTDataAccess.GetAllRowTemplates();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        #endregion
        #region For rowtemplates Data Binding

        //to cater to different Table with different RowTemplates
        public ArrayList arrGetRowTemplatesComboDataSource
        {
            get
            {
                ArrayList arrComboTemplateDataSource = null;
                arrComboTemplateDataSource = new ArrayList(this.slRowTemplates.Count);
                // Recreated on every read, so it always lines up with the names list returned by
                // the same read.
                listFilterTaxonomyRowTemplate = new List<TaxonomyRowTemplate>();

                //Filter RowTemplates to display based on type of current Table in viewpoint.
                SelectionSnapshot oSelectionSnapshot = new SelectionSnapshot();
                // A template is kept unless one of its excluded table types equals the current
                // table's type, compared as strings. Example: with exclusions A and B and a table
                // of type B, the template is left out; a template with no exclusions is always
                // kept.
                for (int j = 0; j < this.slRowTemplates.Count; j++)
                {
                    TaxonomyRowTemplate oTaxoTempItem = this.slRowTemplates.Values[j];

                    //added .ToString() method since comparison fail between TableType-Financial Statement and Notes to Financial Statement.
                    if (oTaxoTempItem.ExcludeTableTypes.Count > 0)
                    {
                        bool bExcluded = false;
                        for (int i = 0; i < oTaxoTempItem.ExcludeTableTypes.Count; i++)
                        {
                            if (oTaxoTempItem.ExcludeTableTypes[i].ToString() == oSelectionSnapshot.WpTable.Type.ToString())
                            {
                                bExcluded = true;
                            }
                        }
                        if (!bExcluded)
                        {
                            arrComboTemplateDataSource.Add(oTaxoTempItem.Name);
                            listFilterTaxonomyRowTemplate.Add(oTaxoTempItem);
                        }
                    }
                    else
                    {
                        arrComboTemplateDataSource.Add(oTaxoTempItem.Name);
                        listFilterTaxonomyRowTemplate.Add(oTaxoTempItem);
                    }
                }
                return arrComboTemplateDataSource;
            }
        }
        #endregion
        #region Utils Method

        //  Apply the corresponding style of cell based
        //  on the row and cell type.
        public void ApplyCellStyle(Row row, WorkpaperTable wpTable)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    bool exists = false;
                    int iCellCount = 1;
                    WorkpaperColumn wpColumn = null;
                    WorkpaperRow wpRow = null;
                    WorkpaperCell wpCell = null;

                    // Word row indexes start at 1 while workpaper rows and cells are zero-based,
                    // so row 3 maps to wpTable.Rows[2]; iCellCount likewise starts at 1, so the
                    // second Word cell reads Columns[1] and Cells[1].
                    wpRow = (WorkpaperRow)wpTable.Rows[row.Index - 1];
                    foreach (Cell cell in row.Cells)
                    {
                        wpColumn = wpTable.Columns[iCellCount - 1] as WorkpaperColumn;
                        wpCell = wpRow.Cells[iCellCount - 1] as WorkpaperCell;
                        iCellCount++;

                        // Both lookups take the column, row and cell types; when called from
                        // ApplyRowTemplate, the row type is the one that method has just set.
                        TaxonomyCellType cellConstraints = Globals.ThisDocument.KTDataAccess.GetCellConstriants(wpColumn.Type, wpRow.Type, wpCell.Type, out exists);
                        TaxonomyCellChoice taxoChoice = Globals.ThisDocument.KTDataAccess.GetTaxonomyCellChoice(wpColumn.Type, wpRow.Type, wpCell.Type, out exists);

                        //using default Office style
                        if (taxoChoice.OverrideWordStyle == "" || taxoChoice.OverrideWordStyle == null)
                        {
                            // Reached when the cell choice has no override style, whether null or
                            // empty.
                            WordLibrary.SetStyle(cell.Range, cellConstraints.DefaultWordStyle);
                        }

                        //using custom style
                        else
                        {
                            WordLibrary.SetStyle(cell.Range, taxoChoice.OverrideWordStyle);
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        //apply row template based on a taxonomy object
        public void ApplyRowTemplate(TaxonomyRowTemplate taxoRowTemplate)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // The selection is read once here, so the rows and table used below are those
                    // selected when the call began.
                    SelectionSnapshot oSelectionSnapshot = new SelectionSnapshot();
                    WorkpaperRow firstWordRow = null;
                    List<WorkpaperRow> oListOtherWordRow = new List<WorkpaperRow>();
                    SortedList<RowType, TaxonomyRowTemplateItem> slTargetRowTypes = taxoRowTemplate.TaxonomyRowTypes;

                    // Acts as a first-row flag: the first selected workpaper row goes to
                    // firstWordRow and every later one to oListOtherWordRow.
                    Int16 previousRepeat = 1;
                    foreach (WorkpaperRow wpRow in oSelectionSnapshot.WpRows)
                    {
                        Row objRow = DataAccessToWord.GetWordRow(wpRow);
                        if (previousRepeat == 1)
                        {
                            firstWordRow = wpRow;
                            previousRepeat++;
                        }
                        else
                        {
                            oListOtherWordRow.Add(wpRow);
                        }
                    }
                    // Each template item sets types in SortedList order, and a later item can
                    // overwrite an earlier one. Repeating items type all rows after the first, and
                    // the first too when the template has a single item; non-repeating items type
                    // the first row. Example: a template with a non-repeating header item and a
                    // repeating detail item on three selected rows gives row 1 the header type and
                    // rows 2 and 3 the detail type.
                    for (int i = 0; i < slTargetRowTypes.Count; i++)
                    {
                        if (slTargetRowTypes.Values[i].IsRepeating)
                        {
                            if (slTargetRowTypes.Count == 1)
                            {                                
                                firstWordRow.Type = slTargetRowTypes.Values[i].RowType.Type;
                            }
                            for (int y = 0; y < oListOtherWordRow.Count; y++)
                            {
                                oListOtherWordRow[y].Type = slTargetRowTypes.Values[i].RowType.Type;                                                                                                
                            }
                        }
                        else
                        {                            
                            firstWordRow.Type = slTargetRowTypes.Values[i].RowType.Type;
                        }
                    }

                    // Styles are applied only after all types are set, because ApplyCellStyle
                    // looks up styles by each row's type.
                    ApplyCellStyle(DataAccessToWord.GetWordRow(firstWordRow), oSelectionSnapshot.WpTable);
                    foreach (WorkpaperRow otherWordRow in oListOtherWordRow)
                    {
                        ApplyCellStyle(DataAccessToWord.GetWordRow(otherWordRow), oSelectionSnapshot.WpTable);
                    }
                    // Shown only after every row is styled; an exception skips it and is rethrown.
                    WordMessageBox.ShowInfo(Galdalin_TorreZa_Word_MessageResources.Msg_RowTemplate_Applied);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Function to Select the RowTemplate based on SelectedIndex and apply to the selected Rows
        /// </summary>
        public void ApplyRowTemplate(int intSelectedIndex)
        {
            using (FunctionTimer timer = new FunctionTimer("ApplyRowTemplates"))
            {
                try
                {
                    // The index refers to the filtered list from the last read of
                    // arrGetRowTemplatesComboDataSource, not to slRowTemplates.
                    TaxonomyRowTemplate oSelectedRowTemplate = listFilterTaxonomyRowTemplate[intSelectedIndex];
                    ApplyRowTemplate(oSelectedRowTemplate);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException( ex);
                    throw;
                }
            }
        }
        #endregion
    }
}
