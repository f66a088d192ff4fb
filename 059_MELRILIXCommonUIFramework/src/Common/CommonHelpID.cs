namespace MELRILIX.CommonUIFramework.Common
{
    /// <summary>
    /// F1 help identifiers for the common dialogs.
    /// </summary>
    public class CommonHelpID
    {
        /// <summary>
        /// Column Seletion Dialog Id for F1 Help
        /// </summary>
        public const string COLUMN_SELECTION = "10301";

    }
}
