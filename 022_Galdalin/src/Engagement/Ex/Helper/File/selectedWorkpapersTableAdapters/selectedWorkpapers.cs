namespace Galdalin.Engagement.Ex.Helper.File.selectedWorkpapersTableAdapters
{
    /// <summary>
    /// Table adapter holder for the selected workpapers.
    /// </summary>
    public class selectedWorkpapers
    {
        /// <summary>
        /// This class holds no state, so creating it has no side effects.
        /// </summary>
        public selectedWorkpapers()
        {
        }
    }
}
