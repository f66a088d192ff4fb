/*
 * Guard run on a can-add-workpaper request; Do returns void.
 */
namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    public interface IWorkpaperGuard
    {
        void Do(CanAddWorkpaperRequest request);
    }
}
