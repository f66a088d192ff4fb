/*
 * Relays the view's read and write requests to the portal credential WCF service. Each call opens
 * a new PortalCredentialServiceClient and disposes it when the call ends. A ValidationFault is
 * turned into a plain Exception carrying only the fault's message, which the view shows.
 */
using System;
using MELRILIX.CommonUIFramework.Infrastructure.Interface;
using Melrilix.Galdalin.Portal.Services.PortalCredentialService;
using System.ServiceModel;
using System.Diagnostics.CodeAnalysis;

namespace Melrilix.Portal.UI.UserOptions.Views
{
    public class LoginCredentialsPresenter : Presenter<ILoginCredentials>
    {
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public PortalLoginCredential GetPortalLoginCredential(Guid userGuid)
        {
            PortalLoginCredential plc = null;
            try
            {
                // The using block disposes the client even when the call throws; a null result is
                // passed back as is.
                using (PortalCredentialServiceClient portalCredentialService = new PortalCredentialServiceClient())
                {
                    plc = portalCredentialService.GetPortalLoginCredentialByUserGuid(userGuid);
                }
            }
            catch (FaultException<ValidationFault> fe)
            {
                // Only the fault message is kept, so the view can append it to its error text.
                throw new Exception(fe.Message);
            }
            catch (Exception)
            {
                // Other exceptions are rethrown unchanged, with their original stack trace.
                throw;
            }
            return plc;
        }


        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void UpdatePortalLoginCredential(PortalLoginCredential portalLoginCredential)
        {
            try
            {
                using (PortalCredentialServiceClient portalCredentialService = new PortalCredentialServiceClient())
                {
                    // Sends the complete credential as built by the view; the same fault handling
                    // as the read applies.
                    portalCredentialService.UpdatePortalLoginCredential(portalLoginCredential);
                }

            }
            catch (FaultException<ValidationFault> fe)
            {
                throw new Exception(fe.Message);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
