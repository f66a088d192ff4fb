/*
 * Shows a batch of documents held by a BatchPublishController in a grid, lets the user assign
 * portal, folder, retention, edit mode and keywords to the selected rows, and uploads them. The
 * constructor wires events and Initialize fills the portal selector and binds the grid; on first
 * load, silent mode moves finished or failed uploads into the progress list and gathers
 * duplicates, then an elevated login is offered where rows need one. Publishing stamps each
 * selected row, validates it through a presenter, queues non-duplicate uploads on the thread pool,
 * and repeats a duplicate dialog until no duplicates are left. Two lists carry the state: the
 * controller's MetadataToPublish for pending rows and _uploadingFiles for the progress list, while
 * background uploads write results into the controller's job details. A one-second timer refreshes
 * progress rows while uploads run.
 */
using ActiproSoftware.Windows.Controls.Navigation;
using MELRILIX.CommonUIFramework.Controls;
using Melrilix.Galdalin.Portal.Services;
using Melrilix.Galdalin.Portal.Services.PortalAdmin;
using Melrilix.Galdalin.Portal.Services.PortalDocument;
using Melrilix.Galdalin.Portal.Services.PortalSecurityService;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing;
using Melrilix.Portal.UI.Common;
using Melrilix.Portal.UI.Common.Resources;
using Melrilix.Portal.UI.Common.UIClasses;
using Melrilix.Portal.UI.SDKCore.Common;
using Melrilix.Portal.UI.SDKCore.Dialogs;
using Melrilix.Portal.UI.SDKCore.UIClasses;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Globalization;
using MetadataToPublish = System.Collections.ObjectModel.Collection<Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata>;
using UploadFileList = System.ComponentModel.BindingList<Melrilix.Galdalin.Portal.Services.PortalDocument.UploadFile>;
using BatchClientIntegration = Melrilix.Galdalin.Portal.Services.PortalAdmin.BatchClientIntegration;
using UploadOptions = Melrilix.Galdalin.Portal.Services.PortalDocument.UploadOptions;
using System.Text;
using UserArea = Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea;

namespace Melrilix.Portal.UI.SDKCore.Views
{
    internal sealed partial class BatchPublishView : Window, ILoginInfo, IDisposable
    {
        #region Private variables
        /// <summary>
        /// Taken from the window resources in Initialize; its IsSelectAll drives the header
        /// checkbox of the grid's selection column.
        /// </summary>
        HeaderCheckBoxInfo _headerCheckBoxInfo;
        /// <summary>
        /// Supplies permissions, portals, the pending MetadataToPublish collection, silent-mode
        /// upload status, job details and mapping data; background uploads write into its job
        /// details as well.
        /// </summary>
        private BatchPublishController _controller;
        /// <summary>
        /// Progress list bound to lbxFileUploads. Rows enter after a validation error, after a
        /// successful validation that queues an upload, or from silent mode, and leave through the
        /// clear and remove buttons or the progress image button.
        /// </summary>
        private UploadFileList _uploadingFiles;
        /// <summary>
        /// Created anew at the start of each publish and each silent-mode pass, filled by
        /// ValidateFile or ProcessForSilentMode, and drained by ProcessDuplicateFiles.
        /// </summary>
        private UploadFileList _duplicateFiles;
        /// <summary>
        /// Written through a ref parameter by PopulateFolders when a folder matches the requested
        /// GUID; Loaded selects it in the breadcrumb again if the selection differs.
        /// </summary>
        BreadcrumbItem _selectedbreadCrumbItem = null;
        /// <summary>
        /// When true, UploadPortalFile closes the window once nothing is pending and every progress
        /// row is completed; ActivateForm clears it whenever it has to show the window.
        /// </summary>
        private bool _uploadStartedAutomatically;
        PortalServiceFactory _factory;
        PublishDocumentsPresenter _presenter;
        /// <summary>
        /// Starts as the same instance as _presenter and is replaced by the presenter from the
        /// elevated login dialog; validation and upload use it for rows flagged
        /// IsPremissionElevationNeeded.
        /// </summary>
        private PublishDocumentsPresenter _elevatedPermissionPresenter;
        /// <summary>
        /// Keeps the Loaded work to a single run, since WPF can raise Loaded more than once for a
        /// window.
        /// </summary>
        private bool isLoaded;
        /// <summary>
        /// Set by IsMappingModified; picks which confirmation text the publish button shows.
        /// </summary>
        bool isMappingmodifiedforExistingportals = false;
        /// <summary>
        /// Refetched right before each HasOverwritePermission call, which reads it.
        /// </summary>
        SecurityGroupPermissionList _permissions;
        /// <summary>
        /// Folder to preselect on the next portal change. SelectClient stores it before changing
        /// the portal selector, and cmbPortal_SelectionChanged resets it to empty after building
        /// the tree.
        /// </summary>
        System.Guid selectedFolderGuid = System.Guid.Empty;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on thread-pool threads, so a slow tick could overlap
        /// the next one; this flag makes an overlapping tick do nothing.
        /// </summary>
        bool RefreshTimerIsProcessing;
        /// <summary>
        /// True only while gridDocuments_CellChanged writes IsSelectAll; the header handler returns
        /// at once while it is set.
        /// </summary>
        private bool _skipCheckBoxEvent;

        /// <summary>
        /// 1000 ms interval. UploadPortalFile enables it, and both the Closing handler and Dispose
        /// dispose it and set the field to null.
        /// </summary>
        System.Timers.Timer _refreshFileSizeTimer = new System.Timers.Timer(1000);

