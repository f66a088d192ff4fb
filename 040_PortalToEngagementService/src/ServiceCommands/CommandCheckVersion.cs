/*
 * Answers a version request by sending a fixed, length-prefixed string and flushing it at once.
 * Nothing is read from the client, and a send exception is traced and rethrown.
 */
using System;

using Galdalin.CommonLibrary.Tracing;


namespace PortalToEngagementService.ServiceCommands
{
    public class CommandCheckVersion : ServiceCommand
    {
        public CommandCheckVersion(SocketEx socket)
            : base(socket)
        {
        }

        public override void Execute()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // We don't check the client's version; we only advertise our own.
                    ClientSocket.SendString("6.11", 60000, true);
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
