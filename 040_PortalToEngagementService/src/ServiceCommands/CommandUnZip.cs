/*
 * Extracts entries from a zip archive on the service's machine. The client sends the archive path,
 * a file spec, a destination, an overwrite flag, a second flag and a password, in that order. An
 * empty path, spec or destination yields failure code 0. Otherwise a provider from
 * ZipProviderFactory does the extraction and a success result follows. Extraction errors are
 * answered with code 0 and end Execute normally, while receive errors are traced and rethrown.
 */
using System;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Zip;

namespace PortalToEngagementService.ServiceCommands
{
    public class CommandUnZip : ServiceCommand
    {
        public CommandUnZip(SocketEx socket)
            : base(socket)
        {
        }

        public override void Execute()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!ClientSocket.ReceiveString(out string zipFilePath, 60000))
                        throw new Exception("Failed to receive string.");

                    if (!ClientSocket.ReceiveString(out string zipFileSpec, 60000))
                        throw new Exception("Failed to reciereceiveve string.");
                        
                    if (!ClientSocket.ReceiveString(out string zipFiledestiationPath, 60000))
                        throw new Exception("Failed to receive string.");

                    // buffer is the 1024-byte array inherited from ServiceCommand; only its first
                    // byte is filled here, and BitConverter.ToBoolean treats any non-zero byte as
                    // true.
                    if (!ClientSocket.Receive(buffer, 1, 60000, false))
                        throw new Exception("Failed to receive string.");

                    bool overwrite = BitConverter.ToBoolean(buffer, 0);

                    if (!ClientSocket.Receive(buffer, 1, 60000, false))
                        throw new Exception("Failed to receive string.");

                    // Client sends this flag, but it is ignored.
                    BitConverter.ToBoolean(buffer, 0);

                    // The password is read before any validation, so every field is consumed even
                    // when the request is then rejected.
                    if (!ClientSocket.ReceiveString(out string password, 60000))
                        throw new Exception("Failed to receive string.");

                    if (zipFilePath.Length == 0)
                    {
                        SendFailure(0, "zipFilePath.Length == 0");
                        return;
                    }

                    if (zipFileSpec.Length == 0)
                    {
                        SendFailure(0, "zipFileSpec.Length == 0");
                        return;
                    }

                    if (zipFiledestiationPath.Length == 0)
                    {
                        SendFailure(0, "zipFiledestiationPathPath.Length == 0");
                        return;
                    }

                    // Catching here instead of in the outer handler means the client gets a
                    // failure result carrying the provider's message and Execute returns normally.
                    try
                    {
                        new ZipProviderFactory().CreateZipProvider().UnZip(
                            zipFilePath, zipFileSpec, zipFiledestiationPath, password, overwrite);
                    }
                    catch(Exception ex2)
                    {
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
