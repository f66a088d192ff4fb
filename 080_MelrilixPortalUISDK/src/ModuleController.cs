/*
 * Registers the two portal publishing services on the root work item when Run is called, adding
 * each only if that interface is not yet present. It also handles the command center link event on
 * the UI thread: for the "PulishFile" command it builds a publish request from the files in a
 * fixed directory and passes it to the portal service. Any exception from that handler is sent to
 * ExceptionHelper.Handle.
 */
namespace Melrilix.Portal.UI.SDK
{
    using Microsoft.Practices.ObjectBuilder;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.CompositeUI.Utility;
    using MELRILIX.CommonUIFramework.Infrastructure.Interface;
    using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing.Provider;
    using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing;
    using MELRILIX.CommonUIFramework.Infrastructure.Interface.Services;
    using IO = System.IO;
    using System.Runtime.InteropServices;
    using System;
    using Melrilix.Portal.UI.Common.UIClasses;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Module specific controller to be registered
    /// </summary>
    [ComVisible(false)]
    public class ModuleController : WorkItemController
    {
        /// <summary>
        /// WorkItem control trees
        /// </summary>
        WorkItem _workItem;

        /// <summary>
        /// The object builder supplies the work item through ServiceDependency when it creates the
        /// controller.
        /// </summary>
        [InjectionConstructor]
        public ModuleController([ServiceDependency] WorkItem rootWorkItem)
        {
            _workItem = rootWorkItem;
        }

        /// <summary>
        /// Run the Module
        /// </summary>
        public override void Run()
        {
            // Each registration checks Contains first, so a second Run call leaves existing
            // services in place.
            AddServices();
        }

        /// <summary>
        /// Adds the application level services
        /// </summary>
        private void AddServices()
        {
            //Register Portal service
            if (!base.WorkItem.RootWorkItem.Services.Contains<IPSIPortalService>())
                base.WorkItem.RootWorkItem.Services.AddNew<Services.StandAlonePortalPublishService, IPSIPortalService>(); 

            //Register service Publishtoportalbatch(with different return)
            if (!base.WorkItem.RootWorkItem.Services.Contains<IPSIPublishtoPortalBatchService>())
                base.WorkItem.RootWorkItem.Services.AddNew<Services.PortalBatchPublishService, IPSIPublishtoPortalBatchService>();
        }

        /// <summary>
        /// Handles the command center
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("CommandCenterLinkClicked", Thread = ThreadOption.UserInterface)]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void CommandCenterLinkClicked(object sender, DataEventArgs<string> args)
        {
            try
            {
                string commandPerformed = args.Data;

                // Any other command string is ignored.
                if (commandPerformed == "PulishFile")
                {

                    IPSIPortalService portalService = WorkItem.Services.Get<IPSIPortalService>();
                    // GetFiles returns full paths from the top level only; a missing directory
                    // throws, which the catch below handles, and an empty one yields a request
                    // with zero jobs.
                    string[] fileNameList = IO.Directory.GetFiles(@"E:\T2");
                    PortalInPublishDC filesToPublish = new PortalInPublishDC();
                    filesToPublish.Jobs = new JobIn[fileNameList.Length];
                    filesToPublish.UserName = "";
                    filesToPublish.Password = "";
                    // New GUIDs are made on each click, so no two requests share a client or work
                    // object id.
                    filesToPublish.ClientGuid = Guid.NewGuid();
                    filesToPublish.WorkObjectGuid = Guid.NewGuid();

                    // Overwrite alternates across jobs: with four files, jobs 0 and 2 get false
                    // and jobs 1 and 3 get true.
                    bool overwrite = false;
                    for (int i = 0; i < fileNameList.Length; i++)
                    {
                        filesToPublish.Jobs[i] = new JobIn();
                        filesToPublish.Jobs[i].Id = Guid.NewGuid();
                        filesToPublish.Jobs[i].FileName = fileNameList[i];
                        filesToPublish.Jobs[i].Overwrite = overwrite;
                        overwrite = !overwrite;
                        
                    }
                    portalService.PublishToPortal(filesToPublish);

                }
            }
            catch (Exception ex)
            {
                // Catching here keeps a failed publish from propagating out of the event
                // subscription.
                ExceptionHelper.Handle(ex);
            }
        }
    }
}
