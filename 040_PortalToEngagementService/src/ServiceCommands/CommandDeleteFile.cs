/*
 * Deletes one file named by the client, but only if the path is non-empty and
 * AppService.IsInTempDirectory accepts it; the result is sent back with SendSuccess or
 * SendFailure. A missing file is not an error: success is sent without deleting anything. Deletion
 * errors become a failure reply carrying the exception message, while receive errors are traced
 * and rethrown.
 */
using System;
using System.IO;

using Galdalin.CommonLibrary.Tracing;

namespace PortalToEngagementService.ServiceCommands
{
    public class CommandDeleteFile : ServiceCommand
    {
        public CommandDeleteFile(SocketEx socket)
            : base(socket)
        {
        }

        public override void Execute()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!ClientSocket.ReceiveString(out string filePath, 60000))
                        throw new Exception("Failed to recieve string.");

                    if (filePath.Length == 0)
                    {
                        SendFailure(0, "filePath.Length == 0");
                        return;
                    }

                    // This check runs before any file-system call, so a path outside a temp
                    // directory is refused without being looked up or deleted.
                    if (!AppService.IsInTempDirectory(filePath))
                    {
                        SendFailure(0, "filePath is not in a temp directory.");
                        return;
                    }

                    try
                    {
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                    }
                    catch (Exception ex2)
                    {
                        // Trace it, and send it, but don't throw it.
                        GaldalinTrace.WriteException(ex2);
                        SendFailure(0, ex2.Message);
                        return;
                    }

                    SendSuccess();
                }
                catch (Exception ex)
                {
                    // After the rethrow no reply has been sent for this request.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
    }
}
