/*
 * Prepares the singleton database settings for the local, non-central database, then asks the
 * feature code to set the display title of one workpaper in a binder before it opens. The finally
 * block resets the SQL computer name to null whether or not the lookup succeeds, so the settings
 * only last for this one call.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.Extensibility;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Commands.Extensibility
{
    public class OnBeforeOpenWorkpaperExtensibilityCommand
    {
        public void OnBeforeOpenWorkpaper(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            try
            {
                // These singletons are set before Context.Instance is taken, and the server name
                // comes from the current session.
                DataContext.SingletonIsCentral = false;
                DataContext.SingletonSqlComputerName = CurrentWmDataSession.SqlMachineName;

                using (var context = Context.Instance)
                {
                    OnBeforeOpenPdfWorkpaper.SetDisplayTitle(context.GetBinder(CurrentWmSession.FileRoomGuid, binderGuid)
                                                                .GetWorkpaper(workpaperGuid));
                }
            }
            finally
            {
                DataContext.SingletonIsCentral = false;
                DataContext.SingletonSqlComputerName = null;
            }
        }
    }
}
