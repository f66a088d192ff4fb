/*
 * Checks a desktop engagement installation and shows its state as status icons with repair or
 * restart buttons, plus grids of installed applications and exception-log entries. Load first
 * confirms that the main executable and four ribbon add-in files exist, and closes the form if any
 * is missing. It then runs the plugin, port and service checks, fills both sort combos and grids,
 * and only then starts the polling timer. Each tick either re-runs every check on a pool thread
 * or, while an application reported as running is open, shows a red warning and resets every icon
 * through Error. The log grid reads from the shared Logs list, which both LoadLogFiles and the
 * Open button only ever append to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using ApplicationChecker;
using ApplicationChecker.Models;
using Newtonsoft.Json;
using AppCheckerUI.ViewModels;
using AppCheckerUI.Properties;


namespace AppCheckerUI
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Created in FrmMain_Load; RefreshGrid reads it, so it must exist before anything calls
        /// RefreshGrid.
        /// </summary>
        private AppChecker appChecker { get; set; }
        /// <summary>
        /// Every log entry loaded so far, from the newest exception-log files at startup and from
        /// any files opened later. Nothing ever removes entries from it.
        /// </summary>
        private List<LogModel> Logs { get; set; }
        /// <summary>
        /// Static, so the tooltip is shared by all instances, and each new FrmMain replaces it in
        /// its constructor. CheckForMultipleOfficeVersions attaches its text to the Office picture
        /// box.
        /// </summary>
        private static ToolTip ToolTipMessage { get; set; }

        public FrmMain()
        {
            InitializeComponent();
            // Created here rather than in Load so that RefreshLogGrid, which the log sort combo's
            // TextChanged can reach, never sees a null list.
            Logs = new List<LogModel>();

            // Alternating row colours make long rows easier to follow in both grids.
            gcLogFiles.RowsDefaultCellStyle.BackColor = Color.Bisque;
            gcLogFiles.AlternatingRowsDefaultCellStyle.BackColor = Color.Beige;

            gcInstalledApplications.RowsDefaultCellStyle.BackColor = Color.Bisque;
            gcInstalledApplications.AlternatingRowsDefaultCellStyle.BackColor = Color.Beige;
            
            // Balloon tooltip with ShowAlways, so it still appears when the form is not the active
            // window.
            ToolTipMessage = new ToolTip
            {
                AutoPopDelay = 5000,
                InitialDelay = 500,
                ReshowDelay = 250,
                ShowAlways = true,
                IsBalloon = true,
            };
        }

        public bool OfficeFlagSet { get; set; }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            // Without the main executable, nothing else on the form can be checked, so the form
            // closes before any state is created.
            if (!File.Exists(Path.Combine(Paths.GetGaldalinEngagementWmPath(), "GaldalinEngagement.exe")))
            {
                MessageBox.Show("Workpaper Management not installed.","Installation",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                Close();
                return;
            }
            // If any of the four ribbon add-in files (two DLLs, two manifests) is missing, the
            // install is treated as broken beyond what the repair buttons can do.
            if (!File.Exists(Path.Combine(Paths.GetGaldalinEngagementWmPath(), "Galdalin.Ribbon.ExcelAddIn.dll")) ||
                !File.Exists(Path.Combine(Paths.GetGaldalinEngagementWmPath(), "Galdalin.Ribbon.WordAddIn.dll")) ||
                !File.Exists(Path.Combine(Paths.GetGaldalinEngagementWmPath(), "Galdalin.Ribbon.ExcelAddIn.vsto")) ||
                !File.Exists(Path.Combine(Paths.GetGaldalinEngagementWmPath(), "Galdalin.Ribbon.WordAddIn.vsto")))
            {
                MessageBox.Show("This utility cannot fix this problem.\r\nTry reinstalling Engagement first.", "Corrupted installation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            
            CenterToScreen();

            // Created before PopulateCombobox. Changing cbSort's selection can raise TextChanged,
            // whose handler calls RefreshGrid, and that uses appChecker.
            appChecker = new AppChecker();
            lblWarning.Text = string.Empty;

            // Initial pass of the same checks the polling timer repeats, so the icons are filled
            // before the first two-second tick.
            UpdatePluginValidation();
            UpdatePorts();
            UpdateServices();

            PopulateCombobox();
            PopulateLogCombobox();
            RefreshGrid();

            // Logging is started before LoadLogFiles reads the exception-log folder.
            ErrorLogging.StartLogging();
            LoadLogFiles();

            CheckForMultipleOfficeVersions();

            // Enabled last, so no tick can run against controls or fields that Load has not yet
            // set up.
            tmrPolling.Enabled = true;
        }

        private void CheckForMultipleOfficeVersions()
        {
            // The view model returns a string and is also handed the picture box. The string
            // becomes that box's tooltip text.
            var versions = OfficeVersionViewModel.CheckForMultipleOfficeVersions(pbMultipleOfficeVersionsInstalled);
            // Invoke puts the tooltip change on the UI thread. This method runs both from Load on
            // the UI thread and from the timer's pool thread.
            pbMultipleOfficeVersionsInstalled.Invoke(new MethodInvoker(() => 
                    {
                        SetToolTip(pbMultipleOfficeVersionsInstalled, versions ,ToolTipMessage);
                    }
                ));
        }

        private static void SetToolTip(PictureBox pictureBox, string ex,ToolTip toolTip)
        {
            toolTip.SetToolTip(pictureBox, ex);
        }

        private void LoadLogFiles()
        {
            // Reads the "Exception Logs" folder under the common path.
            DirectoryInfo di = new DirectoryInfo(Path.Combine(Paths.GetGaldalinEngagementCommonPath(),"Exception Logs"));

            // The filter is a plain suffix test, so any name ending in "json" matches. Sorting by
            // creation time, newest first, lets Take(5) below pick the five most recent files.
            List<FileSystemInfo> files =
                di.GetFileSystemInfos()
                    .Where(f => f.Name.EndsWith("json"))
                    .OrderByDescending(f => f.CreationTime)
                    .ToList();
            // Only the five newest files are read at startup; older ones can still be added with
            // the Open button.
            foreach (var fileSystemInfo in files.Take(5))
            {
                try
                {
                    var textData = string.Empty;

                    using (StreamReader reader = new StreamReader(fileSystemInfo.FullName))
                    {
                        textData = reader.ReadToEnd();
                        // Each file is expected to hold a JSON array of LogModel. An empty file
                        // deserialises to null, AddRange then throws, and the catch skips that
                        // file so the rest still load.
                        Logs.AddRange(JsonConvert.DeserializeObject<List<LogModel>>(textData));
                    }
                }
                catch (Exception)
                {
                }
            }

            RefreshLogGrid();
        }

        private void PopulateCombobox()
        {
            // Text is what the combo shows. Value must exactly match a property name on
            // IProgramModel, because RefreshGrid looks it up by reflection to choose the sort key.
            ComboboxItemModel[] items = {
                new ComboboxItemModel { Text = "Applications", Value = "DisplayName" },
                new ComboboxItemModel { Text = "Version", Value = "DisplayVersion" },
                new ComboboxItemModel { Text = "Installed", Value = "InstallDate" },
                new ComboboxItemModel { Text = "Publisher", Value = "Publisher" }
            };
            cbSort.DataSource = items;
            // Selecting index 0 makes the name column the default sort key.
            cbSort.SelectedIndex = 0;
        }

        private void PopulateLogCombobox()
        {
            // The Values here must match LogModel property names, which RefreshLogGrid resolves by
            // reflection.
            ComboboxItemModel[] items = 
            {
                new ComboboxItemModel { Text = "Date Time", Value = "DateTimeString" },
                new ComboboxItemModel { Text = "Exception Stack", Value = "ExceptionStack" },
                new ComboboxItemModel { Text = "Handler Stack", Value = "HandlerStack" },
                new ComboboxItemModel { Text = "Message", Value = "Message" },
                new ComboboxItemModel { Text = "Source", Value = "Source" },
                new ComboboxItemModel { Text = "ThreadId", Value = "ThreadId" },
                new ComboboxItemModel { Text = "Type", Value = "Type" }
            };
            cbSortLogs.DataSource = items;
            cbSortLogs.SelectedIndex = 0;
        }

        private void RefreshGrid(string filter = "")
        {
            // Reads the selected item's Value, for example "InstallDate", and resolves it to an
            // IProgramModel property.
            string itemMember = ((ComboboxItemModel)cbSort.SelectedItem).Value.ToString();
            PropertyInfo order = typeof(IProgramModel).GetProperty(itemMember);
            // Clearing the data source first makes the grid rebuild its columns from the new list.
            gcInstalledApplications.DataSource = null;

            // Sorts ascending by the chosen property, then projects each row into an anonymous
            // type whose member names become the column headers.
            gcInstalledApplications.DataSource =
                appChecker.GetInstalledApplications().OrderBy(x => order.GetValue(x, null))
                    .Select(s => new
                    {
                        Applications = s.DisplayName,
                        Version = s.DisplayVersion,
                        Installed = s.InstallDate,
                        s.Publisher
                    })
                    .Where(f => (f.Applications.ToLower().Contains(filter.ToLower()) || string.IsNullOrEmpty(filter)))
                    .ToList();

            // Lets the user re-sort by clicking a column header after the list has been bound.
            foreach (DataGridViewColumn column in gcInstalledApplications.Columns)
                column.SortMode = DataGridViewColumnSortMode.Automatic;
        }

        private void RefreshLogGrid(string filter = "")
        {
            string itemMember = ((ComboboxItemModel)cbSortLogs.SelectedItem).Value.ToString();
            PropertyInfo order = typeof(LogModel).GetProperty(itemMember);
            gcLogFiles.DataSource = null;

            // The filter looks only at HandlerStack, case-insensitively. Matches in Message or
            // Source do not count.
            gcLogFiles.DataSource =
                Logs.OrderBy(x => order.GetValue(x, null))
                    .Select(s => s)
                    .Where(f => (f.HandlerStack.ToLower().Contains(filter.ToLower()) || string.IsNullOrEmpty(filter)))
                    .ToList();

            foreach (DataGridViewColumn column in gcLogFiles.Columns)
                column.SortMode = DataGridViewColumnSortMode.Automatic;

            // Shows the size of the whole Logs list, not how many rows passed the filter.
            lblLogCount.Text = Logs.Count.ToString();
        }

        /// <summary>
        /// Each check receives the status picture box and repair button for its row on the plugins
        /// tab. The Excel xlb check also receives its label.
        /// </summary>
        private void UpdatePluginValidation()
        {
            PluginsViewModel.IsFensatiaXlaValid(pbExcel, btnRepairExcel);
            PluginsViewModel.IsFensatiaDotValid(pbWord, btnRepairWord);
            PluginsViewModel.IsAdobeAcrobatAndReaderValid(pbAdobe, btnRepairAdobe);
            PluginsViewModel.IsTorreZaDotValid(pbTorreZa, btnRepairTorreZa);
            PluginsViewModel.IsKnowledgeCoachDotValid(pbKnowledgeCoach, btnRepairKnowledgeCoach);
            PluginsViewModel.IsRibbonsPluginsValid(pbRibbons, btnRepairRibbons);
            PluginsViewModel.IsExcelRibbonAutoloaded(pbExcelAutoload, btnRepairExcelAutoload);
            PluginsViewModel.IsWordRibbonAutoloaded(pbWordAutoload, btnRepairWordAutoload);
            PluginsViewModel.MultipleExcelXlbFiles(pbExcelXlb, btnRepairExcelXlb, lblExcelXlb);
        }

        /// <summary>
        /// One call per monitored service, each given its status icon and Restart button.
        /// </summary>
        private void UpdateServices()
        {
            ServicesViewModel.IsP2EWinServiceRunning(pbSvcP2EWinService, btnRepairSvcP2EWinService);
            ServicesViewModel.IsGaldalinEngagementSocketServiceRunning(pbSvcGaldalinEngagementSocketService, btnRepairSvcGaldalinEngagementSocketService);
            ServicesViewModel.IsGaldalinEngagementWcfServicesRunning(pbSvcGaldalinEngagementWcfServices, btnRepairSvcGaldalinEngagementWcfServices);
            ServicesViewModel.IsGaldalinEngDesktopServiceRunning(pbSvcGALDALINEngDesktopService, btnRepairSvcGALDALINEngDesktopService);
            ServicesViewModel.IsPFXSYNPFTServiceRunning(pbSvcPFXSYNPFTService, btnRepairSvcPFXSYNPFTService);
            ServicesViewModel.IsMsSqlSelvaRenEngagementRunning(pbSvcMsSqlSelvaRenEngagement, btnRepairSvcMsSqlSelvaRenEngagement);
            ServicesViewModel.IsGaldalinPdfConvertServiceRunning(pbSvcGaldalinPdfConvertService, btnRepairSvcGaldalinPdfConvertService);
        }

        /// <summary>
        /// Port checks receive only a picture box, since the Ports tab has no repair buttons.
        /// </summary>
        private void UpdatePorts()
        {
            PortsViewModel.AreSqlServerPortsOpen(pbSqlServer);
            PortsViewModel.AreGaldalinSYNPFTServicePortsOpen(pbPFXSYNPFTService);
            PortsViewModel.AreGaldalinEngDesktopServicePortsOpen(pbGALDALINEngDesktopService);
            PortsViewModel.AreP2EWinServicePortsOpen(pbP2EWinService);
            PortsViewModel.AreGaldalinEngagementSocketServicePortsOpen(pbGaldalinEngagementSocketService);
            PortsViewModel.AreSharedFileRoomPortsOpen(pbSharedFileRoom);
        }

        /// <summary>
        /// Sets every status icon on all three tabs, including the Office-versions one, to
        /// Incorrect and hides every repair and restart button. The timer calls this while a
        /// blocking application is open, so no repair can be started until it closes.
        /// </summary>
        private void Error()
        {
            pbAdobe.BackgroundImage = Resources.Incorrect;
            pbExcel.BackgroundImage = Resources.Incorrect;
            pbExcelAutoload.BackgroundImage = Resources.Incorrect;
            pbExcelXlb.BackgroundImage = Resources.Incorrect;
            pbKnowledgeCoach.BackgroundImage = Resources.Incorrect;
            pbTorreZa.BackgroundImage = Resources.Incorrect;
            pbRibbons.BackgroundImage = Resources.Incorrect;
            pbWord.BackgroundImage = Resources.Incorrect;
            pbWordAutoload.BackgroundImage = Resources.Incorrect;
            btnRepairAdobe.Visible = false;
            btnRepairExcel.Visible = false;
            btnRepairExcelAutoload.Visible = false;
            btnRepairExcelXlb.Visible = false;
            btnRepairKnowledgeCoach.Visible = false;
            btnRepairTorreZa.Visible = false;
            btnRepairRibbons.Visible = false;
            btnRepairWord.Visible = false;
            btnRepairWordAutoload.Visible = false;

            pbSvcMsSqlSelvaRenEngagement.BackgroundImage = Resources.Incorrect;
            pbSvcGALDALINEngDesktopService.BackgroundImage = Resources.Incorrect;
            pbSvcP2EWinService.BackgroundImage = Resources.Incorrect;
            pbSvcPFXSYNPFTService.BackgroundImage = Resources.Incorrect;
            pbSvcGaldalinEngagementSocketService.BackgroundImage = Resources.Incorrect;
            pbSvcGaldalinPdfConvertService.BackgroundImage = Resources.Incorrect;
            pbSvcGaldalinEngagementWcfServices.BackgroundImage = Resources.Incorrect;

            btnRepairSvcMsSqlSelvaRenEngagement.Visible = false;
            btnRepairSvcGaldalinEngagementWcfServices.Visible = false;
            btnRepairSvcGALDALINEngDesktopService.Visible = false;
            btnRepairSvcP2EWinService.Visible = false;
            btnRepairSvcGaldalinEngagementSocketService.Visible = false;
            btnRepairSvcPFXSYNPFTService.Visible = false;
            btnRepairSvcGaldalinPdfConvertService.Visible = false;

            pbP2EWinService.BackgroundImage = Resources.Incorrect;
            pbGALDALINEngDesktopService.BackgroundImage = Resources.Incorrect;
            pbPFXSYNPFTService.BackgroundImage = Resources.Incorrect;
            pbGaldalinEngagementSocketService.BackgroundImage = Resources.Incorrect;
            pbSharedFileRoom.BackgroundImage = Resources.Incorrect;
            pbSqlServer.BackgroundImage = Resources.Incorrect;

            pbMultipleOfficeVersionsInstalled.BackgroundImage = Resources.Incorrect;
        }

        /// <summary>
        /// No icon is refreshed here. The next timer tick re-runs the checks and shows the result,
        /// provided no blocking application is running.
        /// </summary>
        private void btnRepairExcel_Click(object sender, EventArgs e)
        {
            Plugins.RestoreFensatiaXla();
        }

        private void btnRepairWord_Click(object sender, EventArgs e)
        {
            // Word, TorreZa and KnowledgeCoach pass true to their restore calls, while Fix All
            // passes false to RestoreAll.
            Plugins.RestoreFensatiaDot(true);
        }

        private void btnRepairAdobe_Click(object sender, EventArgs e)
        {
            Plugins.RestoreAdobePlugins();
        }

        private void btnRepairTorreZa_Click(object sender, EventArgs e)
        {
            Plugins.RestoreTorreZaDot(true);
        }

        private void btnRepairKnowledgeCoach_Click(object sender, EventArgs e)
        {
            Plugins.RestoreKnowledgeCoachDot(true);
        }

        private void btnExcelXlb_Click(object sender, EventArgs e)
        {
            // Unlike the plugin restore handlers, this goes through the view model, which is given
            // the icon, button and label to work with.
            PluginsViewModel.RemoveExtraXlbs(pbExcelXlb, btnRepairExcelXlb, lblExcelXlb);
        }

        /// <summary>
        /// After restoring the ribbons, the two autoload rows are recomputed right away rather than
        /// waiting for the timer.
        /// </summary>
        private void btnRepairRibbons_Click(object sender, EventArgs e)
        {
            Plugins.RestoreRibbons();
            var validRibbon = Plugins.IsRibbonsPluginsValid();
            // Autoloaded shows Correct. Otherwise, a valid ribbon shows Incorrect with the repair
            // button visible. An invalid ribbon shows ExclamationPoint with no button, since
            // enabling autoload needs a valid ribbon first.
            pbExcelAutoload.BackgroundImage = Plugins.IsExcelRibbonAutoloaded() ? Resources.Correct : validRibbon.IsValid? Resources.Incorrect : Resources.ExclamationPoint;
            btnRepairExcelAutoload.Visible = validRibbon.IsValid && !Plugins.IsExcelRibbonAutoloaded();
            pbWordAutoload.BackgroundImage = Plugins.IsWordRibbonAutoloaded() ? Resources.Correct : validRibbon.IsValid ? Resources.Incorrect : Resources.ExclamationPoint;
            btnRepairWordAutoload.Visible = validRibbon.IsValid && !Plugins.IsWordRibbonAutoloaded();
        }


        private void btnExcelAutoload_Click(object sender, EventArgs e)
        {
            PluginsViewModel.EnableExcelAutoload(pbExcelAutoload, btnRepairExcelAutoload);
        }

        private void btnWordAutoload_Click(object sender, EventArgs e)
        {
            PluginsViewModel.EnableWordAutoload(pbWordAutoload, btnRepairWordAutoload);
        }

        private void btnSvcMsSqlSelvaRenEngagement_Click(object sender, EventArgs e)
        {
            ServicesViewModel.RestartMsSqlSelvaRenEngagement(pbSvcMsSqlSelvaRenEngagement, btnRepairSvcMsSqlSelvaRenEngagement);
        }

        private void btnSvcGaldalinEngagementWcfServices_Click(object sender, EventArgs e)
        {
            ServicesViewModel.RestartGaldalinEngagementWcfServices(pbSvcGaldalinEngagementWcfServices, btnRepairSvcGaldalinEngagementWcfServices);
        }
        
        private void btnSvcGALDALINEngDesktopService_Click(object sender, EventArgs e)
        {
            ServicesViewModel.RestartGaldalinEngDesktopService(pbSvcGALDALINEngDesktopService, btnRepairSvcGALDALINEngDesktopService);
        }

        private void btnSvcP2EWinService_Click(object sender, EventArgs e)
        {
            ServicesViewModel.RestartP2EWinService(pbSvcP2EWinService, btnRepairSvcP2EWinService);
        }

        private void btnSvcGaldalinEngagementSocketService_Click(object sender, EventArgs e)
        {
            ServicesViewModel.RestartGaldalinEngagementSocketService(pbSvcGaldalinEngagementSocketService, btnRepairSvcGaldalinEngagementSocketService);
        }

        private void btnSvcPFXSYNPFTService_Click(object sender, EventArgs e)
        {
            ServicesViewModel.RestartGaldalinSYNPFTService(pbSvcPFXSYNPFTService, btnRepairSvcPFXSYNPFTService);
        }

        private void btnSvcGaldalinPdfConvertService_Click(object sender, EventArgs e)
        {
            ServicesViewModel.RestartGaldalinPdfConvertService(pbSvcGaldalinPdfConvertService, btnRepairSvcGaldalinPdfConvertService);
        }

        /// <summary>
        /// Fires every 2000 ms on the UI thread. The running-application query happens here, and
        /// the remaining work is queued to the thread pool. The timer does not wait for that work,
        /// so a check pass longer than two seconds can overlap the next one.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            var apps = ApplicationsRunning.AreAnyRunningCurrentUser(false, true);
            ThreadPool.QueueUserWorkItem(a =>
            {
                // A null result means no blocking application is running, so every check is re-run
                // from the pool thread.
                if (apps == null)
                {
                    UpdatePluginValidation();
                    UpdatePorts();
                    UpdateServices();
                    CheckForMultipleOfficeVersions();
                    // Label changes go through Invoke because this code runs on a pool thread.
                    lblWarning.Invoke(new MethodInvoker(() =>
                                {
                                    lblWarning.Text = string.Empty;
                                    lblWarning.ForeColor = Color.Transparent;
                            }
                        ));
                }
                else
                {
                    lblWarning.Invoke(new MethodInvoker(() =>
                                {
                                    // Only the first reported application is named in the warning.
                                    lblWarning.Text = apps[0] + " Please close app.";
                                    lblWarning.ForeColor = Color.Red;
                                    // Runs inside the Invoke, so all icon and button resets happen
                                    // on the UI thread.
                                    Error();
                            }
                        ));
                }
            });
        }

        private void txtFilter_KeyUp(object sender, KeyEventArgs e)
        {
            // The grid is re-filtered on every key release, so results narrow as the user types.
            RefreshGrid(txtFilter.Text);
        }

        private void btnClearFilter_Click(object sender, EventArgs e)
        {
            txtFilter.Text = string.Empty;
            RefreshGrid();
        }

        private void cbSort_TextChanged(object sender, EventArgs e)
        {
            // Passes the current filter text, so changing the sort key keeps the filter applied.
            RefreshGrid(txtFilter.Text);
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            openFileDialog.FileName = string.Empty;
            openFileDialog.Multiselect = true;
            // Multiselect with a *.json filter. Each chosen file is appended to Logs, so opening a
            // file that is already loaded adds its entries a second time.
            openFileDialog.Filter = "log files (*.json)|*.json";
            openFileDialog.RestoreDirectory = false;

            if (DialogResult.OK == openFileDialog.ShowDialog())
            {
                var textData = string.Empty;
                foreach (string file in openFileDialog.FileNames)
                {
                    try
                    {
                        using (StreamReader reader = new StreamReader(file))
                        {
                            textData = reader.ReadToEnd();
                            // A file that cannot be read or parsed is skipped silently, and the
                            // rest of the selection still loads.
                            Logs.AddRange(JsonConvert.DeserializeObject<List<LogModel>>(textData));
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // Refreshes once after every selected file has been read, with no filter.
                RefreshLogGrid();
            }
        }

        private void gcLogFiles_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Clicking a header gives row index -1, so the Rows lookup throws and the catch
                // ignores it. A null cell leaves the previous text in place.
                if(gcLogFiles.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
                    txtCellData.Text = gcLogFiles.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            }
            catch (Exception)
            {
            }
        }

        private void cbSortLogs_TextChanged(object sender, EventArgs e)
        {
            // Refreshes with no filter. After a sort change the grid lists every entry, even if
            // txtLogFilter still holds text.
            RefreshLogGrid();
        }

        private void txtLogFilter_KeyUp(object sender, KeyEventArgs e)
        {
            RefreshLogGrid(txtLogFilter.Text);
        }

        private void btnClearLogFilter_Click(object sender, EventArgs e)
        {
            // Clears the text box first, so the box and the unfiltered grid agree.
            txtLogFilter.Text = string.Empty;
            RefreshLogGrid();
        }

        private void systemProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each click creates a new FrmProfile instance.
            FrmProfile frmProfile = new FrmProfile();
            frmProfile.Open();
        }

        private void healthReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmHealth frmHealth = new FrmHealth();
            frmHealth.Open();
        }

        private void fixAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Applies every restore in one call. As with the single repair buttons, the icons
            // update on the next timer tick.
            Plugins.RestoreAll(false);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Each click creates a new FrmHelp instance.
            FrmHelp frmHelp = new FrmHelp();
            frmHelp.Open();
        }
    }
}
