/*
 * Shows a window for publishing local document files to portals. The user sets a portal, folder,
 * retention, edit mode and keywords on the selected grid rows, or client defaults set them
 * automatically. The constructor calls ProcessFiles, which loads permissions, portals and any
 * defaults. Choosing a portal builds the folder breadcrumb from cached collaboration templates,
 * and btnApplyToSelected_Click copies the chosen settings onto the selected rows.
 * btnPublishSelectedFiles_Click checks the rows, asks the presenter to validate each file, and
 * queues files that are not duplicates to thread-pool uploads. It repeats a duplicate-resolution
 * dialog until every conflict is settled. The grid source, the upload list and the OutlookFile
 * status list are shared by the upload threads, the one-second progress timer and the Closing
 * handler.
 */
#region "Assembly Import"

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using Melrilix.Galdalin.Portal.Services.PortalAdmin;
using Melrilix.Galdalin.Portal.Services.PortalDocument;
using Melrilix.Galdalin.Portal.Services.PortalSecurityService;
using ActiproSoftware.Windows.Controls.Navigation;
using MELRILIX.CommonUIFramework.Controls;
using MELRILIX.Nextgen.Portal.Service.Resource;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Melrilix.Galdalin.Portal.Services;
using Melrilix.Portal.UI.Common;
using Melrilix.Portal.UI.Common.Resources;
using Melrilix.Portal.UI.Common.UIClasses;
using Melrilix.Portal.UI.SDKCore.Common;
using Melrilix.Portal.UI.SDKCore.Dialogs;
using Melrilix.Portal.UI.SDKCore.UIClasses;
using UserArea = Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea;

#endregion

namespace Melrilix.Portal.UI.SDKCore.Views
{
    /// <summary>
    /// Interaction logic for PublishDocuments.xaml
    /// </summary>
    internal sealed partial class PublishDocuments : Window, ILoginInfo, IDisposable
    {
        #region "Local Variables"

        /// <summary>
        /// Portal choices for the top combo box. A placeholder entry with PortalIntID -1 and an
        /// empty name is always inserted at index 0, and later code treats -1 as "no portal
        /// chosen".
        /// </summary>
        private ManagePortalInformationList _portals;

        /// <summary>
        /// Cache of folder templates keyed by PortalIntID. It is filled the first time each portal
        /// is selected, so the service is called once per portal for the life of the window.
        /// </summary>
        private Dictionary<long, PortalCollaborationTemplate> _collaborationTemplates;

        /// <summary>
        /// Rows still waiting to be published. Publishing removes rows once their upload is queued
        /// or fails validation, so anything left here at close time is treated as unpublished.
        /// </summary>
        private MetadataList _gridDataSource;

        /// <summary>
        /// Permissions of the current user. They are loaded in ProcessFiles and reloaded in
        /// ValidateFile before the overwrite option is offered.
        /// </summary>
        private SecurityGroupPermissionList _permissions;

        /// <summary>
        /// One status entry per incoming document, matched to grid rows through OutlookFileID.
        /// Other steps mark entries "Removed" or "Cancelled", and the list is also handed to the
        /// presenter during upload.
        /// </summary>
        private List<OutlookFile> _outLookFileList;

        /// <summary>
        /// Folder to preselect the next time the breadcrumb is rebuilt. cmbPortal_SelectionChanged
        /// consumes it and resets it to Guid.Empty, so it applies only once.
        /// </summary>
        private Guid selectedFolderGuid = Guid.Empty;

        /// <summary>
        /// Upload entries shown in lbxFileUploads. The Closing handler, the refresh timer and the
        /// upload completion check all read it.
        /// </summary>
        private BindingList<UploadFile> _uploadingFiles;

        /// <summary>
        /// Files the presenter reported as already existing on the portal during the current
        /// publish run. It is rebuilt each time publishing starts and emptied as each conflict is
        /// resolved.
        /// </summary>
        private BindingList<UploadFile> _duplicateFiles;

        /// <summary>
        /// Set when client or tax-client defaults fully apply. ProcessFiles then applies and
        /// publishes without waiting for the user.
        /// </summary>
        private bool hasDefaultMetadata;

        /// <summary>
        /// True only when defaults came from the tax client ID lookup. The flag is passed to the
        /// presenter with every upload.
        /// </summary>
        private bool hasTaxClientID;

        /// <summary>
        /// Backing object for the grid's header select-all checkbox, taken from the window
        /// resources.
        /// </summary>
        private HeaderCheckBoxInfo _headerCheckBoxInfo;

        private Guid _clientGuid;

        private Guid _workStreamGuid;

        /// <summary>
        /// True while a publish started automatically by ProcessFiles has not needed the user.
        /// While it stays true, the last finished upload closes the window.
        /// </summary>
        private bool _uploadStartedAutomatically;

        /// <summary>
        /// Breadcrumb item matching the default folder. PopulateFolders records it and
        /// PublishDocuments_Loaded reselects it.
        /// </summary>
        private BreadcrumbItem _selectedbreadCrumbItem;

        private PortalServiceFactory _factory;

        private PublishDocumentsPresenter _presenter;

        /// <summary>
        /// Set while CellChanged updates the header checkbox. The select-all handler then returns
        /// without changing the rows.
        /// </summary>
        private bool _skipCheckBoxEvent;

        #endregion

        #region "Public Properties"

        /// <summary>
        /// Gets OutlookFileList
        /// </summary>
        public List<OutlookFile> OutlookFileList
        {
            get
            {
                return this._outLookFileList;
            }
        }

        /// <summary>
        /// Sets the Presenter
        /// </summary>
        public PublishDocumentsPresenter Presenter
        {
            set
            {
                this._presenter = value;
                // The presenter keeps a back-reference to this window through its View property,
                // so a presenter must be assigned before any presenter call in ProcessFiles.
                this._presenter.View = this;
            }
        }

        /// <summary>
        /// Gets login information for the current user
        /// </summary>
        public LoginResponse LoginInfo { get; private set; }

        #endregion
       
        /// <summary>
        /// Timer that ticks every second once an upload starts. Its Elapsed handler runs on a
        /// thread-pool thread, not on the UI thread.
        /// </summary>
        private System.Timers.Timer _refreshFileSizeTimer = new System.Timers.Timer(1000);

        /// <summary>
        /// Guard that stops a timer tick from running while the previous tick is still refreshing
        /// progress.
        /// </summary>
        private bool RefreshTimerIsProcessing = false;

        #region "Constructor"

        /// <summary>
        /// Initializes a new instance of the <see cref="PublishDocuments"/> class.
        /// </summary>
        /// <param name="factory">PortalServiceFactory object</param>
        /// <param name="loginInfo">Login information</param>
        /// <param name="documents">List of documents added for publishing</param>
        /// <param name="clientGuid">GUID of the firm client</param>
        /// <param name="workStreamGuid">Workstream GUID</param>
        /// <param name="fromOutlook">If the document is got from outlook indicator</param>
        /// <param name="taxClientID">TaxClientID of firm client</param>
        public PublishDocuments(PortalServiceFactory factory, LoginResponse loginInfo, MetadataList documents, Guid clientGuid, Guid workStreamGuid, bool fromOutlook, string taxClientID)
        {
            this._factory = factory;
            this.LoginInfo = loginInfo;
            this._gridDataSource = documents;
            this._clientGuid = clientGuid;
            this._workStreamGuid = workStreamGuid;
            // Builds one status entry per incoming document, keyed by that document's
            // OutlookFileID and starting as not uploaded. The OutlookFileList property exposes
            // this list.
            this._outLookFileList = new List<OutlookFile>();           
            foreach (Metadata document in documents)
            {
                OutlookFile o = new OutlookFile();
                o.FilePath = document.FilePath;
                o.Index = document.OutlookFileID;
                o.Uploaded = false;
                this._outLookFileList.Add(o);
            }
            //Create new instance of the presenter
            this.Presenter = new PublishDocumentsPresenter(factory);
            // The controls created here are used by ProcessFiles, so this call must run before
            // ProcessFiles.
            InitializeComponent();
            this._collaborationTemplates = new Dictionary<long, PortalCollaborationTemplate>();
            // These handlers are attached before ProcessFiles runs. ProcessFiles may apply
            // defaults and publish at once, and the grid and breadcrumb events must already be
            // handled when that happens.
            this.Loaded += new RoutedEventHandler(PublishDocuments_Loaded);
            this.Closing += new CancelEventHandler(PublishDocuments_Closing);
            this.gridDocuments.CellChanged += new EventHandler<CellChangedEventArgs>(gridDocuments_CellChanged);

            // Only the handler is attached here. The timer starts ticking when UploadPortalFile
            // first enables it.
            this._refreshFileSizeTimer.Elapsed += new ElapsedEventHandler(_refreshFileSizeTimer_Elapsed);
            this.folderBreadCrumb.ConvertItem += new EventHandler<BreadcrumbConvertItemEventArgs>(folderBreadCrumb_ConvertItem);
            // ProcessFiles runs inside the constructor, before the window is shown. When defaults
            // exist it can start publishing while the window is still hidden, and ActivateForm
            // shows the window if user input becomes needed.
            this.ProcessFiles(fromOutlook, taxClientID);
            // Attaches txtFileRetentionNumber_Validate to the retention box.
            // btnApplyToSelected_Click then runs it through ValidationHelper.Validate before it
            // applies anything.
            ValidationHelper.SetValidation(this.txtFileRetention, string.Empty, new ValidateCallBack(this.txtFileRetentionNumber_Validate));
        }

