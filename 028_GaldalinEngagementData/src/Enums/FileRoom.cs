namespace Galdalin.Engagement.Data.Enums
{
    /// <summary>
    /// Tells whether a file room is local or central; the explicit values fix the numbers that get
    /// stored.
    /// </summary>
    public enum FileRoom
    {
        Local = 0,
        /// <summary>
        /// Central pairs with ISqlDataContext.IsCentral, which tells which kind of store a context
        /// serves.
        /// </summary>
        Central = 1,
    }
}
