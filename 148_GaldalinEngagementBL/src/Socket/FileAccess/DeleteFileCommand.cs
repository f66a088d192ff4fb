/*
 * Deletes one file through the supplied file access layer and records the outcome in the request's
 * own result objects instead of throwing. The request is traced first, then the delete runs, and
 * success or failure is written back for the caller to read from the request.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.FileAccess;

namespace Galdalin.Engagement.BL.Socket.FileAccess
{
    public class DeleteFileCommand : ISocketCommand
    {
        private readonly DeleteFileRequest _request;

        public DeleteFileCommand(DeleteFileRequest request)
        {
            _request = request;
        }

        public void Execute(IFileAccessLayer fileAccessLayer)
        {
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine(TraceLevel.Data, _request.ToString());

            // Any exception from the delete is traced and turned into Deleted = false plus a
            // failed FileActionResult, so Execute itself never lets the error escape.
            try
            {
                fileAccessLayer.FileDelete(_request.FilePath);
                _request.Results.Deleted = true;
                _request.Results.FileActionResult.SetSuccess();
            }
            catch (System.Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                _request.Results.Deleted = false;
                _request.Results.FileActionResult.Fail(ex);
            }
        }
    }
}
