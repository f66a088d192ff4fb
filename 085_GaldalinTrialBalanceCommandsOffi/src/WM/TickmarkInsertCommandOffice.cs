/*
 * Inserts a tickmark into a Word or Excel workpaper once the matching validator approves it. A
 * registry flag can force an exception first, for testing exception handling.
 */
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.WM;
using Microsoft.CSharp.RuntimeBinder;


namespace Galdalin.TrialBalance.Commands.Office.WM
{
    public static class TickmarkInsertCommandOffice
    {
        public static void Invoke(ICommandContextWord commandContext, int index, string label)
        {
            #region pull in the entrypoint for the exception handling testing hook
            // When the HKLM_WM value TickmarkInsertCommandException is true (the default is
            // false), the forced exception stops the command before validation or insertion.
            if (RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "TickmarkInsertCommandException", false))
                ForceNullReferenceException();
            #endregion

            // A false result from validation skips insertion silently.
            if (TickmarkInsertValidatorWord.ValidateBeforeInserting(commandContext))
            {
                TickmarkInsertActionWord.InsertTickMark(commandContext, index, label);
            }
        }

        public static void Invoke(ICommandContextExcel commandContext, int index, string label)
        {
            #region pull in the entrypoint for the exception handling testing hook
            if (RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "TickmarkInsertCommandException", false))
                ForceNullReferenceException();
            #endregion

            if (TickmarkInsertValidationExcel.Validate(commandContext))
            {
                TickmarkInsertActionExcel.InsertTickMark(commandContext, index, label);
            }
        }

        /// <summary>
        /// Dereferences a null string, so it always throws NullReferenceException and never returns
        /// its int.
        /// </summary>
        public static int ForceNullReferenceException()
        {
            //This will through a NullReferenceException.  This is used to test exception handling
            string emptyString = null;
            return emptyString.Length;
        }
    }
}