        #endregion

        #region "Numbers Only Textbox Validate"

        /// <summary>
        /// Validate that textbox contains Number only or not.
        /// </summary>
        /// <param name="value">value of the textbox.</param>
        /// <returns>true or false</returns>
        private bool txtFileRetentionNumber_Validate(string value)
        {
            // Empty text is accepted, because the retention value is optional and
            // btnApplyToSelected_Click leaves rows unchanged when the box is blank.
            if (this.txtFileRetention.Text != string.Empty)
            {
                // A lone minus sign is treated as invalid instead of being parsed as a number.
                if (this.txtFileRetention.Text != "-")
                {
                    // Any decimal point rejects the value, because retention must be a whole
                    // number. For example, "2.5" fails here.
                    if (this.txtFileRetention.Text.Contains("."))
                    {
                        ValidationHelper.SetValidationErrorMessage(this.txtFileRetention, UIResource.SDKCore_Msg_BPVFileretentionsettingmustbeanintegervalue);
                        ValidationHelper.SetHasError(this.txtFileRetention, true);
                        this.txtFileRetention.Focus();
                        return false;
                    }
                    else
                    {
                        // Parses the text with the current culture and rejects negative values,
                        // for example "-3". Text that is not an integer within the Int16 range
                        // makes Convert.ToInt16 throw instead of returning false.
                        if (Convert.ToInt16(this.txtFileRetention.Text, CultureInfo.CurrentCulture) < 0)
                        {
                            this.txtFileRetention.Focus();
                            ValidationHelper.SetValidationErrorMessage(this.txtFileRetention, UIResource.SDKCore_Msg_BPVFileretentionsettingmustbeaintegervalu);
                            return false;
                        }
                    }
                }
                else
                {
                    this.txtFileRetention.Focus();
                    ValidationHelper.SetValidationErrorMessage(this.txtFileRetention, UIResource.SDKCore_Msg_BPVFileretentionsettingmustbeanintegervalue);
                    ValidationHelper.SetHasError(this.txtFileRetention, true);
                    return false;
                }
            }

            // Reached for empty text and for any parsed value of zero or more.
            return true;
        }

        #endregion

        #region "Windows Events"

        /// <summary>
        /// Handles the Closing event of the PublishDocuments control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Logged error to file.")]
        private void PublishDocuments_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Closing is refused while any upload is still transferring. The user has to wait
                // for active uploads before the window can close.
                if (this._uploadingFiles.Any(file => file.TransferState == FileUploadProgress.STATUS_UPLOADING))
                {
                    ExceptionHelper.DisplayInformationMessage(UIResource.SDKCore_Msg_BPVPublishFiles, UIResource.SDKCore_Msg_BPVTherearesomeactiveuploadsPleasewaitfortheactiveuploadstocomplete);
                    e.Cancel = true;
                    return;
                }

                // Rows still in the grid were never queued for upload, so the user must confirm
                // before they are discarded.
                if (this._gridDataSource.Count > 0)
                {
                    if (ExceptionHelper.DisplayYesNoMessage(UIResource.SDKCore_Msg_BPVPublishFiles, UIResource.SDKCore_Msg_BPVYouhavefilesthathavenotbeenpublishedyetAreyousureouwanttocancelandremovethoseiles) == GALDALINMessageBoxResult.Yes)
                    {
                        // For each unpublished row, marks the matching status entry "Cancelled"
                        // and deletes its temporary file. A failed delete is ignored so that the
                        // remaining rows are still processed.
                        this._gridDataSource.ForEach(c =>
                        {
                            OutlookFile o = this._outLookFileList.Find(x => x.Index == c.OutlookFileID);
                            if (o != null)
                            {
                                o.Uploaded = false;
                                o.HyperLink = "Cancelled";
                            }
                            try
                            {
                                File.Delete(c.FilePath);
                            }
                            catch
                            {
                                //Do not do anything. Let the file remain in the folder.
                            }

                        });
                        // The factory's timer is disposed only when unpublished files are
                        // discarded here or when btnClose_Click runs.
                        this._factory.DisposeTimer();
                    }
                    else
                    {
                        // Answering No keeps the window open and leaves the rows and files
                        // untouched.
                        e.Cancel = true;
                        return;
                    }
                }
                // The refresh timer is disposed and set to null. Dispose checks for null too, so
                // either path can run first without disposing the timer twice.
                if (_refreshFileSizeTimer != null)
                {
                    _refreshFileSizeTimer.Dispose();
                    _refreshFileSizeTimer = null;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.Handle(exception);
            }
        }

        /// <summary>
        /// Disposes the file size refresh timer.
        /// </summary>
        public void Dispose()
        {
            // Same null check as in the Closing handler, so calling Dispose after the window has
            // closed does nothing.
            if (_refreshFileSizeTimer != null)
            {
                _refreshFileSizeTimer.Dispose();
                _refreshFileSizeTimer = null;
            }
        }

        #endregion

        #region "File Processing"

