/*
 * Builds a SharedServiceClient for a binder, first starting that binder's shared service process
 * when the machine is set to run one service per binder. The per-binder mode is read from the
 * registry once and cached in a static field for the rest of the process. Only in per-binder mode
 * does the binder ID pick the endpoint address; otherwise, and for the empty GUID, the address is
 * requested for an empty ID.
 */
using System;
using System.ServiceModel;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Services.ServiceReference1;


namespace Galdalin.KnowledgeCoach.Services
{
    public class WcfClientHelper
    {
        #region Variables

        /// <summary>
        /// UnKnown means the registry has not been read yet; the first call to
        /// GetServicePerBinderFlag replaces it and it never returns to UnKnown.
        /// </summary>
        static ServicePerBinder m_ServicePerBinder = ServicePerBinder.UnKnown;

        #endregion

        #region function
        /// <summary>
        /// creates a new service client for the caller
        /// </summary>
        /// <returns>service object</returns>
        public static SharedServiceClient CreateClient(string binderID)
        {
            try
            {
                if (Guid.Empty.ToString().IsStringEqual(binderID))
                {
                    //no service per binder
                    binderID = string.Empty;
                }

                GetServicePerBinderFlag();

                if (m_ServicePerBinder == ServicePerBinder.Yes)
                {
                    // With an empty ID, as after the empty-GUID check, HostServiceProcess returns
                    // at once and starts nothing.
                    WcfServiceHost.HostServiceProcess(binderID);
                }
                else
                {
                    binderID = string.Empty;
                }

                EndpointAddress endPoint = null;

                System.ServiceModel.Channels.Binding binding = Factory.GetConfiguration().GetBinding();
                endPoint = new EndpointAddress(Factory.GetConfiguration().GetEndPointAddress(binderID));

                return new SharedServiceClient(binding, endPoint);
            }
            catch (Exception e)
            {
                // On any failure the error is traced and shown in a message box, and null is
                // returned, so callers must check for null.
                GaldalinTrace.WriteException(e);
                System.Windows.Forms.MessageBox.Show("Creating service client failed !!!" + Environment.NewLine + e.Message);
            }

            return null;
        }

        /// <summary>
        /// get key to check service run as per binder
        /// </summary>
        public static ServicePerBinder GetServicePerBinderFlag()
        {
            if (m_ServicePerBinder == ServicePerBinder.UnKnown)
            {
                // True is passed as the third argument of the registry read; the result is cached,
                // so later registry changes are not seen.
                m_ServicePerBinder = CommonLibrary.RegistryHelper.GetBoolSafely(CommonLibrary.RegKeys.HKLM_WM, "ServicePerBinder", true) ?
                                                    ServicePerBinder.Yes : ServicePerBinder.No;
            }

            return m_ServicePerBinder;
        }
        #endregion
    }

}
