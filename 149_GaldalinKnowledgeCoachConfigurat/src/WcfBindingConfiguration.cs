/*
 * Builds the WCF bindings that AppConfig.GetBinding hands out: a WSHttpBinding and a
 * NetTcpBinding. The first part of the partial class holds nested classes of timeout,
 * reliable-session, reader-quota and security values. The second part holds the shared binding
 * constants and the two builder methods that copy these values onto a new binding object. Both
 * builders read only static values, so every call returns a fresh binding with the same settings.
 * Both trace any exception and return null.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Net.Security;
using System.Text;
using System.ServiceModel.Channels;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Configuration
{
    #region WCF Parameters

    partial class WcfBindingConfiguration
    {
        /// <summary>
        /// TimeSpan(hours, minutes, seconds): opening and closing a channel may take one minute,
        /// and sends and receives ten minutes.
        /// </summary>
        internal static TimeSpan OpenTimeout = new TimeSpan(0, 1, 0);
        internal static TimeSpan ReceiveTimeout = new TimeSpan(0, 10, 0);
        internal static TimeSpan CloseTimeout = new TimeSpan(0, 1, 0);
        internal static TimeSpan SendTimeout = new TimeSpan(0, 10, 0);
        /// <summary>
        /// Only the HTTP binding uses this; NetTcpBinding has no text-encoding setting and keeps
        /// its binary encoding.
        /// </summary>
        internal static Encoding TextEncoding = Encoding.UTF8;

        internal class ReliableSession
        {
            /// <summary>
            /// With sessions disabled, Ordered and InactivityTimeout are still copied onto both
            /// bindings, but they only matter if this is turned on.
            /// </summary>
            internal const bool Enabled = false;
            internal const bool Ordered = true;
            internal static TimeSpan InactivityTimeout = new TimeSpan(0, 10, 0);
        }
        internal class ReaderQuotas
        {
            /// <summary>
            /// Every size quota is set to int.MaxValue, which lifts the WCF size limits on received
            /// messages (workpaper data and XML travel as large byte[] and string values). Depth
            /// keeps the WCF default: every ISharedService operation takes and returns only
            /// strings, byte[], bool and int, so no message nests more than a few elements.
            /// </summary>
            internal const int MaxArrayLength = int.MaxValue;
            internal const int MaxBytesPerRead = int.MaxValue;
            /// <summary>
            /// This is the only ReaderQuotas value the builders read; messages nesting deeper than
            /// 32 elements are rejected.
            /// </summary>
            internal const int MaxDepth = 32;
            internal const int MaxNameTableCharCount = int.MaxValue;
            internal const int MaxStringContentLength = int.MaxValue;
        }
        internal class Security
        {
            internal class Message
            {
                /// <summary>
                /// These message-security values are copied onto the HTTP binding only, and they
                /// take effect only if its Mode changes from None to a message-based mode.
                /// </summary>
                internal static SecurityAlgorithmSuite AlgorithmSuite = SecurityAlgorithmSuite.Default;
                internal const MessageCredentialType ClientCredentialType = MessageCredentialType.Windows;
                internal const bool EstablishSecurityContext = true;
                internal const bool NegotiateServiceCredential = true;
            }
            /// <summary>
            /// The HTTP binding runs with no security, so neither the Message nor the Transport
            /// values it receives are applied.
            /// </summary>
            internal const SecurityMode Mode = SecurityMode.None;
            /// <summary>
            /// Used only by GetTcpBinding; Mode above applies only to the HTTP binding.
            /// </summary>
            internal const SecurityMode TCPSecurityMode = SecurityMode.Transport;

            internal class Transport
            {
                internal const HttpClientCredentialType httpClientCredentialType = HttpClientCredentialType.Windows;
                internal const TcpClientCredentialType tcpClientCredentialType = TcpClientCredentialType.Windows;
                internal const HttpProxyCredentialType ProxyCredentialType = HttpProxyCredentialType.None;
                internal const ProtectionLevel TcpProtectionLevel = ProtectionLevel.EncryptAndSign;
                /// <summary>
                /// Empty realm, copied onto the HTTP binding only.
                /// </summary>
                internal const string Realm = "";
            }
        }


    }
    #endregion

    #region Binding

    /// <summary>
    /// Standard WCF configuration.
    /// </summary>
    partial class WcfBindingConfiguration
    {
        /// <summary>
        /// Assigned to each binding's Name.
        /// </summary>
        internal const string HttpBindingName = "WSHttpBinding_ISharedService";
        internal const string NetTcpBindingName = "NetTcpBinding_ISharedService";

        internal const bool AllowCookies = false;
        internal const bool BypassProxyOnLocal = false;
        /// <summary>
        /// StrongWildcard makes endpoint matching ignore the host name in the address.
        /// </summary>
        internal const HostNameComparisonMode HNCMode = HostNameComparisonMode.StrongWildcard;
        internal const long MaxBufferPoolSize = int.MaxValue;
        /// <summary>
        /// With TransferMode.Buffered in GetTcpBinding, WCF requires MaxReceivedMessageSize to
        /// equal MaxBufferSize, so these two must stay equal or building the TCP channel fails.
        /// </summary>
        internal const long MaxReceivedMessageSize = int.MaxValue;
        /// <summary>
        /// This is also reused as the value for every size reader quota in both bindings.
        /// </summary>
        internal const int MaxBufferSize = int.MaxValue;
        /// <summary>
        /// Used only by the TCP binding.
        /// </summary>
        internal const int MaxConnections = 20;
        /// <summary>
        /// Text rather than MTOM, so byte[] payloads travel base64-encoded in HTTP messages.
        /// </summary>
        internal const WSMessageEncoding MessageEncoding = WSMessageEncoding.Text;
        internal const bool TransactionFlow = false;
        /// <summary>
        /// The HTTP binding sends through the system default proxy, and BypassProxyOnLocal false
        /// means local addresses are not exempted from it.
        /// </summary>
        internal const bool UseDefaultWebProxy = true;



        public static WSHttpBinding GetHttpBinding()
        {
            try
            {
                // Each call creates a new binding, so a caller can change the returned object
                // without affecting later calls.
                WSHttpBinding objWSHttpBinding = new WSHttpBinding();

                objWSHttpBinding.AllowCookies = AllowCookies;
                objWSHttpBinding.BypassProxyOnLocal = BypassProxyOnLocal;
                objWSHttpBinding.CloseTimeout = WcfBindingConfiguration.CloseTimeout;
                objWSHttpBinding.HostNameComparisonMode = HNCMode;
                objWSHttpBinding.MaxBufferPoolSize = MaxBufferPoolSize;
                objWSHttpBinding.MaxReceivedMessageSize = MaxReceivedMessageSize;
                objWSHttpBinding.MessageEncoding = MessageEncoding;
                objWSHttpBinding.Name = HttpBindingName;
                objWSHttpBinding.OpenTimeout = WcfBindingConfiguration.OpenTimeout;
                objWSHttpBinding.ReceiveTimeout = WcfBindingConfiguration.ReceiveTimeout;
                objWSHttpBinding.SendTimeout = WcfBindingConfiguration.SendTimeout;
                objWSHttpBinding.TextEncoding = WcfBindingConfiguration.TextEncoding;
                objWSHttpBinding.TransactionFlow = TransactionFlow;
                objWSHttpBinding.UseDefaultWebProxy = UseDefaultWebProxy;

                // The size quotas use MaxBufferSize, not the ReaderQuotas constants. Both are
                // int.MaxValue today, but changing only those ReaderQuotas has no effect.
                objWSHttpBinding.ReaderQuotas.MaxArrayLength = MaxBufferSize;
                objWSHttpBinding.ReaderQuotas.MaxBytesPerRead = MaxBufferSize;
                objWSHttpBinding.ReaderQuotas.MaxDepth = WcfBindingConfiguration.ReaderQuotas.MaxDepth;
                objWSHttpBinding.ReaderQuotas.MaxNameTableCharCount = MaxBufferSize;
                objWSHttpBinding.ReaderQuotas.MaxStringContentLength = MaxBufferSize;

                objWSHttpBinding.ReliableSession.Enabled = WcfBindingConfiguration.ReliableSession.Enabled;
                objWSHttpBinding.ReliableSession.InactivityTimeout = WcfBindingConfiguration.ReliableSession.InactivityTimeout;
                objWSHttpBinding.ReliableSession.Ordered = WcfBindingConfiguration.ReliableSession.Ordered;

                objWSHttpBinding.Security.Message.AlgorithmSuite = WcfBindingConfiguration.Security.Message.AlgorithmSuite;
                objWSHttpBinding.Security.Message.ClientCredentialType = WcfBindingConfiguration.Security.Message.ClientCredentialType;
                objWSHttpBinding.Security.Message.EstablishSecurityContext = WcfBindingConfiguration.Security.Message.EstablishSecurityContext;
                objWSHttpBinding.Security.Message.NegotiateServiceCredential = WcfBindingConfiguration.Security.Message.NegotiateServiceCredential;

                objWSHttpBinding.Security.Mode = WcfBindingConfiguration.Security.Mode;

                objWSHttpBinding.Security.Transport.ClientCredentialType = WcfBindingConfiguration.Security.Transport.httpClientCredentialType;
                objWSHttpBinding.Security.Transport.ProxyCredentialType = WcfBindingConfiguration.Security.Transport.ProxyCredentialType;
                objWSHttpBinding.Security.Transport.Realm = WcfBindingConfiguration.Security.Transport.Realm;
                return objWSHttpBinding;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Reached only after an exception, so a null return means construction failed and the
            // cause is in the trace.
            return null;
        }



        public static NetTcpBinding GetTcpBinding()
        {
            try
            {
                // Unlike the HTTP builder, this sets MaxBufferSize and MaxConnections. It leaves
                // out cookie, proxy and text-encoding settings because NetTcpBinding has none.
                NetTcpBinding objNetTcpBinding = new NetTcpBinding();
                objNetTcpBinding.Name = NetTcpBindingName;
                objNetTcpBinding.HostNameComparisonMode = HNCMode;
                objNetTcpBinding.MaxBufferPoolSize = MaxBufferPoolSize;
                objNetTcpBinding.MaxBufferSize = MaxBufferSize;
                objNetTcpBinding.MaxReceivedMessageSize = MaxReceivedMessageSize;
                objNetTcpBinding.MaxConnections = MaxConnections;
                objNetTcpBinding.OpenTimeout = OpenTimeout;
                objNetTcpBinding.ReceiveTimeout = ReceiveTimeout;
                objNetTcpBinding.CloseTimeout = CloseTimeout;
                objNetTcpBinding.SendTimeout = SendTimeout;

                objNetTcpBinding.ReaderQuotas.MaxArrayLength = MaxBufferSize;
                objNetTcpBinding.ReaderQuotas.MaxBytesPerRead = MaxBufferSize;
                objNetTcpBinding.ReaderQuotas.MaxDepth = ReaderQuotas.MaxDepth;
                objNetTcpBinding.ReaderQuotas.MaxNameTableCharCount = MaxBufferSize;
                objNetTcpBinding.ReaderQuotas.MaxStringContentLength = MaxBufferSize;

                objNetTcpBinding.ReliableSession.Enabled = ReliableSession.Enabled;
                objNetTcpBinding.ReliableSession.InactivityTimeout = ReliableSession.InactivityTimeout;
                objNetTcpBinding.ReliableSession.Ordered = ReliableSession.Ordered;

                // Transport security with Windows client credentials; EncryptAndSign protects each
                // message on the wire.
                objNetTcpBinding.Security.Mode = Security.TCPSecurityMode;
                objNetTcpBinding.Security.Transport.ClientCredentialType = WcfBindingConfiguration.Security.Transport.tcpClientCredentialType;
                objNetTcpBinding.Security.Transport.ProtectionLevel = Security.Transport.TcpProtectionLevel;

                objNetTcpBinding.TransactionFlow = TransactionFlow;
                // OleTransactions is the protocol used if TransactionFlow is enabled; with flow
                // off it has no effect.
                objNetTcpBinding.TransactionProtocol = TransactionProtocol.OleTransactions;
                // Buffered mode holds each whole message in memory before delivery, so the
                // int.MaxValue size limits allow messages of up to about 2 GB.
                objNetTcpBinding.TransferMode = TransferMode.Buffered;
                // At most 10 pending connection requests queue before new ones are refused.
                objNetTcpBinding.ListenBacklog = 10;
                // Port sharing lets several services listen on the same TCP port through the
                // Windows Net.TCP Port Sharing service, which must be running when a service opens
                // on this binding.
                objNetTcpBinding.PortSharingEnabled = true;

                return objNetTcpBinding;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Same as the HTTP builder: null only after a traced exception.
            return null;
        }

    }
    #endregion
}
