using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.DataAccess;
using Galdalin.KT.Model;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Dialogs;
using Galdalin.TorreZa.Word.Helper.Extension;
using Galdalin.TorreZa.Word.Helper.Messages;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    internal static class Tickmarks
    {
        #region Public Method
        /// <summary>
        /// Verifies if the selection is valid target that the tickmark can be inserted into.
        /// </summary>        
        /// <param name="bDisplayMessageIfInvalid">Whether or not to show message box indictaing invalid selection.</param>
        /// <returns>True if selection is valid target to insert tickmark, vice versa.</returns>
        /// <remarks>
        /// Condition below are all verified in the STCellSelectionType.SingleCellPartial/STCellSelectionType.SingleCellEntire branch:
        /// 1.Table has tag and is not multi-column table.
        /// 2.Only selected text within only 1 cause or selected whole content within only 1 cell.
        /// 3.Cell is not multiple rows/columns selection.
        /// 4.Cell has accompanying info in dictionary.
        /// 5.Tickmark is allowed to be inserted in this cell (based on cellconstraints).
        /// </remarks>
        public static bool IsSelectionValidTarget(bool bDisplayMessageIfInvalid)
        {
            // A selection outside any table, or inside an untagged table, is accepted; only tagged
            // tables are checked cell by cell.
            using (FunctionTimer timer = new FunctionTimer())
            {
                bool bResult = false;
                string sMessage = string.Empty;
                try
                {
                    // The snapshot is taken once, so every check below sees the same selection
                    // even if Word's selection changes meanwhile.
                    SelectionSnapshot objSelectionSnapshot = new SelectionSnapshot();
                    switch (objSelectionSnapshot.OverviewSelectionType)
                    {
                        case OverviewSelectionType.InsideTable:
                            //Condition 1.
                            if (objSelectionSnapshot.HasTaggedTable)
                            {
                                //Condition2.
                                switch (objSelectionSnapshot.STCellSelectionType)
                                {
                                    case CellSelectionType.SingleCellPartial:
                                    case CellSelectionType.SingleCellEntire:
                                        //Condition 3,4 for verifing valid cell.
                                        if (objSelectionSnapshot.WpCell.IsEnabled &&
                                            CanInsertTickmark(objSelectionSnapshot.WpColumn.Type, objSelectionSnapshot.WpRow.Type, objSelectionSnapshot.WpCell.Type))
                                        {
                                            // Verifies is there any constraint preventing tickmark to be inserted into this cell.
                                            //Condition 5.
                                            bResult = true;
                                        }
                                        else
                                        {
                                            // This specific message is kept so the generic
                                            // invalid-area text below does not replace it.
                                            sMessage = Galdalin_TorreZa_Word_MessageResources.Msg_InsertTM_InvalidCell;
                                        }
                                        break;                                    
                                    // Multi-cell, whole-row or other selections in a tagged table
                                    // leave the result false with an empty message, so the generic
                                    // invalid-area message is shown.
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                bResult = true;
                            }
                            break;
                        case OverviewSelectionType.OutsideTable:
                            bResult = true;
                            break;
                        default:
                            break;
                    }//End switch                    
                }                
                catch (Exception ex)
                {
                    // Any failure counts as an invalid target, and the exception text becomes the
                    // message shown to the user.
                    GaldalinTrace.WriteException(ex);
                    sMessage = ex.Message;
                    bResult = false;
                }

                // Showing the message is kept in its own try so a failing message box cannot
                // change the result already decided.
                try
                {
                    if (!bResult)
                    {
                        if (bDisplayMessageIfInvalid)
                        {
                            // An empty message means no branch gave a reason, so the generic
                            // invalid-area text is used.
                            if (sMessage == string.Empty)
                            {
                                sMessage = Galdalin_TorreZa_Word_MessageResources.Msg_InsertTM_InvalidArea;
                            }
                            WordMessageBox.ShowError(sMessage);
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return bResult;
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Determines is tickmark allowed to be insert into specified cell.
        /// </summary>
        private static bool CanInsertTickmark(ColumnType colType, RowType rowType, CellType cellType)
        {
            // The answer is false unless a constraint exists for this column, row and cell type
            // combination and it allows tick marks.
            using (FunctionTimer timer = new FunctionTimer())
            {
                bool result = false;
                try
                {
                    bool exists = false;
                    TaxonomyCellType taxo = Globals.ThisDocument.KTDataAccess.GetCellConstriants(colType, rowType, cellType, out exists);
                    if (exists == true)
                    {
                        result = taxo.IsAllowInsertTickmarks;
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Errors are logged and rethrown; the caller's catch then turns them into an
                    // invalid selection.
                    throw;
                }
                return result;
            }
        }

        #endregion
    }
}
