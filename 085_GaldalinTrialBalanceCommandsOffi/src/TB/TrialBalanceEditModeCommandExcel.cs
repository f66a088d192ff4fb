/*
 * Toggles trial balance edit mode on the workbook. The public Invoke checks that the context is a
 * writable trial balance workpaper on its account detail sheet with at least one account. It reads
 * the current mode flag from the workbook and runs TrialBalanceEditMode with the opposite value.
 * When the mode was on and is being turned off, it rebuilds the command context as an edit-off
 * command and refreshes the workpaper. InvokeOff turns the mode off directly, without validation
 * or refresh.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Enums;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Builders;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Reports;
using Galdalin.TrialBalance.BL.Providers;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Linq;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    public static class TrialBalanceEditModeCommandExcel
    {
        private static void Validate(ICommandContextExcel commandContext)
        {
            if (!commandContext.IsWorkpaper)
                throw new ErrorMessageException(MessageId.TrialBalance_edit_mode_only_applies_to_Trial_Balances);

            if (!commandContext.Workpaper.IsTrialBalance)
                throw new ErrorMessageException(MessageId.TB_Edit_Mode_is_inactive_when_you_are_not_in_the_trial_balance_template__Please_open_a_trial_balance_and_try_again_);

            if (commandContext.Workpaper.IsReadOnly)
                throw new ErrorMessageException(MessageId.You_can_edit_a_Trial_Balance_only_within_an_active_internal_workpaper_file_);

            if (commandContext.Workbook.ReadOnly)
                throw new ErrorMessageException(MessageId.ReadOnly_protection_selected, MsgBoxStyle.Information);

            // The sheet name is compared with the string code of TrialBalanceDetail, so any other
            // active sheet is rejected.
            if (commandContext.ExcelApp.ActiveSheet.Name !=
                Enum<TrialBalanceSheet>.StringCode(TrialBalanceSheet.TrialBalanceDetail))
            {
                throw new ErrorMessageException("Trial balance edit mode may only be performed from the Account Detail sheet.");
            }
            
            var tbEntity = commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid);

            // A null entity and one with an empty account list are treated alike.
            if (tbEntity == null || !tbEntity.Accounts.Any())
                throw new ErrorMessageException(MessageId.Unable_to_find_a_selected_TB__Please_open_a_Trial_balance_and_click_the_selection_button);
        }

        public static void Invoke(ICommandContextExcel commandContext)
        {
            Validate(commandContext);

            // The flag defaults to false when the workbook lacks it, so the first call turns edit
            // mode on.
            var editMode = InteropCDPHelper.GetCdpAsBool(commandContext.Workbook, "bTBEditMode", false);

            Invoke(commandContext, !editMode);

            if (editMode)
            {
                // The context is recreated from the same app, workbook and active sheet, so the
                // refresh runs with the OffEdit origin and the TrialBalanceEditModeOff id instead
                // of the toggle's.
                commandContext = CommandContextExcel.CreateInstance(typeof(CommandContextExcel),
                                                                    commandContext.ExcelApp,
                                                                    commandContext.Workbook,
                                                                    commandContext.Workbook.ActiveSheet,
                                                                    origin: CommandOrigin.OffEdit,
                                                                    commandId: CommandId.TrialBalanceEditModeOff);
                WM.WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false);

            }

        }

        private static void Invoke(ICommandContextExcel commandContext, bool on)
        {
            TrialBalanceEditMode.Run(commandContext, on);
        }

        public static void InvokeOff(ICommandContextExcel commandContext)
        {
            Invoke(commandContext, on: false);
        }

    }
}
