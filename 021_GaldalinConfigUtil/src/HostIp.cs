/*
 * Holds a host name, IP address and user name as settable strings.
 */
namespace GaldalinConfigUtil
{
  internal class HostIp
  {
    public string HostName { get; set; }
    public string IpAddress { get; set; }
    public string UserName { get; set; }
  }
}
