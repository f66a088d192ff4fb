/*
 * Executes a copy-file request by uploading from its full source path to its full destination path
 * through the file access layer. It then records the outcome on the request and traces the result.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.FileAccess;

namespace Galdalin.Engagement.BL.Socket.FileAccess
{
    public class CopyFileCommand : ISocketCommand
    {
        #region Fields

        private readonly CopyFileRequest _request;

        #endregion Fields

        #region Constructors

        public CopyFileCommand(CopyFileRequest request)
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
                fileAccessLayer.FileUpload(_request.FullSourcePath, _request.FullDestinationPath);
                _request.Processed = true;
                _request.ActionResult.SetSuccess();
            }
            catch (Exception cpEx)
            {
                GaldalinTrace.WriteException(cpEx);
                _request.ActionResult.Fail(cpEx);
                // Processed is set true on both paths, so it means the command ran, not that the
                // copy succeeded; ActionResult tells the two apart.
                _request.Processed = true;
            }
            GaldalinTrace.WriteLine(3u, _request.ActionResult.ToString());
        }

        #endregion ISocketCommand Members
    }
}
