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
        /// <summary>
        /// Both kinds (148's scheduled tasks run on all file rooms); numbered nowhere in the tree, 2 collides with no
        /// other.
        /// </summary>
        AllFiles = 2,
        /// <summary>
        /// The file rooms 125's bin manager names its maintenance schedule by (FRNP in a Citrix session, FRTest
        /// elsewhere); numbered nowhere in the tree, 3 and 4 collide with no other.
        /// </summary>
        FRNP = 3,
        FRTest = 4,
    }
}
