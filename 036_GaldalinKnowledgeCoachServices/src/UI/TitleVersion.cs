/*
 * Shows title versions in a read-only grid, lets the user release or unrelease the selected
 * titles, and imports a new title package on a background worker. Import runs from btnAdd_Click,
 * which picks a file, disables the form and starts bgwAddTitle. DoWork then unzips the package
 * into the temp folder, reads KC.xml through GetTitleVersion, checks for a required base title and
 * a compatible content version, and runs a sync process. RunWorkerCompleted reloads the grid,
 * shows the result or error, and re-enables the form. After loading, clicking or refreshing, the
 * Release and Unrelease buttons follow the Status of the selected rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Zip;
using Galdalin.CommonControls;
using DevComponents.DotNetBar.Controls;

namespace Galdalin.KnowledgeCoach.Services.UI
{
    public partial class TitleVersion : Form
    {
        #region variables/properties
        /// <summary>
        /// Column-name constants are compared with each grid column's Name after Trim and ToUpper,
        /// so they must stay upper case. Columns generated from bound properties take the property
        /// name, so a property Year matches YEAR, and the added "image" column matches IMAGE.
        /// </summary>
        private const string colYear = "YEAR";
        private const string colName = "NAME";
        private const string colMELRILIXReleaseDate = "CCHRELEASEDATE";
        private const string colStatus = "STATUS";
        private const string colDateAdded = "DATECREATED";
        private const string colDateReleased = "DATERELEASED";
        private const string colImage = "IMAGE";
        /// <summary>
        /// Prefix of the exception message DoWork builds as prefix|base title name|title name.
        /// RunWorkerCompleted looks for this prefix and splits on '|' to fill its special message
        /// box, so the separator must not change on either side.
        /// </summary>
        private const string NoBaseTitle = "NOBASETITLEERROR";

        /// <summary>
        /// Bound to the grid on Load only. RefreshTitleGrid rebinds to
        /// ContentLibrary.GetTitleVersions() and does not write back here, so after a refresh this
        /// still holds the constructor's list.
        /// </summary>
        public List<BaseTitleVersionData> TitleVersionList { get; set; }
        public List<BaseTitleVersionData> SelectedDataList { get; set; }
        /// <summary>
        /// AuthAddRemove gates both Add Title and Unrelease Title, while AuthRelease gates only
        /// Release Title.
        /// </summary>
        public bool AuthAddRemove { get; set; }
        public bool AuthRelease { get; set; }
        public bool IsLicensedForTitle { get; set; }
        public string xmlListLicensedForTitle { get; set; }
        /// <summary>
        /// Used only as a factory. DoWork calls CreateSyncProcess on it to get a separate sync
        /// instance for each import.
        /// </summary>
        private ISyncServiceForKCTitleImport m_SyncServiceForKCTitleImport;
        #endregion

        #region constructor
        //constructor 
        public TitleVersion(List<BaseTitleVersionData> titleVersionList, bool bAuthAddRemove, bool bAuthRelease, 
            string strXmlListLicensedForTitle, ISyncServiceForKCTitleImport syncServicesForKCTitleImport)
        {
            // These are only stored here. Nothing reads them until the Load event, which runs
            // after the constructor.
            this.TitleVersionList = titleVersionList;
            this.AuthAddRemove = bAuthAddRemove;
            this.AuthRelease = bAuthRelease;
            this.xmlListLicensedForTitle = strXmlListLicensedForTitle;
            this.m_SyncServiceForKCTitleImport = syncServicesForKCTitleImport;


            // Must run before SetControlTextAndImage, which writes to the controls created here.
            // In the other order that method would hit null controls, trace the exception and
            // leave the designer texts.
            InitializeComponent();

            //Set Title and Images for the form
            SetControlTextAndImage();
        }
        #endregion


        /// <summary>
        /// Binds the constructor's list, builds the column layout, then sets the button state from
        /// the row that binding leaves selected.
        /// </summary>
        private void TitleVersion_Load(object sender, EventArgs e)
        {
            try
            {
                // Hidden until an import starts. btnAdd_Click shows it and RunWorkerCompleted
                // hides it again.
                progressBar.Visible = false;

                this.Icon = ResourceHelper.GetIcon("knowledge_coach_titles");

                // All three buttons start enabled. The block below narrows Release and Unrelease
                // only when exactly one row is selected and its status is Course or Production;
                // any other status leaves both enabled.
                btnAdd.Enabled = true;
                btnRelease.Enabled = true;
                btnUnrelease.Enabled = true;

                // Read-only so cell edits cannot change the bound BaseTitleVersionData objects.
                // All changes go through the buttons and the ContentLibrary calls.
                this.gridTitleVersions.ReadOnly = true;
                //Load TitleVersionList
                gridTitleVersions.DataSource = this.TitleVersionList;

                //Create and/or set display properties of the columns of the grid
                this.SetImageColumns();
                // Runs after SetImageColumns so the added "image" column already exists and gets
                // the "Base Title" header and display index 2. Reversing the order would leave
                // that column with default settings at the end.
                SetGridColumns();

                // Binding normally selects the first row, so this usually reads the first title.
                // An empty list yields no selected row and skips the check.
                if (gridTitleVersions.SelectedRows != null && gridTitleVersions.SelectedRows.Count == 1)
                {
                    BaseTitleVersionData itemData = (BaseTitleVersionData)gridTitleVersions.SelectedRows[0].DataBoundItem;
                    if (itemData != null)
                    {
                        // A Course title can only be released, and a Production title can only be
                        // unreleased.
                        if (itemData.Status == TitleStatus.Course)
                        {
                            this.btnUnrelease.Enabled = false;
                            this.btnRelease.Enabled = true;
                        }
                        else if (itemData.Status == TitleStatus.Production)
                        {
                            this.btnUnrelease.Enabled = true;
                            this.btnRelease.Enabled = false;
                        }
                    }
                }


                // Delays are in milliseconds: the tip appears after one second, hides after two,
                // and reappears after half a second when moving between controls. Only
                // btnUnrelease gets a tip.
                ToolTip toolTip1 = new ToolTip();

                // Set up the delays for the ToolTip.
                toolTip1.AutoPopDelay = 2000;
                toolTip1.InitialDelay = 1000;
                toolTip1.ReshowDelay = 500;
                // Force the ToolTip text to be displayed whether or not the form is active.
                toolTip1.ShowAlways = true;

                // Set up the ToolTip text for the Button.
                toolTip1.SetToolTip(btnUnrelease, "Unrelease the selected title");
            }
            catch (Exception eexc)
            {
                // Exceptions during load are traced and swallowed, so the form still opens,
                // possibly with a partly configured grid.
                GaldalinTrace.WriteException(eexc);
            }
        }

        /// <summary>
        /// Adds a text column named "image" and fills every row with a label built from the bound
        /// IsBaseTitle and BaseID columns. Those columns must exist in the bound data even though
        /// SetGridColumns hides them later.
        /// </summary>
        private void SetImageColumns()
        {
            try
            {
                DataGridViewColumn column2 = new DataGridViewColumn();
                DataGridViewCell cell2 = new DataGridViewTextBoxCell();

                column2.Name = "image";
                column2.CellTemplate = cell2;

                this.gridTitleVersions.Columns.Add(column2);
                int numRow = gridTitleVersions.RowCount;

                for (int i = 0; i < numRow; i++)
                {
                    // IsBaseTitle is compared as text with bool.TrueString ("True"). True gives
                    // "Base Title"; false with an empty BaseID gives "None"; false with any BaseID
                    // gives "Required". A null cell makes ToString throw, which is traced, and the
                    // rows after it stay blank.
                    if (this.gridTitleVersions.Rows[i].Cells["IsBaseTitle"].Value.ToString() == bool.TrueString)
                        this.gridTitleVersions.Rows[i].Cells["image"].Value = "Base Title";
                    else if (string.IsNullOrEmpty((this.gridTitleVersions.Rows[i].Cells["BaseID"].Value.ToString())))
                        this.gridTitleVersions.Rows[i].Cells["image"].Value = "None";
                    else this.gridTitleVersions.Rows[i].Cells["image"].Value = "Required";
                }
            }
            catch (Exception eexc)
            {
                GaldalinTrace.WriteException(eexc);
            }
        }
        /// <summary>
        /// Styles the known columns and hides every other one. Because column names are matched in
        /// upper case, renaming a bound property changes whether it shows.
        /// </summary>
        private void SetGridColumns()
        {
            try
            {
                DataGridViewColumn column = null;
                //Hide all unwanted columns
                for (int i = 0; i < this.gridTitleVersions.ColumnCount; i++)
                {
                    column = this.gridTitleVersions.Columns[i];
                    // Trim and ToUpper make the match ignore case and surrounding spaces.
                    switch (column.Name.Trim().ToUpper())
                    {
                        case colYear:
                            column.HeaderText = "Year";
                            column.DisplayIndex = 0;
                            column.Width = 50;
                            break;
                        case colName:
                            column.HeaderText = "Name";
                            // Widths are fractions of the grid width less 33, using integer
                            // division. With the designer width 956, 923 * 3 / 7 = 395 for Name,
                            // 923 / 7 - 10 = 121 for release date, 131 - 33 = 98 for Status, 131 +
                            // 13 = 144 for Date added, and 923 / 8 + 30 = 145 for Date released.
                            column.Width = ((this.gridTitleVersions.Width - 33) * 3) / 7;
                            column.DisplayIndex = 1;
                            break;
                        case colImage:
                            column.HeaderText = "Base Title";
                            column.DisplayIndex = 2;
                            column.Width = 60;
                            break;

                        case colMELRILIXReleaseDate:
                            column.HeaderText = "MELRILIX release date";
                            column.Width = (this.gridTitleVersions.Width - 33) / 7 - 10;
                            column.DisplayIndex = 3;
                            break;
                        case colStatus:
                            column.HeaderText = "Status";
                            column.Width = (this.gridTitleVersions.Width - 33) / 7 - 33;
                            column.DisplayIndex = 4;
                            break;
                        case colDateAdded:
                            column.HeaderText = "Date added";
                            column.Width = (this.gridTitleVersions.Width - 33) / 7 + 13;
                            column.DisplayIndex = 5;
                            break;
                        case colDateReleased:
                            column.HeaderText = "Date released";
                            column.Width = (this.gridTitleVersions.Width - 33) / 8 + 30;
                            column.DisplayIndex = 6;
                            break;
                        // Every unlisted column is hidden with zero width. This includes
                        // IsBaseTitle and BaseID, which SetImageColumns has already read.
                        default:
                            column.Visible = false;
                            column.Width = 0;
                            break;

                    }

                }
            }
            catch (System.Exception eexc)
            {
                GaldalinTrace.WriteException(eexc);
            }
        }
        /// <summary>
        /// The designer also sets btnClose as CancelButton with DialogResult Cancel, so Esc and
        /// this click both close the form with Cancel.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception eexc)
            {
                GaldalinTrace.WriteException(eexc);
            }
        }

        /// <summary>
        /// Checks the right, asks for confirmation, releases each selected title by ID, then
        /// reloads the grid from the library.
        /// </summary>
        private void btnRelease_Click(object sender, EventArgs e)
        {
            try
            {
                if (!AuthRelease)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_NoRightToReleaseTitle"), ResourceHelper.GetString("Msg_Galdalin_engagement"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Several rows may be released together. With no selection nothing happens and no
                // message appears.
                if (this.gridTitleVersions.SelectedRows != null && this.gridTitleVersions.SelectedRows.Count >= 1)
                {
                    if (MessageBox.Show(ResourceHelper.GetString("Msg_ReleaseTitle"), ResourceHelper.GetString("Msg_Galdalin_engagement"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        BaseTitleVersionData versionrow;
                        for (int i = 0; i < this.gridTitleVersions.SelectedRows.Count; i++)
                        {
                            versionrow = (BaseTitleVersionData)this.gridTitleVersions.SelectedRows[i].DataBoundItem;
                            if (versionrow != null)
                            {
                                // Titles are released one call at a time. If one call throws, the
                                // catch below stops the loop before RefreshTitleGrid, and the
                                // titles already released stay released.
                                ContentLibrary.ContentLibrary.ReleaseTitle(versionrow.ID);
                            }
                        }
                        // Reloads from ContentLibrary so the new statuses appear. The rebinding
                        // also resets the button state from the first selected row.
                        RefreshTitleGrid();
                    }                        
                }

            }
            catch (Exception eexc)
            {
                GaldalinTrace.WriteException(eexc);
            }
        }
        /// <summary>
        /// Same flow as btnRelease_Click, but it is gated by AuthAddRemove rather than AuthRelease
        /// and calls UnReleaseTitle.
        /// </summary>
        private void btnUnrelease_Click(object sender, EventArgs e)
        {
            try
            {
                if (!AuthAddRemove)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_NoRightToUnreleaseTitle"), ResourceHelper.GetString("Msg_Galdalin_engagement"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (this.gridTitleVersions.SelectedRows != null && this.gridTitleVersions.SelectedRows.Count >= 1)
                {
                    if (MessageBox.Show(ResourceHelper.GetString("Msg_UnreleaseTitle"), ResourceHelper.GetString("Msg_Galdalin_engagement"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        BaseTitleVersionData versionrow;
                        for (int i = 0; i < this.gridTitleVersions.SelectedRows.Count; i++)
                        {
                            versionrow = (BaseTitleVersionData)this.gridTitleVersions.SelectedRows[i].DataBoundItem;
                            if (versionrow != null)
                            {
                                ContentLibrary.ContentLibrary.UnReleaseTitle(versionrow.ID);
                            }
                        }
                        RefreshTitleGrid();
                    }                        
                }
            }
            catch (Exception eexc)
            {
                GaldalinTrace.WriteException(eexc);
            }
        }

        /// <summary>
        /// Re-evaluates Release and Unrelease from the current selection after each click on the
        /// grid.
        /// </summary>
        private void gridTitleVersions_Click(object sender, EventArgs e)
        {
            try
            {
                // Unknown acts as a starting marker, so the first row of a multi-selection always
                // counts as a change of status.
                TitleStatus status = TitleStatus.Unknown;
                BaseTitleVersionData itemData;

                if (this.gridTitleVersions.SelectedRows != null && this.gridTitleVersions.SelectedRows.Count == 1)
                {
                    itemData = (BaseTitleVersionData)this.gridTitleVersions.SelectedRows[0].DataBoundItem;
                    if (itemData != null)
                    {
                        if (itemData.Status == TitleStatus.Course)
                        {
                            this.btnUnrelease.Enabled = false;
                            this.btnRelease.Enabled = true;
                        }
                        else if (itemData.Status == TitleStatus.Production)
                        {
                            this.btnUnrelease.Enabled = true;
                            this.btnRelease.Enabled = false;
                        }
                        
                    }
                }

                // With several rows selected, each row is compared with the status of the row
                // before it. For Course, Course: the first row disables both buttons, and the
                // second enables Release. For Course, Production: both stay disabled. For Course,
                // Production, Production: the third row enables Unrelease.
                if (this.gridTitleVersions.SelectedRows != null && this.gridTitleVersions.SelectedRows.Count > 1)
                {
                    for (int i = 0; i < this.gridTitleVersions.SelectedRows.Count; i++)
                    {
                        itemData = (BaseTitleVersionData)this.gridTitleVersions.SelectedRows[i].DataBoundItem;
                        if (itemData != null)
                        {
                            if (itemData.Status != status)
                            {
                                status = itemData.Status;
                                this.btnUnrelease.Enabled = false;
                                this.btnRelease.Enabled = false;
                            }
                            else if (status == TitleStatus.Course) 
                            {
                                this.btnUnrelease.Enabled = false;
                                this.btnRelease.Enabled = true;
                            }
                            else if (status == TitleStatus.Production) 
                            {
                                this.btnUnrelease.Enabled = true;
                                this.btnRelease.Enabled = false;
                            }

                        }
                    }
                }
            }
            catch (Exception eexc)
            {
                GaldalinTrace.WriteException(eexc);
            }
        }

        /// <summary>
        /// Marks the link as visited so it takes the visited colour, then opens the address with
        /// the shell, usually in the default browser.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                this.linkLabel1.LinkVisited = true;;
                System.Diagnostics.Process.Start( @"https://support.vendor.example/updates/KnowledgeCoach");
            }
            catch ( Exception eexc )
            {
                GaldalinTrace.WriteException( eexc );
            }
        }

        /// <summary>
        /// Checks the right, lets the user pick a package file, then hands the path to the
        /// background worker. Only one import can run at a time, because the form is disabled until
        /// the worker completes.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (!AuthAddRemove)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_NoRightToAddTitle"), ResourceHelper.GetString("Msg_Galdalin_engagement"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The designer dialog is replaced on every click, so the settings below apply
                // instead of the designer's. The filter lists only .KCP files, and the title comes
                // from the resources.
                if (openFileDialog1 != null)
                {
                    openFileDialog1.Dispose();

                    openFileDialog1 = new OpenFileDialog();
                    openFileDialog1.FileName = "*.KCP";
                    openFileDialog1.Filter = "*.KCP|*.KCP";
                    openFileDialog1.InitialDirectory = "C:\\";
                    openFileDialog1.Title = ResourceHelper.GetString("Cntl_TitleVer_Package");
                }
                // Show the Dialog.
                // If the user clicked OK in the dialog and
                // an .KCP file was selected, open it.
                if (openFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
                {
                    string srcFile = openFileDialog1.FileName;
                    // Only names ending in ".KCP" (trimmed, any case) go on to import. Any other
                    // file gets the invalid-file message.
                    if (srcFile != null && !(srcFile.Trim().ToUpper().EndsWith(".KCP")))
                    {
                        MessageBox.Show(ResourceHelper.GetString("Msg_InvalidFile"));
                        return;
                    }

                    // The progress bar is reset to the range 1 to 100 starting at 2. The whole
                    // form is disabled so no button can start a second import while the worker is
                    // busy, and Refresh and Update repaint before the worker starts.
                    progressBar.ResetProgressStatus(1, 100, 2);
                    progressBar.Visible = true;
                    this.Enabled = false;
                    this.Refresh();
                    this.Update();
                    // The file path travels to DoWork as e.Argument. RunWorkerCompleted re-enables
                    // the form in its finally block.
                    bgwAddTitle.RunWorkerAsync(srcFile);
                }
            }
            catch (Exception eexc)
            {
                GaldalinTrace.WriteException(eexc);
            }
        }
        /// <summary>
        /// Runs on a worker thread. Any exception thrown here reaches RunWorkerCompleted as
        /// e.Error, and the success text reaches it as e.Result.
        /// </summary>
        private void backgroundWorkerAddTitle_DoWork(object sender, DoWorkEventArgs e)
        {
            using (new FunctionTimer(null))
            {
                try
                {
                    string srcFile = (string)e.Argument;

                    #region KCP unzip
                    // Extracts into the user's temp folder itself. GetTitleVersion and
                    // CreateRemoteDataAccessLayerXml both read from this same folder, so KC.xml
                    // must land at its top level.
                    string destDirectory = Path.GetTempPath();
                    string password = PasswordMgr.GetPassword(PasswordMgr.PASSWORD_ID.KNOWLEDGE_COACH_CONTENT_PACKAGE);

                    IZipProvider zipProvider = new ZipProviderFactory().CreateZipProvider();
                    try
                    {
                        // Every unzip failure is reported as an invalid package password, and the
                        // original exception is dropped.
                        zipProvider.UnZip(srcFile, "*", destDirectory, password, false);
                    }
                    catch(Exception)
                    {
                        // Any error could be caused by incorrect password.
                        throw new ApplicationException(ResourceHelper.GetString("Msg_InvalidPasswordInContentPackage"));
                    }
                    #endregion
                    #region TitleVersion
                    string TitleVersionName = string.Empty;
                    string TitleVersionId = string.Empty;
                    string sLicenseId = string.Empty;
                    string sKCVersionApp = string.Empty;
                    string sKCVersionContent = string.Empty;
                    string sKCBaseIDTitleId = string.Empty;
                    string sKCBaseTitleName = string.Empty;
                    bool bIsBaseTitle = false;

                    // If GetTitleVersion fails, it traces the error and leaves the defaults above:
                    // empty strings and false. The checks below then see those defaults; for
                    // example, empty version strings fail the version check when it is on.
                    GetTitleVersion(destDirectory, ref TitleVersionName, ref TitleVersionId, ref sLicenseId, ref sKCVersionApp, ref sKCVersionContent, 
                        ref sKCBaseIDTitleId, ref bIsBaseTitle, ref sKCBaseTitleName);

                    // A title naming a base title can only be added once that base title is in the
                    // library. The error message carries both names separated by '|' for
                    // RunWorkerCompleted.
                    if (!string.IsNullOrEmpty(sKCBaseIDTitleId))
                    {
                        if (ContentLibrary.ContentLibrary.GetTitleVersion(sKCBaseIDTitleId) == null)
                            throw new ApplicationException(NoBaseTitle + "|" + sKCBaseTitleName + "|" +  TitleVersionName);
                    }

                    //Read values for KCAppVersion and KCContentVersion from XML and validate 
                    if (RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "ContentVersionCheck", true))
                    {
                        // The registry value defaults to true when missing. Setting it false skips
                        // every version check below.
                        if (string.IsNullOrEmpty(sKCVersionApp) || string.IsNullOrEmpty(sKCVersionContent))
                        {
                            throw new ApplicationException(ResourceHelper.GetString("Msg_UnableToAdd") + " " + TitleVersionName + " " + ResourceHelper.GetString("Msg_TitleVersionNotSupported"));
                        }

                        string strXMLpath = CommonFunctions.GetAppPath();

                        if (!string.IsNullOrEmpty(strXMLpath))
                        {
                            // The last folder is stripped from the app path and Common is
                            // appended. For example, D:\Prog\Svc becomes D:\Prog\ and then
                            // D:\Prog\Common. A path with no backslash gives index -1, an empty
                            // string, and a relative "Common".
                            int index = strXMLpath.LastIndexOf("\\");
                            strXMLpath = strXMLpath.Substring(0, index + 1); //parent of WorkingPapersService
                            strXMLpath = Path.Combine(strXMLpath, "Common");
                        }

                        // Built the same way as the path GetCompatibleContentVersion loads, so the
                        // existence check and the load refer to the same file.
                        string strXMLfile = strXMLpath + @"\CompatibleContentVersion.xml";

                        if (!File.Exists(strXMLfile))
                        {
                            throw new ApplicationException(ResourceHelper.GetString("Msg_TheContentVersionControlFile") + "\n" + strXMLfile + " " + ResourceHelper.GetString("Msg_MissingOrInvalid"));
                        }

                        if (!GetCompatibleContentVersion(strXMLpath, sKCVersionApp, sKCVersionContent))
                        {
                            throw new ApplicationException(ResourceHelper.GetString("Msg_UnableToAdd") + " " + TitleVersionName + " " + ResourceHelper.GetString("Msg_TitleVersionNotSupported"));
                        }
                    }
                    #endregion

                    // A fresh sync instance is used for each import. The calls run in order: local
                    // data layer, remote data layer read from the unzipped folder, Connect, then
                    // SyncContentLibrary. That last call receives the worker and progress bar so
                    // it can report progress.
                    ISyncServiceForKCTitleImport syncServiceForKCTitleImport = m_SyncServiceForKCTitleImport.CreateSyncProcess();
                    try
                    {
                        syncServiceForKCTitleImport.CreateLocalDataAccessLayer(CommonFunctions.GetLocalDBServerPath(), true);
                        syncServiceForKCTitleImport.CreateRemoteDataAccessLayerXml(destDirectory);
                        syncServiceForKCTitleImport.Connect();
                        syncServiceForKCTitleImport.SyncContentLibrary(true, bgwAddTitle, progressBar);

                        // release the title version in the deleted title version list. this is to allow us to
                        // release the title version only when user explicitly chose to do so.
                        ContentLibrary.ContentLibrary.ReleaseFromDeletedTitleList(TitleVersionId);

                        // Shown by RunWorkerCompleted as an information message when no error
                        // occurred.
                        e.Result = string.Format(ResourceHelper.GetString("Msg_KC_ContentSucess"), TitleVersionName);
                    }
                    catch (Exception exp)
                    {
                        // Sync failures are converted to user messages. Text containing
                        // Corrupted_Title_Package maps to the validation message, the exact
                        // already-present text maps to the already-installed message, and anything
                        // else gets the generic failure text.
                        GaldalinTrace.WriteException(exp);
                        // validation steps moved to sync service. re-throwing the exception with appropriate message.
                        string message = string.Format(ResourceHelper.GetString("Msg_KC_ContentFail"), TitleVersionName);

                        // Identify the errors and provide more meaningful messages to present to user.
                        if (exp.Message.Contains("Corrupted_Title_Package"))
                        {
                            message = string.Format(ResourceHelper.GetString("Msg_TitleValidationError"), TitleVersionName);
                        }
                        if (exp.Message == "Title version is already present.")
                        {
                            message = ResourceHelper.GetString("Msg_TitleAlreadyInstalled");
                        }

                        // The original exception has already been traced above. Only the chosen
                        // message is passed on.
                        throw new ApplicationException(message);
                    }

                }
                catch (Exception eexc)
                {
                    // Every exception, including the ApplicationExceptions above, is traced and
                    // rethrown with only its Message kept. That keeps the base-title prefix intact
                    // for RunWorkerCompleted.
                    GaldalinTrace.WriteException(eexc);
                    throw new ApplicationException(eexc.Message);
                }
            }
        }
        /// <summary>
        /// Runs on the UI thread for each progress report from the sync, moving the bar to the
        /// reported percentage.
        /// </summary>
        private void bgwAddTitle_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            FunctionTimer timedFunction = new FunctionTimer(e.ProgressPercentage.ToString());
            try
            {
                progressBar.ResetProgressStatus(1, 100, e.ProgressPercentage);
                progressBar.ShowControl();
            }
            catch (Exception eexc)
            {
                GaldalinTrace.WriteException(eexc);
            }
            finally
            {
                if (timedFunction != null)
                    timedFunction.Dispose();
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends, whether it succeeded or failed.
        /// </summary>
        private void backgroundWorkerAddTitle_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            using (new FunctionTimer(null))
            {
                try
                {
                    try
                    {
                        // Refresh errors are caught separately so the result or error message is
                        // still shown.
                        RefreshTitleGrid();
                    }
                    catch (Exception exp)
                    {
                        GaldalinTrace.WriteException(exp);
                    }
                    if (progressBar != null) progressBar.Visible = false;

                    if (e.Error != null)
                    {
                        // For a message such as NOBASETITLEERROR|Base A|Title B, the split gives
                        // three parts. Part 1 (Base A) fills the message text and part 2 (Title B)
                        // is appended to the header. With fewer than three parts nothing is shown.
                        if (e.Error.Message.Trim().ToUpper().StartsWith(NoBaseTitle.Trim().ToUpper()))
                        {
                            string[] strMessage = e.Error.Message.Split('|');
                            if (strMessage.Length > 2)
                            {
                                MessageBoxIcon icon = MessageBoxIcon.Error;
                                MessageBoxWithLinkLabelDescription kcMessageBox = new MessageBoxWithLinkLabelDescription();
                                // The handler is attached only while ShowMessage runs, so clicking
                                // the link opens the help topic about getting title content.
                                kcMessageBox.onLinkClick += new linkDescClick(kcMessageBox_onLinkClick);
                                kcMessageBox.ShowMessage(ResourceHelper.GetString("NoBaseTitle_Link"), 
                                                         ResourceHelper.GetString("NoBaseTitle_Header") + strMessage[2],
                                                         ResourceHelper.GetString("NoBaseTitle_Caption"),
                                                         string.Format( ResourceHelper.GetString("NoBaseTitle_Message"), strMessage[1]),
                                                         icon);
                                kcMessageBox.onLinkClick -= new linkDescClick(kcMessageBox_onLinkClick);
                            }
                        }
                        else
                        {
                            // Every other failure shows its message as plain text, such as the
                            // password, version or sync messages built in DoWork.
                            MessageBox.Show(e.Error.Message, ResourceHelper.GetString("Msg_Galdalin_engagement"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (!(e.Cancelled))
                    {
                        // e.Result holds the success text set at the end of DoWork.
                        MessageBox.Show((string)e.Result, ResourceHelper.GetString("Msg_Galdalin_engagement"),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception eexc)
                {
                    GaldalinTrace.WriteException(eexc);
                }
                finally
                {
                    // Runs even if a message box throws, so the form disabled in btnAdd_Click is
                    // always re-enabled.
                    this.Enabled = true;
                }
            }
        }

        void kcMessageBox_onLinkClick()
        {
            try
            {
                HelpManager.DisplayHelp("GETTING_TITLE_CONTENT");
            }
            catch (Exception eexc)
            {
                GaldalinTrace.WriteException(eexc);
            }
        }

        /// <summary>
        /// Returns true when any VersionInfo element below the root of CompatibleContentVersion.xml
        /// carries both the package's app version and content version. A missing attribute counts
        /// as empty, and any load or parse error is traced and returns false.
        /// </summary>
        public bool GetCompatibleContentVersion(string xmlPath, string sKCVersionAppKCP, string sKCVersionContentKCP)
        {
            string sPath = string.Empty;
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities named in the file are not fetched.
                doc.XmlResolver = null;
                GaldalinTrace.WriteLine("Loading Compatible Content Version xml: " + xmlPath + @"\CompatibleContentVersion.xml");
                doc.Load(xmlPath + @"\CompatibleContentVersion.xml");
                XmlElement root = doc.DocumentElement;

                sPath = ".//VersionInfo";

                XmlNodeList nodes = root.SelectNodes(sPath);

                if (nodes != null)
                {
                    string sKCVersionApp;
                    string sKCVersionContent;
                    XmlAttribute xmlAttr;

                    foreach (XmlNode node in nodes)
                    {
                        sKCVersionApp = string.Empty;
                        sKCVersionContent = string.Empty;

                        xmlAttr = node.Attributes["KCVersionApp"];
                        if (xmlAttr != null) sKCVersionApp = xmlAttr.InnerText;

                        xmlAttr = node.Attributes["KCVersionContent"];
                        if (xmlAttr != null) sKCVersionContent = xmlAttr.InnerText;

                        GaldalinTrace.WriteLine("Found: sKCVersionApp: " + sKCVersionApp + "; sKCVersionContent: " + sKCVersionContent);

                        // Comparison trims and ignores case, so " Ab " in the package matches "aB"
                        // in the file. Both attributes must match on the same element.
                        if (sKCVersionApp.Trim().ToUpper() == sKCVersionAppKCP.Trim().ToUpper() && 
                            sKCVersionContent.Trim().ToUpper() == sKCVersionContentKCP.Trim().ToUpper() )
                            return true;
                    };
                }

            }
            catch (Exception eexc)
            {
                GaldalinTrace.WriteException(eexc);
            }
            return false;
        }

        /// <summary>
        /// Fills the ref values from KC.xml in the given folder. TitleVersionID and Name come from
        /// the first Ecosystem.TitleVersion element, and the remaining values come from the root
        /// attributes of the XML text stored in its ItemXML element. Any value not found keeps the
        /// caller's initial value.
        /// </summary>
        public void GetTitleVersion(string xmlPath, ref string sTitleName, ref string sTitleVersionId, ref string sLicenseId,
            ref string sKCVersionApp, ref string sKCVersionContent, ref string sKCBaseIDTitleId, ref bool bIsBaseTitle, ref string sKCBaseTitleName)
        {
            string sPath = string.Empty;
            string sContent = string.Empty;
            try
            {
                XmlNode node;
                XmlElement root;

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                GaldalinTrace.WriteLine("Loading unzipped xml: " + xmlPath + @"\KC.xml");
                doc.Load(xmlPath + @"\KC.xml");
                root = doc.DocumentElement;

                sPath = ".//Ecosystem.TitleVersion/TitleVersionID";

                node = root.SelectSingleNode(sPath);

                if (node != null)
                {
                    sTitleVersionId = node.InnerText;
                }

                sPath = ".//Ecosystem.TitleVersion/Name";

                node = root.SelectSingleNode(sPath);

                if (node != null)
                {
                    sTitleName = node.InnerText;
                }


                // Checking ItemXML for provision of doctype information.
                sPath = ".//Ecosystem.TitleVersion/ItemXML";

                node = root.SelectSingleNode(sPath);

                if (node != null)
                {
                    sContent = node.InnerText;
                    // The same XmlDocument is reloaded with the ItemXML text, and root then points
                    // at that inner document. If the text is not well-formed XML, the exception is
                    // traced, and only the ID and name read earlier are kept.
                    doc.LoadXml(sContent);
                    root = doc.DocumentElement;

                    if (root != null)
                    {
                        //read license guid
                        XmlAttribute xmlAttr = root.Attributes["licenceguid"];
                        if (xmlAttr != null) sLicenseId = xmlAttr.InnerText;

                        //read KCVersionApp
                        xmlAttr = root.Attributes["KCVersionApp"];
                        if (xmlAttr != null) sKCVersionApp = xmlAttr.InnerText;

                        //read KCVersionContent
                        xmlAttr = root.Attributes["KCVersionContent"];
                        if (xmlAttr != null) sKCVersionContent = xmlAttr.InnerText;

                        xmlAttr = root.Attributes["basetitleid"];
                        if (xmlAttr != null) sKCBaseIDTitleId = xmlAttr.Value;

                        xmlAttr = root.Attributes["isbasetitle"];
                        // Convert.ToBoolean accepts True or False in any case. Other text throws
                        // FormatException, which is caught, and then basetitlename is not read.
                        if (xmlAttr != null) bIsBaseTitle = Convert.ToBoolean(xmlAttr.Value);

                        xmlAttr = root.Attributes["basetitlename"];
                        if (xmlAttr != null)
                            sKCBaseTitleName = xmlAttr.Value;

                        // Falls back to the base title ID so the missing-base-title message still
                        // has a name to show.
                        if (string.IsNullOrEmpty(sKCBaseTitleName))
                            sKCBaseTitleName = sKCBaseIDTitleId;
                    }
                }
                GaldalinTrace.WriteLine("Found: " + sTitleName + "; LicenseGuid: " + sLicenseId + "; TitleVersionId:" + sTitleVersionId);
            }
            catch (Exception eexc)
            {
                GaldalinTrace.WriteException(eexc);
            }
        }

        /// <summary>
        /// The help icon opens the help topic for the titles screen.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            try
            {
                HelpManager.DisplayHelp("KNOWLEDGE_COACH_TITLES");
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }

        /// <summary>
        /// Rebuilds the grid from the library. It has no catch of its own, so exceptions go to the
        /// calling handlers, which trace them.
        /// </summary>
        private void RefreshTitleGrid()
        {

            // Clear the exist title version list
            this.gridTitleVersions.DataSource = null;
            // Clearing the source and the columns removes the old generated columns and the added
            // "image" column, so the rebuild starts from scratch.
            this.gridTitleVersions.Columns.Clear();


            // Reads current data from ContentLibrary rather than from TitleVersionList, so the
            // grid shows statuses changed by release, unrelease or import.
            this.gridTitleVersions.DataSource = ContentLibrary.ContentLibrary.GetTitleVersions(); // titleVersionList

            SetImageColumns();
            //Create and/or set display properties of the columns of the grid
            SetGridColumns();
            this.gridTitleVersions.Refresh();

            // After refresh the Title Version grids. The function will checking the status of the first row
            // for the defualt status of Release and Unrelease button accessation.
            BaseTitleVersionData itemData = (BaseTitleVersionData)this.gridTitleVersions.SelectedRows[0].DataBoundItem;
            // Sets the buttons from the first selected row after rebinding. Statuses other than
            // Course or Production leave the buttons as they were.
            if (itemData != null)
            {
                if (itemData.Status == TitleStatus.Course)
                {
                    this.btnUnrelease.Enabled = false;
                    this.btnRelease.Enabled = true;
                }
                else if (itemData.Status == TitleStatus.Production)
                {
                    this.btnUnrelease.Enabled = true;
                    this.btnRelease.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Replaces the designer texts with resource strings. The icon set here is set again in
        /// TitleVersion_Load.
        /// </summary>
        private void SetControlTextAndImage()
        {
            try
            {
                lnkHelp.Text = ResourceHelper.GetString("Cntl_WpComp_Help");
                tabPage1.Text = ResourceHelper.GetString("Cntl_Titles_Text");
                linkLabel1.Text = ResourceHelper.GetString("Cntl_Other_Titles_Text");
                btnUnrelease.Text = ResourceHelper.GetString("Cntl_Unrelease_Title_Text");
                btnRelease.Text = ResourceHelper.GetString("Cntl_Release_Title_Text");
                btnAdd.Text = ResourceHelper.GetString("Cntl_Add_Title_Text");
                btnClose.Text = ResourceHelper.GetString("Cntl_Close");
                this.Text = ResourceHelper.GetString("Cntl_KC_Titles_Text");
                pictureBox1.Image = (Image)ResourceHelper.GetImage("ps_help");
                this.Icon = ResourceHelper.GetIcon("knowledge_coach_titles");
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        [DllImport("user32", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        IntPtr m_WindowHandle = IntPtr.Zero;
        [DllImport("user32.dll")]
        public static extern bool LockWindowUpdate(IntPtr hWndLock);
    }
}
