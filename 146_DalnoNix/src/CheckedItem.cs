namespace DalnoNix
{
    /// <summary>
    /// Represents an item in the checked list box.
    /// </summary>
    public class CheckedItem
    {
        public CheckedItem()
        {
            EnumObject = 0;
            Name = string.Empty;
            ItemChecked = false;
        }
        /// <summary>
        /// Holds the enum value the item represents; callers cast it to eBinderAndWorkpaperOptions
        /// or eBinderViewColumns.
        /// </summary>
        public object EnumObject { get; set; }
        public string Name { get; set; }
        public bool ItemChecked { get; set; }
    }
}
