using System;
using System.Security.Principal;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Security;
using Galdalin.Engagement.BL.Socket.FileAccess;
using Galdalin.Engagement.Entities;

namespace Galdalin.Engagement.BL.Socket.DirectoryAccess
{
    /// <summary>
    /// Implements the command pattern to check if a directory exists on the server. Receives a
    /// <see cref="DirectoryExistsRequest"/> which contains the required information for the requesting user.
    /// </summary>
    public class DirectoryExistsCommand : ISocketCommand
    {
        #region Fields

        readonly DirectoryExistsRequest _request;
        
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryExistsCommand"/> class.
        /// </summary>
        /// <param name="request">The <see cref="DirectoryExistsRequest"/> containing the information about
        /// the requesting user and the directory being checked.</param>
        public DirectoryExistsCommand(DirectoryExistsRequest request)
        {
            // The request is stored as given; Execute dereferences it and its Results, so a null
            // request or null Results throws outside the try block's protection for the trace
            // call.
            _request = request;
        }

        /// <summary>
        /// Executes the command using the file access layer.
        /// </summary>
        public void Execute(IFileAccessLayer fileAccessLayer)
        {
            // The trace writes Object.ToString of the request, which is the type name, not the
            // diagnostic text.
            GaldalinTrace.WriteLine(TraceLevel.Method, _request.ToString());

            try
            {
                bool exists = fileAccessLayer.DirectoryExists(_request.DirectoryPath);
                // Exists is written before SetSuccess, so a caller that sees success also sees the
                // answer.
                _request.Results.Exists = exists;
                _request.Results.SocketActionResult.SetSuccess();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // On any failure Exists is forced to false, so callers must check
                // SocketActionResult to tell "missing" apart from "check failed".
                _request.Results.Exists = false;
                _request.Results.SocketActionResult.Fail(ex);
            }
        }
    }
}
