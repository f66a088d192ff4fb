namespace Melrilix.Portal.UI.SDKCore.UIClasses
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    /// <summary>
    /// The endpoint behavior that portalsdk.config names through PortalTokenBehaviorElement: every request of
    /// a client it is on carries the signed-in user's portal token (PortalServiceFactory.CurrentLoginResponce),
    /// under the header that PortalServiceFactory injects itself; no header while nobody is signed in.
    /// </summary>
    public class PortalTokenBehavior : IEndpointBehavior, IClientMessageInspector
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(this);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            var login = PortalServiceFactory.CurrentLoginResponce;
            if (login != null && !string.IsNullOrEmpty(login.Token)
                && request.Headers.FindHeader("PortalAuthenticationToken2", "http://Galdalin.Net/Portal/PortalAuthenticationToken") < 0)
            {
                request.Headers.Add(MessageHeader.CreateHeader("PortalAuthenticationToken2", "http://Galdalin.Net/Portal/PortalAuthenticationToken", login.Token));
            }

            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }
    }
}
