/*
 * Wraps a CreateDirectoryRequest as a socket command. Execute traces the request, asks the
 * supplied file access layer to create the directory, and records the outcome on the request's own
 * Results object. The caller therefore reads success or the caught exception from the request, not
 * from a return value or a propagated exception.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.FileAccess;

namespace Galdalin.Engagement.BL.Socket.DirectoryAccess
{
    public class CreateDirectoryCommand : ISocketCommand
    {
        #region Fields
        private readonly CreateDirectoryRequest _request;
        #endregion Fields

        #region Constructors
        public CreateDirectoryCommand(CreateDirectoryRequest request)
        {
            _request = request;
        }
        #endregion Constructors

        #region ISocketCommand Members
        public void Execute(IFileAccessLayer fileAccessLayer)
        {
            GaldalinTrace.WriteLine(3u, _request.ToString());
            try
            {
                // Any exception from the layer jumps to the catch below, so Created becomes true
                // only when CreateDirectory returns normally.
                fileAccessLayer.CreateDirectory(_request.DirectoryPath);

                _request.Results.Created = true;
                _request.Results.FileActionResult.SetSuccess();
            }
            catch (Exception cpEx)
            {
                // The failure is not rethrown: Created is reset to false and the exception is
                // stored in FileActionResult for the caller to inspect.
                GaldalinTrace.WriteException(cpEx);
                _request.Results.Created = false;
                _request.Results.FileActionResult.Fail(cpEx);
            }
        }
        #endregion ISocketCommand Members
    }
}
