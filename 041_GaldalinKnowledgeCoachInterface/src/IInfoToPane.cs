/*
 * Carries settable binder, title, workpaper and path identifiers plus binder and title type values
 * for a pane; the other pane-info interfaces extend it.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IInfoToPane
    {
        string BinderID { set; get; }
        string TitleID { set; get; }
        string WorkpaperInstanceID { set; get; }
        string BinderPath { set; get; }
        string WorkpaperPath { set; get; }
        BinderType BinderType { set; get; }
        TitleType TitleType { set; get; }
    }
}
