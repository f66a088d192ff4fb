/*
 * Copies a file from a copy request, and after failures deletes a transferred file if it exists.
 */
using Galdalin.Engagement.BL.Socket.FileAccess;

namespace Galdalin.Engagement.BL.Features.Binder.Template
{
    public interface IWorkpaperFileSystem
    {
        void Do(CopyFileRequest copyFileRequest);
        void DeleteIfExists(CleanupAfterFailuresRequest cleanUpRequest, FileTransferResult transferResult);
    }
}
