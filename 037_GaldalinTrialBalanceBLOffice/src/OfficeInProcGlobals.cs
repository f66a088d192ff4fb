/*
 * Brings both Office hosts to the foreground, calling the Excel helper first and then the Word
 * helper; it keeps no state.
 */
using Microsoft.Office.Core;

using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL.AdapterWrapper;
using Galdalin.TrialBalance.Infrastructure;

using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Office
{
    public class OfficeInProcGlobals
    {
        [Trace]
        public static void BringOfficeToTop()
        {
            ExcelInProcGlobals.BringExcelToTop();
            WordInProcGlobals.BringWordToTop();
        }
    }
}
