/*
 * Shows the titles listed in a remote XML catalogue next to the titles already in the local
 * content library, in one grid with an Install and a Release checkbox per row, and applies the
 * changes the user ticks. RefreshTitleGrid builds the grid's DataTable from the catalogue and
 * ContentLibrary. btnUpdate_Click compares every row with the installed snapshot and queues
 * Install, Release, Unrelease or Deleted operations in _processingList.
 * backgroundWorkerAddTitle_DoWork then runs the queue in order, downloading packages, installing a
 * missing base title before the title that needs it, and logging each step. The rights flags set
 * in UpdateRights gate both the checkbox handlers and the worker, while _updateInProgress and
 * _closeInitiated keep the form open until a running worker finishes.
 */
namespace Galdalin.KnowledgeCoach.TitleInstall {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Xml.Linq;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Repository;

	/// <summary>
	/// Summary description for Install.
	/// </summary>
	public class Install : Form {
		#region Properties And Declaration
		/// <summary>
		/// Base address. Each catalogue URL attribute is appended to it, both for downloads and for
		/// existence checks.
		/// </summary>
		const string awsKCdistURL = "https://content.example/KC/";
		/// <summary>
		/// Catalogue document, reloaded on every grid refresh. Each Title element that has a guid
		/// becomes one grid row.
		/// </summary>
		const string titleVersionxml = "https://content.example/KC/TitleVersions.KC.xml";
		/// <summary>
		/// Snapshot of the locally installed titles, reloaded in RefreshTitleGrid. btnUpdate_Click
		/// and the base-title dependency check in the worker read this snapshot, not the live
		/// library.
		/// </summary>
		private List<BaseTitleVersionData> _titleVersionList;
		/// <summary>
		/// Sorted catalogue Title elements, kept so the worker can find a base title's catalogue
		/// entry by guid.
		/// </summary>
		private IEnumerable<XElement> _titles;
		/// <summary>
		/// Progress control supplied by CommonFunctions. It is typed only as UserControl, so its
		/// ResetProgressStatus and ShowControl methods are reached through reflection.
		/// </summary>
		private UserControl _progressBar;
		private XDocument _titleDownloadInfo;
		/// <summary>
		/// Work queue built by btnUpdate_Click: the operation, the row's catalogue element, and the
		/// installed data (null when the title is not installed yet). Queue order matters, because
		/// Install is queued before Release for the same title.
		/// </summary>
		private List<Tuple<Operation, XElement, BaseTitleVersionData>> _processingList;
		/// <summary>
		/// True while the worker runs. It blocks the other buttons and turns a close request into a
		/// deferred close.
		/// </summary>
		private bool _updateInProgress;
		/// <summary>
		/// Set when the user closes during a run. The worker stops before its next item, and the
		/// completion handler then closes the form.
		/// </summary>
		private bool _closeInitiated;
		/// <summary>
		/// Collects any failure during a run so the completion message can report it. It is reset
		/// after that message is shown.
		/// </summary>
		private bool _errorOccurred;
		private Staff _staff;
		private bool _canStaffAdd;
		private bool _canStaffReleaseUnRelease;
		private bool _canStaffRemove;
		/// <summary>
		/// Re-entrancy guard. A handler sets it while it reverts a checkbox itself, so the
		/// CheckedChanged event raised by that revert is ignored.
		/// </summary>
		private bool _manageCheck;
		/// <summary>
		/// Set only for the "support" staff ID. It grants all rights and shows the three
		/// maintenance buttons.
		/// </summary>
		private bool _supportEnabled;
		/// <summary>
		/// Gate for IsURLExists. While it is false, every URL counts as present and no request is
		/// sent.
		/// </summary>
		private bool _verifyURL;
		#endregion
		#region Constructor
		public Install(string staffID) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			if (staffID.IsStringEqual("support")) {
				_staff = Staff.GetSupportStaff();
				_supportEnabled = true;
			} else {
				_staff = Staff.GetStaff(staffID);
			}

			btnDeleteAll.Visible = _supportEnabled;
			btnTitleVersionDeleted.Visible = _supportEnabled;
			btnSelectBinder.Visible = _supportEnabled;

			// The width set here is replaced by placeControl at the end of the constructor, which
			// sizes the bar from btnUpdate's X position.
			_progressBar = CommonFunctions.GetProgressBarUserControl();
			panel1.Controls.Add(_progressBar);
			_progressBar.Visible = false;
			_progressBar.Size = new Size(btnUpdate.Size.Width * 3, btnUpdate.Size.Height);
			_processingList = new List<Tuple<Operation, XElement, BaseTitleVersionData>>();
			Text = ResourceHelper.GetMessageCaption();
			gridView1.RowStyle += GridView1_RowStyle;
			placeControl();
		}

