using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Class that holds a title and its corresponding latest titles
    /// Its a flattened tree structure
    /// </summary>
    public class BaseTitleVersionDataWithLatestTitles
    {
        /// <summary>
        /// The list starts empty and Use starts as an empty string. Title and SelectedLatestTitle
        /// start null and must be set by the caller.
        /// </summary>
        public BaseTitleVersionDataWithLatestTitles()
        {
            this.LatestTitles = new List<BaseTitleVersionData>();
            Use = string.Empty;
        }

        /// <summary>
        /// the title that is currently in use
        /// </summary>
        public BaseTitleVersionData Title { get; set; }

        /// <summary>
        /// Other latest titles that are found
        /// </summary>
        public List<BaseTitleVersionData> LatestTitles { get; set; }

        /// <summary>
        /// Use is a free-form string with no value checked here; it defaults to empty.
        /// </summary>
        public string Use { get; set; }

        /// <summary>
        /// The Selected title that the user wanted to  use or the preferred title that the user wanted to use
        /// </summary>
        public BaseTitleVersionData SelectedLatestTitle { get; set; }
    }
}
