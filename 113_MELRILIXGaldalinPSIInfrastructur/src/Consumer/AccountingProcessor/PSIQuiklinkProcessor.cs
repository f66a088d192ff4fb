using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI.Utility;
using MELRILIX.Galdalin.PSI.Infrastructure.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.AccountingProcessor;
using MELRILIX.Galdalin.PSI.Infrastructure.Exceptions;
using System.Collections;
using Microsoft.Practices.CompositeUI;
using System.ComponentModel;
using System.Globalization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.AccountingProcessor
{
    /// <summary>
    /// Class used by the Accounting Procesor Client Application as the QuikLink Service Provider.
    /// </summary>
    public class PSIQuiklinkProcessor : IQuikLinkServiceContract, IDisposable
    {
        //Name of the module that provides the accounting processor services.
        private const string PSI_ACCOUNTING_PROCESSOR_MODULE = "AccountingProcessorIntegration";
        //Class Memeber variables
        private int SourceProcessor;
        /// <summary>
        /// These fields copy the constructor argument's values at construction time; replacing
        /// ReturnInfo later does not change them.
        /// </summary>
        private int TargetProcessor;
        private string TaxYear;
        private string ProductType;
        private string ClientId;
        private string Version;
        /// <summary>
        /// Holds the dictionary key for this processor's adapter; it stays empty until the context
        /// is initialized.
        /// </summary>
        private string QuiklinkItemID = string.Empty;
        //Holds the reference to the QuiklinkItemInfo argument.
        private IQuiklinkBaseEventArgs retInfo;
        // Holds the reference to the Quiklink Processor to be utlizied by the client app.
        private IQuikLinkServiceContract psiQuikLink;
        //Flag to indicate if the object is in Disposed state.
        private bool isDisposed;
        //Holds a reference of the Thread for asynchronous servicing of the incoming tranfer calls.
        BackgroundWorker backgroundWorker;
        //Queue object to hold the DATETransfer requests.
        private readonly Queue<DataEventArgs<IQuikLinkDataTransferEventArgs>> compDataQueue = new Queue<DataEventArgs<IQuikLinkDataTransferEventArgs>>();
        //Queue lock to serialize access to queue.
        private object QueueLock = new object();

        /// <summary>
        /// Constructs an instance of AccountingProcessor.
        /// </summary>
        /// <param name="returnInfo">The parameter of type QuiklinkItemInfo class.</param>
        public PSIQuiklinkProcessor(IQuiklinkBaseEventArgs returnInfo)
        {
            // Null is rejected before the try block, so the caller gets the return-info error
            // without an inner exception.
            if (returnInfo == null)
            {
                PSIApplicationException psiaAppException = new PSIApplicationException(
                    PSIExceptionConstants.Accounting_Processor_Qlnk_Return_Info_Error);
                throw psiaAppException;
            }

            try
            {
                if (returnInfo != null)
                {
                    //Initilize the varible values
                    SourceProcessor = returnInfo.SourceProcessorSystemID;
                    TargetProcessor = returnInfo.TargetProcessorSystemID;
                    TaxYear = returnInfo.TaxYear;
                    ProductType = returnInfo.ProductType;
                    ClientId = returnInfo.ClientId;
                    Version = returnInfo.Version;
                    // retInfo is what Dispose later passes to UnLoadQuiklinkService, so it must
                    // identify the loaded service.
                    retInfo = returnInfo;

                    //Initialize the services
                    IntializeContext(returnInfo);

                    //Initialize the background worker
                    backgroundWorker = new BackgroundWorker();
                    // The worker drains the transfer queue off the caller's thread; its completion
                    // handler restarts it if items arrived meanwhile.
                    backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                    backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
                }
            }
            catch (PSIApplicationException)
            {
                throw;
            }
            catch (Exception eException)
            {
                PSIApplicationException psiaAppException = new PSIApplicationException(
                        PSIExceptionConstants.Accounting_Processor_Qlnk_Return_Info_Error, eException);
                throw psiaAppException;
            }
        }

        /// <summary>
        /// PerformContextualJumpEvent subscription model.
        /// </summary>
        public event EventHandler<DataEventArgs<IContextualJumpEventArgs>> PerformContextualJumpEvent;

        //Subscribers of PerformDataTransferEvent.
        private EventHandler<DataEventArgs<IQuikLinkDataTransferEventArgs>> performDataTransferEvent;

        /// <summary>
        /// PerformDataTransferEvent subscription model. A new subscriber starts the worker for the
        /// items queued while there was none.
        /// </summary>
        public event EventHandler<DataEventArgs<IQuikLinkDataTransferEventArgs>> PerformDataTransferEvent
        {
            add
            {
                lock (QueueLock)
                {
                    performDataTransferEvent += value;
                }
                if (backgroundWorker != null)
                {
                    PerformDataTransferToNGTax(this, null);
                }
            }
            remove
            {
                lock (QueueLock)
                {
                    performDataTransferEvent -= value;
                }
            }
        }

        /// <summary>
        /// Defines the contextual jump implementation to PSI
        /// </summary>
        /// <param name="args">The parameter of Type IContextualJumpEventArgs</param>
        public void PerformContextualJump(IContextualJumpEventArgs args)
        {
            try
            {
                psiQuikLink.PerformContextualJump(args);
            }
            catch (PSIApplicationException)
            {
                throw;
            }
            catch (Exception eException)
            {
                PSIApplicationException psiaAppException = new PSIApplicationException(
                    PSIExceptionConstants.Accounting_Processor_Qlnk_Tax_To_Eng_Jump_Error, eException);
                throw psiaAppException;
            }
        }

        /// <summary>
        /// Sets the return information to the providers.
        /// Commonly used for setting the return Id to the providers.
        /// </summary>
        public IQuiklinkBaseEventArgs ReturnInfo
        {
            set
            {
                if (value == null)
                {
                    PSIApplicationException psiaAppException = new PSIApplicationException(
                        PSIExceptionConstants.Accounting_Processor_Qlnk_Return_Info_Error);
                    throw psiaAppException;
                }
                try
                {
                    if (value != null)
                    {
                        // Only the stored reference changes; the adapter key and the cached id
                        // fields keep the constructor's values.
                        retInfo = value;
                    }
                }
                catch (PSIApplicationException)
                {
                    throw;
                }
                catch (Exception eException)
                {
                    PSIApplicationException psiaAppException = new PSIApplicationException(
                        PSIExceptionConstants.Accounting_Processor_Qlnk_Return_Info_Error, eException);
                    throw psiaAppException;
                }
            }
        }

        /// <summary>
        /// Implemenetation of the IDisposable to release resource on the
        /// Accouting Processor Consumer Service Provider.
        /// </summary>
        public void Dispose()
        {
            //Explicitly released the object, so tell the GC this.
            Dispose(true);
            // Cleanup has already run, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implementation to get the services and initialize
        /// </summary>
        /// <param name="returnInfo">The parameter of type QuiklinkItemInfo.</param>
        private void IntializeContext(IQuiklinkBaseEventArgs returnInfo)
        {
            // The module is loaded lazily because it is optional; the factory check below decides
            // whether initialization succeeds.
            if (!BaseModuleWrapper.PSIWorkItem.Services.Contains<IAccountingFactory>())
            {
                if (BaseModuleWrapper.PSIWorkItem.Services.Contains<MELRILIX.Galdalin.PSI.ModuleManagerInterface.IPSIModuleManager>())
                {
                    // Load AccountingProcessorModule because it will not be a mandatory module for the PSI Application.
                    BaseModuleWrapper.PSIWorkItem.Services.Get<MELRILIX.Galdalin.PSI.ModuleManagerInterface.IPSIModuleManager>().LoadModules(PSI_ACCOUNTING_PROCESSOR_MODULE);
                }
            }
            // The item id that will be used to uniquely identify the associated context
            QuiklinkItemID = BuildWorkItemID("PSI.Accounting.Quiklink.", returnInfo);

            if (BaseModuleWrapper.PSIWorkItem.Services.Contains<IAccountingFactory>())
            {
                // When LoadQuiklinkService returns false, psiQuikLink stays null and no events are
                // hooked, so later jump calls fail with a wrapped error.
                if (BaseModuleWrapper.PSIWorkItem.Services.Get<IAccountingFactory>()
                                .LoadQuiklinkService(returnInfo))
                {
                    // The factory is expected to have added this adapter to the shared root work
                    // item dictionary under the key built above; a missing key throws
                    // KeyNotFoundException, which is wrapped.
                    Dictionary<string, IQuikLinkServiceContract> dictRef = (Dictionary<string, IQuikLinkServiceContract>)BaseModuleWrapper.PSIWorkItem.RootWorkItem.Items.Get(
                            "PSI.AccountingProcessor.Quiklink.Adapter.Dictionary.Name");

                    psiQuikLink = dictRef[QuiklinkItemID];
                    //Consumer is subscribing to the events of the provider
                    psiQuikLink.PerformContextualJumpEvent +=
                        new EventHandler<DataEventArgs<IContextualJumpEventArgs>>(PerformContextualJumpToNGTax);
                    psiQuikLink.PerformDataTransferEvent +=
                        new EventHandler<DataEventArgs<IQuikLinkDataTransferEventArgs>>(PerformDataTransferToNGTax);
                }
            }
            else
            {
                PSIApplicationException psiaAppException = new PSIApplicationException(
                    PSIExceptionConstants.Accounting_Processor_Service_Factory_Missing);
                throw psiaAppException;
            }
        }

        /// <summary>
        /// This implementation builds a name that will uniquely identify the requested adapter.
        /// </summary>
        /// <param name="Prefix">The parameter for prefixing the name string</param>
        /// <param name="returnInfo">The parameter of type QuiklinkItemInfo class.</param>
        /// <returns>The generated key.</returns>
        private static string BuildWorkItemID(string Prefix, IQuiklinkBaseEventArgs returnInfo)
        {
            // Example: source 1, target 2, tax year "2010", product "I", client "C1", version "3"
            // give "PSI.Accounting.Quiklink.1.2.2010I:C1:3". Tax year and product type are joined
            // with no separator.
            return Prefix
                + returnInfo.SourceProcessorSystemID.ToString(CultureInfo.InvariantCulture)
                + "."
                + returnInfo.TargetProcessorSystemID.ToString(CultureInfo.InvariantCulture)
                + "."
                + returnInfo.TaxYear
                + returnInfo.ProductType
                + ":"
                + returnInfo.ClientId
                + ":"
                + returnInfo.Version;
        }

        /// <summary>
        /// Relays the contextualjump to the consumer.
        /// </summary>
        /// <param name="sender">The parameter of type Object and represents the subscriber object.</param>
        /// <param name="e">The parameter of type DataEventArgs and represents the event information
        /// raised by the publisher.</param>
        private void PerformContextualJumpToNGTax(object sender, DataEventArgs<IContextualJumpEventArgs> e)
        {
            try
            {
                // With no subscriber, the jump is dropped silently.
                if (this.PerformContextualJumpEvent != null)
                {
                    this.PerformContextualJumpEvent(this, e);
                }
            }
            catch (PSIApplicationException)
            {
                throw;
            }
            catch (Exception eException)
            {
                PSIApplicationException psiaAppException = new PSIApplicationException(
                    PSIExceptionConstants.Accounting_Processor_Qlnk_Eng_To_Tax_Jump_Error, eException);
                throw psiaAppException;
            }
        }

        /// <summary>
        /// Called with this processor as sender, so nothing is enqueued; the call only restarts the
        /// worker for items queued while it was busy.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            PerformDataTransferToNGTax(this, null);
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            DataEventArgs<IQuikLinkDataTransferEventArgs> args = null;
            // Count is read outside the lock. When there is no subscriber, the loop stops and the
            // items stay queued until one subscribes.
            while (compDataQueue.Count > 0)
            {
                if (this.performDataTransferEvent != null)
                {
                    // Only the Dequeue is locked; the handler runs outside the lock so the
                    // provider can keep enqueueing.
                    lock (QueueLock)
                    {
                        args = compDataQueue.Dequeue();
                    }

                    // Handlers run on the worker thread, not the thread that raised the transfer
                    // event.
                    this.performDataTransferEvent(this, args);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Relays the datatransfer to the consumer.
        /// </summary>
        /// <param name="sender">The parameter of type Object and represents the subscriber object.</param>
        /// <param name="e">The parameter of type DataEventArgs and represents the event information
        /// raised by the publisher.</param>
        private void PerformDataTransferToNGTax(object sender, DataEventArgs<IQuikLinkDataTransferEventArgs> e)
        {
            try
            {
                // The sender is checked so the completion callback, which passes this processor
                // and null args, does not enqueue a null item.
                if (!(sender is PSIQuiklinkProcessor))
                {
                    lock (QueueLock)
                    {
                        compDataQueue.Enqueue(e);
                    }
                }

                // IsBusy stays true until the completion handler runs, so items queued late are
                // picked up by the RunWorkerCompleted restart.
                lock (QueueLock)
                {
                    if (!backgroundWorker.IsBusy)
                    {
                        if (compDataQueue.Count > 0 && this.performDataTransferEvent != null)
                        {
                            backgroundWorker.RunWorkerAsync();
                        }
                    }
                }
            }
            catch (PSIApplicationException)
            {
                throw;
            }
            catch (Exception eException)
            {
                PSIApplicationException psiaAppException = new PSIApplicationException(
                    PSIExceptionConstants.Accounting_Processor_Qlnk_Eng_To_Tax_Update_Error, eException);
                throw psiaAppException;
            }
        }

        /// <summary>
        /// Finalizer in case the consumer forgets to call Dispose.
        /// </summary>
        ~PSIQuiklinkProcessor()
        {
            //Called typically by the runtime and tell the code to free any unmanaged resource.
            Dispose(false);
        }

        /// <summary>
        /// Releases the resource on the the EventProcessorService Provider.
        /// </summary>
        /// <param name="isDisposing">The parameter of type bool.If true the consumer has called the Dispose</param>
        private void Dispose(bool isDisposing)
        {
            //Check for any repeated calls of the Dispose.
            if (!this.isDisposed)
            {
                // The flag is set first, so a second call does nothing even if the unload below
                // throws.
                this.isDisposed = true;
                if (!isDisposing)
                {
                    return;
                }
                //Code to release the managed resources explicitly.
                //Was explicitly called from the Consumer's Dispose so releasing managed resources 
                //referenced by this object because they are not referenced by other  
                //objects as we have to release the references to make it eligible to GC. 
                if (backgroundWorker != null)
                {
                    // Handlers are detached before disposal so a run that is still finishing
                    // cannot call back into a disposed processor.
                    backgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
                    backgroundWorker.DoWork -= new DoWorkEventHandler(backgroundWorker_DoWork);
                    backgroundWorker.Dispose();
                    backgroundWorker = null;
                }
                try
                {
                    //Remove the adapter from the dictionary.
                    if (BaseModuleWrapper.PSIWorkItem.Services.Contains<IAccountingFactory>())
                    {
                        // The adapter subscriptions made in IntializeContext are not removed here;
                        // the adapter is only unloaded by the factory and the reference cleared.
                        BaseModuleWrapper.PSIWorkItem.Services.Get<IAccountingFactory>()
                                                            .UnLoadQuiklinkService(retInfo);

                        //Nullify the Reference of the service.
                        psiQuikLink = null;
                    }
                    else
                    {
                        // Only reached from an explicit Dispose; the finalizer path returns earlier.
                        PSIApplicationException psiaAppException = new PSIApplicationException(
                            PSIExceptionConstants.Accounting_Processor_Service_Factory_Missing);
                        throw psiaAppException;
                    }
                }
                catch (PSIApplicationException)
                {
                    throw;
                }
                catch (Exception eException)
                {
                    PSIApplicationException psiaAppException = new PSIApplicationException(
                        PSIExceptionConstants.Accounting_Processor_Qlnk_Unload_Failed, eException);

                    throw psiaAppException;
                }
            }
        }
    }
}
