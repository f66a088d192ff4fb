namespace MELRILIX.CommonUIFramework.Controls
{
    using System.Collections;

    /// <summary>
    /// This class to store the storage container for storing the User option settings
    /// </summary>
    public static class GridAlternateRowColorUserOption
    {
        /// <summary>
        /// Xam Grid Hash Table
        /// </summary>
        public static Hashtable XamGridColorUserOptionHashTable = new Hashtable();
    }
}
