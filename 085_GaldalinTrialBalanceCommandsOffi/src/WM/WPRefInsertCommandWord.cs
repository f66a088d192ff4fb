/*
 * This is the Word counterpart of the Excel reference insert: InvokeNonmodal validates once and
 * hands InvokeInsert to WPRefInsertCommand as the insert callback.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office.WM;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Commands.WM;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.Commands.Office.WM
{
    // Immutable
    public static class WPRefInsertCommandWord
    {
        public static void InvokeNonmodal(BL.Office.ICommandContextWord commandContext)
        {
            WPRefInsertValidationWord.ValidateBefore(commandContext);
            WPRefInsertCommand.InvokeNonmodal(commandContext, 0, null, InvokeInsert);
        }

        public static void InvokeInsert(string wpIndex, IWin32Window parent)
        {
            // Unlike the Excel version, the fresh Ribbon context built here is not validated again
            // before Insert runs.
            var context = BL.Office.CommandContextWord.CreateInstance(BL.Office.WordInProcGlobals.WordApp,
                CommandOrigin.Ribbon, CommandId.WpInsertRef);

            var wpRefInsert = new WPRefInsertActionWord(context);
            wpRefInsert.Insert(wpIndex);
        }
    }
}
