/*
 * Sets the process-wide ServicePointManager protocol to TLS 1.2 alone, replacing any previously
 * enabled protocols.
 */
namespace Melrilix.Portal.UI.SDKCore.Common
{
    using System.Net;

    /// <summary>
    /// Utils class
    /// </summary>
    class Utils
    {
        public static void SetTLSProtocol()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }
    }
}
