namespace MELRILIX.CommonUIFramework.Controls.Lookups.Helper
{
    /// <summary>
    /// An interface to search records in Lookup, while using Factory pattern
    /// </summary>
    public interface ILookupHelper
    {
        /// <summary>
        /// Gets or sets New Object Information
        /// </summary>
        NewObjectInfo NewObjectData { get; set; }
    }
}
