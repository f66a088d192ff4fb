// Members the knowledge-coach services part (036) uses that 041 does not declare.
namespace Galdalin.KnowledgeCoach.Interface
{
    public partial class BinderInfo
    {
        /// <summary>A binder known by id, name and path, with no title yet.</summary>
        public BinderInfo(string id, string name, string path)
            : this(id, name, path, string.Empty)
        {
        }
    }

    public partial class WorkpaperInformation
    {
        /// <summary>The workpaper's reference tag. The host's workpaper XML (098's "wpdetail") carries none, so it
        /// stays empty unless a caller sets it.</summary>
        public string ReferenceTag { get; set; }
    }
}
