/*
 * Shows the user the outcome of a source-change check, either by opening the HTML balance log in
 * the import mapping directory or by showing a localized message box. DisplaySourceLog first
 * checks that the log file exists. If it does not, it replaces the requested display type with
 * ErrorLogFile before DisplayLog picks what to show. The file is opened through the
 * operating-system wrapper, and messages go through the error handler with a localized title.
 */
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Misc;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public class ImportEngagementTrialBalanceDisplayer : IDisplayImportEngagementTrialBalanceDifference
    {
        private readonly IErrorHandler _errorHandler;
        private readonly IWrapFileSystem _fileSystem;
        private readonly ILocalizer _localizer;
        private readonly IOperatingSystem _os;

        public ImportEngagementTrialBalanceDisplayer(
            ILocalizer localizer, 
            IErrorHandler errorHandler, 
            IWrapFileSystem fileSystem, 
            IOperatingSystem os)
        {
            _localizer = localizer;
            _errorHandler = errorHandler;
            _fileSystem = fileSystem;
            _os = os;
        }

        /// <summary>
        /// Returns NoDisplay after showing whatever the given type calls for.
        /// </summary>
        public ImportEngagementTbSourceLogDisplayType DisplaySourceLog(
            int parentWindowHandle,
            ImportEngagementTbSourceLogDisplayType logDisplayType)
        {
            var filePath = _fileSystem.CombinePath(Paths.ImportMappingDir, "ImportTBBalance.html");

            // This check overrides every incoming type, not just Display. With no log file, even
            // NoChange or ErrorSourceTbMissing is shown as the ErrorLogFile message.
            if (!_fileSystem.Exists(filePath)) 
                logDisplayType = ImportEngagementTbSourceLogDisplayType.ErrorLogFile;

            DisplayLog(parentWindowHandle, logDisplayType);

            return ImportEngagementTbSourceLogDisplayType.NoDisplay;
        }

        /// Displays log to user based on provided displayType.
        private void DisplayLog(
            int parentWindowHandle, 
            ImportEngagementTbSourceLogDisplayType logDisplayType)
        {
            var title = _localizer.GetMessage(MessageId.ImportEngagementTb_Title);

            // By default there is no message id, an information icon and a message box is shown.
            // Each case below changes only what differs from these defaults.
            var messageType = MessageId.None;
            var msgIcon = Microsoft.VisualBasic.MsgBoxStyle.Information;
            var showMessageBox = true;
            switch (logDisplayType)
            {
                // Display and NoDisplay are the only cases that suppress the message box, and
                // Display opens the log file instead. A type with no case here still shows the
                // box, with MessageId.None.
                case ImportEngagementTbSourceLogDisplayType.Display:
                    DisplayFile(parentWindowHandle, "ImportTBBalance.html", Paths.ImportMappingDir);
                    showMessageBox = false;
                    break;
                case ImportEngagementTbSourceLogDisplayType.NoDisplay:
                    showMessageBox = false;
                    break;
                case ImportEngagementTbSourceLogDisplayType.NoChange:
                    messageType = MessageId.ImportEngagementTb_CheckForSourceChangesResultsNoChanges;
                    break;
                case ImportEngagementTbSourceLogDisplayType.ErrorSource:
                    messageType = MessageId.ImportEngagementTb_CheckForSourceChanges_ErrorSource;
                    break;
                // The error cases switch the icon to Critical, while NoChange, ErrorSource and
                // ImportTbAndNoBalanceChanges keep the information icon.
                case ImportEngagementTbSourceLogDisplayType.ErrorLogFile:
                    messageType = MessageId.ImportEngagementTb_CheckForSourceChangesResults;
                    msgIcon = Microsoft.VisualBasic.MsgBoxStyle.Critical;
                    break;
                case ImportEngagementTbSourceLogDisplayType.ImportTbAndNoBalanceChanges:
                    messageType = MessageId.ImportEngagementTb_ImportTbAndNoBalanceChanges;
                    break;
                case ImportEngagementTbSourceLogDisplayType.ErrorSourceTbMissing:
                    messageType = MessageId.ImportEngagementTb_CheckForSourceChangesSourceMissing;
                    msgIcon = Microsoft.VisualBasic.MsgBoxStyle.Critical;
                    break;
                case ImportEngagementTbSourceLogDisplayType.NotImported:
                    messageType = MessageId.ImportEngagementTb_NotImported;
                    msgIcon = Microsoft.VisualBasic.MsgBoxStyle.Critical;
                    break;
                case ImportEngagementTbSourceLogDisplayType.ErrorMisc:
                    messageType = MessageId.Misc_ErrorWhileProcessing;
                    msgIcon = Microsoft.VisualBasic.MsgBoxStyle.Critical;
                    break;
            }

            if (showMessageBox)
            {
                // OkOnly is combined with the chosen icon, so the box has a single OK button.
                _errorHandler.DisplayMessageBox(messageType, Microsoft.VisualBasic.MsgBoxStyle.OkOnly | msgIcon, string.Empty, title);
            }
        }

        /// <summary>
        /// Opens lpFile relative to lpDirectory through the OS wrapper, with no operation verb, no
        /// parameters and a show value of 1.
        /// </summary>
        private void DisplayFile(int parentWindowHandle, string lpFile, string lpDirectory)
        {
            string lpOperation = null;
            string lpParameters = null;
            int nShowResult = 1;
            _os.ShellExecute(parentWindowHandle, lpOperation, lpFile, lpParameters, lpDirectory, nShowResult);
        }
    }
}
