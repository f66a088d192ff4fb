using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using MELRILIX.Galdalin.PSI.Infrastructure.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.AccountingProcessor;
using MELRILIX.Galdalin.PSI.Infrastructure.Exceptions;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.AccountingProcessor
{
    /// <summary>
    /// Class used by the Accounting Processor Clients as the Dynalink Service Provider.
    /// </summary>
    public class PSIDynalinkProcessor
    {
        //Name of the module that provides the accounting processor services.
        private const string PSI_ACCOUNTING_PROCESSOR_MODULE = "AccountingProcessorIntegration";

        //Holds the reference to the Dynalink Processor to be utlized by the client apps.
        private IDynalinkAdapter psiDynalink;

        /// <summary>
        /// Constructor to initialize the Accounting Module.
        /// </summary>
        /// <param name="targetSystemId">TargetSystemId</param>
        /// <param name="sourceSystemId">SourceSystemId</param>
        public PSIDynalinkProcessor(int targetSystemId, int sourceSystemId)
        {
            // Initialization happens in the constructor, so a missing accounting factory makes
            // construction throw and no instance exists without an adapter.
            IntializeContext(targetSystemId, sourceSystemId);
        }

        /// <summary>
        /// This method queries the target processor for a list of clients.
        /// </summary>
        /// <param name="options">The parameter of type IQueryOptionsBase</param>
        /// <returns>List of IClientBase objects.</returns>
        public List<IClientBase> GetClients(IQueryOptionsBase options)
        {
            List<IClientBase> clientList = null;

            // The same wrapping rule applies to every call here: PSIApplicationException passes
            // through unchanged, and any other exception is wrapped with an operation-specific
            // code and kept as the inner exception.
            try
            {
                // The adapter result is returned as is, so a null list from the adapter reaches
                // the caller as null.
                clientList = psiDynalink.GetClients(options);
            }
            catch (PSIApplicationException)
            {
                throw;
            }
            catch (Exception eException)
            {
                PSIApplicationException psiaAppException = new PSIApplicationException(
                        PSIExceptionConstants.Accounting_Processor_Dyn_Get_Client_List_Failed, eException);

                throw psiaAppException;
            }

            return clientList;
        }

        /// <summary>
        /// This method gets the clients tax interface data from the target processor.
        /// </summary>
        /// <param name="options">The parameter of type ITaxInterfaceDataQueryOption</param>
        /// <returns>The returned data in string format.</returns>
        public string GetClientTaxInterfaceData(ITaxInterfaceDataQueryOption options)
        {
            string returnDataString = null;

            try
            {
                returnDataString = psiDynalink.GetClientTaxInterfaceData(options);

            }
            catch (PSIApplicationException)
            {
                throw;
            }
            catch (Exception eException)
            {
                PSIApplicationException psiaAppException = new PSIApplicationException(
                        PSIExceptionConstants.Accounting_Processor_Dyn_Get_TaxInterface_Data_Failed, eException);

                throw psiaAppException;
            }

            return returnDataString;
        }

        /// <summary>
        /// This method updates the client return Id.
        /// </summary>
        /// <param name="options">The parameter of type ITaxInterfaceDataQueryOption.</param>
        /// <returns>True if the return was updated, else false.</returns>
        public bool UpdateClientReturn(ITaxInterfaceDataQueryOption options)
        {
            bool isReturnIdUpdated = false;

            try
            {
                // False comes back both when the adapter reports no update and when it returns
                // false; only exceptions signal a failure.
                isReturnIdUpdated = psiDynalink.UpdateClientReturn(options);
            }
            catch (PSIApplicationException)
            {
                throw;
            }
            catch (Exception eException)
            {
                PSIApplicationException psiaAppException = new PSIApplicationException(
                        PSIExceptionConstants.Accounting_Processor_Dyn_Update_ReturnID_Failed, eException);

                throw psiaAppException;
            }

            return isReturnIdUpdated;
        }

        /// <summary>
        /// Gets the services and initializes them.
        /// </summary>
        /// <param name="targetSystemId">TargetSystemId</param>
        /// <param name="sourceSystemId">SourceSystemId</param>
        private void IntializeContext(int targetSystemId, int sourceSystemId)
        {
            // The accounting module is optional, so it is loaded on demand only when the factory
            // is absent and a module manager is registered.
            if (!BaseModuleWrapper.PSIWorkItem.Services.Contains<IAccountingFactory>())
            {
                if (BaseModuleWrapper.PSIWorkItem.Services.Contains<MELRILIX.Galdalin.PSI.ModuleManagerInterface.IPSIModuleManager>())
                {
                    // Load AccountingProcessorModule because it will not be a mandatory module for the PSI Application.
                    BaseModuleWrapper.PSIWorkItem.Services.Get<MELRILIX.Galdalin.PSI.ModuleManagerInterface.IPSIModuleManager>().LoadModules(PSI_ACCOUNTING_PROCESSOR_MODULE);
                }
            }
            // The check is repeated because the load above may or may not have registered the
            // factory; if it is still missing, construction fails.
            if (BaseModuleWrapper.PSIWorkItem.Services.Contains<IAccountingFactory>())
            {
                // Only the target system id selects the Dynalink adapter; the source system id is
                // accepted but not used here.
                psiDynalink = BaseModuleWrapper.PSIWorkItem.Services.Get<IAccountingFactory>().GetDynalinkService(targetSystemId);
            }
            else
            {
                PSIApplicationException psiaAppException = new PSIApplicationException(
                    PSIExceptionConstants.Accounting_Processor_Service_Factory_Missing);

                throw psiaAppException;
            }
        }
    }
}
