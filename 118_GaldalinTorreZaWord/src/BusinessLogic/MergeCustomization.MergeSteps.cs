using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Compare;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    using Word = Microsoft.Office.Interop.Word;

    // Steps of the customization merge that MergeCustomization calls and the tree declares nowhere.
    partial class MergeCustomization
    {
        /// <summary>
        /// A kept answer or comment also goes into the fields of its Word cell: each field's result shows the kept
        /// value (the cell's text was refreshed from the workpaper just before).
        /// </summary>
        private void UpdateFieldText(CustomizedCellDelta objCellDelta, object objValue)
        {
            try
            {
                if (objCellDelta.WordCell == null || objValue == null)
                    return;
                foreach (Word.Field field in objCellDelta.WordCell.Range.Fields)
                {
                    field.Result.Text = objValue.ToString();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// A modified row: accepting keeps the modified contents and takes the change marks off (white shading);
        /// rejecting puts each changed cell's original contents back (its original RTF). The row then leaves the
        /// deltas, as InsertRowChanges does. False when the row is not in the document.
        /// </summary>
        private bool ModifyRowWithChanges(CustomizedRowDelta objRowDelta, bool bAccept)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (objRowDelta.WordRow == null)
                        return false;
                    foreach (CustomizedCellDelta objCellDelta in objRowDelta.CellDeltaList)
                    {
                        if (objCellDelta.WordCell == null)
                            continue;
                        objCellDelta.WordCell.Shading.BackgroundPatternColor = Word.WdColor.wdColorWhite;
                        SetRTF(bAccept ? objCellDelta.ModifiedRtf : objCellDelta.OriginalRtf, objCellDelta.WordCell.Range);
                    }
                    RemoveRowDelta(objRowDelta);
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }
    }
}