        /// <summary>
        /// Processes the first time after this publish document window is opened. It loads all portals of current firm to show in the top portal dropdownlist box and applies the client's default metadata, if any.
        /// </summary>
        /// <param name="fromOutlook">If the document is from Outlook or not.</param>
        /// <param name="taxClientID">Tax Client ID for the client which user wants to store files for.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Logged error to file.")]
        private void ProcessFiles(bool fromOutlook, string taxClientID)
        {
            try
            {                
                //Load permission list and check if the user has create portal permission
                this._permissions = this._presenter.GetPermissionsFortheCurrentUser(false);
                // Looks for the single permission entry with module code 107 and PortalIntID 0.
                // SingleOrDefault throws if several entries match, and the catch below reports
                // that.
                SecurityGroupPermission createPermission = this._permissions.Where(p => p.ModuleCode == 107 && p.PortalIntID == 0).SingleOrDefault();                
                // The Add flag on that entry decides whether the user may create portals. Without
                // the entry or the flag, the button is disabled and its tooltip names the user.
                if ((createPermission != null) && (createPermission.Add))
                {
                    this.btnAddPortal.IsEnabled = true;
                    btnAddPortal.ToolTip = UIResource.SDKCore_Msg_Createanewportal;
                }
                else
                {
                    this.btnAddPortal.IsEnabled = false;
                    //Format the message to show users first name.
                    btnAddPortal.ToolTip = string.Format(CultureInfo.CurrentCulture, UIResource.SDKCore_Msg_BPVUserdoesnothavepermissiontoCreatePortal, LoginInfo.User.FirstName);
                }


                //get all the user's portals
                this._portals = this._presenter.GetPortals(this._permissions);
                //Add blank value to the portalslist at the 0 index
                this._portals.Insert(0, new ManagePortalInformation() { PortalIntID = -1, PortalName = string.Empty });
                //Set the item source of the combobox
                this.cmbPortal.ItemsSource = this._portals.OrderBy(x => x.PortalName);
                //Set the selected index
                this.cmbPortal.SelectedIndex = 0;
                
                //If the TaxClientID is empty, then just call LoadDefaults.
                if (taxClientID == string.Empty)
                {
                    // With no tax client ID, the client's stored default metadata decides the
                    // portal, folder, keywords and edit mode.
                    this.LoadDefaults(this._clientGuid);
                }
                //Otherwise, grab the PortalIntID and see if we can automatically load defaults.
                else
                {
                    // Looks up the portal linked to the tax client ID within the user's firm. A
                    // result of 0 means no portal was found, and no defaults are applied.
                    long portalIntID = this._presenter.GetPortalByTaxClientID(LoginInfo.User.FirmIntID, taxClientID);
                    //If we have a valid PortalIntID, then attempt to load metadata defaults.
                    if (portalIntID != 0)
                    {
                        // The matched portal must also appear in the user's portal list. Otherwise
                        // nothing is preselected.
                        ManagePortalInformation c = this._portals.Where(x => x.PortalIntID == portalIntID).FirstOrDefault();
                        //If we get back a return object, then just load the defaults.
                        if (c != null)
                        {
                            this.txtKeywords.Text = string.Empty;
                            // Clearing the folder GUID means the breadcrumb built for this portal
                            // opens at the portal root.
                            this.selectedFolderGuid = Guid.Empty;
                            // cmbPortal_SelectionChanged reads selectedFolderGuid when the portal
                            // changes, so the GUID is set before this assignment.
                            this.cmbPortal.SelectedValue = portalIntID;
                            // Index 1 is the item LoadDefaults picks for publish mode "R".
                            // Tax-client defaults therefore publish in that mode.
                            this.cmbPortalEditmode.SelectedIndex = 1;
                            this.hasDefaultMetadata = true;
                            this.hasTaxClientID = true;
                        }
                    }
                }                
                // Created here and bound to the upload list box further down. The Closing handler
                // and the refresh timer both enumerate this list.
                this._uploadingFiles = new BindingList<UploadFile>();

                this._headerCheckBoxInfo = this.Resources["headerCheckBoxInfo"] as HeaderCheckBoxInfo;
                // Starts the header checkbox in the select-all state and marks files as available.
                this._headerCheckBoxInfo.IsSelectAll = true;
                this._headerCheckBoxInfo.IsFileAvailable = true;

                // The grid is bound only after the defaults are set, just before any automatic
                // publish runs.
                this.gridDocuments.DataSource = this._gridDataSource;
                this.lbxFileUploads.ItemsSource = this._uploadingFiles;
                               
                // When defaults applied, the chosen settings are copied to the selected rows and
                // publishing starts at once, with null event arguments.
                // _uploadStartedAutomatically lets UploadPortalFile close the window once every
                // upload completes.
                if (this.hasDefaultMetadata)
                {
                    this._uploadStartedAutomatically = true;
                    this.btnApplyToSelected_Click(null, null);
                    this.btnPublishSelectedFiles_Click(null, null);
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.Handle(exception);
            }
        }

        /// <summary>
        /// Handles the Loaded event of the PublishDocuments control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void PublishDocuments_Loaded(object sender, RoutedEventArgs e)
        {
            // Reselects the default folder's breadcrumb item, found while defaults were applied,
            // if the breadcrumb shows a different item once the window has loaded.
            if (this._selectedbreadCrumbItem != null && this.folderBreadCrumb.SelectedItem != this._selectedbreadCrumbItem)
            {
                this.folderBreadCrumb.SelectedItem = this._selectedbreadCrumbItem;
            }

            // Copying to several portals needs exactly one selected row. For example, two selected
            // rows disable the button. The checkbox handlers apply the same rule.
            if (this._gridDataSource.Count(x => x.IsSelected) == 1)
            {
                this.btnCopyToMultiplePortals.IsEnabled = true;
            }
            else
            {
                this.btnCopyToMultiplePortals.IsEnabled = false;
            }
        }

        /// <summary>
        /// Loads Default metadata associated with the client and sets the value in top portion of the GUI.
        /// </summary>
        /// <param name="clientGuid">The selected client unique identifier</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Logged error to file.")]
        private void LoadDefaults(Guid clientGuid)
        {
            try
            {
                // A null result means the client has no stored defaults. hasDefaultMetadata then
                // stays false and nothing publishes automatically.
                DefaultMetadata defaultMetadata = this._presenter.GetDefaultMetadata(clientGuid);
                if (defaultMetadata != null)
                {
                    this.hasDefaultMetadata = true;
                    this.txtKeywords.Text = defaultMetadata.Keywords;
                    // The folder GUID is stored before the portal is selected, so the breadcrumb
                    // rebuilt for that portal can preselect the matching folder.
                    this.selectedFolderGuid = defaultMetadata.FolderTemplateDetailGuid;
                    this.cmbPortal.SelectedValue = defaultMetadata.PortalIntID;
                    // Publish mode "R" selects edit-mode index 1 and "W" selects index 2. Any
                    // other code leaves the combo box as it was.
                    if (defaultMetadata.PublishMode == "R")
                    {
                        this.cmbPortalEditmode.SelectedIndex = 1;
                    }
                    else if (defaultMetadata.PublishMode == "W")
                    {
                        this.cmbPortalEditmode.SelectedIndex = 2;
                    }
                    // If the default portal is not among the user's portals, the defaults are
                    // dropped. Nothing is published automatically and no folder is preselected.
                    if (!this._portals.Any(c => c.PortalIntID == defaultMetadata.PortalIntID))
                    {
                        this.hasDefaultMetadata = false;
                        this.selectedFolderGuid = Guid.Empty;
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.Handle(exception);
            }
        }

        #endregion

        #region "Portal And Folder Dropdown "

        /// <summary>
        /// Functionality to load the folder breadcrumb control and populate the folders dropdownlist box. Loads the collaboration folder templates when a particular portal is selected in the portals dropdown list box.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Logged error to file.")]
        private void cmbPortal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Clears the breadcrumb first, so a deselection or the placeholder leaves no
                // folder tree from the previous portal.
                this.folderBreadCrumb.RootItem = null;

                // Events that only remove a selection carry no added item and are ignored.
                if (e.AddedItems.Count != 1)
                {
                    return;
                }

                ManagePortalInformation portal = (ManagePortalInformation)e.AddedItems[0];
                // The placeholder entry has no folders, so the breadcrumb stays empty.
                if (portal.PortalIntID == -1)
                {
                    if (this.folderBreadCrumb.RootItem != null)
                    {
                        BreadcrumbItem rootItem = (BreadcrumbItem)this.folderBreadCrumb.RootItem;
                        rootItem.Tag = null;
                        rootItem.PathEntry = null;
                        rootItem.Header = null;
                        rootItem.ImageSource = null;
                        rootItem.Items.Clear();
                    }

                    return;
                }

                PortalCollaborationTemplate folders = null;
                // Uses the cached template when this portal was selected before, which avoids
                // another service call.
                if (this._collaborationTemplates.ContainsKey(portal.PortalIntID))
                {
                    folders = this._collaborationTemplates[portal.PortalIntID];
                }
                else
                {
                    // Fetches the portal's folder templates once and stores them under the portal
                    // ID.
                    folders = this._presenter.GetFolderTemplates(portal.FirmIntID, portal.PortalIntID);
                    this._collaborationTemplates.Add(portal.PortalIntID, folders);
                    // Converts the portal's custom folders into template details and appends them
                    // to the first template's list. This happens only on the first fetch, so a
                    // cached template never gets the same folders appended twice.
                    if (folders.PortalCustomFolders != null)
                    {
                        foreach (PortalCustomFolder folder in folders.PortalCustomFolders)
                        {
                            CollaborationFolderTemplateDetail cDetail = new CollaborationFolderTemplateDetail
                            {
                                CollaborationFolderTemplateDetailGUID = folder.PortalCustomFolderGUID,
                                CreatedBy = folder.CreatedBy,
                                CreatedDtTm = folder.CreatedDtTm,
                                FirmIntID = folder.FirmIntID,
                                FolderLevel = folder.FolderLevel,
                                HasPermission = folder.HasPermission,
                                IsSecured = folder.IsSecured,
                                LastUpdatedBy = folder.LastUpdatedBy,
                                LastUpdatedDtTm = folder.LastUpdatedDtTm,
                                Name = folder.Name,
                                ParentFolderTemplateDetailGUID = folder.ParentFolderGUID,
                                FolderColorID = folder.FolderColorID,
                                Timestamp = folder.Timestamp
                            };
                            // Every custom folder goes into CollaborationFolderTemplates[0], which
                            // is also the only template passed to PopulateFolders below.
                            folders.CollaborationFolderTemplates[0].collaborationFolderTemplateDetails.Add(cDetail);
                        }
                    }
                }
               
                string selectedPath = string.Empty;
                // Reset here so that PopulateFolders sets it only when a folder matches
                // selectedFolderGuid.
                this._selectedbreadCrumbItem = null;
                // The breadcrumb's Tag holds the full template for the selected portal.
                this.folderBreadCrumb.Tag = folders;
                // The portal name becomes the root label and the first part of every folder path.
                // Both the path and the selected item come back through ref parameters.
                PopulateFolders(portal.PortalName, folders.CollaborationFolderTemplates[0], ref this.folderBreadCrumb, this.selectedFolderGuid, ref selectedPath, ref this._selectedbreadCrumbItem);
                // The preselected folder is used once. Later portal changes made by the user open
                // at the root.
                this.selectedFolderGuid = Guid.Empty;
            }
            catch (Exception exception)
            {
                ExceptionHelper.Handle(exception);
            }
        }

        /// <summary>
        /// Handles the ConvertItem event of the folderBreadCrumb control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ActiproSoftware.Windows.Controls.Navigation.BreadcrumbConvertItemEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Logged to file.")]
        private void folderBreadCrumb_ConvertItem(object sender, BreadcrumbConvertItemEventArgs e)
        {
            try
            {
                // Path requests ask for the text shown for an item. The text comes from the Path
                // that PopulateFolders stored on the folder detail.
                if (e.TargetType == BreadcrumbConvertItemTargetType.Path)
                {
                    object obj = e.Item;

                    // if the item is null, take the last one from trail
                    if (obj == null && e.Trail != null && e.Trail.Count > 0)
                    {
                        // With no item given, the last entry of the current trail is converted
                        // instead.
                        obj = e.Trail[e.Trail.Count - 1];
                    }

                    // The path is empty for anything that is not a breadcrumb item tagged with a
                    // folder detail.
                    e.Path = string.Empty;
                    BreadcrumbItem item = obj as BreadcrumbItem;
                    if (item != null)
                    {
                        CollaborationFolderTemplateDetail folder = item.Tag as CollaborationFolderTemplateDetail;
                        if (folder != null)
                        {
                            // For example, folder "Sub" inside "Docs" in portal "Portal A" yields
                            // "Portal A\Docs\Sub".
                            e.Path = folder.Path;
                        }
                    }
                }
                else if (e.TargetType == BreadcrumbConvertItemTargetType.Trail)
                {
                    // Trail requests build the chain of items from the root down to the given
                    // item, starting with the item itself.
                    List<object> trail = new List<object>();
                    trail.Add(e.Item);
                    object obj = e.Item;
                    // Walks upward through each folder's ParentItem until the root is reached. The
                    // walk stops early at any item without a folder tag.
                    while (obj != e.RootItem)
                    {
                        BreadcrumbItem item = obj as BreadcrumbItem;
                        if (item == null)
                        {
                            break;
                        }

                        CollaborationFolderTemplateDetail folder = item.Tag as CollaborationFolderTemplateDetail;
                        if (folder == null)
                        {
                            break;
                        }

                        obj = folder.ParentItem;
                        trail.Add(obj);
                    }

                    // The walk collects items child-first, for example [Sub, Docs, root], so the
                    // list is reversed to give [root, Docs, Sub]. Any exception during conversion
                    // is swallowed by the empty catch.
                    trail.Reverse();
                    e.Trail = trail;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the image path for particular folder color.
        /// </summary>
        /// <param name="folderColorID">Folder color id</param>
        /// <returns>Folder color image path.</returns>
        private static string GetFolderImages(int folderColorID)
        {
            // Maps a folder color ID to an icon path under Icons/. IDs 0 and 2 to 16 have their
            // own icons, while 1 and every other value fall to the green default.
            switch (folderColorID)
            {
                case 0:
                    return "Icons/folder_16.png";
                case 2:
                    return "Icons/folder_black_16.png";
                case 3:
                    return "Icons/folder_blue_16.png";
                case 4:
                    return "Icons/folder_brown_16.png";
                case 5:
                    return "Icons/folder_cyan_16.png";
                case 6:
                    return "Icons/folder_darkblue_16.png";
                case 7:
                    return "Icons/folder_darkgreen_16.png";
                case 8:
                    return "Icons/folder_gray_16.png";
                case 9:
                    return "Icons/folder_lightgray_16.png";
                case 10:
                    return "Icons/folder_limegreen_16.png";
                case 11:
                    return "Icons/folder_maroon_16.png";
                case 12:
                    return "Icons/folder_pink_16.png";
                case 13:
                    return "Icons/folder_purple_16.png";
                case 14:
                    return "Icons/folder_red_16.png";
                case 15:
                    return "Icons/folder_teal_16.png";
                case 16:
                    return "Icons/folder_orange_16.png";
                default:
                    return "Icons/folder_green_16.png";
            }
        }

        /// <summary>
        /// Populates the folders in breadcrumb.
        /// </summary>
        /// <param name="clientName">Name of the client.</param>
        /// <param name="folder">The breadcrumb folder object.</param>
        /// <param name="folderBreadCrumb">The folder breadcrumb object.</param>
        /// <param name="defaultFolderGuid">The selected folder GUID.</param>
        /// <param name="selectedPath">The selected path of the folder.</param>
        /// <param name="selectedItem">The selected breadcrumbitem object</param>
        private void PopulateFolders(string clientName, CollaborationFolderTemplate folder, ref Breadcrumb folderBreadCrumb, Guid defaultFolderGuid, ref string selectedPath, ref BreadcrumbItem selectedItem)
        {
            // Reuses the existing root item, or creates one when the breadcrumb was cleared.
            if (folderBreadCrumb.RootItem == null)
            {
                folderBreadCrumb.RootItem = new ActiproSoftware.Windows.Controls.Navigation.BreadcrumbItem();
            }

            // Selection is cleared before the root's children are removed and rebuilt.
            folderBreadCrumb.SelectedItem = null;
            BreadcrumbItem rootbcItem = (BreadcrumbItem)folderBreadCrumb.RootItem;
            rootbcItem.Items.Clear();
            // The root gets a synthetic folder detail with Guid.Empty. Code that reads the
            // selected item's tag therefore treats the root as "no folder", and
            // btnApplyToSelected_Click stores an empty folder name for it.
            rootbcItem.Tag = new CollaborationFolderTemplateDetail
            {
                CollaborationFolderTemplateDetailGUID = Guid.Empty,
                Name = clientName,
                ParentItem = null,
                Path = clientName
            };
            rootbcItem.PathEntry = clientName;
            rootbcItem.Header = clientName;

            // The root icon is loaded from a pack URI in a shared resources assembly. A missing
            // resource would make this call throw.
            rootbcItem.ImageSource = BitmapFrame.Create(new Uri("pack://application:,,,/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/portal_16.png"));
                                 
            BreadcrumbItem parentBCItem = null;
            CollaborationFolderTemplateDetailList cfList = folder.collaborationFolderTemplateDetails;
            // Top-level folders are the details whose parent GUID is Guid.Empty. All other details
            // are attached by PopulateChildFolders.
            IEnumerable<CollaborationFolderTemplateDetail> result = folder.collaborationFolderTemplateDetails.Where(
                folderTemplateDetail =>
                folderTemplateDetail.ParentFolderTemplateDetailGUID == Guid.Empty);
            string parentFolderPath = string.Empty;
            foreach (CollaborationFolderTemplateDetail rFolder in result)
            {
                parentBCItem = new BreadcrumbItem();
                parentBCItem.Tag = rFolder;
                parentBCItem.PathEntry = rFolder.Name;
                parentBCItem.Header = rFolder.Name;
                parentBCItem.ImageSource = BitmapFrame.Create(
                    new Uri("pack://application:,,,/Melrilix.Portal.UI.Common;component/" + GetFolderImages(rFolder.FolderColorID)));
                // For example, portal "Portal A" and folder "Docs" give the path "Portal A\Docs".
                // The path is written back onto the detail for the breadcrumb's Path conversion.
                parentFolderPath = clientName + "\\" + rFolder.Name;
                rFolder.Path = parentFolderPath;
                // ParentItem links each folder to its breadcrumb parent, which the Trail
                // conversion follows upward.
                rFolder.ParentItem = rootbcItem;
                // An empty default GUID never matches, so with no default the root ends up
                // selected.
                if (defaultFolderGuid != Guid.Empty && 
                    defaultFolderGuid == rFolder.CollaborationFolderTemplateDetailGUID)
                {
                    selectedPath = parentFolderPath;
                    selectedItem = parentBCItem;
                }
                // Children are attached before this folder is added to the root, so the whole
                // subtree is built before it appears.
                PopulateChildFolders(parentBCItem, rFolder, cfList, ref folderBreadCrumb, defaultFolderGuid, parentFolderPath, ref selectedPath, ref selectedItem);
                rootbcItem.Items.Add(parentBCItem);
            }

          
            // The matched default folder is selected, and when nothing matched the root is
            // selected instead.
            if (selectedItem != null)
            {
                folderBreadCrumb.SelectedItem = selectedItem;
            }

            if (selectedItem == null)
            {
                folderBreadCrumb.SelectedItem = rootbcItem;
            }
        }

        /// <summary>
        /// Populates the child folders.
        /// </summary>
        /// <param name="parentItem">The parent item.</param>
        /// <param name="folder">The breadcrumb folder object.</param>
        /// <param name="folders">Folders List</param>
        /// <param name="folderBreadCrumb">The folder breadcrumb object.</param>
        /// <param name="defaultFolderGuid">The selected folder GUID.</param>
        /// <param name="parentFolderPath">Folder Path of the parent</param>
        /// <param name="selectedPath">The selected path of the folder.</param>
        /// <param name="selectedItem">The selected breadcrumbitem object</param>
        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "Recursion required.")]
        private static void PopulateChildFolders(BreadcrumbItem parentItem, CollaborationFolderTemplateDetail folder, CollaborationFolderTemplateDetailList folders, ref Breadcrumb folderBreadCrumb, Guid defaultFolderGuid, string parentFolderPath, ref string selectedPath, ref BreadcrumbItem selectedItem)
        {
            // Children are the details whose parent GUID equals this folder's GUID. Each level
            // calls this method again, so the recursion depth equals the folder nesting depth.
            Guid folderguid = folder.CollaborationFolderTemplateDetailGUID;
            
            //Find all the template details for the server response where ParentFolderTemplateDetailGUID is CollaborationFolderTemplateDetailGUID
           
            IEnumerable<CollaborationFolderTemplateDetail> result = folders.Where(
                folderDetail =>
                folderDetail.ParentFolderTemplateDetailGUID ==
                folderguid);
           
            BreadcrumbItem cItem = null;

            //// Populate the child folders next
            string cFolderPath = string.Empty;

            foreach (CollaborationFolderTemplateDetail cFolder in result)
            {
                cItem = new BreadcrumbItem();
                cItem.Tag = cFolder;
                cItem.PathEntry = cFolder.Name;
                cItem.Header = cFolder.Name;
                
                cItem.ImageSource = BitmapFrame.Create(
                        new Uri("pack://application:,,,/Melrilix.Portal.UI.Common;component/" + GetFolderImages(cFolder.FolderColorID)));
                // Extends the parent's path with a backslash. For example, "Portal A\Docs" and
                // child "Sub" give "Portal A\Docs\Sub".
                cFolderPath = parentFolderPath + "\\" + cFolder.Name;
                cFolder.Path = cFolderPath;
                cFolder.ParentItem = parentItem;
                parentItem.Items.Add(cItem);
                // If several visited details carry the default GUID, the last one visited becomes
                // the selection.
                if (defaultFolderGuid != Guid.Empty && 
                    defaultFolderGuid == cFolder.CollaborationFolderTemplateDetailGUID)
                {
                    selectedPath = cFolderPath;
                    selectedItem = cItem;
                }
                PopulateChildFolders(cItem, cFolder, folders, ref folderBreadCrumb, defaultFolderGuid, cFolderPath, ref selectedPath, ref selectedItem);
            }
        }
#endregion

#region "Progress Bars"
       

        /// <summary>
        /// Refresh the progress bar
        /// </summary>
        /// <param name="sender">Object sending the event</param>
        /// <param name="e">Event arguments</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Logged error to file.")]
        private void _refreshFileSizeTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Skips this tick if the previous one is still running, so progress updates do not
            // pile up when the UI thread is busy.
            if (!RefreshTimerIsProcessing)
            {
                RefreshTimerIsProcessing = true;
                try
                {
                    // Takes a snapshot of the entries still transferring, so changes to the list
                    // during the refresh do not affect this pass.
                    List<UploadFile> uploadList = this._uploadingFiles.Where(x => x.TransferState == FileUploadProgress.STATUS_UPLOADING).ToList();

                    if (uploadList.Count > 0)
                    {
                        // Elapsed runs on a thread-pool thread, so the position updates of the
                        // bound upload entries are marshalled to the UI thread and finish before
                        // the tick ends.
                        this.Dispatcher.Invoke((Action)(() =>
                        {
                            uploadList.ForEach((y) =>
                            {
                                y.UpdateFilePosition();
                            }
                            );
                        }));
                    }
                }
                catch (Exception ex)
                {
                    Portal.UI.Common.UIClasses.ExceptionHelper.Handle(ex);
                }
                finally
                {
                    // Released in finally so that an exception during a tick does not block every
                    // later tick.
                    RefreshTimerIsProcessing = false;
                }
            }
        }
#endregion

#region "Matter files Datagrid"

        #region "Button Events"

        /// <summary>
        /// Handles the click event of the btnApplyToSelected control
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Logged error to file.")]
        private void btnApplyToSelected_Click(object sender, RoutedEventArgs e)
        {
            // Runs the registered validators, including the retention box check, and applies
            // nothing if any of them fail.
            if (!ValidationHelper.Validate(this))
            {
                return;
            }
            try
            {
                //ensure grid data is bound
                this.gridDocuments.ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);
                
                // Each flag records whether its control holds a usable value. Only those fields
                // are written to the rows.
                bool hasPortal = false, hasRetentionValue = false, hasRetenionPeriod = false, hasPortalEditMode = false;
                PeriodType selectedPeriodType = PeriodType.Days;
                Guid folderGuid = Guid.Empty;
                string folderName = null;
                // Default read-only flag when the edit mode combo box holds neither "R" nor "W".
                // In that case hasPortalEditMode stays false and the flag is not applied anyway.
                string portalReadOnly = "F";
                
                ManagePortalInformation selectedPortal = this.cmbPortal.SelectedItem as ManagePortalInformation;
                // The placeholder portal (-1) or no selection leaves the portal and folder of
                // every row unchanged.
                if (selectedPortal != null && selectedPortal.PortalIntID != -1)
                {
                    hasPortal = true;
                    // The folder comes from the breadcrumb's selected item. A root selection gives
                    // the synthetic detail with Guid.Empty.
                    CollaborationFolderTemplateDetail selectedFolder = (this.folderBreadCrumb.SelectedItem as BreadcrumbItem).Tag as CollaborationFolderTemplateDetail;
                    folderGuid = selectedFolder.CollaborationFolderTemplateDetailGUID;
                    folderName = selectedFolder.Name;
                }                
                           
                // Whitespace-only text counts as blank, so the retention value on the rows stays
                // as it was.
                if (this.txtFileRetention.Text.Trim() != string.Empty)
                {
                    hasRetentionValue = true;
                }
               
                // The retention combo box items carry codes in their Tag: D, W, M or Y. Any other
                // tag leaves the period on the rows unchanged.
                string fileRetentionPeriod = (this.cmbFileRetention.SelectedItem as ComboBoxItem).Tag as string;
                switch (fileRetentionPeriod)
                {
                    case "D":
                        selectedPeriodType = PeriodType.Days;
                        hasRetenionPeriod = true;
                        break;
                    case "W":
                        selectedPeriodType = PeriodType.Weeks;
                        hasRetenionPeriod = true;
                        break;
                    case "M":
                        selectedPeriodType = PeriodType.Months;
                        hasRetenionPeriod = true;
                        break;
                    case "Y":
                        selectedPeriodType = PeriodType.Years;
                        hasRetenionPeriod = true;
                        break;
                }

                // Edit mode "R" stores read-only flag "T" and "W" stores "F". Other tags leave
                // each row's flag unchanged.
                string portalEditMode = (this.cmbPortalEditmode.SelectedItem as ComboBoxItem).Tag as string;
                switch (portalEditMode)
                {
                    case "R":
                        portalReadOnly = "T";
                        hasPortalEditMode = true;
                        break;
                    case "W":
                        portalReadOnly = "F";
                        hasPortalEditMode = true;
                        break;
                }
                // Settings are applied only to rows whose IsSelected is true. Unselected rows keep
                // their values.
                this._gridDataSource.Where(c => c.IsSelected).ForEach(document =>
                {

                    if (hasPortal)
                    {
                        document.PortalIntID = selectedPortal.PortalIntID;
                        document.PortalName = selectedPortal.PortalName;
                        document.FolderGuid = folderGuid;
                        // A root selection (Guid.Empty) stores an empty folder name instead of the
                        // portal name carried by the root detail.
                        document.FolderName = folderGuid == Guid.Empty ? string.Empty : folderName;
                    }

                    if (hasRetenionPeriod)
                    {
                        document.RetentionPeriod = selectedPeriodType;
                    }

                    if (hasRetentionValue)
                    {
                        // The text is parsed again for each row with the current culture. The
                        // validator above has already rejected decimals and negative values.
                        document.RetentionValue = Convert.ToInt32(this.txtFileRetention.Text, System.Globalization.CultureInfo.CurrentCulture);
                    }

                    if (hasPortalEditMode)
                    {
                        document.ReadOnlyModeFlg = portalReadOnly;
                    }

                    // Keywords are always overwritten, even when the box is empty, unlike the
                    // other fields.
                    document.Keyword = this.txtKeywords.Text;
                    // The expiry date is counted from now using the row's resulting period and
                    // value. For example, value 3 with Weeks gives now plus 21 days, and Months
                    // uses calendar months. A zero value leaves ExpiryDate as it was.
                    if (document.RetentionValue != 0)
                    {
                        switch (document.RetentionPeriod)
                        {
                            case PeriodType.Days:
                                document.ExpiryDate = DateTime.Now.AddDays((double)document.RetentionValue);
                                break;
                            case PeriodType.Weeks:
                                document.ExpiryDate = DateTime.Now.AddDays((double)(document.RetentionValue * 7));
                                break;
                            case PeriodType.Months:
                                document.ExpiryDate = DateTime.Now.AddMonths(document.RetentionValue);
                                break;
                            case PeriodType.Years:
                                document.ExpiryDate = DateTime.Now.AddYears(document.RetentionValue);
                                break;
                        }
                    }
                });                
            }
            catch (Exception exception)
            {
                ExceptionHelper.Handle(exception);
            }
        }

