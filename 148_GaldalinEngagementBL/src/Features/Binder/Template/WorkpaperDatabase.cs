/*
 * Records a template insert for a binder. It copies staff, file room, binder and template path
 * onto a data-layer InsertTemplateDataRequest and hands that to the request sink of the context
 * from Context.Instance.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Diagnostics.Attributes;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands.Binder;

namespace Galdalin.Engagement.BL.Features.Binder.Template
{
    public class WorkpaperDatabase : IWorkpaperDatabase
    {
        public void Do(InsertTemplateDbRequest insertRequest)
        {
            try
            {
                var insertTemplateDbRequest = new InsertTemplateDataRequest
                {
                    StaffId = insertRequest.StaffId,
                    FileRoomId = insertRequest.FileRoomId,
                    BinderId = insertRequest.BinderId,
                    TemplateFilePath = insertRequest.TemplateFilePath
                };

                // The context obtained here is disposed when the using block ends, after the sink
                // has handled the insert.
                using (var dataContext = Context.Instance)
                {
                    dataContext.DataContext.RequestSink.Handle(insertTemplateDbRequest);
                }

            }
            catch (System.Exception ex)
            {
                // Exceptions are traced and rethrown, so callers learn that the insert
                // failed.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
    }
}
