namespace MELRILIX.CommonUIFramework.Controls
{
    public partial class GALDALINMessageBox
    {
        /// <summary>
        /// Shows a message box with a main and a second message and its Cancel button (the portal SDK's leave
        /// prompts), the first button being the default.
        /// </summary>
        public static GALDALINMessageBoxResult Show(GALDALINMessageBoxType messageBoxType, string title, string mainMessage, string secondMessage, GALDALINMessageBoxImage messageBoxImage)
        {
            return Show(messageBoxType, title, mainMessage, secondMessage, messageBoxImage, true, 0);
        }
    }
}
