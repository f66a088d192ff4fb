/*
 * Declares a factory with one Create overload per request type, so the argument's type picks the
 * overload. It yields file delete, file exists and copy commands, plus directory create, delete
 * and exists commands.
 */
using Galdalin.Engagement.BL.Socket.DirectoryAccess;

namespace Galdalin.Engagement.BL.Socket.FileAccess
{
    public interface IFileAccessCommandFactory
    {
        DeleteFileCommand Create(DeleteFileRequest deleteFileRequest);

        FileExistsCommand Create(FileExistsRequest fileExistsRequest);

        CopyFileCommand Create(CopyFileRequest request);

        CreateDirectoryCommand Create(CreateDirectoryRequest createDirectoryRequest);

        DeleteDirectoryCommand Create(DeleteDirectoryRequest deleteDirectoryRequest);

        DirectoryExistsCommand Create(DirectoryExistsRequest directoryExistsRequest);
    }
}
