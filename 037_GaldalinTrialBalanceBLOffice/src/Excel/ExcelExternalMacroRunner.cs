/*
 * Asks workbook-side macros whether the current selection is a valid target for a KC or KT item.
 * Each method passes proType and a true flag to a named macro through Application.Run and turns
 * the macro's reply into a bool. Any exception from the call is traced and reported as false, so
 * callers cannot tell a refusal from a failed call.
 */
using System;

using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.BL.Office.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    public static class ExcelExternalMacroRunner
    {
        /// <summary>
        /// Only the first two Run arguments carry data; every later slot is filled with
        /// Type.Missing, and that list must stay matched with IsSelectionValidTargetKT's if the
        /// call changes.
        /// </summary>
        public static bool IsSelectionValidTargetKC(Excel._Application excelApp, int proType)
        {
            try
            {
                // Convert.ToBoolean passes a bool through, treats a number as true when nonzero,
                // gives false for null, and throws on other text, which the catch turns into
                // false.
                return Convert.ToBoolean(excelApp.Run("GALDALIN_KC_IsSelectionValidTarget", proType, true,
                           Type.Missing, Type.Missing, Type.Missing,
                           Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                           Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                           Type.Missing, Type.Missing, Type.Missing, Type.Missing));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// Same call as the KC variant, sent to the KT macro.
        /// </summary>
        public static bool IsSelectionValidTargetKT(Excel._Application excelApp, int proType)
        {
            try
            {
                return Convert.ToBoolean(excelApp.Run("GALDALIN_KT_IsSelectionValidTarget", proType, true,
                           Type.Missing, Type.Missing, Type.Missing,
                           Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                           Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                           Type.Missing, Type.Missing, Type.Missing, Type.Missing));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }
    }
}
