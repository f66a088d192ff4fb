/*
 * Inserts a name/date link field into a Word workpaper and returns the link's current value as
 * text. Invoke validates the context, builds the link definition, reads its value and chooses a
 * date format. It then formats the field text and passes both the text and the value to
 * NameDateLinkInsertActionWord.AddField.
 */
using System;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL.NameDateLink;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.WM;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.CSharp.RuntimeBinder;


namespace Galdalin.TrialBalance.Commands.Office.WM
{

    public static class NameDateInsertCommandWord
    {
        /// <summary>
        /// Throws for documents that are not workpapers and for workpapers in the trash or in
        /// conflict, which stops Invoke before any lookup.
        /// </summary>
        private static void Validate(ICommandContextWord commandContext)
        {
            if (!commandContext.IsWorkpaper)
                throw new ErrorMessageException(MessageId.CommandDisabledInNonWorkpapers);

            if (commandContext.Workpaper.IsInTrashOrConflict)
                throw new ErrorMessageException(MessageId.ErrorCantEditInTrashBinAndConflictFile);
        }

        public static string Invoke(ICommandContextWord commandContext, string fieldName, int period)
        {
            Validate(commandContext);

            INameDateLinkDefinition nameDateLinkDefinition = NameDateLinkDefinitionFactory.Create(fieldName, period);

            string strExistingLink = NameDateLinkEvaluator.GetValueAsString(commandContext.BinderGuid, commandContext.WorkpaperGuid, nameDateLinkDefinition);

            string nameDateFormat = string.Empty;

            NameDateLinkField.BinderDate efoField;
            // The parse result is unchecked, so an unmatched name leaves efoField at the enum
            // default.
            Enum.TryParse(nameDateLinkDefinition.FieldName, true, out efoField);

            //just return the binder data
            if (efoField == NameDateLinkField.BinderDate.BinderFilesDueDate || efoField == NameDateLinkField.BinderDate.BinderDateLastFileReferenced || efoField == NameDateLinkField.BinderDate.WPCreationDate)
            {
                // Unlike the Excel command, an empty value does not end the command here, and the
                // field is still inserted with the fixed long format.
                nameDateFormat = Localizer.IsFrenchCanada ? Localizer.DateFormatLong : "MMMM d, yyyy"; ;
            }
            else if (nameDateLinkDefinition.FieldType == NameDateLinkFieldType.BinderDate || nameDateLinkDefinition.FieldType == NameDateLinkFieldType.DateAndTimeColumn)
            {
                // The cursor is set to normal before the format dialog, and focus returns to the
                // active window afterwards.
                commandContext.WordApp.System.Cursor = WdCursorType.wdCursorNormal;
                nameDateFormat =TBLinkDateFormatCommand.Invoke(commandContext);
                commandContext.WordApp.ActiveWindow.SetFocus();

                // An empty format means none was chosen, so nothing is inserted and an empty
                // string is returned.
                if (string.IsNullOrEmpty(nameDateFormat))
                {
                    return string.Empty;
                }
            }

            string strFieldText = NameDateLinkInsertActionWord.FormatFieldText(nameDateLinkDefinition, nameDateFormat);

            NameDateLinkInsertActionWord.AddField(commandContext, strExistingLink, strFieldText);

            return strExistingLink;
        }

    }

}
