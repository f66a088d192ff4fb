/*
 * Builds SocketClient objects: given a host name it connects out and takes the client side of the
 * key handshake; given an accepted TcpClient and an RSA key, it takes the server side.
 */
using Galdalin.CommonLibrary;
using System.Security.Cryptography;

namespace Galdalin.Engagement.Services.Client
{
    [ExceptionTrace]
    public class ClientFactory : IClientFactory
    {
        public IClient CreateIClient(string hostName)
        {
            return new SocketClient(hostName);
        }

        public IClient CreateIClient(System.Net.Sockets.TcpClient tcpClient, RSACryptoServiceProvider rsa)
        {
            return new SocketClient(tcpClient, rsa);
        }
    }
}
