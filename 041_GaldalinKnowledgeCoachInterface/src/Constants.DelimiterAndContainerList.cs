// Constants the DataObjects part (073) uses: the separator of a workpaper's AssociationName attribute (written with
// "|" by BinderWorkpaperDataStore) and the major container list a workpaper falls back to.
namespace Galdalin.KnowledgeCoach.Interface
{
    public partial class Constants
    {
        public const char WorkPaperPropertyDelmiter = '|';
        public const string CommonSpecificMajorDataContainerList = "PRIMARYMAJORCONTAINERLIST";
    }
}
