/*
 * Pairs a group tag with a grid column index; both stay Int32.MinValue until set.
 */
using System;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
    public class GroupTagColumnIndex
    {
        public int Tag         { get; set; } = Int32.MinValue;
        public int ColumnIndex { get; set; } = Int32.MinValue;
    }
}
