/*
 * Applies keep-alive settings through a TcpClient's underlying socket, and does nothing when the
 * client is null.
 */
using System.Net.Sockets;

namespace Galdalin.CommonLibrary.Net.Sockets
{
    public static class TcpClientExtensions
    {
        public static void SetKeepAlive(this TcpClient client, ulong time, ulong interval)
        {
            if (client != null)
            {
                client.Client.SetKeepAlive(time, interval);
            }
        }
    }
}
