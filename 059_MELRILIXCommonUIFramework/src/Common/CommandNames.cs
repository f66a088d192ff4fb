/*
 * Gathers command-name strings as compile-time constants, so every use of a name refers to the
 * same text.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    public class CommandNames
    {
        public const string NEW_COMMAND = "NewCommand";
        public const string OPEN_COMMAND = "OpenCommand";
        public const string OPENFORCOLLAB_COMMAND = "OpenForCollabCommand";
        public const string SAVE_COMMAND = "SaveCommand";
        public const string SAVEAS_COMMAND = "SaveAsCommand";
        public const string CLOSE_COMMAND = "CloseCommand";
        public const string PRINT_COMMAND = "PrintCommand";
        public const string OPTIONS_COMMAND = "OptionsCommand";
        public const string CLOSING_COMMAND = "ClosingCommand";
        public const string COMMON_WINDOW_HELP_COMMAND = "CommonWindowHelpCommand";
        public const string HELP_TOPICS = "HelpTopics";
        /// <summary>
        /// Unlike most entries, these two values are upper case with no Command suffix. Const
        /// values are copied into callers at compile time, so changing any value needs the callers
        /// rebuilt.
        /// </summary>
        public const string SELECTALL = "SELECTALL";
        public const string SELECTCOLUMNS = "SELECTCOLUMNS";
        public const string QUICK_PRINT = "QuickPrintCommand";
        public const string PRINTPREVIEW_COMMAND = "PrintPreviewCommand";
        public const string PRINT_ENTITY_COMMAND = "PrintEntityCommand";
    }
}
