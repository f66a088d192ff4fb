/*
 * Asks a file access layer whether the request's file exists, then writes the answer and a success
 * or failure outcome into the request's results.
 */
namespace Galdalin.Engagement.BL.Socket.FileAccess
{
    using Features.FileAccess;
    using CommonLibrary.Tracing;

    public class FileExistsCommand : ISocketCommand
    {
        private readonly FileExistsRequest _request;

        public FileExistsCommand(FileExistsRequest request)
        {
            this._request = request;
        }

        public void Execute(IFileAccessLayer fileAccessLayer)
        {
            // The parameterless ToString is traced here, not the "F" diagnostic block.
            GaldalinTrace.WriteLine(3u, this._request.ToString());

            try
            {
                var exists = fileAccessLayer.FileExists(this._request.FilePath);
                this._request.Results.Exists = exists;

                this._request.Results.SocketActionResult.SetSuccess();
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged and recorded rather than rethrown, so Exists is false both
                // for a missing file and for a failed check; only SocketActionResult tells the two
                // apart.
                GaldalinTrace.WriteException(ex);
                this._request.Results.Exists = false;
                this._request.Results.SocketActionResult.Fail(ex);
            }
        }
    }
}
