/*
 * Default service addresses for each transport, each ending in the current Windows user's SID so
 * that addresses differ per user.
 */
using System.Security.Principal;


namespace Galdalin.KnowledgeCoach.Configuration
{
    /// <summary>
    /// Address configuration.
    /// </summary>
    class EndPointConfiguration
    {
        public static string TCPEndPointAddress = "net.tcp://localhost:8732/SharedService/" + WindowsIdentity.GetCurrent().User.Value;
        public static string HTTPEndPointAddress = "http://localhost:8080/SharedService/" + WindowsIdentity.GetCurrent().User.Value;
    }
}