        /// <summary>
        /// Handles the click event of the btnCancel control
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Logged error to file.")]
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Close raises the Closing handler, which can cancel the close while uploads are
                // active or when the user declines to discard files.
                this.Close();
            }
            catch (Exception exception)
            {
                ExceptionHelper.Handle(exception);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // The factory's timer is disposed before Close, even if the Closing handler then
            // cancels the close.
            this._factory.DisposeTimer();
            this.Close();
        }

        /// <summary>
        /// Handles the click event of the btnRemoveSelectedFiles control
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Logged error to file.")]
        private void btnRemoveSelectedFiles_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Iterates over a copied list, so rows can be removed from the grid source inside
                // the loop. Each removed row's status entry becomes "Removed" and its temporary
                // file is deleted when possible.
                foreach (Metadata selectedFile in this._gridDataSource.Where(c => c.IsSelected).ToList())
                {
                    OutlookFile o = this._outLookFileList.Find(x => x.Index == selectedFile.OutlookFileID);
                    if (o != null)
                    {
                        o.Uploaded = false;
                        o.HyperLink = "Removed";
                    }
                    this._gridDataSource.Remove(selectedFile);
                    try
                    {
                        File.Delete(selectedFile.FilePath);
                    }
                    catch
                    {
                        //// do not do anything. let the file remain in the folder.
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.Handle(exception);
            }
        }

        /// <summary>
        /// Handles the click event of the btnClearCompleted control
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Logged error to file.")]
        private void btnClearCompleted_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only entries in the completed state are cleared. Their temporary files are
                // deleted when possible, and failed or active entries stay in the list.
                foreach (UploadFile selectedFile in this._uploadingFiles.Where(c => c.TransferState == FileUploadProgress.STATUS_COMPLETED).ToList())
                {
                    this._uploadingFiles.Remove(selectedFile);
                    try
                    {
                        File.Delete(selectedFile.FileInfo.FilePath);
                    }
                    catch
                    {
                        //// do not do anything. let the file remain in the folder.
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.Handle(exception);
            }
        }

        /// <summary>
        /// Handles the click event of the btnRemoveSelectedFilesUploadingList control
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Logged error to file.")]
        private void btnRemoveSelectedFilesUploadingList_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The selected list-box items are copied first, because removing entries changes
                // the SelectedItems collection.
                foreach (UploadFile selectedFile in this.lbxFileUploads.SelectedItems.Cast<UploadFile>().ToList())
                {
                   
                    this._uploadingFiles.Remove(selectedFile);
                    try
                    {
                        // Deletes the temporary file behind each removed entry. A file that cannot
                        // be deleted is left in place.
                        File.Delete(selectedFile.FileInfo.FilePath);
                    }
                    catch
                    {
                        //// do not do anything. let the file remain in the folder.
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.Handle(exception);
            }
        }

        /// <summary>
        /// Handles the Click event of the imgbtnProgress control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Logged to file.")]
        private void imgbtnProgress_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The clicked button's DataContext is the upload entry of its list row.
                UploadFile selectedFile = ((Control)sender).DataContext as UploadFile;
                if (selectedFile != null)
                {
                    this._uploadingFiles.Remove(selectedFile);                    
                    // Moves the file's metadata back into the grid, so the file can be edited and
                    // published again.
                    this._gridDataSource.Add(selectedFile.FileInfo);
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.Handle(exception);
            }           
        }

        /// <summary>
        /// Handles the step of the btnPublishSelectedFiles control
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Logged error to file.")]
        private void btnPublishSelectedFiles_Click(object sender, RoutedEventArgs e)
        {
            // Expands the progress panel, so queued uploads and errors are visible as soon as
            // publishing starts.
            if (!this.expndrFileUploadProgress.IsExpanded)
            {
                this.expndrFileUploadProgress.IsExpanded = true;
            }

            try
            {
                //ensure grid data is bound
                this.gridDocuments.ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);
                
                // Every visible row needs a non-empty name. The first blank name is put into edit
                // mode, and publishing stops after the error message.
                foreach (DataRecord rw in this.gridDocuments.ViewableRecords)
                {
                    DataRecord dr = (DataRecord)rw;
                    if (string.IsNullOrEmpty((string)dr.Cells["Name"].Value))
                    {
                        this.gridDocuments.ActiveCell = dr.Cells["Name"];
                        this.gridDocuments.ExecuteCommand(DataPresenterCommands.StartEditMode);
                        GALDALINMessageBox.Show(UIResource.SDKCore_Msg_BPVPortalfilenameisinvalid, GALDALINMessageBoxType.Error);
                        return;
                    }
                }                

                StringBuilder sb = new StringBuilder();
                // Collects the names of selected rows that have no portal (PortalIntID 0). If any
                // are found, one message lists them all and nothing is published.
                this._gridDataSource.Where(x => x.IsSelected).ForEach(x =>
                {
                    if (x.PortalIntID == 0)
                    {
                        sb.AppendLine(x.Name);
                    }
                });

                if (sb.Length > 0)
                {
                    // During an automatic publish the window may still be hidden, so it is shown
                    // before the message box appears.
                    this.ActivateForm();
                    sb.Insert(0, UIResource.SDKCore_Msg_BPVPortalisarequiredfieldPleaseselectaportalfor + System.Environment.NewLine + System.Environment.NewLine);
                    GALDALINMessageBox.Show(sb.ToString(), GALDALINMessageBoxType.Information);
                    return;
                }

                // A fresh duplicate list for this run. ValidateFile adds each file the presenter
                // reports as already existing.
                this._duplicateFiles = new BindingList<UploadFile>();

                //Check for duplicate files among the selected ones
                for (int i = 0; i < this._gridDataSource.Count; i++)
                {
                    // Compares every row with every other row. For example, two rows named "a.pdf"
                    // in the same portal and folder, with the second one selected, stop the
                    // publish with an error.
                    Metadata sourceItem = this._gridDataSource[i];
                    for (int j = 0; j < this._gridDataSource.Count; j++)
                    {
                        if (j != i)
                        {
                            Metadata destItem = this._gridDataSource[j];
                            // A missing folder name counts as empty. A file with a null folder
                            // name and one with an empty folder name therefore count as the same
                            // location.
                            if (destItem.PortalIntID == sourceItem.PortalIntID && 
                                (destItem.FolderName == null ? String.Empty : destItem.FolderName) == (sourceItem.FolderName == null ? String.Empty : sourceItem.FolderName) &&
                                destItem.Name == sourceItem.Name && destItem.IsSelected)
                            {
                                GALDALINMessageBox.Show(string.Format(CultureInfo.CurrentCulture, UIResource.SDKCore_Msg_AddDocFilesSelectedMoreThanOnce, destItem.Name), GALDALINMessageBoxType.Error);
                                return;
                            }
                        }
                    }
                    //// change the filenames to a guid
                    sourceItem.FileGUID = Guid.NewGuid();
                    // Each row, selected or not, gets a new FileGUID and the user's firm ID before
                    // validation starts.
                    sourceItem.FirmIntID = this.LoginInfo.User.FirmIntID;
                }
                List<EmailData> emaildata = new List<EmailData>();

                this._gridDataSource.ForEach(x =>
                {

                    if (x.IsSelected)
                    {
                        // One email-batch record is built for each selected row, with
                        // UploadCompleted false.
                        emaildata.Add(new EmailData()
                        {
                            FileGuid = x.FileGUID,
                            FileName = x.Name,
                            FirmIntID = x.FirmIntID,
                            FolderGuid = x.FolderGuid,
                            FolderPath = x.FolderPathString,
                            PortalIntID = x.PortalIntID,
                            UserID = this.LoginInfo.User.UserID,
                            UploadCompleted = false
                        });
                    }
                });

                BatchEmailHelper.AddBatch(emaildata);

                // Assigning Default values to the selected items in the list.
                for (int i = 0; i < this._gridDataSource.Count; i++)
                {
                    Metadata selectedFile = this._gridDataSource[i];
                    if (selectedFile.IsSelected)
                    {
                        // Every published file gets file area "C" and source "P".
                        // HasOverwritePermission later uses the file area to pick the permission
                        // to check.
                        selectedFile.FileArea = "C";
                        selectedFile.SourceFileName = selectedFile.Name;
                        selectedFile.Source = "P";
                        // Expiry is recomputed at publish time, so it counts from the moment of
                        // publishing rather than from when the settings were applied. A zero
                        // retention value clears the expiry date.
                        if (selectedFile.RetentionValue != 0)
                        {
                            switch (selectedFile.RetentionPeriod)
                            {
                                case PeriodType.Days:
                                    selectedFile.ExpiryDate = DateTime.Now.AddDays((double)selectedFile.RetentionValue);
                                    break;
                                case PeriodType.Weeks:
                                    selectedFile.ExpiryDate = DateTime.Now.AddDays((double)(selectedFile.RetentionValue * 7));
                                    break;
                                case PeriodType.Months:
                                    selectedFile.ExpiryDate = DateTime.Now.AddMonths(selectedFile.RetentionValue);
                                    break;
                                case PeriodType.Years:
                                    selectedFile.ExpiryDate = DateTime.Now.AddYears(selectedFile.RetentionValue);
                                    break;
                            }
                        }
                        else
                        {
                            selectedFile.ExpiryDate = null;
                        }

                        bool blnisDuplicate;
                        // ValidateFile asks the presenter about the file and, when it is not a
                        // duplicate, queues its upload or adds it to the list with an error.
                        this.ValidateFile(selectedFile, out blnisDuplicate);
                        if (!blnisDuplicate)
                        {
                            // Files that are not duplicates leave the grid. The post-decrement
                            // keeps i on the row that moves into the freed slot, so no row is
                            // skipped.
                            this._gridDataSource.RemoveAt(i--);
                        }                       
                    }
                }

                // Repeats until every duplicate is cancelled or passes validation again without
                // conflict. Files still in conflict bring the dialog back on the next pass.
                while (this._duplicateFiles.Count > 0)
                {
                    this.ActivateForm();
                    // Only duplicates not already flagged for overwrite go to the dialog for the
                    // user to choose.
                    BindingList<UploadFile> duplicateFileList = this._duplicateFiles.Where(c => c.FileInfo.Overwrite == false).ToBindingList<UploadFile>();

                    // Files flagged Overwrite skip the dialog. They are set to overwrite the first
                    // existing duplicate as an update.
                    this._duplicateFiles.Where(c => c.FileInfo.Overwrite == true).ForEach(c =>
                    {
                        c.SelectedDuplicateFileOption = FileUploadActions.Overwrite;
                        c.UploadType = FileUploadType.Update;
                        c.OverwriteOrAppendFile = c.DuplicateFileList[0];
                    });
                    
                    if (duplicateFileList.Count > 0)
                    {
                        //// Show Duplicate File Dialog
                        DuplicateFileDialog duplicateFileDialog = new DuplicateFileDialog(duplicateFileList);
                        // The dialog is modal. It sets SelectedDuplicateFileOption on each listed
                        // entry before the loop continues.
                        duplicateFileDialog.ShowDialog();
                    }

                    List<EmailData> emaildataDuplicatefiles = new List<EmailData>();

                    // updating the batch status to disable resuming
                    this._duplicateFiles.ForEach(x =>
                    {
                        // Batch records are added for every duplicate except those marked Ignore
                        // or Cancel.
                        if (x.SelectedDuplicateFileOption != FileUploadActions.Ignore && x.SelectedDuplicateFileOption != FileUploadActions.Cancel)
                        {
                            emaildataDuplicatefiles.Add(new EmailData()
                            {
                                FileGuid = x.FileInfo.FileGUID,
                                FileName = x.FileInfo.Name,
                                FirmIntID = x.FileInfo.FirmIntID,
                                FolderGuid = x.FileInfo.FolderGuid,
                                FolderPath = x.FileInfo.FolderPathString,
                                PortalIntID = x.FileInfo.PortalIntID,
                                UserID = this.LoginInfo.User.UserID,
                                UploadCompleted = false
                            });
                        }
                    });

                    BatchEmailHelper.AddBatch(emaildataDuplicatefiles);

                    for (int i = 0; i < this._duplicateFiles.Count; i++)
                    {
                        // Cancelling removes the grid row, marks the status entry "Cancelled",
                        // deletes the temporary file and drops the entry. The i-- keeps the loop
                        // index on the next entry.
                        if (this._duplicateFiles[i].SelectedDuplicateFileOption == FileUploadActions.Cancel)
                        {
                            Metadata item = this._gridDataSource.SingleOrDefault(m => m.FileGUID == this._duplicateFiles[i].FileInfo.FileGUID);
                            // Remove the file from the datagrid.
                            if (item != null)
                            {
                                OutlookFile o = this._outLookFileList.Find(x => x.Index == item.OutlookFileID);
                                if (o != null)
                                {
                                    o.Uploaded = false;
                                    o.HyperLink = "Cancelled";
                                }
                                this._gridDataSource.Remove(item);
                            }
                            try
                            {
                                // Remove the temp file.
                                File.Delete(this._duplicateFiles[i].FileInfo.FilePath);
                            }
                            catch
                            {
                                //// do not do anything. let the file remain in the folder.
                            }

                            this._duplicateFiles.RemoveAt(i--);
                        }
                        else
                        {
                            // Marking the duplicate status to false, so that the file is not seen as duplicate while processing.
                            this._duplicateFiles[i].IsDuplicate = false;
                            // Validates again with the user's chosen option. Validate queues the
                            // upload or records an error when the presenter no longer reports a
                            // duplicate.
                            UploadFile validatedFile = this.Validate(this._duplicateFiles[i]);
                            // Resolved files leave both the duplicate list and the grid. Files
                            // still reported as duplicates stay for the next pass of the loop.
                            if (!validatedFile.IsDuplicate)
                            {
                                this._duplicateFiles.RemoveAt(i--);
                                Metadata item = this._gridDataSource.SingleOrDefault(m => m.FileGUID == validatedFile.FileInfo.FileGUID);
                                if (item != null)
                                {
                                    this._gridDataSource.Remove(item);
                                }
                            }
                        }
                    }
                    //// do while this._duplicateFiles.Count > 0
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.Handle(exception);
            }
        }

        /// <summary>
        /// Activates the form.
        /// </summary>
        private void ActivateForm()
        {
            // Shows the window only when it is hidden. Clearing _uploadStartedAutomatically stops
            // UploadPortalFile from closing the window after the user has seen it.
            if (this.Visibility != System.Windows.Visibility.Visible)
            {
                if (this._uploadStartedAutomatically)
                {
                    this._uploadStartedAutomatically = false;
                }

                this.Show();
            }
        }

        #endregion

        #region "Validation"

        /// <summary>
        /// Validates the upload file.
        /// </summary>
        /// <param name="uploadFile">The upload file.</param>
        /// <returns>Validated file</returns>
        private UploadFile Validate(UploadFile uploadFile)
        {
            // The presenter validates a list, so the single file is wrapped in a one-item list
            // with no upload action set.
            UploadFileList fileList = new UploadFileList();
            fileList.Add(uploadFile);
            UploadInformation upInformation = new UploadInformation() { UploadFileList = fileList, UploadAction = CurrentUploadAction.None };
            // The entry shows the preparing state while validation runs.
            upInformation.UploadFileList[0].TransferState = FileUploadProgress.STATUS_PREPARING;
            upInformation = this._presenter.ValidateMetadata(upInformation);
            // The file size is read from the temporary file on disk. FileInfo.Length throws if
            // that file no longer exists.
            upInformation.UploadFileList[0].FileInfo.FileSize = new FileInfo(uploadFile.FileInfo.FilePath).Length;

            // A validation error adds the entry to the upload list in the error state, with a
            // message looked up from the error description. No upload is queued.
            if (upInformation.UploadFileList[0].HasError)
            {
                this.ActivateForm();
                this._uploadingFiles.Add(upInformation.UploadFileList[0]);
                upInformation.UploadFileList[0].TransferState = FileUploadProgress.STATUS_ERROR;
                upInformation.UploadFileList[0].ErrorMessage = ServiceMessageProvider.GetString(upInformation.UploadFileList[0].ErrorDescription);
            }
            else if (!upInformation.UploadFileList[0].IsDuplicate)
            {
                // A file that passes validation and has no duplicate is listed and uploaded on a
                // thread-pool thread through UploadPortalFile.
                this._uploadingFiles.Add(upInformation.UploadFileList[0]);
                ThreadPool.QueueUserWorkItem(UploadPortalFile, upInformation);
            }

            // Returns the entry from the presenter's result, which callers check for IsDuplicate.
            return upInformation.UploadFileList[0];
        }

        /// <summary>
        /// Validates the file.
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        /// <param name="isDuplicate">if set to <c>true</c> [is duplicate].</param>
        private void ValidateFile(Metadata fileInfo, out bool isDuplicate)
        {
            isDuplicate = false;
            // Starts from a new upload entry with no error, no duplicate data and upload type New.
            UploadFile uploadFile = new UploadFile();
            uploadFile.FileInfo = fileInfo;
            uploadFile.DuplicateFileList = null;
            uploadFile.ErrorDescription = string.Empty;
            uploadFile.HasError = false;
            uploadFile.IsDuplicate = false;
            uploadFile.OverwriteOrAppendFile = null;
            uploadFile.UploadType = FileUploadType.New;
            uploadFile = this.Validate(uploadFile);

            if (uploadFile.IsDuplicate)
            {
                isDuplicate = true;
                //// Add the duplicate information as well
                this._duplicateFiles.Add(uploadFile);
                BindingList<UploadOptions> ul = new BindingList<UploadOptions>();
                uploadFile.DuplicateFileOptions = ul;

                // Append and Overwrite are offered only when the existing file has status "I" and
                // the new file is not "D". Append choices appear only for .pdf names.
                if (uploadFile.DuplicateFileList[0].FileStatus == "I" && uploadFile.FileInfo.FileStatus != "D")
                {
                    // For example, "Report.PDF" qualifies, because the extension is compared
                    // without regard to case.
                    if (Path.GetExtension(uploadFile.FileInfo.Name).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        ul.Add(new UploadOptions() { UploadType = FileUploadActions.AppendExistingToNew, UploadDescription = "Append existing to new" });
                        ul.Add(new UploadOptions() { UploadType = FileUploadActions.Append, UploadDescription = "Append new to existing" });
                    }

                    // 112421 Profession Permissions Expiration
                    this._permissions = this._presenter.GetPermissionsFortheCurrentUser(false);
                    // Overwrite is offered only when the freshly reloaded permissions grant Edit
                    // for this portal and file area.
                    if (HasOverwritePermission(uploadFile.FileInfo.PortalIntID, uploadFile.FileInfo.FileArea))
                    {
                        ul.Add(new UploadOptions() { UploadType = FileUploadActions.Overwrite, UploadDescription = "Overwrite" });
                    }
                }

                // Ignore, Rename and Cancel are offered for every duplicate, after any Append or
                // Overwrite options.
                ul.Add(new UploadOptions() { UploadType = FileUploadActions.Ignore, UploadDescription = "Ignore" });
                ul.Add(new UploadOptions() { UploadType = FileUploadActions.Rename, UploadDescription = "Rename" });

                ul.Add(new UploadOptions() { UploadType = FileUploadActions.Cancel, UploadDescription = "Cancel" });
            }
        }

