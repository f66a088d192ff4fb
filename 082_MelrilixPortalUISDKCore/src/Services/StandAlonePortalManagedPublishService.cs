/*
 * Stages local files for upload to the portal and opens the PublishDocuments window for them. A
 * login dialog runs on the WPF dispatcher. Each source file that exists is then copied under a new
 * GUID name into a PortalSDK folder inside the user's Personal folder, and gets a Metadata entry.
 * PublishToPortal reports per-job status in a PortalOutPublishDC whose Jobs array matches the
 * input jobs by position. PublishOutlookFilesToPortal reports by changing the OutlookFile objects
 * themselves. Both call InitializeDirectories before copying, because SdkTempFolder only gets its
 * path there.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Xml.Serialization;
using Melrilix.Galdalin.Portal.Services.PortalDocument;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing;
using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing;
using Melrilix.Portal.UI.SDKCore.Common;
using Melrilix.Portal.UI.SDKCore.UIClasses;
using Melrilix.Portal.UI.SDKCore.Views;
using PortalSecurityService = Melrilix.Galdalin.Portal.Services.PortalSecurityService;

namespace Melrilix.Portal.UI.SDKCore.Services
{
    public class StandAlonePortalManagedPublishService
    {
        /// <summary>
        /// Holds the Application created when none exists yet, so that Application.Current and its
        /// dispatcher are available for the dialogs.
        /// </summary>
        private Application _myapplication;
        /// <summary>
        /// Stays empty until InitializeDirectories sets it, so nothing may be copied before that
        /// call.
        /// </summary>
        string SdkTempFolder = string.Empty;
        
        public StandAlonePortalManagedPublishService() 
        {
            Utils.SetTLSProtocol();

            var ci = new CultureInfo(CultureProvider.ProductCultureName);
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        /// <summary>
        /// Uses the defaults of no logged-in firm user (Guid.Empty) and external config turned on.
        /// </summary>
        public PortalOutPublishDC PublishToPortal(PortalInPublishDC fileListToPublish, string taxClientID)
        {
            return PublishToPortal(fileListToPublish, Guid.Empty, true, taxClientID);
        }

        /// <summary>
        /// Same as above, with an empty tax client ID.
        /// </summary>
        public PortalOutPublishDC PublishToPortal(PortalInPublishDC fileListToPublish) { 
            return PublishToPortal(fileListToPublish, string.Empty);
        }

        public PortalOutPublishDC PublishToPortal(PortalInPublishDC fileListToPublish, Guid loggedInFirmUserGuid, bool useExternalConfig)
        {
            return PublishToPortal(fileListToPublish, loggedInFirmUserGuid, useExternalConfig, string.Empty);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public PortalOutPublishDC PublishToPortal(PortalInPublishDC fileListToPublish, Guid loggedInFirmUserGuid, bool useExternalConfig, string taxClientID)
        {
            Utils.SetTLSProtocol();

            // The same factory is passed to the login dialog and to PublishDocuments. It is also
            // stored in the static BatchEmailHelper.ServiceFactory, so the most recent call
            // replaces it for every user of that helper.
            var factory = new PortalServiceFactory(null, useExternalConfig);
            BatchEmailHelper.ServiceFactory = factory;

            InitializeDirectories();

            PortalOutPublishDC outPublishDC = new PortalOutPublishDC();
            // One output slot per input job. Every branch below advances count, so slot N always
            // belongs to input job N.
            outPublishDC.Jobs = new JobOut[fileListToPublish.Jobs.Length];

            int count = 0;

            // Login
            var loginInfo = LoginToPortal(fileListToPublish.UserName, fileListToPublish.Password, loggedInFirmUserGuid, factory);
            // A null response is treated as the user cancelling the dialog. Either way, every job
            // is failed with error 10010 and the login message, and no files are copied.
            if (loginInfo == null || loginInfo.LoginStatus != PortalSecurityService.LoginStatus.Success)
            {
                var message = loginInfo == null ? "User cancelled the process." : loginInfo.Message;
                // Login failed
                foreach (var job in fileListToPublish.Jobs)
                {
                    var jobOut = new JobOut();
                    outPublishDC.Jobs[count] = jobOut;

                    jobOut.FileName = job.FileName;
                    jobOut.Id = job.Id;
                    jobOut.ErrorDescription = message;
                    jobOut.ReturnStatus = PublishStatus.Failure;
                    jobOut.ErrorNumber = "10010";

                    count++;
                }

                return outPublishDC;
            }

            var documents = new MetadataList();

            // With no General section, a fixed comment is used. Otherwise the source system ID is
            // named in the comment shared by every document.
            var comment = fileListToPublish.General == null ? "Uploaded from unknown application." : "Uploaded from " + fileListToPublish.General.SourceProcessorSystemID.ToString() + ".";

            foreach (JobIn jobIn in fileListToPublish.Jobs)
            {
                var jobOut = new JobOut();
                outPublishDC.Jobs[count] = jobOut;

                jobOut.FileName = jobIn.FileName;
                jobOut.Id = jobIn.Id;

                if (File.Exists(jobIn.FileName))
                {
                    // For example, C:\in\report.pdf is copied as <new GUID>.pdf into
                    // SdkTempFolder. Because each copy gets a new name, it never lands on an
                    // existing temp file.
                    var copyPath = Path.Combine(SdkTempFolder, Guid.NewGuid() + Path.GetExtension(jobIn.FileName));

                    // Relace is false for temp file names.
                    try
                    {
                        File.Copy(jobIn.FileName, copyPath);
                    }
                    catch (Exception err)
                    {
                       
                        // A failed copy stores the exception message. count is still advanced
                        // before continue, so the next job fills the next slot.
                        jobOut.ErrorDescription =  err.Message;                 
                        jobOut.ReturnStatus = PublishStatus.Failure;
                        
                        count++;
                        continue;
                    }
                    // Success is set as soon as the copy exists, before PublishDocuments is even
                    // shown. It means the file was staged, not that it was uploaded.
                    jobOut.ReturnStatus = PublishStatus.Success;
                   

                    var metadata = new Metadata();

                    //this api call when run through sdk will add all the files automatically (or they can be displayed in the dialog to be checked/unchecked for uploading).
                    metadata.IsSelected = true;

                    metadata.FilePath = copyPath;
                    // The display name keeps the original file name, while FilePath points at the
                    // GUID-named copy.
                    metadata.Name = Path.GetFileName(jobIn.FileName);
                    metadata.ReadOnlyModeFlg = "T";
                    metadata.Overwrite = jobIn.Overwrite;
                    metadata.ClientGuid = fileListToPublish.ClientGuid;

                    metadata.Comments = comment;

                    documents.Add(metadata);

                    count++;
                }
                else
                {
                    // Missing files get no ErrorNumber, unlike the login failure case.
                    jobOut.ErrorDescription = "File not found.";
                    jobOut.ReturnStatus = PublishStatus.Failure;

                    count++;
                }
            }

            // The window opens only if at least one file was staged. Show is not modal, so the
            // output is returned without waiting for the user.
            if (documents.Count > 0)
            {
                Application.Current.Dispatcher.Invoke(delegate
                {
                    var publishForm = new PublishDocuments(factory, loginInfo, documents, fileListToPublish.ClientGuid, fileListToPublish.WorkObjectGuid, false, taxClientID);

                    publishForm.Show();
                });
            }

            return outPublishDC;
        }

        /// <summary>
        /// The Outlook variant reports back through the given list. A failure sets Uploaded to
        /// false and puts the message in HyperLink.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public List<OutlookFile> PublishOutlookFilesToPortal(List<OutlookFile> fileListToPublish, Guid loggedInFirmUserGuid, bool useExternalConfig, string userName, string password)
        {

            Utils.SetTLSProtocol();
            
            var factory = new PortalServiceFactory(null, useExternalConfig);
            BatchEmailHelper.ServiceFactory = factory;

            InitializeDirectories();

            // Login
            var loginInfo = LoginToPortal(userName, password, loggedInFirmUserGuid, factory);
            if (loginInfo == null || loginInfo.LoginStatus != PortalSecurityService.LoginStatus.Success)
            {
                var message = loginInfo == null ? "User cancelled the process." : loginInfo.Message;
                // Login failed
                foreach (var outlookFile in fileListToPublish)
                {
                    outlookFile.Uploaded = false;
                    outlookFile.HyperLink = message;
                }
                return fileListToPublish;
            }

            var documents = new MetadataList();

            var comment = "Uploaded from Outlook Office Plugin.";

            foreach (var outlookFile in fileListToPublish)
            {
                var jobOut = new JobOut();

                if (File.Exists(outlookFile.FilePath))
                {
                    var copyPath = Path.Combine(SdkTempFolder, Guid.NewGuid() + Path.GetExtension(outlookFile.FilePath));

                    // Relace is false for temp file names.
                    try
                    {
                        File.Copy(outlookFile.FilePath, copyPath);
                    }
                    catch (Exception err)
                    {
                        outlookFile.Uploaded = false;
                        outlookFile.HyperLink = err.Message;
                        
                        continue;
                    }

                    var metadata = new Metadata();

                    //this api call when run through sdk will add all the files automatically (or they can be displayed in the dialog to be checked/unchecked for uploading).
                    metadata.IsSelected = true;

                    metadata.FilePath = copyPath;
                    metadata.Name = Path.GetFileName(outlookFile.FilePath);
                    metadata.ReadOnlyModeFlg = "T";
                    // Unlike PublishToPortal, overwrite is always off and no client GUID is
                    // attached.
                    metadata.Overwrite = false;
                    metadata.ClientGuid = Guid.Empty;

                    metadata.Comments = comment;

                    // Ties the staged document back to its OutlookFile through its Index.
                    metadata.OutlookFileID = outlookFile.Index;

                    documents.Add(metadata);
                }
                else
                {
                    outlookFile.Uploaded = false;
                    outlookFile.HyperLink = "File not found."; ;
                }
            }

            // This window opens even when no file could be staged, and ShowDialog blocks until it
            // closes. The result is then taken from publishForm.OutlookFileList, so the returned
            // list may be a different object from the one passed in.
            Application.Current.Dispatcher.Invoke(delegate
            {   

                var publishForm = new PublishDocuments(factory, loginInfo, documents, Guid.Empty, Guid.Empty, true, string.Empty);
                publishForm.ShowDialog();

                fileListToPublish = publishForm.OutlookFileList;
            });
            
            return fileListToPublish;
        }

        /// <summary>
        /// Makes sure an Application exists, then runs the credential dialog synchronously on its
        /// dispatcher thread. The closure writes into loginInfo, which this method returns. It
        /// returns null when the dialog returns null, and callers read that as a cancel.
        /// </summary>
        private PortalSecurityService.LoginResponse LoginToPortal(string username, string password, Guid loggedInFirmUserGuid, PortalServiceFactory factory)
        {
            PortalSecurityService.LoginResponse loginInfo = null;

            if (Application.Current == null)
            {
                // With OnExplicitShutdown, closing the login dialog does not end the application
                // before the publish window can be shown.
                _myapplication = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            }

            Application.Current.Dispatcher.Invoke(delegate
            {
                loginInfo = Dialogs.LoginDialog.AuthenticatePortalCredentials(factory, username, password, loggedInFirmUserGuid);
            });

            return loginInfo;
        }

        private void InitializeDirectories()
        {
            // Called on every publish. An existing PortalSDK folder is reused, and a missing one
            // is created.
            SdkTempFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PortalSDK");

            if (!Directory.Exists(SdkTempFolder))
                Directory.CreateDirectory(SdkTempFolder);
        }
    }
}
