/*
 * Deletes a directory named by the client, but only if the path is non-empty and
 * AppService.IsInTempDirectory accepts it. The request is a path string followed by a one-byte
 * recursion flag. A directory that does not exist is still answered with SendSuccess. Rejected
 * paths and deletion errors get a SendFailure reply and the method returns. Receive failures and
 * other unexpected errors are traced and rethrown without a reply.
 */
using System;
using System.IO;

using Galdalin.CommonLibrary.Tracing;

namespace PortalToEngagementService.ServiceCommands
{
    public class CommandDeleteDirectory : ServiceCommand
    {
        public CommandDeleteDirectory(SocketEx socket)
            : base(socket)
        {
        }

        public override void Execute()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!ClientSocket.ReceiveString(out string path, 60000))
                        throw new Exception("Failed to receive string.");

                    // The flag comes after the path in the request, so it is read before the path
                    // is validated; this consumes the whole request even when the path is then
                    // rejected.
                    if (!ClientSocket.Receive(buffer, 1, 60000, false))
                        throw new Exception("Failed to receive buffer.");

                    // BitConverter.ToBoolean treats any nonzero byte as true, so 0 deletes only an
                    // empty directory and 1 also deletes its contents.
                    bool recursive = BitConverter.ToBoolean(buffer, 0);

                    if (path.Length == 0)
                    {
                        SendFailure(0, "path.Length == 0");
                        return;
                    }

                    if (!AppService.IsInTempDirectory(path))
                    {
                        SendFailure(0, "path is not in a temp directory.");
                        return;
                    }

                    try
                    {
                        if (Directory.Exists(path))
                        {
                            // With recursive false, a non-empty directory makes Delete throw an
                            // IOException, which the inner catch turns into a failure reply.
                            Directory.Delete(path, recursive);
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
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
    }
}