#endregion
        /// <summary>
        /// Checks the user have permission to overwrite the file.
        /// </summary>
        /// <param name="portalIntID">The portal int id.</param>
        /// <param name="fileArea">The file area.</param>
        /// <returns>Whether the user has permission or not</returns>
        private bool HasOverwritePermission(long portalIntID, string fileArea)
        {
            SecurityGroupPermission permission = null;
            // Site users are checked against module code 412. Other users are checked against 712
            // for file area "C" and 812 for anything else, always for this portal. SingleOrDefault
            // throws if more than one entry matches.
            if (LoginInfo.User.UserArea == UserArea.Site)
            {
                permission = this._permissions.Where(p => p.ModuleCode == 412 && p.PortalIntID == portalIntID).SingleOrDefault();
            }
            else if (fileArea == "C")
            {
                permission = this._permissions.Where(p => p.ModuleCode == 712 && p.PortalIntID == portalIntID).SingleOrDefault();
            }
            else
            {
                permission = this._permissions.Where(p => p.ModuleCode == 812 && p.PortalIntID == portalIntID).SingleOrDefault();
            }

            // 112421 Profession Permissions Expiration
            if (permission != null && permission.Edit)
            {
                // Overwrite is allowed only when a matching entry exists and its Edit flag is set.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Method to upload the file to the server
        /// </summary>
        /// <param name="upInformation">MetaData UploadInformation object</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Logged error to file.")]
        private void UploadPortalFile(object upInformation)
        {
            // Runs on a thread-pool thread queued by Validate. It receives the validated upload
            // information as an object.
            UploadInformation upInfo = (UploadInformation)upInformation;
            try
            {
                // Starts the progress timer, so the upload list shows live progress while the file
                // transfers.
                this._refreshFileSizeTimer.Enabled = true;
                
                // Finds the status entry for this file by OutlookFileID. The result is null when
                // the file has no matching entry.
                OutlookFile o = this._outLookFileList.Find(x => x.Index == upInfo.UploadFileList[0].FileInfo.OutlookFileID);
                // Blocks this worker thread until the presenter finishes the upload.
                this._presenter.UploadToPortal(upInfo, o, this.hasTaxClientID);
                // During an unattended automatic publish, the window closes once the grid is empty
                // and every listed upload has completed.
                if (this._uploadStartedAutomatically && this._gridDataSource.Count == 0)
                {
                    if (this._uploadingFiles.All(c => c.TransferState == FileUploadProgress.STATUS_COMPLETED))
                    {
                        // The close is marshalled to the UI thread, because this method runs on a
                        // worker thread.
                        this.Dispatcher.Invoke((Action)(() =>
                        {
                            this.Close();
                        }));
                    }
                }
            }
            catch (Exception exception)
            {
                // On failure the window is shown and the entry is put into the error state on the
                // UI thread, with a message looked up from the exception text.
                this.Dispatcher.Invoke((Action)(() =>
                {
                    this.ActivateForm();
                    upInfo.UploadFileList[0].TransferState = FileUploadProgress.STATUS_ERROR;
                    upInfo.UploadFileList[0].ErrorMessage = ServiceMessageProvider.GetString(exception.Message);
                }));
            }
        }
#endregion

#region "Grid Methods"

        /// <summary>
        /// Select All or none. Checkbox event
        /// </summary>
        /// <param name="sender">Object that sent the event</param>
        /// <param name="e">Event Argument</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Logged error to file.")]
        private void galdalinChkBoxSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            try
            {               
                // Returns at once when CellChanged is updating the header, so that update does not
                // select or clear every row.
                if (this._skipCheckBoxEvent)
                {
                    return;
                }

                // Reads IsChecked.Value, so this assumes the checkbox is never in the null
                // (indeterminate) state.
                bool isSelected = ((GALDALINCheckBox)sender).IsChecked.Value;
                foreach (Metadata data in this._gridDataSource)
                {
                    // Only rows whose state differs are changed, which avoids change notifications
                    // for rows already in the target state.
                    if (data.IsSelected != isSelected)
                    {
                        data.IsSelected = isSelected;
                    }
                }
                
                if (this._gridDataSource.Count(x => x.IsSelected) == 1)
                {
                    this.btnCopyToMultiplePortals.IsEnabled = true;
                }
                else
                {
                    this.btnCopyToMultiplePortals.IsEnabled = false;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.Handle(exception);
            }
        }

        /// <summary>
        /// Handles the cell changed event of the datagrid (Enable toggle of remove, count update, master select)
        /// </summary>
        /// <param name="sender">Object that sent the event</param>
        /// <param name="e">Event arguments</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Logged error to file.")]
        private void gridDocuments_CellChanged(object sender, CellChangedEventArgs e)
        {
            try
            {                
                // Only changes to the selection column matter here.
                if (e.Cell.Field.Name == "IsSelected")
                {
                    //ensure grid data is bound
                    this.gridDocuments.ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);
                    
                    // The header shows select-all only when every row is selected. For example,
                    // with three rows and one cleared, IsSelectAll becomes false without the
                    // select-all handler clearing the other two.
                    this._skipCheckBoxEvent = true;
                    this._headerCheckBoxInfo.IsSelectAll = this._gridDataSource.All(c => c.IsSelected);
                    this._skipCheckBoxEvent = false;

                    if (this._gridDataSource.Count(x => x.IsSelected) == 1)
                    {
                        this.btnCopyToMultiplePortals.IsEnabled = true;
                    }
                    else
                    {
                        this.btnCopyToMultiplePortals.IsEnabled = false;
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.Handle(exception);
            }
        }

        /// <summary>
        /// Handles the EditModeEnding event of the gridDocument control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EditModeEndingEventArgs"/> instance containing the event data.</param>
        private void gridDocuments_EditModeEnding(object sender, EditModeEndingEventArgs e)
        {
            if (e.Cell.Field.Name.Equals("Name", StringComparison.OrdinalIgnoreCase))
            {
                // Keeps the file's original extension. For example, for "x.docx", typing "Report"
                // becomes "Report.docx" and typing "Report.pdf" becomes "Report.pdf.docx".
                string newExtension = Path.GetExtension((string)e.Editor.Value);
                string fileExtension = Path.GetExtension(((Metadata)e.Cell.Record.DataItem).FilePath);
                // The extension is compared without regard to case, so "Report.DOCX" stays
                // unchanged.
                if (!newExtension.Equals(fileExtension, StringComparison.OrdinalIgnoreCase))
                {
                    e.Editor.Value = (string)e.Editor.Value + fileExtension;
                }
            }
        }

#endregion

#region "window navigation buttons"

        /// <summary>
        /// Handles the Click event of the btnAddportal control to load the Create New Portal Page
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnAddPortal_Click(object sender, RoutedEventArgs e)
        {
            CreatePortal createPortal = new CreatePortal(this._factory, LoginInfo) { Owner = this };
            // ShowDialog returns a nullable result. Only a true result reloads the portals, so a
            // newly created portal appears.
            if (createPortal.ShowDialog().Value)
            {
                // Rebuilds the list with the placeholder at index 0, the same way as ProcessFiles.
                // The selection goes back to the placeholder, which clears the breadcrumb.
                this._portals = this._presenter.GetPortals(this._permissions);
                this._portals.Insert(0, new ManagePortalInformation() { PortalIntID = -1, PortalName = string.Empty });
                this.cmbPortal.ItemsSource = this._portals.OrderBy(x => x.PortalName);
                this.cmbPortal.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnCopyToMultiplePortals control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCopyToMultiplePortals_Click(object sender, RoutedEventArgs e)
        {
            Metadata source = null;
            // The last selected row wins. The button is normally enabled only when exactly one row
            // is selected.
            foreach (Metadata metadata in _gridDataSource)
            {
                if (metadata.IsSelected)
                {
                    source = metadata;
                }
            }

            if (source != null)
            {
                CopyToMultiple copyTo = new CopyToMultiple(this.LoginInfo.User, this._factory, source.Name);
                copyTo.ShowDialog();
                if (!copyTo.IsCancelled)
                {
                    foreach (ManagePortalInformation portalInformation in copyTo.SelectedPortals)
                    {
                        Metadata m = new Metadata();
                        m.IsSelected = true;
                        var sourceFileStream = source.FilePath;
                        // Each target portal gets its own copy of the temporary file, named with a
                        // new GUID and the original extension, in the same directory.
                        var destFileStream = Path.Combine(Path.GetDirectoryName(sourceFileStream), Guid.NewGuid() + Path.GetExtension(sourceFileStream));
                        File.Copy(sourceFileStream, destFileStream);
                        m.FilePath = destFileStream;
                        m.Name = Path.GetFileName(source.Name);
                        // Copies are marked read-only ("T"), go to the portal root (Guid.Empty
                        // folder) and are flagged CopyToMultiple. Retention and keywords are not
                        // taken from the source row.
                        m.ReadOnlyModeFlg = "T";
                        m.Overwrite = source.Overwrite;
                        m.ClientGuid = Guid.Empty;
                        m.Comments = string.Empty;
                        m.PortalIntID = portalInformation.PortalIntID;
                        m.PortalName = portalInformation.PortalName;
                        m.FolderGuid = Guid.Empty;
                        m.CopyToMultiple = true;
                        // Each copy is added as a selected grid row, so the next publish includes
                        // it.
                        this._gridDataSource.Add(m);
                    }
                }
            }
        }

#endregion

    }
}
