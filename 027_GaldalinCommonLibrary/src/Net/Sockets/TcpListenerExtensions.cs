/*
 * Creates and starts a TCP listener in one call, and stops a listener while tolerating a null
 * reference.
 */
using System.Net;
using System.Net.Sockets;

namespace Galdalin.CommonLibrary.Net.Sockets
{
    public static class TcpListenerExtensions
    {
        public static TcpListener Listen(IPAddress address, int port)
        {
            var listener = new TcpListener(address, port);
            listener.Start();
            // The listener is returned already listening, so the caller is responsible for
            // stopping it.
            return listener;
        }

        public static void StopSafely(this TcpListener listener)
        {
            if (listener == null)
            {
                return;
            }

            listener.Stop();
        }
    }
}
