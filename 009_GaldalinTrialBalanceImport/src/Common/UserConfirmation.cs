namespace Galdalin.TrialBalance.Import.Common
{
    #region Using Directives

    using Helpers;
    using Groupings;
    using System;
    using Infrastructure;
    using BL.Entities;
    using Microsoft.VisualBasic;
    using Infrastructure.Enums;
    
    #endregion // Using Directives
   
    // Static methods for getting acknowledge/confirm responses from the user
    internal partial class UserConfirmation
    {
        internal static bool ConfirmRenameDuplicateGroupings(string additionalInfo)
        {
            // Any button other than Yes, including closing the box, counts as a refusal. The extra
            // text is shown in the alert.
            return ErrorHandler.DisplayMessageBox(MessageId.RenameDuplicateGroupingsAlert, MsgBoxStyle.YesNo, additionalInfo, string.Empty) == (int)MsgBoxResult.Yes;
        }

        internal static bool ConfirmBeginConversion()
        {
            // Uses OK/Cancel, so only OK lets the conversion start.
            return Confirm(MessageId.BeginDataConversion);
        }

        internal static bool ConfirmImportAppend()
        {
            // Uses Yes/No; any answer other than Yes means the accounts are not appended.
            return ConfirmYes(MessageId.ShouldAppendAccountsConfirm);
        }

        internal static bool ConfirmImportOverwrite()
        {
            return ConfirmYes(MessageId.ShouldOverwriteTopLevelAccountsConfirm);
        }

        internal static void AcknowledgeRoundingAccountRequiredForImport()
        {
            Acknowledge(MessageId.TaxYearRoundingAccountRequired);
        }

        internal static bool ConfirmRoundingAccountWillBeDeleted()
        {
            return Confirm(MessageId.AccountWillBeDeletedDueToRoundingTypeChange);
        }

        /// <summary>
        /// Confirms actions which will be canceled if the user chooses Cancel.
        /// </summary>
        /// <param name="messageId">The <see cref="MessageId"/> of the message to be displayed.</param>
        /// <returns>A <see cref="bool"/> indicating whether or not the user wants to continue with the operation.</returns>
        internal static bool Confirm(MessageId messageId)
        {
            return ErrorHandler.DisplayMessageBox(messageId, MsgBoxStyle.OkCancel) == (int)MsgBoxResult.Ok;
        }

        /// <summary>
        /// Confirms actions when the default buttons are Yes and No.
        /// </summary>
        /// <param name="messageId">The <see cref="MessageId"/> of the message to be displayed.</param>
        /// <returns>A <see cref="bool"/> indicating whether or not the user wants to continue with the operation.</returns>
        internal static bool ConfirmYes(MessageId messageId)
        {
            return ErrorHandler.DisplayMessageBox(messageId, MsgBoxStyle.YesNo) == (int)MsgBoxResult.Yes;
        }

        /// <summary>
        /// Acknowledges operational messages with only an OK button.
        /// </summary>
        /// <param name="messageId">The <see cref="MessageId"/> of the message to be displayed.</param>
        /// <returns>An <see cref="MsgBoxResult"/> indicating which button the user clicked.</returns>
        internal static int Acknowledge(MessageId messageId)
        {
            return ErrorHandler.DisplayMessageBox(messageId, MsgBoxStyle.OkOnly);
        }

        /// <summary>
        /// Acknowledges critical messages with only an OK button.
        /// </summary>
        /// <param name="messageId">The <see cref="MessageId"/> of the message to be displayed.</param>
        /// <returns>An <see cref="MsgBoxResult"/> indicating which button the user clicked.</returns>
        internal static int AcknowledgeCritical(MessageId messageId)
        {
            return ErrorHandler.DisplayMessageBox(messageId, MsgBoxStyle.Critical);
        }

        internal static bool ConfirmRenameGroup(TaxType taxEntityType, TaxVendorType taxVendorType, int taxYear, ITrialBalanceEntity trialBalanceEntity, string standardGroupingListName)
        {
            var message = string.Empty;

            var nextGroupingName = GroupingListHelper.GetNextValidGroupingListName(standardGroupingListName, trialBalanceEntity);
            if (nextGroupingName != standardGroupingListName)
            {
                // The next free name is followed by two line breaks so the tax grouping line below
                // starts after a blank line.
                message = string.Format("{0}{1}{2}{2}", Localizer.GetMessage(MessageId.TreeNodeLabelUnmodified), nextGroupingName, Environment.NewLine);
            }

            // A tax grouping is only checked when both the tax type and the vendor type are set.
            // If either is None, only the standard grouping can produce a rename notice.
            if (taxEntityType != TaxType.None && taxVendorType != TaxVendorType.None)
            {
                var taxGroupingName = TaxGroupingName.GetLongName(taxYear, taxEntityType, taxVendorType);
                var nextTaxGroupingName = GroupingListHelper.GetNextValidGroupingListName(taxGroupingName, trialBalanceEntity);
                if (nextTaxGroupingName != taxGroupingName)
                {
                    // This is appended to any standard grouping notice, so one dialog can list
                    // both renames.
                    message += string.Format("{0}{1}{2}", taxGroupingName, Localizer.GetMessage(MessageId.TreeNodeLabelUnmodifiedWasRenamed), nextTaxGroupingName);
                }
            }
            // An empty message means neither name clashed, so this returns true without asking.
            // The dialog appears only when at least one rename will happen.
            return message.Length <= 0 || ConfirmRenameDuplicateGroupings(message);
        }
    }
}
