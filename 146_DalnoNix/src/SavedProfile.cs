using System.Collections.Generic;

namespace DalnoNix
{
    /// <summary>
    /// Stores simple data about saved profiles.
    /// </summary>
    public class SavedProfile
    {
        ///<summary>Constructor, the default parameterless constructor for this class.</summary>
        public SavedProfile()
        {
        }
        /// <summary>
        /// The file name of the saved profile.
        /// </summary>
        public string Name { set; get; }
        public string Path { set; get; }
        public string FullName { set; get; }
    }

    /// <summary>
    /// A list of saved profiles with no members of its own.
    /// </summary>
    public class SavedProfiles: List<SavedProfile>
    {
        public SavedProfiles()
        {
        }
    }
}
