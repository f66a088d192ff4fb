/*
 * Receives a file from the client and writes it to a path on the service's machine. The client
 * sends a length-prefixed path and an 8-byte size, then waits for a first success once the file is
 * open, and only then streams the content. A second success follows after the file is closed.
 * Validation, open, write and close failures each send code 0 and return, while a receive failure
 * throws and is answered by the outer handler.
 */
using System;
using System.IO;

using Galdalin.CommonLibrary.Tracing;

namespace PortalToEngagementService.ServiceCommands
{
    /// <summary>
    /// CommandWriteFile. For use on File Export.
    /// </summary>
    public class CommandWriteFile : ServiceCommand
    {
        public CommandWriteFile(SocketEx socket)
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

                    if (!ClientSocket.Receive(buffer, 8, 60000, false))
                        throw new Exception("Failed to recieve buffer.");

                    // The size is decoded with BitConverter, so the client must send it in this
                    // machine's byte order.
                    long fileSize = BitConverter.ToInt64(buffer, 0);

                    if (filePath.Length == 0)
                    {
                        SendFailure(0, "filePath.Length == 0");
                        return;
                    }

                    if (fileSize == 0)
                    {
                        SendFailure(0, "fileSize == 0");
                        return;
                    }

                    FileStream fileStream = null;

                    try
                    {
                        // Creates "filePath" whether or not it exists.
                        fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write);

                        // This first success tells the client the file is open and the content may
                        // follow; a later failure result is then a second reply.
                        SendSuccess();
                    }
                    catch (Exception ex2)
                    {
                        GaldalinTrace.WriteException(ex2);
                        SendFailure(0, ex2.Message);
                        return;
                    }

                    // Content arrives in chunks of at most BUFFER_SIZE bytes. For example, a size
                    // of 2500 gives chunks of 1024, 1024 and 452. A negative size passes the zero
                    // check above and skips this loop, leaving an empty file and a success result.
                    while (fileSize > 0)
                    {
                        int size = fileSize > BUFFER_SIZE ? BUFFER_SIZE : (int)fileSize;

                        // Receive one chunk of "filesize".
                        if (!ClientSocket.Receive(buffer, size, 60000, false))
                            throw new Exception("Failed to recieve buffer.");

                        fileSize -= size;

                        // Write the chunk to "filepath".
                        try
                        {
                            fileStream.Write(buffer, 0, size);
                        }
                        catch (Exception ex2)
                        {
                            GaldalinTrace.WriteException(ex2);
                            SendFailure(0, ex2.Message);
                            return;
                        }
                    }

                    // Close filePath.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception ex2)
                    {
                        GaldalinTrace.WriteException(ex2);
                        SendFailure(0, ex2.Message);
                        return;
                    }

                    SendSuccess();
                }
                catch (Exception ex)
                {
                    // Sending a failure before rethrowing gives the client a code-0 result even
                    // when a chunk receive fails midway.
                    GaldalinTrace.WriteException(ex);
                    SendFailure(0, ex.Message);
                    throw;
                }
            }
        }
    }
}