        public LoginResponse LoginInfo { get; private set; }
        /// <summary>
        /// Write-only property; assigning a presenter also points its View back at this window.
        /// </summary>
        public PublishDocumentsPresenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }
        }

        #endregion

        #region Public Constructors

        /// <summary>
        /// InitializeComponent has to run first because every later step uses named controls.
        /// Presenter is assigned before the elevated presenter is copied, so both fields start on
        /// the same instance. Initialize runs last because it reads the controller, the window
        /// resources and the grid.
        /// </summary>
        public BatchPublishView(PortalServiceFactory factory, LoginResponse loginInfo, BatchPublishController controller)
        {
            this.InitializeComponent();
            this._controller = controller;

            _factory = factory;
            LoginInfo = loginInfo;

            Presenter = new PublishDocumentsPresenter(factory);
            _elevatedPermissionPresenter = _presenter;

            Loaded += PublishDocuments_Loaded;
            Closing += PublishDocuments_Closing;
            this.gridDocuments.CellChanged += gridDocuments_CellChanged;
            this._refreshFileSizeTimer.Elapsed += _refreshFileSizeTimer_Elapsed;
            folderBreadCrumb.ConvertItem += folderBreadCrumb_ConvertItem;
            // Registers the retention validator with an empty default message;
            // ValidationHelper.Validate in the apply handler runs it.
            ValidationHelper.SetValidation(txtFileRetention, string.Empty, txtFileRetentionNumber_Validate);
            Initialize();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Ignores its argument and reads the textbox directly. Empty or blank text passes, so
        /// retention is left unchanged. Traces: "30" passes; "-" fails with the integer message;
        /// "1.5" fails on the dot; "-3" parses but fails as negative; "40000" is out of short range
        /// and fails. Each failure moves focus back to the box and returns false, which stops
        /// btnApplyToSelected_Click.
        /// </summary>
        private bool txtFileRetentionNumber_Validate(string value)
        {
            if (this.txtFileRetention.Text.Trim() != string.Empty)
            {
                if (this.txtFileRetention.Text != "-")
                {
                    if (this.txtFileRetention.Text.Contains("."))
                    {
                        ValidationHelper.SetValidationErrorMessage(this.txtFileRetention, UIResource.SDKCore_Msg_BPVFileretentionsettingmustbeanintegervalue);
                        ValidationHelper.SetHasError(this.txtFileRetention, true);
                        this.txtFileRetention.Focus();
                        return false;
                    }

                    // Text that is not a number or lies outside -32768..32767 is rejected here.
                    // The later apply step parses the same text with ToInt32.
                    short retentionValue;
                    if (!short.TryParse(this.txtFileRetention.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out retentionValue) || retentionValue < 0)
                    {
                        this.txtFileRetention.Focus();
                        ValidationHelper.SetValidationErrorMessage(this.txtFileRetention, UIResource.SDKCore_Msg_BPVFileretentionsettingmustbeaintegervalu);
                        return false;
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

            return true;
        }

        private void Initialize()
        {
            // Looks for the firm-wide ManagePortal entry, the one with PortalIntID 0.
            // SingleOrDefault returns null when there is none and throws when there are several.
            SecurityGroupPermission permission = _controller.Permissions.Where(p => p.ModuleCode == (int)SecurityModule.ManagePortal && p.PortalIntID == 0).SingleOrDefault();

            if (permission != null && permission.Add)
            {
                this.btnAddPortal.IsEnabled = true;
                this.btnAddPortal.ToolTip = UIResource.SDKCore_Msg_Createanewportal;
            }
            else
            {
                this.btnAddPortal.IsEnabled = false;
                this.btnAddPortal.ToolTip = string.Format(CultureInfo.CurrentCulture, UIResource.SDKCore_Msg_BPVUserdoesnothavepermissiontoCreatePortal, LoginInfo.User.FirstName);
            }
            // The header starts ticked and marked as having files.
            this._headerCheckBoxInfo = this.Resources["headerCheckBoxInfo"] as HeaderCheckBoxInfo;
            this._headerCheckBoxInfo.IsSelectAll = true;
            this._headerCheckBoxInfo.IsFileAvailable = true;

            this._uploadingFiles = new UploadFileList();
            this.lbxFileUploads.ItemsSource = this._uploadingFiles;

            //Clients
            this.cmbPortal.ItemsSource = this._controller.AllPortals.OrderBy(x => x.PortalName);

            this.cmbPortal.SelectedIndex = 0;

            // The grid is bound to the controller's collection itself, so rows added or removed
            // anywhere in this class show up in the grid.
            this.gridDocuments.DataSource = _controller.MetadataToPublish;
        }

        /// <summary>
        /// Runs only in silent mode. For each pending row that already has an upload status, a row
        /// not needing elevation whose upload completed or failed goes to the progress list and
        /// leaves the pending list, and a duplicate gets its choice list. The loop steps back after
        /// RemoveAt so no row is skipped: with rows A, B, C and A completed, RemoveAt(0) sets i to
        /// -1, the loop raises it to 0, and B is checked next.
        /// </summary>
        private void ProcessForSilentMode()
        {
            if (this._controller.PublishInput.mode == PortalInteractionMode.Silent)
            {
                // Fetch only documents to be uploaded
                _duplicateFiles = new UploadFileList();
                for (int i = 0; i < _controller.MetadataToPublish.Count; i++)
                {
                    Metadata document = _controller.MetadataToPublish[i];
                    UploadInformation upInformation = null;
                    // Rows with no entry in UploadStatus stay pending untouched; only the first
                    // entry of each UploadFileList is examined.
                    if (_controller.UploadStatus.TryGetValue(document.JobInGuid, out upInformation))
                    {
                        if (!upInformation.UploadFileList[0].FileInfo.IsPremissionElevationNeeded)
                        {
                            if (upInformation.UploadFileList[0].TransferState == FileUploadProgress.STATUS_COMPLETED || upInformation.UploadFileList[0].HasError)
                            {
                                _uploadingFiles.Add(upInformation.UploadFileList[0]);
                                _controller.MetadataToPublish.RemoveAt(i--);
                                continue;
                            }
                        }

                        // A row flagged for elevation skips the move above but can still reach
                        // this duplicate check; duplicates stay in the pending list until the
                        // dialog loop handles them.
                        if (upInformation.UploadFileList[0].IsDuplicate)
                        {
                            UploadFile duplicateFile = upInformation.UploadFileList[0];
                            _duplicateFiles.Add(duplicateFile);
                            var duplicateFileOptions = new BindingList<UploadOptions>();
                            duplicateFile.DuplicateFileOptions = duplicateFileOptions;

                            // Append and overwrite choices are built only when the existing file's
                            // status is "I" and the new file's is not "D"; in every other case
                            // only Ignore, Rename and Cancel are offered.
                            if (duplicateFile.DuplicateFileList[0].FileStatus == "I" &&
                                duplicateFile.FileInfo.FileStatus != "D")
                            {
                                // Append is offered only for PDFs.
                                if (Path.GetExtension(duplicateFile.FileInfo.Name).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                                {
                                    duplicateFileOptions.Add(new UploadOptions() { UploadType = FileUploadActions.AppendExistingToNew, UploadDescription = "Append existing to new" });
                                    duplicateFileOptions.Add(new UploadOptions() { UploadType = FileUploadActions.Append, UploadDescription = "Append new to existing" });
                                }

                                // Permissions are fetched again for every duplicate so
                                // HasOverwritePermission reads fresh entries for that portal.
                                _permissions = _presenter.GetPermissionsFortheCurrentUser(false);
                                if (HasOverwritePermission(duplicateFile.FileInfo.PortalIntID, duplicateFile.FileInfo.FileArea))
                                {
                                    duplicateFileOptions.Add(new UploadOptions() { UploadType = FileUploadActions.Overwrite, UploadDescription = "Overwrite" });
                                }
                            }

                            // These three choices are added for every duplicate, in this order,
                            // after any append or overwrite entries.
                            duplicateFileOptions.Add(new UploadOptions() { UploadType = FileUploadActions.Ignore, UploadDescription = "Ignore" });
                            duplicateFileOptions.Add(new UploadOptions() { UploadType = FileUploadActions.Rename, UploadDescription = "Rename" });
                            duplicateFileOptions.Add(new UploadOptions() { UploadType = FileUploadActions.Cancel, UploadDescription = "Cancel" });
                        }
                    }
                }
                if (_duplicateFiles.Count > 0)
                {
                    ProcessDuplicateFiles();
                }
            }
        }
                
        /// <summary>
        /// Does nothing unless some pending row needs elevation. On a positive dialog result it
        /// switches to the elevated presenter and marks every such row resolved. On cancel nothing
        /// changes, and the publish loop skips selected rows whose IsPremissionElevationResolved is
        /// still false.
        /// </summary>
        private void CheckForElevatedPermissions()
        {
            if (_controller.MetadataToPublish.Any(c => c.IsPremissionElevationNeeded))
            {
                LoginDialogElevated loginDlg = new LoginDialogElevated(_controller.LoginResponse, _factory);
                loginDlg.Owner = this;
                bool? dialogResult = loginDlg.ShowDialog();
                if (dialogResult.HasValue && dialogResult.Value)
                {
                    _elevatedPermissionPresenter = loginDlg.GetElevatedPermissionPresenter();
                    foreach (var document in _controller.MetadataToPublish)
                    {
                        if (document.IsPremissionElevationNeeded)
                        {
                            document.IsPremissionElevationResolved = true;
                        }
                    }
                }
            }
        }
        
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void PublishDocuments_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                if (_uploadingFiles.Any(file => file.TransferState == FileUploadProgress.STATUS_UPLOADING))
                {
                    ExceptionHelper.DisplayInformationMessage(
                        UIResource.SDKCore_Msg_BPVPublishFiles,
                        UIResource.SDKCore_Msg_BPVTherearesomeactiveuploadsPleasewaitfortheactiveuploadstocomplete);

                    e.Cancel = true;
                    return;
                }

                if (_controller.MetadataToPublish.Count > 0)
                {
                    if (ExceptionHelper.DisplayYesNoMessage(UIResource.SDKCore_Msg_BPVPublishFiles, UIResource.SDKCore_Msg_BPVYouhavefilesthathavenotbeenpublishedyetAreyousureouwanttocancelandremovethoseiles) == MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxResult.Yes)
                    {
                        //Remove the files not published from the local drive and delete the uploaded information
                        _controller.MetadataToPublish.ForEach(c =>
                        {
                            // Each row has its own try so one failed job update or file delete
                            // does not stop the rest; rows with no job entry only have their file
                            // deleted.
                            try
                            {
                                BatchPublishController.JobDetail jobDetail;
                                if (_controller.JobDetails.TryGetValue(c.JobInGuid, out jobDetail))
                                {
                                    jobDetail.JobOut.ErrorDescription = BatchPublishErrorCodes.UserCancelledOperation.GetMessageDescription();
                                    jobDetail.JobOut.ErrorNumber = ((int)BatchPublishErrorCodes.UserCancelledOperation).ToString(CultureInfo.CurrentCulture);
                                    jobDetail.JobOut.ReturnStatus = PublishStatus.Failed;
                                }
                                File.Delete(c.FilePath);
                            }
                            catch { }
                        });
                    }
                    else
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                // Setting the field to null after disposal lets Dispose skip the timer later.
                if (_refreshFileSizeTimer != null)
                {
                    _refreshFileSizeTimer.Dispose();
                    _refreshFileSizeTimer = null;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        /// <summary>
        /// Order matters: silent-mode processing first removes rows that already finished, the
        /// elevation prompt then runs on what is left, and the warning about insufficient
        /// permissions appears only when no row still waits for elevation. Making the first record
        /// active raises gridDocuments_RecordActivated, which moves the portal selector to that
        /// row.
        /// </summary>
        private void PublishDocuments_Loaded(object sender, RoutedEventArgs e)
        {
            if (isLoaded)
            {
                return;
            }

            isLoaded = true;
            ProcessForSilentMode();
            CheckForElevatedPermissions();
            if (!_controller.MetadataToPublish.Any(c => c.IsPremissionElevationNeeded) &&
                _controller.MetadataToPublish.Any(c => c.HasPermissionProblems))
            {
                MELRILIX.CommonUIFramework.Controls.GALDALINMessageBox.Show(MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.Warning,
                    UIResource.SDKCore_Msg_BPVBatchPublishtoPortal,
                    UIResource.SDKCore_Msg_BPVYouhaveinsufficientpermissionstopublishsomefiles, false);
            }
            if (_selectedbreadCrumbItem != null && folderBreadCrumb.SelectedItem != _selectedbreadCrumbItem)
            {
                folderBreadCrumb.SelectedItem = _selectedbreadCrumbItem;
            }
            if (this.gridDocuments.Records.Count > 0)
            {
                this.gridDocuments.ActiveRecord = this.gridDocuments.Records[0];
            }

            // The copy button is enabled only when exactly one row is selected, since the copy
            // dialog copies a single document; the checkbox handlers repeat this rule.
            if (_controller.MetadataToPublish.Count(x => x.IsSelected) == 1)
                this.btnCopyToMultiplePortals.IsEnabled = true;
            else
                this.btnCopyToMultiplePortals.IsEnabled = false;

        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void cmbPortal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                this.folderBreadCrumb.RootItem = null;

                // A cleared selection or a multiple selection leaves only the cleared breadcrumb.
                if (e.AddedItems.Count != 1) return;

                ManagePortalInformation portalData = (ManagePortalInformation)e.AddedItems[0];

                if (portalData.PortalIntID == -1)
                {
                    if (this.folderBreadCrumb.RootItem != null)
                    {
                        BreadcrumbItem rootItem = this.folderBreadCrumb.RootItem as BreadcrumbItem;
                        rootItem.Tag = null;
                        rootItem.PathEntry = null;
                        rootItem.Header = null;
                        rootItem.ImageSource = null;
                        rootItem.Items.Clear();
                    }

                    return;
                }

                PortalCollaborationTemplate collabFolder = null;

                collabFolder = _controller.GetCollaborationFolder(portalData.PortalIntID);

                string path = string.Empty;

                // Cleared first because PopulateFolders writes it only when a folder matches;
                // without this a match from an earlier portal would remain.
                this._selectedbreadCrumbItem = null;

                this.folderBreadCrumb.Tag = collabFolder;

                // The breadcrumb and selected-item fields go by ref, so PopulateFolders updates
                // them in place; path receives the matched folder's path but is not used
                // afterwards.
                this.PopulateFolders(portalData.PortalName, collabFolder.CollaborationFolderTemplates[0], ref this.folderBreadCrumb, this.selectedFolderGuid, ref path, ref this._selectedbreadCrumbItem);

                this.selectedFolderGuid = System.Guid.Empty;
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void folderBreadCrumb_ConvertItem(object sender, BreadcrumbConvertItemEventArgs e)
        {
            try
            {
                if (BreadcrumbConvertItemTargetType.PathEntry == e.TargetType)
                {
                    var item = e.Item;

                    if (item == null && e.Trail != null && e.Trail.Count > 0)
                    {
                        item = e.Trail[e.Trail.Count - 1];
                    }
                    e.Path = string.Empty;

                    BreadcrumbItem breadcrumbitem = item as BreadcrumbItem;
                    if (breadcrumbitem != null)
                    {
                        CollaborationFolderTemplateDetail itemContent = breadcrumbitem.Tag as CollaborationFolderTemplateDetail;

                        if (itemContent != null)
                        {
                            e.Path = itemContent.Path;
                        }

                    }

                }
                else if (BreadcrumbConvertItemTargetType.TrailPath == e.TargetType)
                {
                    List<object> breadcrumbList = new List<object>();

                    var root = (BreadcrumbItem)e.RootItem;

                    breadcrumbList.Add(e.Item);

                    var item = e.Item;

                    // Reference comparison with the root. The walk also stops at an item that is
                    // not a BreadcrumbItem or has no folder detail in its Tag, so a broken link
                    // gives a short trail instead of an endless loop.
                    while (item != e.RootItem)
                    {
                        BreadcrumbItem breadcrumbitem = item as BreadcrumbItem;
                        if (breadcrumbitem == null) break;
                        CollaborationFolderTemplateDetail itemContent = breadcrumbitem.Tag as CollaborationFolderTemplateDetail;

                        if (itemContent == null) break;

                        item = itemContent.ParentItem;
                        breadcrumbList.Add(item);
                    }
                    breadcrumbList.Reverse();

                    e.Trail = breadcrumbList;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reuses the existing root item or creates one, empties it, and tags it with a detail
        /// whose GUID is empty and whose Path is the portal name. Top-level folders are the details
        /// whose parent GUID is empty; each gets the path portal\name, a ParentItem link to the
        /// root, and then its subtree. Example: portal "P1" with folder "Tax" holding "Returns"
        /// gives "P1\Tax" and "P1\Tax\Returns". The selection ends on the matched folder, or on the
        /// root when there is no match.
        /// </summary>
        private void PopulateFolders(string clientName, CollaborationFolderTemplate folder, ref Breadcrumb folderBreadCrumb, System.Guid defaultFolderGuid, ref string selectedPath, ref BreadcrumbItem selectedItem)
        {
            if (folderBreadCrumb.RootItem == null)
            {
                folderBreadCrumb.RootItem = new BreadcrumbItem();
            }

            // Cleared before the children are rebuilt so the breadcrumb does not hold an item that
            // is about to be removed.
            folderBreadCrumb.SelectedItem = null;

            BreadcrumbItem root = folderBreadCrumb.RootItem as BreadcrumbItem;

            root.Items.Clear();

            root.Tag = new CollaborationFolderTemplateDetail()
            {
                CollaborationFolderTemplateDetailGUID = System.Guid.Empty,
                Name = clientName,
                ParentItem = null,
                Path = clientName
            };

            root.PathEntry = clientName;
            root.Header = clientName;
            // The portal icon is loaded from the controls resource assembly by a pack URI.
            root.ImageSource = BitmapFrame.Create(new Uri("pack://application:,,,/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/portal_16.png"));

            BreadcrumbItem item = null;

            List<CollaborationFolderTemplateDetail> folders = folder.collaborationFolderTemplateDetails.Where
                (folderTemplateDetail => folderTemplateDetail.ParentFolderTemplateDetailGUID == System.Guid.Empty).ToList();

            string path = string.Empty;
            foreach (var folderDetail in folders)
            {
                item = new BreadcrumbItem();
                item.Tag = folderDetail;
                item.PathEntry = folderDetail.Name;
                item.Header = folderDetail.Name;
                item.ImageSource = BitmapFrame.Create(new Uri("pack://application:,,,/Melrilix.Portal.UI.Common;component/" + GetFolderImages(folderDetail.FolderColorID)));
                path = clientName + "\\" + folderDetail.Name;
                folderDetail.Path = path;
                // These ParentItem links are what the TrailPath walk in
                // folderBreadCrumb_ConvertItem follows back to the root.
                folderDetail.ParentItem = root;
                // An empty default GUID never matches, so no folder is chosen and the root is
                // selected.
                if (defaultFolderGuid != System.Guid.Empty && defaultFolderGuid == folderDetail.CollaborationFolderTemplateDetailGUID)
                {
                    selectedPath = path;
                    selectedItem = item;
                }

                PopulateChildFolders(item, folderDetail, folder.collaborationFolderTemplateDetails, ref folderBreadCrumb, defaultFolderGuid, path, ref selectedPath, ref selectedItem);

                root.Items.Add(item);
            }

            if (selectedItem != null)
            {
                folderBreadCrumb.SelectedItem = selectedItem;
            }

            if (selectedItem == null)
            {
                folderBreadCrumb.SelectedItem = root;
            }
        }

        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        private static void PopulateChildFolders(BreadcrumbItem parentItem, CollaborationFolderTemplateDetail folder, CollaborationFolderTemplateDetailList folders, ref Breadcrumb folderBreadCrumb, System.Guid defaultFolderGuid, string parentFolderPath, ref string selectedPath, ref BreadcrumbItem selectedItem)
        {
            Guid folderguid = folder.CollaborationFolderTemplateDetailGUID;
            var childFolders = folders.Where(folderDetail => folderDetail.ParentFolderTemplateDetailGUID == folderguid);

            BreadcrumbItem item = null;
            string path = string.Empty;

            foreach (var folderDetail in childFolders)
            {
                item = new BreadcrumbItem();
                item.Tag = folderDetail;
                item.PathEntry = folderDetail.Name;
                item.Header = folderDetail.Name;
                item.ImageSource = BitmapFrame.Create(new Uri("pack://application:,,,/Melrilix.Portal.UI.Common;component/" + GetFolderImages(folderDetail.FolderColorID)));
                path = parentFolderPath + "\\" + folderDetail.Name;
                folderDetail.Path = path;
                folderDetail.ParentItem = parentItem;
                // The child is attached before its own subtree is built, so items keep the order
                // of the detail list.
                parentItem.Items.Add(item);
                // Later matches overwrite earlier ones, so the last match in depth-first order is
                // selected.
                if (defaultFolderGuid != System.Guid.Empty && defaultFolderGuid == folderDetail.CollaborationFolderTemplateDetailGUID)
                {
                    selectedPath = path;
                    selectedItem = item;
                }
                PopulateChildFolders(item, folderDetail, folders, ref folderBreadCrumb, defaultFolderGuid, path, ref selectedPath, ref selectedItem);
            }
        }

        /// <summary>
        /// Maps a folder colour ID to an icon path relative to the Melrilix.Portal.UI.Common
        /// assembly; for example Blue gives "Icons/folder_blue_16.png". Any ID not listed,
        /// including undefined ones, falls back to the green icon.
        /// </summary>
        private static string GetFolderImages(int folderColorID)
        {
            switch (folderColorID)
            {
                case (int)FolderColors.DefaultColor:
                    return "Icons/folder_16.png";
                case (int)FolderColors.Black:
                    return "Icons/folder_black_16.png";
                case (int)FolderColors.Blue:
                    return "Icons/folder_blue_16.png";
                case (int)FolderColors.Brown:
                    return "Icons/folder_brown_16.png";
                case (int)FolderColors.Cyan:
                    return "Icons/folder_cyan_16.png";
                case (int)FolderColors.DarkBlue:
                    return "Icons/folder_darkblue_16.png";
                case (int)FolderColors.DarkGreen:
                    return "Icons/folder_darkgreen_16.png";
                case (int)FolderColors.Gray:
                    return "Icons/folder_gray_16.png";
                case (int)FolderColors.LightGray:
                    return "Icons/folder_lightgray_16.png";
                case (int)FolderColors.LimeGreen:
                    return "Icons/folder_limegreen_16.png";
                case (int)FolderColors.Maroon:
                    return "Icons/folder_maroon_16.png";
                case (int)FolderColors.Pink:
                    return "Icons/folder_pink_16.png";
                case (int)FolderColors.Purple:
                    return "Icons/folder_purple_16.png";
                case (int)FolderColors.Red:
                    return "Icons/folder_red_16.png";
                case (int)FolderColors.Teal:
                    return "Icons/folder_teal_16.png";
                case (int)FolderColors.Orange:
                    return "Icons/folder_orange_16.png";
            }
            return "Icons/folder_green_16.png";
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void _refreshFileSizeTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!RefreshTimerIsProcessing)
            {
                RefreshTimerIsProcessing = true;

                try
                {
                    var uploadList = _uploadingFiles.Where(x => x.TransferState == FileUploadProgress.STATUS_UPLOADING).ToList();

                    if (uploadList.Count > 0)
                    {
                        // This call is to refresh the File position, this is Required since the DataGrid loses its layout on the Wait screen displayed on Window Minimize.
                        this.Dispatcher.Invoke(() => uploadList.ForEach(y => y.UpdateFilePosition()));
                    }
                }
                catch (Exception exception)
                {
                    ExceptionHelper.Handle(exception);
                }
                finally
                {
                    RefreshTimerIsProcessing = false;
                }
            }
        }

        #endregion

        #region Events

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void btnApplyToSelected_Click(object sender, RoutedEventArgs e)
        {
            if (!ValidationHelper.Validate(this))
            {
                return;
            }

            try
            {
                this.gridDocuments.ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);

                bool hasPortalEditMode = false;
                bool hasRetenionPeriod = false;
                bool hasRetentionValue = false;
                bool hasPortal = false;

                PeriodType selectedPeriodType = PeriodType.Days;

                System.Guid folderGuid = System.Guid.Empty;
                string folderName = null;
                string portalReadOnly = "F";

                ManagePortalInformation selectedPortal = this.cmbPortal.SelectedItem as ManagePortalInformation;

                // The selector entry with PortalIntID -1 counts as no portal, so the selected rows
                // keep their current portal and folder.
                if (selectedPortal != null && selectedPortal.PortalIntID != -1)
                {
                    hasPortal = true;
                    // The breadcrumb has a selection at this point because PopulateFolders ends by
                    // selecting either the matched folder or the root. The root's detail carries
                    // an empty GUID, so choosing the root clears FolderName below.
                    CollaborationFolderTemplateDetail folderData = (this.folderBreadCrumb.SelectedItem as BreadcrumbItem).Tag as CollaborationFolderTemplateDetail;
                    folderGuid = folderData.CollaborationFolderTemplateDetailGUID;
                    folderName = folderData.Name;
                }

                if (this.txtFileRetention.Text.Trim() != string.Empty)
                {
                    hasRetentionValue = true;
                }

                switch ((this.cmbFileRetention.SelectedItem as ComboBoxItem).Tag as string)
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

                switch ((this.cmbPortalEditmode.SelectedItem as ComboBoxItem).Tag as string)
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

                _controller.MetadataToPublish.Where(c => c.IsSelected).ForEach(
                    document =>
                    {
                        if (hasPortal)
                        {
                            document.PortalIntID = selectedPortal.PortalIntID;
                            document.PortalName = selectedPortal.PortalName;
                            document.FolderGuid = folderGuid;
                            document.FolderName = folderGuid == System.Guid.Empty ? string.Empty : folderName;
                            // Choosing a portal here clears the need for elevation and marks it
                            // resolved, so these rows are later validated and uploaded through the
                            // normal presenter.
                            document.IsPremissionElevationNeeded = false;
                            document.IsPremissionElevationResolved = true;
                        }
                        if (hasRetenionPeriod)
                        {
                            document.RetentionPeriod = selectedPeriodType;
                        }
                        if (hasRetentionValue)
                        {
                            // The text was checked by txtFileRetentionNumber_Validate to fit
                            // 0..32767, so this conversion succeeds.
                            document.RetentionValue = Convert.ToInt32(this.txtFileRetention.Text, CultureInfo.CurrentCulture);
                        }
                        if (hasPortalEditMode)
                        {
                            document.ReadOnlyModeFlg = portalReadOnly;
                        }
                        document.Keyword = txtKeywords.Text;
                        // A non-zero value sets the expiry from the current time: Weeks with value
                        // 3 gives now plus 21 days, Months with 2 gives now plus two calendar
                        // months. With a value of 0 the row keeps whatever ExpiryDate it had; the
                        // publish loop clears it in that case.
                        if (document.RetentionValue != 0)
                        {
                            switch (document.RetentionPeriod)
                            {
                                case PeriodType.Days:
                                    document.ExpiryDate = DateTime.Now.AddDays(document.RetentionValue);
                                    break;
                                case PeriodType.Weeks:
                                    document.ExpiryDate = DateTime.Now.AddDays(document.RetentionValue * 7);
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
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        /// <summary>
        /// Stops the factory's timer before closing through the same Closing checks.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            _factory.DisposeTimer();
            Close();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void btnRemoveSelectedFiles_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (var document in _controller.MetadataToPublish.Where(c => c.IsSelected).ToList())
                {
                    _controller.MetadataToPublish.Remove(document);
                    try
                    {
                        File.Delete(document.FilePath);
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void btnClearCompleted_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (var file in _uploadingFiles.Where(c => c.TransferState == FileUploadProgress.STATUS_COMPLETED).ToList())
                {
                    _uploadingFiles.Remove(file);
                    try
                    {
                        File.Delete(file.FileInfo.FilePath);
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void btnRemoveSelectedFilesUploadingList_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (var file in lbxFileUploads.SelectedItems.Cast<UploadFile>().ToList())
                {
                    _uploadingFiles.Remove(file);
                   
                    try
                    {
                        File.Delete(file.FileInfo.FilePath);
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void imgbtnProgress_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var file = ((Control)sender).DataContext as UploadFile;

                if (file != null)
                {
                    this._uploadingFiles.Remove(file);
                    _controller.MetadataToPublish.Add(file.FileInfo);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void btnPublishSelectedFiles_Click(object sender, RoutedEventArgs e)
        {
            if (!this.expndrFileUploadProgress.IsExpanded)
            {
                this.expndrFileUploadProgress.IsExpanded = true;
            }

            try
            {
                this.gridDocuments.ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);

                // The name check covers every visible record, selected or not; the first empty
                // name is put into edit mode and stops the publish.
                foreach (var viewableRecord in this.gridDocuments.ViewableRecords)
                {
                    Infragistics.Windows.DataPresenter.DataRecord dr = (Infragistics.Windows.DataPresenter.DataRecord)viewableRecord;

                    if (string.IsNullOrEmpty((string)dr.Cells["Name"].Value))
                    {
                        this.gridDocuments.ActiveCell = dr.Cells["Name"];
                        this.gridDocuments.ExecuteCommand(DataPresenterCommands.StartEditMode);
                        MELRILIX.CommonUIFramework.Controls.GALDALINMessageBox.Show(UIResource.SDKCore_Msg_BPVPortalfilenameisinvalid, MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.Error);
                        return;
                    }
                }
                StringBuilder sb = new StringBuilder();
                _controller.MetadataToPublish.Where(x => x.IsSelected).ForEach(x =>
                {
                    // PortalIntID 0 means no portal has been assigned; every such selected row is
                    // named in one warning under the heading line inserted below.
                    if (x.PortalIntID == 0)
                    {
                        sb.AppendLine(x.Name);
                    }
                }
                );
                if (sb.Length > 0)
                {
                    this.ActivateForm();
                    sb.Insert(0, UIResource.SDKCore_Msg_BPVPortalisarequiredfieldPleaseselectaportalfor + Environment.NewLine + Environment.NewLine);
                    MELRILIX.CommonUIFramework.Controls.GALDALINMessageBox.Show(sb.ToString(), MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.Warning);
                    return;
                }

                if (IsMappingModified())
                {
                    MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxResult result;
                    if (isMappingmodifiedforExistingportals)
                    {
                        result = MELRILIX.CommonUIFramework.Controls.GALDALINMessageBox.Show(MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.Confirm, UIResource.SDKCore_Msg_BPVBatchPublishtoPortal, UIResource.SDKCore_Msg_BPVPublishingthisfilewillbreakthecurrentassociation, string.Empty, MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxImage.Warning, false, 1);
                    }
                    else
                    {
                        result = MELRILIX.CommonUIFramework.Controls.GALDALINMessageBox.Show(MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.Confirm, UIResource.SDKCore_Msg_BPVBatchPublishtoPortal, UIResource.SDKCore_Msg_BPVPublishingthisfilewilloverwritethecurrentassociation, UIResource.SDKCore_Msg_BPVDoyouwanttocontinue, MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxImage.Warning, false, 1);
                    }
                    if (result != MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxResult.Yes)
                    {
                        return;
                    }
                }

                // Rows already resolved are not asked again; only an unresolved selected row
                // brings up the elevated login.
                if (_controller.MetadataToPublish.Where(y => y.IsSelected).Any(y => !y.IsPremissionElevationResolved))
                {
                    CheckForElevatedPermissions();
                }

                _duplicateFiles = new UploadFileList();

                // Every pending row, selected or not, gets a new FileGUID before the email data
                // and the duplicate loop read it, since both match rows by this GUID.
                _controller.MetadataToPublish.ForEach(x =>
                    {
                        x.FileGUID = Guid.NewGuid();
                        x.FirmIntID = LoginInfo.User.FirmIntID;
                    });

                List<EmailData> emaildata = new List<EmailData>();
                // The email batch includes all selected rows, including any that the loop below
                // skips because elevation is still unresolved.
                _controller.MetadataToPublish.ForEach(x =>
                    {
                        if (x.IsSelected)
                            emaildata.Add(new EmailData
                            {
                                FileGuid = x.FileGUID,
                                FileName = x.Name,
                                FirmIntID = x.FirmIntID,
                                FolderGuid = x.FolderGuid,
                                FolderPath = x.FolderPathString,
                                PortalIntID = x.PortalIntID,
                                UserID = LoginInfo.User.UserID,
                                UploadCompleted = false
                            });

                    });

                BatchEmailHelper.AddBatch(emaildata);

                // Index loop because rows are removed while walking; stepping i back after
                // RemoveAt keeps the next row from being skipped.
                for (int i = 0; i < _controller.MetadataToPublish.Count; i++)
                {
                    var document = _controller.MetadataToPublish[i];

                    if (document.IsSelected && document.IsPremissionElevationResolved)
                    {
                        // The "C" area is also what HasOverwritePermission reads to choose the
                        // client-administrator overwrite permission for users who are not
                        // internal.
                        document.FileArea = "C";
                        document.SourceFileName = document.Name;
                        // "P" is the default source code; the three listed source systems replace
                        // it with their own letters, and any other system keeps "P".
                        document.Source = "P";

                        if (_controller.PublishInput.General != null)
                        {
                            if (_controller.PublishInput.General.SourceProcessorSystemID == SystemId.Gateway)
                            {
                                document.Source = "G";
                            }
                            else if (_controller.PublishInput.General.SourceProcessorSystemID == SystemId.Onesource)
                            {
                                document.Source = "N";
                            }
                            else if (_controller.PublishInput.General.SourceProcessorSystemID == SystemId.Prosystem)
                            {
                                document.Source = "W";
                            }
                        }

                        // Expiry is computed again from the current time at publish. Unlike the
                        // apply button, a retention value of 0 here clears ExpiryDate.
                        if (document.RetentionValue != 0)
                        {
                            switch (document.RetentionPeriod)
                            {
                                case PeriodType.Days:
                                    document.ExpiryDate = DateTime.Now.AddDays(document.RetentionValue);
                                    break;
                                case PeriodType.Weeks:
                                    document.ExpiryDate = DateTime.Now.AddDays(document.RetentionValue * 7);
                                    break;
                                case PeriodType.Months:
                                    document.ExpiryDate = DateTime.Now.AddMonths(document.RetentionValue);
                                    break;
                                case PeriodType.Years:
                                    document.ExpiryDate = DateTime.Now.AddYears(document.RetentionValue);
                                    break;
                            }
                        }
                        else
                        {
                            document.ExpiryDate = null;
                        }

                        bool isDuplicate;
                        // ValidateFile queues the upload itself for a clean row and puts an error
                        // row in the progress list; both are not duplicates and leave the pending
                        // list here, while duplicates stay for the dialog.
                        ValidateFile(document, out isDuplicate);

                        if (!isDuplicate)
                        {
                            _controller.MetadataToPublish.RemoveAt(i--);
                        }
                    }
                }
                // Also called when no duplicates were found; the loop then does nothing.
                ProcessDuplicateFiles();
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ProcessDuplicateFiles()
        {
            while (_duplicateFiles.Count > 0)
            {
                ActivateForm();

                // A separate list, so the dialog sees only the rows that need a choice.
                var duplicatesByUploadType = _duplicateFiles.Where(c => c.FileInfo.Overwrite == false).ToBindingList();
                _duplicateFiles.Where(c => c.FileInfo.Overwrite == true).ForEach(c =>
                {
                    c.SelectedDuplicateFileOption = FileUploadActions.Overwrite;
                    c.UploadType = FileUploadType.Overwrite;
                    c.OverwriteOrAppendFile = c.DuplicateFileList[0];

                });

                if (duplicatesByUploadType.Count > 0)
                {
                    DuplicateFileDialog duplicateFileDialog = new DuplicateFileDialog(duplicatesByUploadType);
                    duplicateFileDialog.ShowDialog();
                }

                List<EmailData> emaildata = new List<EmailData>();
                _duplicateFiles.ForEach(x =>
                {
                    if (x.SelectedDuplicateFileOption == FileUploadActions.Rename || x.SelectedDuplicateFileOption == FileUploadActions.Ignore)
                        emaildata.Add(new EmailData
                        {
                            FileGuid = x.FileInfo.FileGUID,
                            FileName = x.FileInfo.Name,
                            FirmIntID = x.FileInfo.FirmIntID,
                            FolderGuid = x.FileInfo.FolderGuid,
                            FolderPath = x.FileInfo.FolderPathString,
                            PortalIntID = x.FileInfo.PortalIntID,
                            UserID = LoginInfo.User.UserID,
                            UploadCompleted = false
                        });

                });

                BatchEmailHelper.AddBatch(emaildata);
                
                // The loop has no step clause: each branch that removes a row sets i back by one
                // and the i++ at the end cancels that out, so the same index is checked again.
                for (int i = 0; i < _duplicateFiles.Count; )
                {
                    if (_duplicateFiles[i].SelectedDuplicateFileOption == FileUploadActions.Cancel)
                    {
                        // The pending row is found by the FileGUID set in the publish handler;
                        // when none matches only the duplicate entry and its file are dropped.
                        var file = _controller.MetadataToPublish.SingleOrDefault(m => m.FileGUID == _duplicateFiles[i].FileInfo.FileGUID);
                        if (file != null)
                        {
                            _controller.MetadataToPublish.Remove(file);

                        }
                        try
                        {
                            File.Delete(_duplicateFiles[i].FileInfo.FilePath);
                        }
                        catch { }
                        _duplicateFiles.RemoveAt(i--); // remove the duplicated file which is cancelled/ignored
                    }
                    else
                    {
                        // Cleared so that Validate reports a fresh duplicate check for the chosen
                        // action.
                        _duplicateFiles[i].IsDuplicate = false;
                        var uploadinfo = Validate(_duplicateFiles[i]);

                        if (!uploadinfo.IsDuplicate)
                        {
                            _duplicateFiles.RemoveAt(i--);

                            var file = _controller.MetadataToPublish.SingleOrDefault(m => m.FileGUID == uploadinfo.FileInfo.FileGUID);

                            if (file != null)
                            {
                                _controller.MetadataToPublish.Remove(file); // remove the metadata from main collection

                            }
                        }

                    }
                    i++;

                }

            }
        }

        /// <summary>
        /// Shows the window when it is hidden or collapsed, for example before an error row or a
        /// dialog has to be seen. Clearing the automatic flag stops UploadPortalFile from closing
        /// the window on its own afterwards.
        /// </summary>
        private void ActivateForm()
        {
            if (this.Visibility != Visibility.Visible)
            {
                if (_uploadStartedAutomatically)
                {
                    _uploadStartedAutomatically = false;
                }

                Show();
            }
        }

        /// <summary>
        /// Returns false at once when no batch client application is set. Otherwise it looks up the
        /// integrations for the firm, application and every known portal, and checks each selected
        /// row that has a job GUID. With no integration for the row's portal, a captured mapping
        /// with a non-zero ID counts as a change to an existing portal; with one, a captured
        /// mapping whose ID differs counts as a change. The first change found ends the search.
        /// </summary>
        private bool IsMappingModified()
        {
            bool result = false;
            isMappingmodifiedforExistingportals = false;
            if (this._controller.CurrentBatchClientApplicationIntID == null) { return false; }
            string key;
            BatchClientIntegration integration;
            var integrationResult = this._presenter.SearchBatchClientIntegration(
                _controller.LoginResponse.User.FirmIntID,
                this._controller.CurrentBatchClientApplicationIntID.Value,
                this._controller.AllPortals.Select(c => c.PortalIntID).ToBindingList<long>());

            // The rows are keyed by JobInGuid, so ToDictionary throws if two selected rows share a
            // job GUID.
            foreach (var item in _controller.MetadataToPublish.Where(x => x.IsSelected && x.JobInGuid != System.Guid.Empty).ToDictionary(c => c.JobInGuid, d => d.PortalIntID))
            {
                var selectedBatchIntegration = integrationResult.SingleOrDefault(c => c.PortalIntID == item.Value);
                key = this._controller.JobDetails[item.Key].JobIn.GetKey();
                if (selectedBatchIntegration == null)
                {
                    //batch Integration capture doesn't have the  previous Portal Intid       
                    if (_controller.mappingSearchResult.TryGetValue(key, out integration) && integration.BatchClientIntegrationIntID != 0)
                    {

                        this.isMappingmodifiedforExistingportals = true;
                        result = true;
                        break;
                    }

                }
                else if (_controller.mappingSearchResult.TryGetValue(key, out integration) && integration.BatchClientIntegrationIntID != selectedBatchIntegration.BatchClientIntegrationIntID)
                {
                    result = true;
                    break;
                }
            }


            return result;
        }

        /// <summary>
        /// Wraps one file in an UploadInformation, marks it preparing and validates it through the
        /// elevated presenter when the row needs elevation, or the normal presenter otherwise. The
        /// file size is then read from the local file, which throws if the file is gone. An error
        /// shows the window and adds the row to the progress list in error state; a clean result is
        /// added to the list and uploaded in the background. A duplicate is only returned, leaving
        /// the decision to the caller.
        /// </summary>
        private UploadFile Validate(UploadFile uploadFile)
        {

            var uploadFileList = new Melrilix.Galdalin.Portal.Services.PortalDocument.UploadFileList();
            uploadFileList.Add(uploadFile);

            var uploadInfo = new UploadInformation
            {
                UploadFileList = uploadFileList,
                UploadAction = CurrentUploadAction.Nothing
            };


            uploadInfo.UploadFileList[0].TransferState = FileUploadProgress.STATUS_PREPARING;

            if (uploadInfo.UploadFileList[0].FileInfo.IsPremissionElevationNeeded)
            {
                uploadInfo = _elevatedPermissionPresenter.ValidateMetadata(uploadInfo);
            }
            else
            {
                uploadInfo = _presenter.ValidateMetadata(uploadInfo);

            }

            uploadInfo.UploadFileList[0].FileInfo.FileSize = new System.IO.FileInfo(uploadFile.FileInfo.FilePath).Length;

            if (uploadInfo.UploadFileList[0].HasError)
            {
                ActivateForm();
                this._uploadingFiles.Add(uploadInfo.UploadFileList[0]);
                uploadInfo.UploadFileList[0].TransferState = FileUploadProgress.STATUS_ERROR;
                // The message shown comes from the service resource lookup keyed by the error
                // description the presenter returned.
                uploadInfo.UploadFileList[0].ErrorMessage = MELRILIX.Nextgen.Portal.Service.Resource.ServiceMessageProvider.GetString(uploadInfo.UploadFileList[0].ErrorDescription);
            }
            else if (!uploadInfo.UploadFileList[0].IsDuplicate)
            {
                this._uploadingFiles.Add(uploadInfo.UploadFileList[0]);
                // The same UploadInformation goes to UploadPortalFile on a thread-pool thread, so
                // the progress row and the upload share one object.
                ThreadPool.QueueUserWorkItem(UploadPortalFile, uploadInfo);
            }

            return uploadInfo.UploadFileList[0];
        }

        /// <summary>
        /// Builds a fresh UploadFile in the Initialised state around the metadata and validates it.
        /// A duplicate is added to _duplicateFiles with the same choice rules as silent mode; here
        /// FileArea is already "C", which decides the overwrite permission for users who are not
        /// internal.
        /// </summary>
        private void ValidateFile(Metadata fileInfo, out bool isDuplicate)
        {
            isDuplicate = false;
            UploadFile uploadFile = new UploadFile { FileInfo = fileInfo, DuplicateFileList = null, ErrorDescription = string.Empty, HasError = false, IsDuplicate = false, OverwriteOrAppendFile = null, UploadType = FileUploadType.Initialised };

            uploadFile = Validate(uploadFile);


            if (uploadFile.IsDuplicate)
            {
                isDuplicate = true;
                _duplicateFiles.Add(uploadFile);
                var duplicateFileOptions = new BindingList<UploadOptions>();
                uploadFile.DuplicateFileOptions = duplicateFileOptions;

                if (uploadFile.DuplicateFileList[0].FileStatus == "I" &&
                    uploadFile.FileInfo.FileStatus != "D")
                {
                    if (Path.GetExtension(uploadFile.FileInfo.Name).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        duplicateFileOptions.Add(new UploadOptions() { UploadType = FileUploadActions.AppendExistingToNew, UploadDescription = "Append existing to new" });
                        duplicateFileOptions.Add(new UploadOptions() { UploadType = FileUploadActions.Append, UploadDescription = "Append new to existing" });
                    }

                    _permissions = _presenter.GetPermissionsFortheCurrentUser(false);
                    if (HasOverwritePermission(uploadFile.FileInfo.PortalIntID, uploadFile.FileInfo.FileArea))
                    {
                        duplicateFileOptions.Add(new UploadOptions() { UploadType = FileUploadActions.Overwrite, UploadDescription = "Overwrite" });
                    }
                }
                duplicateFileOptions.Add(new UploadOptions() { UploadType = FileUploadActions.Ignore, UploadDescription = "Ignore" });
                duplicateFileOptions.Add(new UploadOptions() { UploadType = FileUploadActions.Rename, UploadDescription = "Rename" });
                duplicateFileOptions.Add(new UploadOptions() { UploadType = FileUploadActions.Cancel, UploadDescription = "Cancel" });
            }
        }

        /// <summary>
        /// Internal users are checked against the internal-area overwrite permission whatever the
        /// area; others use the client-administrator permission for area "C" and the external-area
        /// permission otherwise. Only an entry for this portal with Edit set allows overwrite.
        /// _permissions must already be loaded, which both callers do just before the call.
        /// </summary>
        private bool HasOverwritePermission(long portalIntID, string fileArea)
        {
            SecurityGroupPermission permission = null;
            if (LoginInfo.User.UserArea == UserArea.InternalUser)
            {
                permission = _permissions.Where(p => p.ModuleCode == (int)SecurityModule.OverwriteFilesintheInternalUserArea && p.PortalIntID == portalIntID).SingleOrDefault();
            }
            else if (fileArea == "C")
            {
                permission = _permissions.Where(p => p.ModuleCode == (int)SecurityModule.OverwriteFilesintheClientAdministratorArea && p.PortalIntID == portalIntID).SingleOrDefault();
            }
            else
            {
                permission = _permissions.Where(p => p.ModuleCode == (int)SecurityModule.OverwriteFilesintheExternalUserArea && p.PortalIntID == portalIntID).SingleOrDefault();
            }

            if (permission != null && permission.Edit)
            {
                return true;
            }
            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void UploadPortalFile(Object upInformation)
        {
            var upInfo = (UploadInformation)upInformation;
            try
            {

                _refreshFileSizeTimer.Enabled = true;

                if (upInfo.UploadFileList[0].FileInfo.IsPremissionElevationNeeded)
                {
                    _elevatedPermissionPresenter.UploadToPortal(upInfo, null, false);
                }
                else
                {
                    _presenter.UploadToPortal(upInfo, null, false);
                }

                if (upInfo.UploadFileList[0].FileInfo.JobInGuid != System.Guid.Empty)
                {
                    //-- Update Job Details on success.
                    BatchPublishController.JobDetail jobDetail = this._controller.JobDetails[upInfo.UploadFileList[0].FileInfo.JobInGuid];

                    jobDetail.JobOut.ReturnStatus = PublishStatus.Success;
                    jobDetail.JobOut.ErrorDescription = null;
                    jobDetail.JobOut.ErrorNumber = null;

                    //Update Mapping to capture
                    try
                    {
                        this._controller.UpdateMapping(jobDetail.JobIn, upInfo.UploadFileList[0].FileInfo.PortalIntID);
                    }
                    catch (Exception exception)
                    {
                        jobDetail.JobOut.ErrorDescription = BatchPublishErrorCodes.UpdateMappingFailed.GetMessageDescription() + "\n\n" + exception.Message;
                        jobDetail.JobOut.ErrorNumber = ((int)BatchPublishErrorCodes.UpdateMappingFailed).ToString(CultureInfo.CurrentCulture);
                    }
                }
                if (_uploadStartedAutomatically && _controller.MetadataToPublish.Count == 0)
                {
                    if (_uploadingFiles.All(c => c.TransferState == FileUploadProgress.STATUS_COMPLETED))
                    {
                        // At this point no row is uploading or pending, so the Closing handler
                        // lets the close go ahead.
                        this.Dispatcher.Invoke(() => Close());
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure marks the job failed with error number "0" and the exception text; the
                // progress row is then updated on the UI thread, because WPF-bound state may be
                // changed only there.
                if (upInfo.UploadFileList[0].FileInfo.JobInGuid != System.Guid.Empty)
                {
                    var jobOut = _controller.JobDetails[upInfo.UploadFileList[0].FileInfo.JobInGuid].JobOut;
                    jobOut.ErrorDescription = ex.Message;
                    jobOut.ErrorNumber = 0.ToString(CultureInfo.CurrentCulture);
                    jobOut.ReturnStatus = PublishStatus.Failed;
                }
                this.Dispatcher.Invoke(() =>
                    {
                        ActivateForm();
                        upInfo.UploadFileList[0].TransferState = FileUploadProgress.STATUS_ERROR;
                        upInfo.UploadFileList[0].ErrorMessage = MELRILIX.Nextgen.Portal.Service.Resource.ServiceMessageProvider.GetString(ex.Message);
                    });
            }
        }

        #endregion

        #region Checkbox related

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void galdalinChkBoxSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_skipCheckBoxEvent) return;

                bool checkValue = ((GALDALINCheckBox)sender).IsChecked.Value;

                foreach (var fileInfo in _controller.MetadataToPublish)
                {
                    // Only rows whose value differs are set, so rows already in the right state
                    // raise no change notification.
                    if (fileInfo.IsSelected != checkValue)
                    {
                        fileInfo.IsSelected = checkValue;
                    }

                }
                if (_controller.MetadataToPublish.Count(x => x.IsSelected) == 1)
                    this.btnCopyToMultiplePortals.IsEnabled = true;
                else
                    this.btnCopyToMultiplePortals.IsEnabled = false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void gridDocuments_CellChanged(object sender, CellChangedEventArgs e)
        {
            try
            {
                if (e.Cell.Field.Name == "IsSelected")
                {
                    this.gridDocuments.ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);
                    // Setting IsSelectAll through the two-way binding raises Checked or Unchecked
                    // on the header box. Without this guard, unticking one row would untick every
                    // row through galdalinChkBoxSelectAll_Checked.
                    _skipCheckBoxEvent = true;
                    _headerCheckBoxInfo.IsSelectAll = _controller.MetadataToPublish.All(c => c.IsSelected);
                    _skipCheckBoxEvent = false;
                    if (_controller.MetadataToPublish.Count(x => x.IsSelected) == 1)
                        this.btnCopyToMultiplePortals.IsEnabled = true;
                    else
                        this.btnCopyToMultiplePortals.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        #endregion

        #region Interface Methods

        /// <summary>
        /// Keeps the local file's extension on renamed documents. Example with a local "x.pdf":
        /// typing "report" gives an empty extension that differs from ".pdf", so the name becomes
        /// "report.pdf"; typing "report.docx" becomes "report.docx.pdf"; "REPORT.PDF" is kept
        /// because the comparison ignores case. A null editor value gives a null extension and is
        /// left alone.
        /// </summary>
        private void gridDocuments_EditModeEnding(object sender, EditModeEndingEventArgs e)
        {
            if (e.Cell.Field.Name.Equals("Name", StringComparison.OrdinalIgnoreCase))
            {
                var extension = Path.GetExtension(e.Editor.Value as string);
                var origextn = Path.GetExtension((e.Cell.Record.DataItem as Metadata).FilePath);
                if (extension != null && !extension.Equals(origextn, StringComparison.OrdinalIgnoreCase))
                {
                    e.Editor.Value = (e.Editor.Value as string) + origextn;
                }
            }
        }

        #endregion

        /// <summary>
        /// After a portal is created the controller is initialised again and the selector reloaded;
        /// selecting index 0 rebuilds the breadcrumb for the first portal.
        /// </summary>
        private void btnAddPortal_Click(object sender, RoutedEventArgs e)
        {
            CreatePortal createPortal = new CreatePortal(_factory, LoginInfo);
            createPortal.Owner = this;
            var result = createPortal.ShowDialog();
            if (result == true)
            {
                _controller.Intitialize();
                //clients
                this.cmbPortal.ItemsSource = this._controller.AllPortals.OrderBy(x => x.PortalName);
                this.cmbPortal.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Uses the last selected row, which is the only one when the button is enabled. For each
        /// portal chosen in the dialog it copies the local file to a new GUID-named file in the
        /// same folder, so every copy owns its file and removing or cancelling one does not delete
        /// another's. Each copy is selected, read-only "T", at the portal root with no folder, and
        /// flagged CopyToMultiple. A failing File.Copy is not caught here.
        /// </summary>
        private void btnCopyToMultiplePortals_Click(object sender, RoutedEventArgs e)
        {
            Metadata selectedData = null;
            foreach (var document in _controller.MetadataToPublish)
            {
                if (document.IsSelected)
                {
                    selectedData = document;
                }
            }
            if (selectedData != null)
            {
                CopyToMultiple dlg = new CopyToMultiple(this.LoginInfo.User, _factory, selectedData.Name);
                dlg.ShowDialog();

                if (!dlg.IsCancelled)
                {
                    foreach (var document in dlg.SelectedPortals)
                    {
                        Metadata data = new Metadata();
                        data.IsSelected = true;
                        string path = selectedData.FilePath;

                        //add a copy of the file with a different uniques guid
                        string newPath = Path.Combine(Path.GetDirectoryName(path), Guid.NewGuid() + Path.GetExtension(path));

                        File.Copy(path, newPath);

                        data.FilePath = newPath;
                        // GetFileName keeps only the last part of the name, dropping any directory
                        // part.
                        data.Name = System.IO.Path.GetFileName(selectedData.Name);
                        data.ReadOnlyModeFlg = "T";
                        data.Overwrite = selectedData.Overwrite;
                        data.ClientGuid = System.Guid.Empty;
                        data.Comments = string.Empty;
                        data.PortalIntID = document.PortalIntID;
                        data.PortalName = document.PortalName;
                        data.FolderGuid = System.Guid.Empty;
                        data.CopyToMultiple = true;
                        _controller.MetadataToPublish.Add(data);

                    }
                }
            }

        }

        /// <summary>
        /// Activating a grid row moves the portal selector and breadcrumb to that row's portal and
        /// folder.
        /// </summary>
        private void gridDocuments_RecordActivated(object sender, RecordActivatedEventArgs e)
        {
            DataRecord rec = e.Record as DataRecord;

            if (rec != null)
            {
                Metadata data = (Metadata)rec.DataItem;

                this.SelectClient(data.PortalIntID, data.FolderGuid);
            }
        }

        /// <summary>
        /// Rows with PortalIntID 0 leave the selector as it is. Index 0 is set before the folder
        /// GUID is stored, so that first rebuild does not use the GUID; setting SelectedValue then
        /// raises the selection change that preselects the folder and resets the GUID.
        /// </summary>
        void SelectClient(long portalIntID, System.Guid folderGuid)
        {
            if (portalIntID != 0)
            {
                this.cmbPortal.SelectedIndex = 0;
                if (folderGuid != System.Guid.Empty)
                {
                    selectedFolderGuid = folderGuid;
                }
                this.cmbPortal.SelectedValue = portalIntID;
            }
        }

        #region IDispose Members

        /// <summary>
        /// Disposes the refresh timer if the Closing handler has not already done so; the null
        /// check lets both run in either order.
        /// </summary>
        public void Dispose()
        {
            if (_refreshFileSizeTimer != null)
            {
                _refreshFileSizeTimer.Dispose();
                _refreshFileSizeTimer = null;
            }
        }

        #endregion

    }
}
