/*
 * Runs a delete-directory request as a socket command. It traces the request, then passes the path
 * and the request's recursive flag to the file access layer. It writes the outcome into the
 * request's Results, setting Deleted and marking the FileActionResult as succeeded or failed.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.FileAccess;

namespace Galdalin.Engagement.BL.Socket.DirectoryAccess
{
    public class DeleteDirectoryCommand : ISocketCommand
    {
        #region Fields
        private readonly DeleteDirectoryRequest _request;
        #endregion Fields

        #region Constructors
        public DeleteDirectoryCommand(DeleteDirectoryRequest request)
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
                fileAccessLayer.DeleteDirectory(_request.DirectoryPath, _request.DeleteRecursivally);
                _request.Results.Deleted = true;
                _request.Results.FileActionResult.SetSuccess();
            }
            catch (Exception cpEx)
            {
                // Exceptions stop here, so callers learn of a failure only through Deleted being
                // false and the exception stored in the result.
                GaldalinTrace.WriteException(cpEx);
                _request.Results.Deleted = false;
                _request.Results.FileActionResult.Fail(cpEx);
            }
        }
        #endregion ISocketCommand Members
    }
}
