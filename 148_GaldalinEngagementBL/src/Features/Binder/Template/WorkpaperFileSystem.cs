/*
 * Carries out the file work for adding templates to a binder: copying a file in and, after
 * failures, deleting files already transferred. A copy uses the injected file wrapper when the
 * request allows local file copy and targets this machine. Otherwise the factory builds a command
 * that the file-access client runs against the target machine. Copy outcomes go into the request's
 * ActionResult instead of propagating as exceptions. Cleanup chooses local or remote deletion from
 * the cleanup request's UseFileSystem flag and records results in its Results collector.
 */
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Socket;
using Galdalin.Engagement.BL.Socket.FileAccess;
using File = System.IO.File;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.BL.Features.Binder.Template
{
    public class WorkpaperFileSystem : IWorkpaperFileSystem
    {
        private readonly IFileAccessCommandFactory _commandFactory;
        private readonly IWrapFile _file;
        private readonly IFileAccessClient _fileAccessClient;

        public WorkpaperFileSystem(IFileAccessClient fileAccessSocketClient,
            IFileAccessCommandFactory commandFactory,
            IWrapFile file)
        {
            _fileAccessClient = fileAccessSocketClient;
            _commandFactory = commandFactory;
            _file = file;
        }
        public void Do(CopyFileRequest copyFileRequest)
        {
            GaldalinTrace.WriteLine(3, copyFileRequest.ToString());
            try
            {
                // Machine names are compared with case-sensitive string equality, so "HOST" and
                // "host" count as different machines and take the remote path.
                var targetMachineIsLocal = copyFileRequest.TargetMachineName == copyFileRequest.LocalMachineName;

                if (copyFileRequest.LocalUseFileCopy && targetMachineIsLocal)
                {
                    var fileResult = _file.Copy(copyFileRequest.FullSourcePath, copyFileRequest.FullDestinationPath);
                    // A wrapper error is reported through the result, not as an exception, so it
                    // must be checked here to avoid falling through to SetSuccess.
                    if (fileResult.Error)
                    {
                        copyFileRequest.ActionResult.Fail(fileResult);
                        return;
                    }

                }
                else
                {
                    var command = _commandFactory.Create(copyFileRequest);

                    // The command runs inside the client's callback. Any exception it raises
                    // reaches the catch below and is recorded as a failure.
                    _fileAccessClient.Do(copyFileRequest.TargetMachineName, fal =>
                    {
                        command.Execute(fal);
                    });
                }

                // Reached after a remote copy or a local copy without error.
                copyFileRequest.ActionResult.SetSuccess();
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                copyFileRequest.ActionResult.Fail(ex);
            }

        }

        public void DeleteIfExists(CleanupAfterFailuresRequest cleanUpRequest, FileTransferResult transferResult)
        {
            // Local deletion uses only the target path and ignores the transfer's machine name.
            if (cleanUpRequest.UseFileSystem)
            {
                LocalDeleteIfExists(cleanUpRequest, transferResult.TargetPath);
                return;
            }
            RemoteDeleteIfExists(cleanUpRequest, transferResult);
        }

        private void RemoteDeleteIfExists(CleanupAfterFailuresRequest cleanUpRequest, FileTransferResult transferResult)
        {
            string targetPath = transferResult.TargetPath;
            try
            {
                var fileExistsRequest = new FileExistsRequest
                {
                    MachineName = transferResult.MachineName,
                    FilePath = targetPath
                };
                var fileExistsCommand = _commandFactory.Create(fileExistsRequest);
                _fileAccessClient.Do(transferResult.MachineName, fal => fileExistsCommand.Execute(fal));
                // Exists is read after the client call returns. This relies on the command having
                // filled fileExistsRequest.Results while it executed.
                if (fileExistsRequest.Results.Exists)
                {
                    var fileDeleteRequest = new DeleteFileRequest
                    {
                        MachineName = transferResult.MachineName,
                        FilePath = targetPath
                    };

                    var fileDeleteCommand = _commandFactory.Create(fileDeleteRequest);
                    _fileAccessClient.Do(transferResult.MachineName, fal => fileDeleteCommand.Execute(fal));
                }
            }
            catch (System.Exception exDeleteFail)
            {
                // Only remote failures are recorded. A successful remote delete, or a file that
                // was not there, adds nothing to Results.
                cleanUpRequest.Results.AddInfo(targetPath, exDeleteFail);
            }
        }

        private void LocalDeleteIfExists(CleanupAfterFailuresRequest cleanUpRequest, string targetPath)
        {
            var fileResult = _file.Exists(targetPath);
            // If the existence check reports an error or finds no file, nothing is recorded. An
            // exception thrown by Exists itself is not caught here.
            if (fileResult.Error || !fileResult.Value) return;

            try
            {
                _file.Delete(targetPath);
                cleanUpRequest.Results.AddInfo(targetPath, true);
            }
            catch (System.Exception exDeleteFail)
            {
                // The failure is recorded with the exception's message, and cleanup goes on to the
                // caller's next file instead of stopping.
                cleanUpRequest.Results.AddInfo(targetPath, exDeleteFail);
            }
        }
    }
}
