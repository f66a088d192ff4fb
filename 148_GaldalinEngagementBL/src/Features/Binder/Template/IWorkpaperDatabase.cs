/*
 * Performs the database insert described by a template insert request.
 */
namespace Galdalin.Engagement.BL.Features.Binder.Template
{
    public interface IWorkpaperDatabase
    {
        void Do(InsertTemplateDbRequest insertRequest);
    }
}
