/*
 * Declares two ways to build an IClient: from a host name, or from an existing TcpClient with an
 * RSA provider.
 */
using System.Net.Sockets;
using System.Security.Cryptography;

namespace Galdalin.Engagement.Services.Client
{
  public interface IClientFactory
  {
    IClient CreateIClient(string hostName);
    IClient CreateIClient(TcpClient tcpClient, RSACryptoServiceProvider rsa);
  }
}