		/// <summary>
		/// Styles only rows whose title is installed (Exists true). Those rows get an Ivory
		/// background, bold text when the title is released, and red text when the catalogue URL
		/// check failed. Rows for titles that are not installed keep the default look.
		/// </summary>
		private void GridView1_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e) {
			var row = gridView1.GetDataRow(e.RowHandle);
			if (row != null && row["Exists"].ToString().GetBoolSafely(false)) {
				var titleVersionData = (BaseTitleVersionData) row["TitleData"];
				if (titleVersionData != null && titleVersionData.Status == TitleStatus.Released) {
					e.Appearance.FontStyleDelta = FontStyle.Bold;
				}
				e.Appearance.BackColor = Color.Ivory;
				if (!row["IsURLExists"].ToString().GetBoolSafely(false)) {
					e.Appearance.ForeColor = Color.Red;
				}
			}
		}

		#endregion

		#region Helper Function
		/// <summary>
		/// Rebuilds the grid source from scratch. The installed list is read first, then the
		/// catalogue. Any exception while loading or reading the catalogue is logged, and the
		/// partly filled table is still bound, so the column setup below always finds its columns.
		/// The hidden columns Guid, Data, Exists, TitleData, URL and IsURLExists carry what the
		/// handlers and row styling need.
		/// </summary>
		private void RefreshTitleGrid() {
			_titleVersionList = ContentLibrary.GetTitleVersions();
			var dtb = new DataTable();
			dtb.Columns.Add("Install", Type.GetType("System.Boolean"));
			dtb.Columns.Add("Release", Type.GetType("System.Boolean"));
			dtb.Columns.Add("ShortName", Type.GetType("System.String"));
			dtb.Columns.Add("Year", Type.GetType("System.String"));
			dtb.Columns.Add("Guid", Type.GetType("System.String"));
			dtb.Columns.Add("Name", Type.GetType("System.String"));
			dtb.Columns.Add("URL", Type.GetType("System.String"));
			dtb.Columns.Add("LicenceName", Type.GetType("System.String"));
			dtb.Columns.Add("Data", typeof(XElement));
			dtb.Columns.Add("Exists", Type.GetType("System.Boolean"));
			dtb.Columns.Add("TitleData", typeof(BaseTitleVersionData));

			dtb.Columns.Add("MELRILIX Release Date", typeof(DateTime));
			dtb.Columns.Add("Date Added", Type.GetType("System.String"));
			dtb.Columns.Add("Date Release to Staff", Type.GetType("System.String"));
			
			dtb.Columns.Add("IsURLExists", Type.GetType("System.Boolean"));
			try {
				// Loads the catalogue over the network on the UI thread. Titles are sorted by year
				// descending, with a year that is not an integer counted as 0, then by ShortName
				// ascending. For example, years 2023, 2021 and a blank year come out in that
				// order.
				_titleDownloadInfo = XDocument.Load(titleVersionxml);
				_titles = from pred in _titleDownloadInfo.Descendants("Title")
						  orderby pred.GetAttribute("year").GetIntSafely(0) descending, pred.GetAttribute("ShortName")
						  select pred;

				foreach (XElement title in _titles) {
					// Elements without a guid are skipped, so they are never shown or queued.
					if (!string.IsNullOrEmpty(title.GetAttribute("guid"))) {
						var row = dtb.NewRow();
						row["Guid"] = title.GetAttribute("guid");
						// Drops the first five characters of the name before trimming; for
						// example, "abcde Title" becomes "Title". A name shorter than five
						// characters throws, the catch below logs it, and the titles after it are
						// left out of the grid.
						row["Name"] = title.GetAttribute("name").Substring(5).Trim();
						row["Year"] = title.GetAttribute("year");
						row["ShortName"] = title.GetAttribute("ShortName");
						row["MELRILIX Release Date"] = title.GetAttribute("releasedate");
						row["URL"] = title.GetAttribute("URL");
						row["LicenceName"] = title.GetAttribute("licenseName");
						// Matches the catalogue entry to installed data by guid. When there is no
						// match, the title is not installed, so both boxes start unchecked and the
						// date columns stay empty.
						BaseTitleVersionData titleVersionData = _titleVersionList.FirstOrDefault(pred => pred.ID.IsStringEqual(title.GetAttribute("guid")));
						if (titleVersionData == null) {
							row["Install"] = false;
							row["Release"] = false;
							row["Exists"] = false;
							row["TitleData"] = null;
							row["Date Added"] = string.Empty;
							row["Date Release to Staff"] = string.Empty;
						} else {
							row["Install"] = true;
							row["Release"] = titleVersionData.Status == TitleStatus.Released;
							row["Exists"] = true;
							row["TitleData"] = titleVersionData;
							row["Date Added"] = titleVersionData.DateCreated;
							row["Date Release to Staff"] = titleVersionData.DateReleased;
						}
						row["Data"] = title;
						// When verification is on, this sends one HEAD request per listed title.
						row["IsURLExists"] = IsURLExists(title.GetAttribute("URL"));
						dtb.Rows.Add(row);
					}
				}
			} catch (Exception ex) {
				CommonFunctions.AppendLog(ex.Message);
			}
			gridControl1.DataSource = dtb;
			gridView1.Columns["Guid"].Visible = false;
			gridView1.Columns["LicenceName"].Visible = false;
			gridView1.Columns["Data"].Visible = false;
			gridView1.Columns["Exists"].Visible = false;
			gridView1.Columns["TitleData"].Visible = false;
			gridView1.Columns["Install"].OptionsColumn.AllowShowHide = false;
			gridView1.Columns["Release"].OptionsColumn.AllowShowHide = false;
			gridView1.Columns["Name"].OptionsColumn.AllowEdit = false;
			gridView1.Columns["Name"].OptionsColumn.AllowShowHide = false;
			gridView1.Columns["Year"].OptionsColumn.AllowEdit = false;
			gridView1.Columns["Year"].OptionsColumn.AllowShowHide = false;
			gridView1.Columns["ShortName"].OptionsColumn.AllowEdit = false;
			gridView1.Columns["ShortName"].OptionsColumn.AllowShowHide = false;

			gridView1.Columns["MELRILIX Release Date"].OptionsColumn.AllowEdit = false;
			gridView1.Columns["MELRILIX Release Date"].OptionsColumn.AllowShowHide = false;
			gridView1.Columns["Date Added"].OptionsColumn.AllowEdit = false;
			gridView1.Columns["Date Added"].OptionsColumn.AllowShowHide = false;
			gridView1.Columns["Date Release to Staff"].OptionsColumn.AllowEdit = false;
			gridView1.Columns["Date Release to Staff"].OptionsColumn.AllowShowHide = false;
			gridView1.Columns["URL"].Visible = false;
			gridView1.Columns["IsURLExists"].Visible = false;

			// Each refresh creates new checkbox editors, each with one handler subscription, and
			// assigns them to the Install and Release columns in place of the previous ones.
			var ricbx = new RepositoryItemCheckEdit();

			gridView1.Columns["Install"].ColumnEdit = ricbx;
			ricbx.CheckedChanged += install_CheckedChanged;

			var riCcb = new RepositoryItemCheckEdit();
			gridView1.Columns["Release"].ColumnEdit = riCcb;
			riCcb.CheckedChanged += release_CheckedChanged1;
			gridControl1.Refresh();
		}

		/// <summary>
		/// Runs for the focused row. Ticking Release is reverted silently when Install is unticked.
		/// Without the release right, the change is reverted in either direction and a message is
		/// shown. Each revert is wrapped in _manageCheck, so the event it raises returns at once.
		/// </summary>
		private void release_CheckedChanged1(object sender, EventArgs e) {
			if (_manageCheck) {
				return;
			}
			if ((((CheckEdit) sender).CheckState == CheckState.Checked)) {
				var row = gridView1.GetFocusedDataRow();
				if (row == null) {
					return;
				}
				// Install is parsed with true as the fallback, so an unreadable value does not
				// block ticking Release.
				if (!row["Install"].ToString().GetBoolSafely(true)) {
					_manageCheck = true;
					((CheckEdit) sender).CheckState = CheckState.Unchecked;
					_manageCheck = false;
				}
				if (!_canStaffReleaseUnRelease) {
					_manageCheck = true;
					((CheckEdit) sender).CheckState = CheckState.Unchecked;
					_manageCheck = false;
					MessageBox.Show(ResourceHelper.GetString("msg_norightreleaseunrelease"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
			} else {
				if (!_canStaffReleaseUnRelease) {
					_manageCheck = true;
					((CheckEdit) sender).CheckState = CheckState.Checked;
					_manageCheck = false;
					MessageBox.Show(ResourceHelper.GetString("msg_norightreleaseunrelease"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
		}

		/// <summary>
		/// Unticking an installed title is reverted silently when the staff member has no remove
		/// right. Unticking a title that is not installed also clears its Release box, so a Release
		/// cannot be queued on its own. Ticking Install without the add right is reverted with a
		/// message.
		/// </summary>
		private void install_CheckedChanged(object sender, EventArgs e) {
			if (_manageCheck) {
				return;
			}
			if ((((CheckEdit) sender).CheckState == CheckState.Unchecked)) {
				var row = gridView1.GetFocusedDataRow();
				if (row == null) {
					return;
				}
				// Checks the live library rather than the _titleVersionList snapshot.
				if (ContentLibrary.GetTitleVersion(row["Guid"].ToString()) != null) {
					if (!_canStaffRemove) {
						_manageCheck = true;
						((CheckEdit) sender).CheckState = CheckState.Checked;
						_manageCheck = false;
						return;
					}
				} else {
					row["Release"] = false;
					gridView1.RefreshData();
					return;
				}
			} else {
				if (!_canStaffAdd) {
					_manageCheck = true;
					((CheckEdit) sender).CheckState = CheckState.Unchecked;
					_manageCheck = false;
					MessageBox.Show(ResourceHelper.GetString("msg_norightaddremove"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
		}

		/// <summary>
		/// Rights are computed before the window title is built, because the title reports them.
		/// The resize handler is called by hand to set the first column widths, since the columns
		/// exist only after RefreshTitleGrid.
		/// </summary>
		private void Install_Load(object sender, EventArgs e) {
			UpdateRights();
			RefreshTitleGrid();
			Text = ResourceHelper.GetMessageCaption() + " - " +
				_staff.FirstName + ", " + _staff.LastName + " [ " +
				"Can Add Title : " + _canStaffAdd.ToString() + ", " +
				"Can Remove Title : " + _canStaffRemove.ToString() + ", " +
				"Can Release/Unrelease Title : " + _canStaffReleaseUnRelease.ToString() + " ]";
			gridControl1_Resize(gridControl1, null);
		}

		/// <summary>
		/// Returns true when a single VersionInfo element matches both of the package's values.
		/// With entries (A1,C1) and (A2,C2), a package with (A1,C2) gets false. XElement.Load
		/// throws if the file cannot be read, so the caller checks that it exists first.
		/// </summary>
		private bool GetCompatibleContentVersion(string xmlPath, string kcVersionAppKCP, string kcVersionContentKCP) {
			string kcVersionApp = string.Empty;
			string kcVersionContent = string.Empty;
			XElement contentVersionDoc = XElement.Load(Path.Combine(xmlPath, "CompatibleContentVersion.xml"));
			foreach (XElement verInfo in contentVersionDoc.Descendants("VersionInfo")) {
				kcVersionContent = string.Empty;
				kcVersionApp = string.Empty;
				kcVersionApp = verInfo.GetAttribute("KCVersionApp");
				kcVersionContent = verInfo.GetAttribute("KCVersionContent");
				if (kcVersionApp.IsStringEqual(kcVersionAppKCP) && kcVersionContent.IsStringEqual(kcVersionContentKCP)) {
					return true;
				}

			}
			return false;
		}

		/// <summary>
		/// Sends a HEAD request to the base address plus the relative URL and returns true only for
		/// 200 OK. Any exception, including a WebException that GetResponse raises for an error
		/// status, yields false.
		/// </summary>
		private bool IsURLExists(string url) {
			if (!_verifyURL) {
				return true;
			}
			try {
				var request = WebRequest.Create(new Uri(awsKCdistURL + url)) as HttpWebRequest;
				request.Method = "HEAD";
				var response = request.GetResponse() as HttpWebResponse;
				response.Close();
				return (response.StatusCode == HttpStatusCode.OK);
			} catch {
				return false;
			}
		}

		/// <summary>
		/// Saves the package in a KCTitleInstaller folder under the temp path, named after the last
		/// URL segment with %20 turned back into spaces; for example, ".../Pack%20One.kcp" is saved
		/// as "Pack One.kcp". The completion handler deletes this folder after each run.
		/// </summary>
		private string DownloadTitle(XElement titleDownloadInfo) {
			var url = new Uri(awsKCdistURL + titleDownloadInfo.GetAttribute("URL"));
			string fileName = url.Segments[url.Segments.Length - 1].Replace("%20", " ");
			string tempPath = Path.GetTempPath() + "KCTitleInstaller";
			Directory.CreateDirectory(tempPath);
			string fileSaveLocation = tempPath + "\\" + fileName;
			// ServicePointManager settings apply to the whole process, not only to this download.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
			using (var webClient = new WebClient()) {
				webClient.DownloadFile(url, fileSaveLocation);
				return fileSaveLocation;
			}
		}

		/// <summary>
		/// Steps run in this order: the compatibility check (only when GetContentVersionCheck
		/// allows it), optional removal of the existing version, then a sync from the extracted
		/// directory into the local database. Every failure reaches the caller as an
		/// ApplicationException that carries a user-facing message; the outer catch rewraps it and
		/// keeps only the message.
		/// </summary>
		private void InstallDownloadedTitle(KCPInfo kcpInfo, bool replaceExisting = false) {
			try {
				if (CommonFunctions.GetContentVersionCheck(true)) {
					// A package missing either version value is rejected before the control file
					// is read.
					if ((string.IsNullOrEmpty(kcpInfo.KCVersionAppKCP) || string.IsNullOrEmpty(kcpInfo.KCVersionContentKCP))) {
						throw new ApplicationException(ResourceHelper.GetString("Msg_UnableToAdd") + " " + kcpInfo.TitleName + " " + ResourceHelper.GetString("Msg_TitleVersionNotSupported"));
					}
					var xmlPath = CommonFunctions.GetAppPath();
					if (!string.IsNullOrEmpty(xmlPath)) {
						// Keeps the path up to and including its last backslash and appends
						// Common; for example, "C:\Prog\App" becomes "C:\Prog\Common".
						var index = xmlPath.LastIndexOf(@"\");
						xmlPath = xmlPath.Substring(0, index + 1);
						xmlPath = Path.Combine(xmlPath, "Common");
					}
					string cfile = Path.Combine(xmlPath, "CompatibleContentVersion.xml");
					if (!File.Exists(cfile)) {
						throw new ApplicationException(ResourceHelper.GetString("Msg_TheContentVersionControlFile") + Environment.NewLine + cfile + " " + ResourceHelper.GetString("Msg_MissingOrInvalid"));
					}
					if (!GetCompatibleContentVersion(xmlPath, kcpInfo.KCVersionAppKCP, kcpInfo.KCVersionContentKCP)) {
						throw new ApplicationException(ResourceHelper.GetString("Msg_UnableToAdd") + " " + kcpInfo.TitleName + " " + ResourceHelper.GetString("Msg_TitleVersionNotSupported"));
					}
				}
				// Used by the manual install. Extensions are removed before the title itself, the
				// same order the Deleted operation uses.
				if (replaceExisting) {
					ContentLibrary.DeleteExtensions(kcpInfo.TitleVersionID);
					ContentLibrary.DeleteTitle(kcpInfo.TitleVersionID);
				}
				var syncOperation = new SyncOperation();
				try {
					syncOperation.CreateLocalDataAccessLayer(CommonFunctions.GetLocalDBServerPath(), true);
					syncOperation.CreateRemoteDataAccessLayerXml(kcpInfo.ExtractDirectory);
					syncOperation.Connect();
					syncOperation.SyncContentLibrary(true, bgwAddTitle, _progressBar);
					// Runs only after a successful sync.
					ContentLibrary.ReleaseFromDeletedTitleList(kcpInfo.TitleVersionID);
				} catch (Exception ex) {
					var msg = string.Format(ResourceHelper.GetString("Msg_KC_ContentFail"), kcpInfo.TitleName);
					// A message containing the corruption marker, or exactly matching the "already
					// present" text, is mapped to a specific message. Any other failure gets the
					// generic content-failure message with the title name.
					if(ex.Message.Contains("Corrupted_Title_Package")) {
						msg = string.Format(ResourceHelper.GetString("Msg_TitleValidationError"), kcpInfo.TitleName);
					}
					if (ex.Message == "Title version is already present.") {
						msg = ResourceHelper.GetString("Msg_TitleAlreadyInstalled") ;
					}
					throw new ApplicationException(msg);
				}
			} catch (Exception ex)  {
				throw new ApplicationException(ex.Message);
			}
		}


		/// <summary>
		/// Column widths are fixed percentages that add up to 100. At a grid width of 1000, Name
		/// gets 430 and Install gets 50. Integer division rounds down, so a few pixels can remain
		/// unused.
		/// </summary>
		private void gridControl1_Resize(object sender, EventArgs e) {
			gridView1.Columns["Install"].Width = gridControl1.Width * 5 / 100;
			gridView1.Columns["Release"].Width = gridControl1.Width * 5 / 100;
			gridView1.Columns["Name"].Width = gridControl1.Width * 43 / 100;
			gridView1.Columns["Year"].Width = gridControl1.Width * 5 / 100;
			gridView1.Columns["ShortName"].Width = gridControl1.Width * 8 / 100;

			gridView1.Columns["MELRILIX Release Date"].Width = gridControl1.Width * 10 / 100;
			gridView1.Columns["Date Added"].Width = gridControl1.Width * 12 / 100;
			gridView1.Columns["Date Release to Staff"].Width = gridControl1.Width * 12 / 100;
			placeControl();
		}

		/// <summary>
		/// Stretches the progress bar from x=10 to 50 pixels left of btnUpdate and puts the label
		/// 10 pixels below it. With btnUpdate at X 808, the bar is 758 wide.
		/// </summary>
		private void placeControl() {
			_progressBar.Location = new Point(10, btnUpdate.Location.Y);
			_progressBar.Width = btnUpdate.Location.X - 50;
			lblProcessing.Location = new Point(_progressBar.Location.X, _progressBar.Location.Y + _progressBar.Size.Height + 10);
		}

		/// <summary>
		/// Runs on the UI thread. It shows _progressText, which the worker sets for the current
		/// item before reporting progress.
		/// </summary>
		private void bgwAddTitle_ProgressChanged(object sender, ProgressChangedEventArgs e) {
			ResetProgressStatus(e.ProgressPercentage);
			ShowControl();
			lblProcessing.Text = "Processing " + _progressText + "...";
		}

		/// <summary>
		/// The range is always 1 to 100, with the reported percentage as the current value.
		/// </summary>
		private void ResetProgressStatus(int progressPercentage) {
			var obj = new object[] { 1, 100, progressPercentage };
			_progressBar.GetType().InvokeMember("ResetProgressStatus",
				BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.Instance |
				 BindingFlags.IgnoreCase, null, _progressBar, obj);
		}

		private void ShowControl() {
			_progressBar.GetType().InvokeMember("ShowControl",
				BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.Instance |
				 BindingFlags.IgnoreCase, null, _progressBar, null);
		}

		string _progressText = string.Empty;
		string _logFileName = string.Empty;
		/// <summary>
		/// Runs off the UI thread and processes items in queue order. Each item has its own try
		/// block, so one failure sets _errorOccurred and the loop moves on. A close request is
		/// checked at the start of each item, so the current item always finishes first.
		/// </summary>
		private void backgroundWorkerAddTitle_DoWork(object sender, DoWorkEventArgs e) {
			UseWaitCursor = true;
			foreach (var item in _processingList) {
				try {
					if (_closeInitiated) {
						break;
					}
					var guid = item.Item2.GetAttribute("guid");
					var title = item.Item2.GetAttribute("name");
					var year = item.Item2.GetAttribute("year");
					_progressText = title;
					switch (item.Item1) {
						case Operation.Install:
							// Rights are checked again here, in addition to the checkbox handlers.
							if(!_canStaffAdd) {
								CommonFunctions.AppendLog(guid, year, title, ": Staff don't have right to add/remove title...");
								_errorOccurred = true;
							} else if (ContentLibrary.GetTitleVersion(guid) == null) {
								CommonFunctions.AppendLog(guid, year, title, ": Begin Downloading...");
								var fileSaveLocation = DownloadTitle(item.Item2);
								CommonFunctions.AppendLog(guid, year, title, ": End Downloading. File name : " , fileSaveLocation);
								// When the file is absent after the download, the item ends
								// without installing.
								if (File.Exists(fileSaveLocation)) {
									var kcpInfo = new KCPInfo();
									kcpInfo.Extract(fileSaveLocation, guid);
									// A package that names a base title needs that base installed.
									// A missing base is looked up in the catalogue, downloaded and
									// installed first. If there is no catalogue entry or no
									// downloaded file, BaseTitleFound stays false and the item is
									// counted as an error. If installing the base throws, the
									// per-item catch skips the dependent title.
									if (!string.IsNullOrEmpty(kcpInfo.BaseTitleVersionID)) {
										kcpInfo.BaseTitleFound = ContentLibrary.GetTitleVersion(kcpInfo.BaseTitleVersionID) != null;
										if (!kcpInfo.BaseTitleFound) {
											CommonFunctions.AppendLog(guid, year, title, ": Base Title not found.");
											var baseTitleData = _titles.FirstOrDefault(pred => pred.GetAttribute("guid").IsStringEqual(kcpInfo.BaseTitleVersionID));
											if (baseTitleData != null) {
												var baseTitleGuid = baseTitleData.GetAttribute("guid");
												var baseTitle = baseTitleData.GetAttribute("name");
												var baseTitleYear = baseTitleData.GetAttribute("year");
												CommonFunctions.AppendLog(baseTitleGuid, baseTitleYear, baseTitle, ": Begin Downloading...");
												var baseFileSaveLocation = DownloadTitle(baseTitleData);
												CommonFunctions.AppendLog(baseTitleGuid, baseTitleYear, baseTitle, ": End Downloading. File name : " , baseFileSaveLocation);
												if (File.Exists(baseFileSaveLocation)) {
													CommonFunctions.AppendLog(baseTitleGuid, baseTitleYear, baseTitle, ": Started Installing Base Title....");
													var baseKcpInfo = new KCPInfo();
													baseKcpInfo.Extract(baseFileSaveLocation, baseTitleGuid);
													InstallDownloadedTitle(baseKcpInfo);
													CommonFunctions.AppendLog(baseTitleGuid, baseTitleYear, baseTitle, ": Completed Installing Base Title");
													kcpInfo.BaseTitleFound = true;
												}
											} else {
												CommonFunctions.AppendLog(guid, year, title, ": Unable to find Base Title Information to download.");
											}
										} else {
											CommonFunctions.AppendLog(guid, year, title, ": Base Title found.");
											kcpInfo.BaseTitleFound = true;
										}
									} else {
										kcpInfo.BaseTitleFound = true;
									}
									if (kcpInfo.BaseTitleFound) {
										CommonFunctions.AppendLog(guid, year, title, ": Started Installing Title....");
										InstallDownloadedTitle(kcpInfo);
										CommonFunctions.AppendLog(guid, year, title, ": Completed Installing Title....");
									} else {
										_errorOccurred = true;
									}
								}
							} else {
								CommonFunctions.AppendLog(guid, year, title, ": Title Already Installed.");
							}
							break;
						// Progress steps through 1, 25, 50, 75 and 100. An update count of zero
						// means no record changed and is counted as an error.
						case Operation.Release:
							bgwAddTitle.ReportProgress(1);
							bgwAddTitle.ReportProgress(25);
							CommonFunctions.AppendLog(guid, year, title, ": Begin Release Title...");
							if (_canStaffReleaseUnRelease) {
								bgwAddTitle.ReportProgress(50);
								int count = ContentLibrary.ReleaseTitle(item.Item2.GetAttribute("guid"));
								_errorOccurred = _errorOccurred || count == 0;
								CommonFunctions.AppendLog("Update Count : " + count.ToString());
								bgwAddTitle.ReportProgress(75);
							} else {
								CommonFunctions.AppendLog(guid, year, title, ": Staff don't have right to release/unrelease title...");
								_errorOccurred = true;
							}
							CommonFunctions.AppendLog(guid, year, title, ": End Release Title...");
							bgwAddTitle.ReportProgress(100);
							break;
						case Operation.Unrelease:
							bgwAddTitle.ReportProgress(1);
							bgwAddTitle.ReportProgress(25);
							CommonFunctions.AppendLog(guid, year, title, ": Begin Unrelease Title...");
							if (_canStaffReleaseUnRelease) {
								bgwAddTitle.ReportProgress(50);
								int count = ContentLibrary.UnReleaseTitle(item.Item2.GetAttribute("guid"));
								_errorOccurred = _errorOccurred || count == 0;
								CommonFunctions.AppendLog("Update Count : " + count.ToString());
								bgwAddTitle.ReportProgress(75);
							} else {
								CommonFunctions.AppendLog(guid, year, title, ": Staff don't have right to release/unrelease title...");
								_errorOccurred = true;
							}
							CommonFunctions.AppendLog(guid, year, title, ": End Unrelease Title...");
							bgwAddTitle.ReportProgress(100);
							break;
						// A base title is kept while any installed title using it as base is not
						// also queued for deletion in this run. For example, if base B is used by
						// T1 and T2 and only T1 is unticked, T2 is logged and B is not deleted.
						case Operation.Deleted:
							bgwAddTitle.ReportProgress(1);
							bgwAddTitle.ReportProgress(20);
							CommonFunctions.AppendLog(guid, year, title, ": Begin Delete Title...");
							var titlesThatDependOnThis = new List<BaseTitleVersionData>();

							bgwAddTitle.ReportProgress(40);
							if (item.Item3 != null && item.Item3.IsBaseTitle) {
								foreach (var titleThatUseThisBase in _titleVersionList.Where(pred => pred.BaseID.IsStringEqual(item.Item3.ID))) {
									if (_processingList.FirstOrDefault(pred => pred.Item1 == Operation.Deleted && pred.Item3 != null && pred.Item3.ID.IsStringEqual(titleThatUseThisBase.ID)) == null) {
										titlesThatDependOnThis.Add(titleThatUseThisBase);
									}
								}
							}

							bgwAddTitle.ReportProgress(60);
							if (titlesThatDependOnThis.Count > 0) {
								CommonFunctions.AppendLog("Unable to delete base title due to its dependency on following title(s)");
								foreach (var dependTitle in titlesThatDependOnThis) {
									CommonFunctions.AppendLog(dependTitle.Year + " " + dependTitle.Name);
								}
								_errorOccurred = true;
							} else {
								// Extensions are removed before the title.
								ContentLibrary.DeleteExtensions(item.Item2.GetAttribute("guid"));
								int count = ContentLibrary.DeleteTitle(item.Item2.GetAttribute("guid"));
								_errorOccurred = _errorOccurred || count == 0;
								CommonFunctions.AppendLog("Update Count : " + count.ToString());
							}
							bgwAddTitle.ReportProgress(80);
							CommonFunctions.AppendLog(guid, year, title, ": End Delete Title...");
							bgwAddTitle.ReportProgress(100);
							break;
						default:
							break;
					}
					// A blank log line separates items.
					CommonFunctions.AppendLog(Environment.NewLine);
				} catch (Exception ex) {
					CommonFunctions.AppendLog(ex.Message);
					_errorOccurred = true;
				}
			}
			UseWaitCursor = false;
		}

		/// <summary>
		/// When a close was requested, clears the in-progress flag and closes, which FormClosing
		/// now allows. Otherwise it resets the progress UI, reloads the grid, deletes the temp
		/// download folder and picks a log file name from the current time, cleaned by
		/// CleanupFileName, under the common path. The manual install also calls it directly, with
		/// null arguments.
		/// </summary>
		private void backgroundWorkerAddTitle_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			if (_closeInitiated) {
				_updateInProgress = false;
				Close();
				return;
			}
			_progressBar.Visible = false;
			_progressBar.ResetText();
			lblProcessing.Visible = false;
			lblProcessing.Text = "Processing...";
			_updateInProgress = false;
			_closeInitiated = false;
			RefreshTitleGrid();
			ResetProgressStatus(1);
			string tempPath = Path.GetTempPath() + "KCTitleInstaller";
			if (Directory.Exists(tempPath)) {
				Directory.Delete(tempPath, true);
			}
			_logFileName = "TitleInstall" + DateTime.Now.ToString();
			_logFileName = _logFileName.CleanupFileName() + ".log";
			_logFileName = Path.Combine(CommonFunctions.GetCommonPath(""), _logFileName);
			// The message depends on the error flag, which is then cleared for the next run.
			MessageBox.Show(ResourceHelper.GetString(_errorOccurred ? "msg_processcompletedwitherror" : "msg_processcompleted"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
			_errorOccurred = false;
			UseWaitCursor = false;
		}
		#endregion

		#region Events
		/// <summary>
		/// Compares each row's boxes with the installed snapshot. A title that is not installed and
		/// has Install ticked gets Install, then Release if that box is ticked. For an installed
		/// title, a change in release state is queued first, then Deleted if Install is unticked.
		/// For example, an installed, released title with both boxes cleared yields Unrelease, then
		/// Deleted.
		/// </summary>
		private void btnUpdate_Click(object sender, EventArgs e) {
			if (_updateInProgress) {
				MessageBox.Show(ResourceHelper.GetString("msg_processinprogress"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			// This is the bound table itself, not a copy, so rows hidden by sorting or filtering
			// are still processed.
			DataTable dtbClone = ((DataView)gridView1.DataSource).Table;
			bool isInstalled = false;
			bool isReleased = false;
			string guid = string.Empty;
			BaseTitleVersionData titleVersionData = null;
			_processingList.Clear();
			foreach (DataRow row in dtbClone.Rows) {
				guid = row["Guid"].ToString();
				if (string.IsNullOrEmpty(guid)) {
					CommonFunctions.AppendLog("Unable to process because there is no Guid.", row["Name"].ToString());
					continue;
				}
				// Both flags fall back to true when a value cannot be parsed.
				isInstalled = row["Install"].ToString().GetBoolSafely(true);
				isReleased = row["Release"].ToString().GetBoolSafely(true);
				titleVersionData = _titleVersionList.FirstOrDefault(pred => pred.ID.IsStringEqual(guid));
				if (titleVersionData == null) {
					if (isInstalled) {
						_processingList.Add(new Tuple<Operation, XElement, BaseTitleVersionData>(Operation.Install, row["Data"] as XElement, null));
						if (isReleased) {
							_processingList.Add(new Tuple<Operation, XElement, BaseTitleVersionData>(Operation.Release, row["Data"] as XElement, null));
						}
					}
				} else {
					if (isReleased) {
						if (titleVersionData.Status != TitleStatus.Released) {
							_processingList.Add(new Tuple<Operation, XElement, BaseTitleVersionData>(Operation.Release, row["Data"] as XElement, titleVersionData));
						}
					} else {
						if (titleVersionData.Status == TitleStatus.Released) {
							_processingList.Add(new Tuple<Operation, XElement, BaseTitleVersionData>(Operation.Unrelease, row["Data"] as XElement, titleVersionData));
						}
					}
					if (!isInstalled) {
						_processingList.Add(new Tuple<Operation, XElement, BaseTitleVersionData>(Operation.Deleted, row["Data"] as XElement, titleVersionData));
					}

				}
			}
			// The log is cleared first so it holds only this run. The worker starts only when the
			// queue has items.
			if (_processingList.Count > 0) {
				_progressBar.Visible = true;
				lblProcessing.Visible = true;
				_updateInProgress = true;
				_errorOccurred = false;
				CommonFunctions.ClearLog();
				bgwAddTitle.RunWorkerAsync();
			} else {
				MessageBox.Show(ResourceHelper.GetString("msg_nothingtoprocess"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// No log name exists until a run or a manual install has completed. The in-memory log is
		/// written only when that file does not exist yet, and then the file is opened in Notepad.
		/// </summary>
		private void btnViewLog_Click(object sender, EventArgs e) {
			if (_updateInProgress) {
				MessageBox.Show(ResourceHelper.GetString("msg_processinprogress"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			if (string.IsNullOrEmpty(_logFileName)) {
				MessageBox.Show(ResourceHelper.GetString("msg_nologavailable"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			try {
				if (!File.Exists(_logFileName)) {
					File.WriteAllText(_logFileName, CommonFunctions.GetLog().ToString());
				}
				if (!File.Exists(_logFileName)) {
					MessageBox.Show(ResourceHelper.GetString("msg_nologavailable"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
				System.Diagnostics.Process prc = new System.Diagnostics.Process();
				System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo("notepad.exe ", _logFileName);
				prc.StartInfo = startInfo;
				prc.Start();
			} catch (Exception ex) {
				MessageBox.Show(ex.Message, ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Lets the user pick a .kcp file and installs it on the UI thread, replacing any existing
		/// version with the same ID. It then reuses the completion handler to reload the grid and
		/// report the result. The button is the form's CancelButton, so Escape also triggers it.
		/// </summary>
		private void btnClose_Click(object sender, EventArgs e) {
			if (!_canStaffAdd) {
				MessageBox.Show(ResourceHelper.GetString("msg_norightaddremove"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			OpenFileDialog fd = new OpenFileDialog();
			fd.Filter = "(*.kcp)|*.kcp";
			var dr = fd.ShowDialog();
			if (dr == DialogResult.OK) {
				var kcp = new KCPInfo();
				try {
					// "manual" is passed where the worker passes a catalogue guid.
					kcp.Extract(fd.FileName, "manual");
					CommonFunctions.AppendLog("Started Installing Title " + fd.FileName + "....");
					InstallDownloadedTitle(kcp, true);
					CommonFunctions.AppendLog("Stopped Installing Title " + fd.FileName + "....");
				} catch (Exception ex) {
					CommonFunctions.AppendLog(ex.Message);
					_errorOccurred = true;
				}
				backgroundWorkerAddTitle_RunWorkerCompleted(sender, null);
			}
		}

		/// <summary>
		/// While the worker runs, the close is cancelled and recorded. The worker stops before its
		/// next item, and the completion handler closes the form.
		/// </summary>
		private void Install_FormClosing(object sender, FormClosingEventArgs e) {
			if (_updateInProgress) {
				_closeInitiated = true;
				e.Cancel = true;
			}
		}

		/// <summary>
		/// The confirmation defaults to No. Clearing the view state and reloading discards any
		/// ticks not yet executed.
		/// </summary>
		private void btnRefresh_Click(object sender, EventArgs e) {
			if (_updateInProgress) {
				MessageBox.Show(ResourceHelper.GetString("msg_processinprogress"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			if (MessageBox.Show(ResourceHelper.GetString("msg_refresh"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) {
				return;
			}
			gridView1.ClearSelection();
			gridView1.ClearSorting();
			gridView1.ClearGrouping();
			gridView1.ClearColumnsFilter();
			gridView1.ClearColumnErrors();
			gridView1.ClearDocument();
			RefreshTitleGrid();
		}

		/// <summary>
		/// Support staff get all three rights. Other staff take add and release from their group
		/// rights, and remove is always false for them, so they cannot untick installed titles.
		/// When GetRights returns null, all three keep their default of false.
		/// </summary>
		private void UpdateRights() {
			if (_supportEnabled) {
				_canStaffAdd = true;
				_canStaffReleaseUnRelease = true;
				_canStaffRemove = true;
				return;
			}

			var grpRights = BinLibrary.GetRights(_staff.StaffGuid);
			if (grpRights != null) {
				_canStaffAdd = grpRights.KCRights.ContentAddRemove;
				_canStaffReleaseUnRelease = grpRights.KCRights.ContentRelease;
				_canStaffRemove = false;
			}
		}

		private void btnHelp_Click(object sender, EventArgs e) {
			HelpManager.HelpManager.DisplayHelp("KNOWLEDGE_COACH_TITLES");
		}

		/// <summary>
		/// Runs synchronously on the UI thread, removing all extensions before all titles. The
		/// button is visible only to support staff.
		/// </summary>
		private void btnDeleteAll_Click(object sender, EventArgs e) {
			if (_updateInProgress) {
				MessageBox.Show(ResourceHelper.GetString("msg_processinprogress"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			if (MessageBox.Show(ResourceHelper.GetString("msg_confirmdeleteall"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) {
				return;
			}
			UseWaitCursor = true;
			ContentLibrary.DeleteAllExtensions();
			ContentLibrary.DeleteAllTitle();
			RefreshTitleGrid();
			UseWaitCursor = false;
			MessageBox.Show("Delete All Titles Completed.", ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Runs synchronously on the UI thread and then reloads the grid. The button is visible
		/// only to support staff.
		/// </summary>
		private void btnTitleVersionDeleted_Click(object sender, EventArgs e) {
			if (_updateInProgress) {
				MessageBox.Show(ResourceHelper.GetString("msg_processinprogress"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			if (MessageBox.Show(ResourceHelper.GetString("msg_confirmdeletetitleversiondeleted"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) {
				return;
			}
			UseWaitCursor = true;
			ContentLibrary.DeleteTitleVersionDeleted();
			RefreshTitleGrid();
			UseWaitCursor = false;
			MessageBox.Show("Cleared TitleVersionDeleted table.", ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Follows the chain from binder to local database, binder guid, bin and titles, and any
		/// empty step returns silently. Then it ticks Install on each matching row not yet ticked.
		/// It only ticks boxes, so Execute still has to be pressed. titleAvailable is set before
		/// the rights check, so staff without the add right get the no-right message rather than
		/// "none available".
		/// </summary>
		private void btnSelectBinder_Click(object sender, EventArgs e) {
			if (_updateInProgress) {
				MessageBox.Show(ResourceHelper.GetString("msg_processinprogress"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			BinderView frmBinderView = new BinderView(_staff.StaffGuid, true);
			bool titleAvailable = false;
			if (frmBinderView.ShowDialog() == DialogResult.OK) {
				var winPacBinder = frmBinderView.SelectedItem;
				if (winPacBinder == null) {
					return;
				}
				var localBinDB = BinLibrary.GetLocalBinDB(winPacBinder.BinderGuid, winPacBinder.LfrGuid);
				if (string.IsNullOrEmpty(localBinDB)) {
					return;
				}
				var kcBinderGuid = BinLibrary.GetKCBinderGuidFromBinderGuid(winPacBinder.BinderGuid, localBinDB, winPacBinder.LfrGuid);
				if (string.IsNullOrEmpty(kcBinderGuid)) {
					return;
				}
				var kcBinGuid = BinLibrary.GetKCBinForBinder(kcBinderGuid);
				if (string.IsNullOrEmpty(kcBinGuid)) {
					return;
				}
				var titles = BinLibrary.GetTitleForBinder(kcBinGuid, kcBinderGuid);
				var dtb = (DataTable)gridControl1.DataSource;
				foreach (var title in titles) {
					foreach (DataRow rw in dtb.Rows) {
						if (!rw["Guid"].ToString().IsStringEqual(title)) {
							continue;
						}
						if (rw["Install"].ToString().GetBoolSafely(false)) {
							continue;
						}
						titleAvailable = true;
						if (!_canStaffAdd) {
							continue;
						}
						rw["Install"] = true;

					}
				}
				if (!titleAvailable) {
					MessageBox.Show(ResourceHelper.GetString("msg_titlesavailable"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
				if (!_canStaffAdd) {
					MessageBox.Show(ResourceHelper.GetString("msg_staffnoright"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
				gridView1.RefreshData();
				gridControl1.RefreshDataSource();
				MessageBox.Show(ResourceHelper.GetString("msg_titleselectedforbinder"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}
		#endregion
		#region Web form Designer generated code
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.Button btnClose;
		private System.ComponentModel.BackgroundWorker bgwAddTitle;
		private System.Windows.Forms.Button btnViewLog;
		private System.Windows.Forms.Label lblProcessing;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Button btnDeleteAll;
		private System.Windows.Forms.Button btnTitleVersionDeleted;
		private System.Windows.Forms.Button btnSelectBinder;

		/// <summary>
		/// Disposes the designer container only when called with disposing true.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout. It connects the worker's DoWork, ProgressChanged and RunWorkerCompleted
		/// handlers with progress reporting on, hooks Load and FormClosing, and makes btnUpdate the
		/// Enter button and btnClose the Escape button.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Install));
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.lblProcessing = new System.Windows.Forms.Label();
			this.btnViewLog = new System.Windows.Forms.Button();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.bgwAddTitle = new System.ComponentModel.BackgroundWorker();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnSelectBinder = new System.Windows.Forms.Button();
			this.btnTitleVersionDeleted = new System.Windows.Forms.Button();
			this.btnDeleteAll = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.Location = new System.Drawing.Point(0, 0);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(1232, 579);
			this.gridControl1.TabIndex = 0;
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView1});
			this.gridControl1.Resize += new System.EventHandler(this.gridControl1_Resize);
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			// 
			// lblProcessing
			// 
			this.lblProcessing.AutoSize = true;
			this.lblProcessing.Location = new System.Drawing.Point(10, 51);
			this.lblProcessing.Name = "lblProcessing";
			this.lblProcessing.Size = new System.Drawing.Size(68, 13);
			this.lblProcessing.TabIndex = 2;
			this.lblProcessing.Text = "Processing...";
			this.lblProcessing.Visible = false;
			// 
			// btnViewLog
			// 
			this.btnViewLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnViewLog.BackColor = System.Drawing.SystemColors.Control;
			this.btnViewLog.Location = new System.Drawing.Point(978, 7);
			this.btnViewLog.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.btnViewLog.Name = "btnViewLog";
			this.btnViewLog.Size = new System.Drawing.Size(80, 26);
			this.btnViewLog.TabIndex = 3;
			this.btnViewLog.Text = "&View Log";
			this.btnViewLog.UseVisualStyleBackColor = false;
			this.btnViewLog.Click += new System.EventHandler(this.btnViewLog_Click);
			// 
			// btnUpdate
			// 
			this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUpdate.BackColor = System.Drawing.SystemColors.Control;
			this.btnUpdate.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnUpdate.Location = new System.Drawing.Point(808, 7);
			this.btnUpdate.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(80, 26);
			this.btnUpdate.TabIndex = 1;
			this.btnUpdate.Text = "&Execute";
			this.btnUpdate.UseVisualStyleBackColor = false;
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.BackColor = System.Drawing.SystemColors.Control;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(1147, 7);
			this.btnClose.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(76, 26);
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "&Browse";
			this.btnClose.UseVisualStyleBackColor = false;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// bgwAddTitle
			// 
			this.bgwAddTitle.WorkerReportsProgress = true;
			this.bgwAddTitle.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerAddTitle_DoWork);
			this.bgwAddTitle.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwAddTitle_ProgressChanged);
			this.bgwAddTitle.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerAddTitle_RunWorkerCompleted);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnSelectBinder);
			this.panel1.Controls.Add(this.lblProcessing);
			this.panel1.Controls.Add(this.btnTitleVersionDeleted);
			this.panel1.Controls.Add(this.btnDeleteAll);
			this.panel1.Controls.Add(this.btnClose);
			this.panel1.Controls.Add(this.btnHelp);
			this.panel1.Controls.Add(this.btnViewLog);
			this.panel1.Controls.Add(this.btnRefresh);
			this.panel1.Controls.Add(this.btnUpdate);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 579);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1232, 78);
			this.panel1.TabIndex = 12;
			// 
			// btnSelectBinder
			// 
			this.btnSelectBinder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelectBinder.BackColor = System.Drawing.SystemColors.Control;
			this.btnSelectBinder.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnSelectBinder.Location = new System.Drawing.Point(808, 45);
			this.btnSelectBinder.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.btnSelectBinder.Name = "btnSelectBinder";
			this.btnSelectBinder.Size = new System.Drawing.Size(147, 26);
			this.btnSelectBinder.TabIndex = 6;
			this.btnSelectBinder.Text = "&Select Title from Binder";
			this.btnSelectBinder.UseVisualStyleBackColor = false;
			this.btnSelectBinder.Click += new System.EventHandler(this.btnSelectBinder_Click);
			// 
			// btnTitleVersionDeleted
			// 
			this.btnTitleVersionDeleted.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnTitleVersionDeleted.BackColor = System.Drawing.SystemColors.Control;
			this.btnTitleVersionDeleted.Location = new System.Drawing.Point(1084, 45);
			this.btnTitleVersionDeleted.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.btnTitleVersionDeleted.Name = "btnTitleVersionDeleted";
			this.btnTitleVersionDeleted.Size = new System.Drawing.Size(140, 26);
			this.btnTitleVersionDeleted.TabIndex = 5;
			this.btnTitleVersionDeleted.Text = "Clear &TitleVersion Deleted";
			this.btnTitleVersionDeleted.UseVisualStyleBackColor = false;
			this.btnTitleVersionDeleted.Click += new System.EventHandler(this.btnTitleVersionDeleted_Click);
			// 
			// btnDeleteAll
			// 
			this.btnDeleteAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDeleteAll.BackColor = System.Drawing.SystemColors.Control;
			this.btnDeleteAll.Location = new System.Drawing.Point(959, 45);
			this.btnDeleteAll.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.btnDeleteAll.Name = "btnDeleteAll";
			this.btnDeleteAll.Size = new System.Drawing.Size(120, 26);
			this.btnDeleteAll.TabIndex = 5;
			this.btnDeleteAll.Text = "&Delete All Title(s)";
			this.btnDeleteAll.UseVisualStyleBackColor = false;
			this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
			// 
			// btnHelp
			// 
			this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnHelp.BackColor = System.Drawing.SystemColors.Control;
			this.btnHelp.Location = new System.Drawing.Point(1063, 7);
			this.btnHelp.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(80, 26);
			this.btnHelp.TabIndex = 4;
			this.btnHelp.Text = "&Help";
			this.btnHelp.UseVisualStyleBackColor = false;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// btnRefresh
			// 
			this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRefresh.BackColor = System.Drawing.SystemColors.Control;
			this.btnRefresh.Location = new System.Drawing.Point(892, 7);
			this.btnRefresh.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(80, 26);
			this.btnRefresh.TabIndex = 2;
			this.btnRefresh.Text = "&Refresh";
			this.btnRefresh.UseVisualStyleBackColor = false;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// Install
			// 
			this.AcceptButton = this.btnUpdate;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(1232, 657);
			this.Controls.Add(this.gridControl1);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.Name = "Install";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Galdalin Knowledge Coach Title Install";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Install_FormClosing);
			this.Load += new System.EventHandler(this.Install_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
