/*
 * Describes a binder by ID, name, path and title ID. The parameterless and ID-only constructors
 * set the remaining strings to empty rather than null.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public partial class BinderInfo : IBinderInfo
    {
        #region Constructors

        public BinderInfo()
        {
            ID = string.Empty;
            Name = string.Empty;
            Path = string.Empty;
            TitleId = string.Empty;
        }

        public BinderInfo(string id)
        {
            ID = id;
            Name = string.Empty;
            Path = string.Empty;
            TitleId = string.Empty;
        }

        /// <summary>
        /// Stores the four arguments as given, so null arguments stay null here, unlike in the
        /// other two constructors.
        /// </summary>
        public BinderInfo(string id, string name, string path, string titleID)
        {

            ID = id;
            Name = name;
            Path = path;
            TitleId = titleID;
        }

        #endregion Constructors

        #region Properties

        public string ID
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string Path
        {
            get;
            set;
        }

        public string TitleId
        {
            get;
            set;
        }

        #endregion Properties
    }
}
