namespace Galdalin.Engagement.BL.Socket.FileAccess
{
    using DirectoryAccess;

    /// <summary>
    /// Each overload only wraps the given request in its matching command. Nothing runs until
    /// Execute is called with an access layer. The request is passed on without being checked, so a
    /// null request reaches the command unchanged.
    /// </summary>
    public class FileAccessCommandFactory : IFileAccessCommandFactory
    {
        /// <summary>
        /// Overloads are chosen by request type at compile time, so each request class maps to
        /// exactly one command type.
        /// </summary>
        public CreateDirectoryCommand Create(
            CreateDirectoryRequest createDirectoryRequest)
        {
            return new CreateDirectoryCommand(createDirectoryRequest);
        }

        public CopyFileCommand Create(CopyFileRequest request)
        {
            return new CopyFileCommand(request);
        }

        /// <summary>
        /// Remove a file.
        /// </summary>
        /// <param name="deleteFileRequest">Parameters.</param>
        public DeleteFileCommand Create(DeleteFileRequest deleteFileRequest)
        {
            return new DeleteFileCommand(deleteFileRequest);
        }

        /// <summary>
        /// Remove a directory, removing all files and subdirectories.
        /// </summary>
        /// <param name="deleteDirectoryRequest">Parameters.</param>
        public DeleteDirectoryCommand Create(
            DeleteDirectoryRequest deleteDirectoryRequest)
        {
            return new DeleteDirectoryCommand(deleteDirectoryRequest);
        }

        /// <summary>
        /// Check that a file exists.
        /// </summary>
        /// <param name="fileExistsRequest">Parameters.</param>
        public FileExistsCommand Create(FileExistsRequest fileExistsRequest)
        {
            return new FileExistsCommand(fileExistsRequest);
        }

        /// <summary>
        /// Check that a directory exists.
        /// </summary>
        /// <param name="directoryExistsRequest">Parameters.</param>
        public DirectoryExistsCommand Create(DirectoryExistsRequest directoryExistsRequest)
        {
            return new DirectoryExistsCommand(directoryExistsRequest);
        }
    }
}
