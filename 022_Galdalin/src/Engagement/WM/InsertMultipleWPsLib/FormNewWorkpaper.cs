/*
 * Shows a modal dialog that lets the user pick several template workpapers from a folder tree and
 * passes the picks on as an XML document. The combo box lists the subfolders of the template path,
 * and choosing one rebuilds the tree: its roots are that category's subfolders and its checkable
 * leaves are Excel or Word templates. Check state is kept in step between a folder and its files
 * through two flags shared by reentrant AfterCheck calls. On load a tab table is read from the
 * database. On OK, each checked template's custom document properties are matched against that
 * table to choose its tab GUID, and the resulting XML is handed to FormSelectedWPsProp before the
 * dialog closes.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

using Galdalin.Engagement.DataAccess;
using Galdalin.Engagement.Ex.Helper.Messages;
using Galdalin.Engagement.Ex.Helper.Resources;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Common;
using Galdalin.TorreZa.DataAccess;

namespace Galdalin.Engagement.WM.InsertMultipleWPsLib
{
	#region FormNewWorkpaper
	[ComVisible(false)]
	internal class FormNewWorkpaper : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelWPName;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.ComboBox comboBoxTitle;
		private System.Windows.Forms.TreeView treeViewWP;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonExpandAll;
		private System.Windows.Forms.Button buttonCollapseAll;
		private System.Windows.Forms.GroupBox groupBoxWPDesc;
		private System.Windows.Forms.Label labelWPDesc;
		private System.Windows.Forms.Label labelNoTemplates;
		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.Windows.Forms.ImageList imageListTreeViewWP;
		private System.Windows.Forms.ToolTip toolTipNewSTWP;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Positions of the shell icons in imageListTreeViewWP; LoadSmallIcons adds the Excel and
		/// then the Word icon after the designer image at index 0, so they land at these indexes.
		/// </summary>
		private const int IMAGE_INDEX_EXCEL = 1;
		private const int IMAGE_INDEX_WORD = 2;

		/// <summary>
		/// Returned by GetTabGuidFromTabIndexName for a template with no tab index whose tab name
		/// equals UNFILED_WORKPAPERS, without consulting the tab table.
		/// </summary>
		private Guid GUID_UNFILED_WORKPAPERS = new Guid("D0AFCF60-7D0E-11D2-BAA8-0020AF740601");
		private const string UNFILED_WORKPAPERS = "Unfiled Workpapers";

		private InsertMultipleWPs m_insertMultipleWPs        = new InsertMultipleWPs();
		/// <summary>
		/// Root of the template hierarchy: its subfolders are the combo categories, their
		/// subfolders are the tree folders, and the files in those are the templates.
		/// </summary>
		private string            m_strWPTemplatePath        = string.Empty;
		private string            m_strBinderGUID            = string.Empty;
		private string            m_strLFRGUID               = string.Empty;
		/// <summary>
		/// Written into every selectedWP element whose template matches no tab. A matched template
		/// gets its own tab GUID instead.
		/// </summary>
		private string            m_strTabGUID               = string.Empty;
		/// <summary>
		/// Tab location given to every template when the tree is built; AddSelectedWPToXML replaces
		/// it only when the template's properties match a tab.
		/// </summary>
		private string            m_strTab                   = string.Empty;
		/// <summary>
		/// Set just before a parent's AfterCheck handler checks a child, so the child's own
		/// AfterCheck skips recomputing the parent; the child clears it again.
		/// </summary>
		private bool              m_bParentClicked           = false;
		/// <summary>
		/// Set just before a child's handler changes its parent's check, so the parent's AfterCheck
		/// skips pushing its state down to all children; the parent clears it again.
		/// </summary>
		private bool              m_bChildClicked            = false;
		/// <summary>
		/// Filled by GetTabListFromDB on load; GetTabGuidFromTabIndexName searches its first table
		/// for the TabIndex, Name and Tab columns.
		/// </summary>
		private DataSet           m_TabDataSet               = null;
		private string            m_strHelpFilePath          = string.Empty;

		/// <summary>
		/// strWPTemplatePath is the template root; strBinderGUID and strLFRGUID key the tab queries
		/// and are passed on to FormSelectedWPsProp; strTabGUID and strTab are the fallback tab for
		/// templates that match no tab.
		/// </summary>
		public FormNewWorkpaper(string strWPTemplatePath, string strBinderGUID, string strLFRGUID, string strTabGUID, string strTab)
		{
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();
			
			// Set the desired CurrentCulture for this window and all of it existing children.
			GaldalinResManager.SetThreadCulture();

			m_strWPTemplatePath        = strWPTemplatePath;
			m_strBinderGUID            = strBinderGUID;
			m_strLFRGUID               = strLFRGUID;
			m_strTabGUID               = strTabGUID;
			m_strTab                   = strTab;
            // The help file path is built once here from the application folder and used by
            // buttonHelp_Click.
            m_strHelpFilePath          = Path.Combine(DBAccessMgr.ApplicationPath, HelpFileManager.m_strWMHelpFile);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNewWorkpaper));
            this.label1 = new System.Windows.Forms.Label();
            this.labelWPName = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.comboBoxTitle = new System.Windows.Forms.ComboBox();
            this.treeViewWP = new System.Windows.Forms.TreeView();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonExpandAll = new System.Windows.Forms.Button();
            this.buttonCollapseAll = new System.Windows.Forms.Button();
            this.groupBoxWPDesc = new System.Windows.Forms.GroupBox();
            this.labelWPDesc = new System.Windows.Forms.Label();
            this.labelNoTemplates = new System.Windows.Forms.Label();
            this.imageListTreeViewWP = new System.Windows.Forms.ImageList(this.components);
            this.toolTipNewSTWP = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxWPDesc.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // labelWPName
            // 
            this.labelWPName.AutoEllipsis = true;
            resources.ApplyResources(this.labelWPName, "labelWPName");
            this.labelWPName.Name = "labelWPName";
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            // 
            // comboBoxTitle
            // 
            this.comboBoxTitle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxTitle, "comboBoxTitle");
            this.comboBoxTitle.Name = "comboBoxTitle";
            this.comboBoxTitle.SelectedIndexChanged += new System.EventHandler(this.comboBoxTitle_SelectedIndexChanged);
            // 
            // treeViewWP
            // 
            this.treeViewWP.CheckBoxes = true;
            resources.ApplyResources(this.treeViewWP, "treeViewWP");
            this.treeViewWP.Name = "treeViewWP";
            this.treeViewWP.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewWP_AfterCheck);
            this.treeViewWP.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewWP_AfterSelect);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonExpandAll
            // 
            resources.ApplyResources(this.buttonExpandAll, "buttonExpandAll");
            this.buttonExpandAll.Name = "buttonExpandAll";
            this.toolTipNewSTWP.SetToolTip(this.buttonExpandAll, resources.GetString("buttonExpandAll.ToolTip"));
            this.buttonExpandAll.Click += new System.EventHandler(this.buttonExpandAll_Click);
            // 
            // buttonCollapseAll
            // 
            resources.ApplyResources(this.buttonCollapseAll, "buttonCollapseAll");
            this.buttonCollapseAll.Name = "buttonCollapseAll";
            this.toolTipNewSTWP.SetToolTip(this.buttonCollapseAll, resources.GetString("buttonCollapseAll.ToolTip"));
            this.buttonCollapseAll.Click += new System.EventHandler(this.buttonCollapseAll_Click);
            // 
            // groupBoxWPDesc
            // 
            this.groupBoxWPDesc.Controls.Add(this.labelWPDesc);
            resources.ApplyResources(this.groupBoxWPDesc, "groupBoxWPDesc");
            this.groupBoxWPDesc.Name = "groupBoxWPDesc";
            this.groupBoxWPDesc.TabStop = false;
            // 
            // labelWPDesc
            // 
            resources.ApplyResources(this.labelWPDesc, "labelWPDesc");
            this.labelWPDesc.Name = "labelWPDesc";
            // 
            // labelNoTemplates
            // 
            this.labelNoTemplates.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.labelNoTemplates, "labelNoTemplates");
            this.labelNoTemplates.Name = "labelNoTemplates";
            // 
            // imageListTreeViewWP
            // 
            this.imageListTreeViewWP.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTreeViewWP.ImageStream")));
            this.imageListTreeViewWP.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTreeViewWP.Images.SetKeyName(0, "");
            // 
            // FormNewWorkpaper
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelNoTemplates);
            this.Controls.Add(this.buttonCollapseAll);
            this.Controls.Add(this.buttonExpandAll);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.treeViewWP);
            this.Controls.Add(this.comboBoxTitle);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelWPName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBoxWPDesc);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNewWorkpaper";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormNewWorkpaper_Load);
            this.groupBoxWPDesc.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The category combo must be filled first, since selecting its first or remembered item
		/// already builds the tree, and the tab table must be in place before OK can be pressed.
		/// </summary>
		private void FormNewWorkpaper_Load(object sender, System.EventArgs e)
		{
			labelWPName.Text = "";
			labelWPDesc.Text = Galdalin.Engagement.Ex.Helper.Resources.Resources.SELECT_WP_TO_SEE_DESC;
			labelNoTemplates.Text = Galdalin.Engagement.Ex.Helper.Resources.Resources.NO_TEMPLATES_FOUND;
			
			// Disable OK button first.
			buttonOK.Enabled = false;
			// Load Title Combo Box.
			if (!LoadComboFolders())
			{
				// Without a readable template root there is nothing to choose, so the dialog
				// reports the location as invalid and closes at once.
				KtMessageBox.ShowError(Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_InsertKtWorkpaper_LocationNotValid);
				Close();
				return;
			}

			// Icons are attached after the combo has triggered the first tree build; nodes take
			// their image indexes from the list once it is assigned.
			LoadSmallIcons();

			// Load TreeView.
			labelNoTemplates.Visible = !LoadTreeFolders();
			// The tab table is loaded whether or not the first category has templates.
			GetTabListFromDB();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		// Load folders into array
		protected bool LoadFolders(string strPath, ref string[] arrStrFolders, bool bFolders)
		{
			if (Directory.Exists(strPath) == false)
			{
				return false;
			}

			if (bFolders)
			{
				arrStrFolders = Directory.GetDirectories(strPath);
			}
			else
			{
				arrStrFolders = Directory.GetFiles(strPath);
			}

			if (arrStrFolders.Length < 0)
			{
				return false;
			}

			return true;
		}

		// Loads Title Combo Box.
		protected bool LoadComboFolders() 
		{
			string[] arrStrFolders = null;
			try
			{
				// We want Update Rapidly!		
				comboBoxTitle.BeginUpdate();

				if (!LoadFolders(m_strWPTemplatePath, ref arrStrFolders, true))
				{
					return false;
				}
			
				comboBoxTitle.Items.Clear();
				foreach (string strFolder in arrStrFolders)
				{
					string name = strFolder;
					// Path.GetFileName returns an empty string for a path ending in a separator,
					// so "C:\T\Audit\" is trimmed to "C:\T\Audit" to yield "Audit".
					if (name.EndsWith(@"\"))
					{
						name = name.Substring(0,name.Length-1);
					}
					comboBoxTitle.Items.Add(Path.GetFileName(name));
				}

				if (comboBoxTitle.Items.Count > 0)
				{
					// The category saved by the last OK is preselected if it still exists as a
					// folder; otherwise the first folder is chosen. Either way the selection
					// raises SelectedIndexChanged, which builds the tree.
					string strTitleDefault = GetTitleDefaultValue().Trim();
					if (strTitleDefault != string.Empty 
						&& comboBoxTitle.Items.Contains(strTitleDefault))
					{
						comboBoxTitle.SelectedText = strTitleDefault;
						comboBoxTitle.Text = strTitleDefault;
					}
					else
					{
						comboBoxTitle.SelectedIndex = 0;
					}
					return true;
				}
			} 
			catch(Exception eX)
			{
				KtMessageBox.ShowError(eX.Message);
			}
			finally
			{
				comboBoxTitle.EndUpdate();
			}

			return false;
		}

		// What to do when item gets selected.
		private void comboBoxTitle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing category discards all checks, so OK stays disabled until something in the
			// new tree is checked.
			buttonOK.Enabled = false;
			// reload TreeView.
			if (!LoadTreeFolders())
			{
				labelNoTemplates.Visible = true;
				return;
			}
			else
			{
				labelNoTemplates.Visible = false;			
			}
		}
		// Loads TreeView.
		protected bool LoadTreeFolders() 
		{
			string strCurrentPath = null;
			string[] arrStrFolders = null;
			try
			{
				// We want Update Rapidly!		
				treeViewWP.BeginUpdate();

				strCurrentPath = m_strWPTemplatePath;
				if (!strCurrentPath.EndsWith(@"\"))
				{
					strCurrentPath += @"\";
				}
				// A separator is added only when missing, so "C:\T" and "C:\T\" with category
				// "Audit" both give "C:\T\Audit".
				strCurrentPath += comboBoxTitle.SelectedItem;

				if (!LoadFolders(strCurrentPath, ref arrStrFolders, true))
				{
					return false;
				}
	
				treeViewWP.Nodes.Clear();
				foreach (string s in arrStrFolders)
				{
					string[] arrStrFiles = null;

					// Image index -1 leaves folder nodes with the tree's default image rather than
					// a file icon.
					TreeNode tn = new TreeNode(Path.GetFileName(s),-1,-1);
					treeViewWP.Nodes.Add(tn);

					// Add all Excel templates or Word templates to folders.
					LoadFolders(s, ref arrStrFiles, false);
					foreach (string strFile in arrStrFiles)
					{
						WorkpaperProperties wpProp = new WorkpaperProperties();
						TreeNode tnChild = new TreeNode();
						string strWPName = System.IO.Path.GetFileNameWithoutExtension(strFile);
						// The stored workpaper name is cut to InsertMultipleWPs.MAX_WP_NAME_LENGTH
						// characters, while the node text keeps the full file name without its
						// extension.
						if (strWPName.Length > InsertMultipleWPs.MAX_WP_NAME_LENGTH)
						{
							wpProp.WPName = strWPName.Substring(0,InsertMultipleWPs.MAX_WP_NAME_LENGTH);
						}
						else
						{
							wpProp.WPName = strWPName;
						}
						wpProp.WPDotExt = Path.GetExtension(strFile);
						wpProp.SrcWPFullPath = strFile;
						// Every template starts with the caller's tab location; AddSelectedWPToXML
						// may replace it later.
						wpProp.TabLocation = m_strTab;
						tnChild.Text = strWPName;
						// The node's Tag carries the template's properties; AfterSelect and
						// buttonOK_Click read it back from child nodes.
						tnChild.Tag = wpProp;

						// Files with any other extension are given no node.
						if ((string.Compare(wpProp.WPDotExt, ".XLT",true) == 0)
							|| (string.Compare(wpProp.WPDotExt, ".XLS",true) == 0))
						{
							tnChild.ImageIndex = IMAGE_INDEX_EXCEL;
							tnChild.SelectedImageIndex = IMAGE_INDEX_EXCEL;
							tn.Nodes.Add(tnChild);
						}
						else if ((string.Compare(wpProp.WPDotExt, ".DOT",true) == 0) 
							|| (string.Compare(wpProp.WPDotExt, ".DOC",true) == 0))
						{
							tnChild.ImageIndex = IMAGE_INDEX_WORD;
							tnChild.SelectedImageIndex = IMAGE_INDEX_WORD;
							tn.Nodes.Add(tnChild);						
						}
					}
					//if a folder has no template file, do not show in the tree
					if (tn.Nodes.Count <= 0) 
					{
						treeViewWP.Nodes.Remove(tn);
					}
				}
				if (treeViewWP.Nodes.Count > 0)
				{
					return true;
				}
			}
			catch(Exception eX)
			{
				KtMessageBox.ShowError(eX.Message);
			}
			finally
			{
				treeViewWP.EndUpdate();
			}

			return false;
		}

		// Updates OK button depending on whether any TreeView Node is checked or not.
		private void UpdateOKButton()
		{
			bool bActiveOKBtn = false;
			foreach (TreeNode tn in treeViewWP.Nodes)
			{
				if (tn.Checked)
				{
					bActiveOKBtn = true;
					break;
				}
				else
				{
					if (tn.Nodes != null)
					{
						foreach (TreeNode tnChild in tn.Nodes)
						{
							if (tnChild.Checked)
							{
								bActiveOKBtn = true;
								break;
							}
						}
					}
				}
			}

			buttonOK.Enabled = bActiveOKBtn;
		}

		/// <summary>
		/// Keeps folder and file checks in step. Checking a folder checks all its files; a file
		/// change checks the folder only when every sibling then shares that state, and any mixed
		/// state unchecks the folder without touching its files. The two flags stop the nested
		/// AfterCheck calls raised by these changes from cascading back.
		/// </summary>
		private void treeViewWP_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			try
			{
				if (e.Node.Nodes == null)
				{
					return;
				}

				// Example: a folder with files A, B and C where A and B are checked; checking C
				// makes all three checked, so the folder is checked with m_bChildClicked set, and
				// the folder's own handler then leaves A, B and C alone.
				if (!m_bParentClicked)						
				{
					if( e.Node.Parent != null && e.Node.Parent.Nodes != null )
					{
						bool bOtherSelected = e.Node.Checked;
						foreach(TreeNode o in e.Node.Parent.Nodes)
						{
							if(o.Checked != e.Node.Checked)
							{
								bOtherSelected = false;
								break;
							}
					
						}
						if(e.Node.Parent.Checked != bOtherSelected)
						{
							m_bChildClicked = true;
							e.Node.Parent.Checked = bOtherSelected;
						}
					}
				}
				else						
				{
					// This call was raised by a parent setting this child, so the parent has
					// already decided its own state; the flag is reset for the next child.
					m_bParentClicked = false;
				}

				if (!m_bChildClicked)
				{
					// The flag is set again before each child because each child's handler clears
					// it.
					foreach(TreeNode o in e.Node.Nodes)
					{
						m_bParentClicked = true;
						o.Checked = e.Node.Checked;
					}
				}
				else
				{
					m_bChildClicked = false;
				}

				// A newly checked node always enables OK at once; an uncheck needs the full scan.
				if (e.Node.Checked)
				{
					buttonOK.Enabled = true;
				}
				else
				{
					UpdateOKButton();
				}
			}
			catch(Exception eX)
			{
				KtMessageBox.ShowError(eX.Message);
			}
		}

		/// <summary>
		/// Root folder nodes show no name and the selection prompt. A template node shows its name
		/// and the description custom property read from the template file, or nothing if the file
		/// has none.
		/// </summary>
		private void treeViewWP_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			try
			{
				labelWPName.Text = (e.Node.Parent != null ? e.Node.Text : "");
				if (e.Node.Parent != null && e.Node.Tag != null)
				{
					WorkpaperProperties wpProp = (WorkpaperProperties)(e.Node.Tag);
					DsoFileWrapper dsoFile = new DsoFileWrapper();
					object objCDP = dsoFile.GetCustomDocumentProperty(wpProp.SrcWPFullPath, WorkpaperMetaData.CDP_WP_DESCRIPTION);
					if (objCDP != null)
					{
						labelWPDesc.Text = objCDP.ToString();
					}
					else
					{
						labelWPDesc.Text = "";
					}
				}
				else
				{		
					labelWPDesc.Text = Galdalin.Engagement.Ex.Helper.Resources.Resources.SELECT_WP_TO_SEE_DESC;
				}
			}
			catch(Exception eX)
			{
				KtMessageBox.ShowError(eX.Message);
			}
		}

		/// <summary>
		/// Only checked template nodes are collected; a folder's own check matters only through its
		/// children. After the selection dialog returns, or after an error has been shown, this
		/// dialog closes; with nothing selected it stays open.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				XmlDocument xmlDocSelectedWPs = new XmlDocument();
				bool bSelected = false;

				InitializeXML(ref xmlDocSelectedWPs);

				foreach(TreeNode tn in treeViewWP.Nodes)
				{
					if (tn.Nodes != null)
					{
						foreach(TreeNode tnChild in tn.Nodes)
						{			
							if (tnChild.Checked)
							{
								if (AddSelectedWPToXML(ref xmlDocSelectedWPs, (WorkpaperProperties)(tnChild.Tag)))
								{
									bSelected = true;
								}
							}
						}
					}
				}

				if (!bSelected)
				{
					Cursor.Current = Cursors.Default;
					KtMessageBox.ShowError("No workpaper selected");
					return;
				}
				// The category is remembered only once at least one workpaper has been added, so
				// an empty attempt does not change the saved default.
				SetTitleDefaultValue(comboBoxTitle.Text);

				// The child dialog receives the XML built here plus the binder, roll-forward and
				// template root values; this form does not read its result.
				FormSelectedWPsProp frm = new FormSelectedWPsProp(xmlDocSelectedWPs, m_strBinderGUID, m_strLFRGUID, m_strWPTemplatePath);
				frm.ShowDialog();
			}
			catch(Exception eX)
			{
				Cursor.Current = Cursors.Default;
				KtMessageBox.ShowError(eX.Message);
			}
			Cursor.Current = Cursors.Default;
			Close();
		}

		/// <summary>
		/// Creates the selectedWorkpapers root element that AddSelectedWPToXML appends to; it must
		/// run on an empty document, since a document holds only one root.
		/// </summary>
		private bool InitializeXML(ref XmlDocument xmlDocSelectedWPs)
		{
			try
			{
				XmlElement rootNode = xmlDocSelectedWPs.CreateElement("selectedWorkpapers");
				xmlDocSelectedWPs.AppendChild(rootNode);
				return true;
			}
			catch(Exception eX)
			{
				KtMessageBox.ShowError(eX.Message);
			}	
			return false;
		}

		/// <summary>
		/// Appends one selectedWP element for a template. Tab data comes from the template's
		/// tabIndex, tabName and workpaperIndex custom properties. When the index and name match a
		/// row of the tab table, that row's GUID and the template's location and index are used;
		/// otherwise the dialog's fallback GUID and the tab location set at tree build are kept. If
		/// anything throws, the error is shown and false returned, so that template is left out.
		/// </summary>
		private bool AddSelectedWPToXML(ref XmlDocument xmlDocSelectedWPs, WorkpaperProperties wpProp)
		{
			try
			{
				// Read cdp, TabName, TabIndex, WorkpaperIndex from template file
				string    strTabLocation = string.Empty;
				string    strTabName     = string.Empty;
				string    strWPIndex     = string.Empty;
				string    strTabGUID     = m_strTabGUID;
				if (System.IO.File.Exists(wpProp.SrcWPFullPath))
				{
					DsoFileWrapper dsoFile = new DsoFileWrapper();
					object         objCDP  = null;

					string strTabIndex = String.Empty;
					string strTabNameZ = String.Empty;
					objCDP = dsoFile.GetCustomDocumentProperty(wpProp.SrcWPFullPath, "tabIndex");
					if (objCDP != null)
					{
						strTabIndex = objCDP.ToString();
						strTabIndex = strTabIndex.Trim();
					}
					objCDP = dsoFile.GetCustomDocumentProperty(wpProp.SrcWPFullPath, "tabName");
					if (objCDP != null)
					{
						strTabNameZ = objCDP.ToString();
                        // Index and name are joined with a space, so tabIndex "B" and tabName
                        // "Cash" give "B Cash"; without an index the name stands alone.
                        if (strTabIndex.Length > 0)
                        {
                            strTabLocation = strTabIndex + " " + strTabNameZ;
                        }
                        else
                        {
                            // No Tab Index
                            strTabLocation = strTabNameZ;
                        }
					}
					objCDP = dsoFile.GetCustomDocumentProperty(wpProp.SrcWPFullPath, "workpaperIndex");
					if (objCDP != null)
					{
						strWPIndex = objCDP.ToString();
						if (strWPIndex.Length > 0)
						{
							wpProp.WPIndex = strWPIndex;
						}
					}

					// Get Tab GUID from BinSelByBinder for the Tab Name got above.
					Guid guidTab = GetTabGuidFromTabIndexName(strTabIndex, strTabNameZ);
					if(guidTab != Guid.Empty)
					{
						// The "B" format writes the GUID lowercase in braces, as in
						// {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
						strTabGUID = guidTab.ToString("B");
						// On a match the index is taken as read, even when it is empty.
						wpProp.WPIndex = strWPIndex;
						wpProp.TabLocation = strTabLocation;
					}
				}

				XmlElement selectedWPNode = xmlDocSelectedWPs.CreateElement("selectedWP");
				selectedWPNode.SetAttribute("wpDotExt", wpProp.WPDotExt);
				selectedWPNode.SetAttribute("srcWPFullPath", wpProp.SrcWPFullPath);
				selectedWPNode.SetAttribute("tabGUID", strTabGUID);

				XmlElement wpNode = xmlDocSelectedWPs.CreateElement("wpIndex");
				wpNode.InnerXml = wpProp.WPIndex;
				selectedWPNode.AppendChild(wpNode);

				wpNode = xmlDocSelectedWPs.CreateElement("workpaperName");
				// InnerXml parses markup, so text values are escaped first. For example, "A&B"
				// becomes "A&amp;B".
				wpNode.InnerXml = EncodeString(wpProp.WPName);
				selectedWPNode.AppendChild(wpNode);

				wpNode = xmlDocSelectedWPs.CreateElement("tabLocation");
				wpNode.InnerXml = EncodeString(wpProp.TabLocation);
				selectedWPNode.AppendChild(wpNode);

				wpNode = xmlDocSelectedWPs.CreateElement("rollForward");
				wpNode.InnerXml = wpProp.RollForward.ToString();
				selectedWPNode.AppendChild(wpNode);

				wpNode = xmlDocSelectedWPs.CreateElement("replaceFileWith");
				wpNode.InnerXml = EncodeString(wpProp.ReplaceFileWith);
				selectedWPNode.AppendChild(wpNode);

				wpNode = xmlDocSelectedWPs.CreateElement("overwrite");
				// Booleans are lowercased, so True becomes "true", the form XML Schema uses for
				// boolean values.
				wpNode.InnerText = wpProp.Overwrite.ToString().ToLower();
				selectedWPNode.AppendChild(wpNode);

				wpNode = xmlDocSelectedWPs.CreateElement("keepAnswers");
				wpNode.InnerText = wpProp.KeepAnswer.ToString().ToLower();
				selectedWPNode.AppendChild(wpNode);

				wpNode = xmlDocSelectedWPs.CreateElement("keepComments");
				wpNode.InnerText = wpProp.KeepComment.ToString().ToLower();
				selectedWPNode.AppendChild(wpNode);

				wpNode = xmlDocSelectedWPs.CreateElement("mergePriorRowCustomization");
				wpNode.InnerText = wpProp.MergeCustomization.ToString().ToLower();
				selectedWPNode.AppendChild(wpNode);

				wpNode = xmlDocSelectedWPs.CreateElement("workpaperType");
				// The workpaper type enum is written as its number.
				wpNode.InnerXml = ((int)wpProp.WorkPaperType).ToString();
				selectedWPNode.AppendChild(wpNode);

				// The element joins the root only after all its children are built, so a failure
				// part-way leaves no partial entry.
				xmlDocSelectedWPs.DocumentElement.AppendChild(selectedWPNode);
				return true;
			}
			catch(Exception eX)
			{
				KtMessageBox.ShowError(eX.Message);
			}	
			return false;
		}

		/// <summary>
		/// Returns the XML-escaped text of strInput by writing it as element content through an
		/// XmlTextWriter into a string; on error the message is shown and an empty string returned.
		/// </summary>
		private string EncodeString(string strInput)
		{
			string strOutput = string.Empty;
			try
			{
				StringWriter sw = new StringWriter();
				XmlTextWriter xtw = new XmlTextWriter(sw);
				xtw.WriteString(strInput);
				xtw.Flush();
				strOutput = sw.ToString();
			}
			catch(Exception eX)
			{
				KtMessageBox.ShowError(eX.Message);
			}
			return strOutput;
		}

		/// <summary>
		/// Asks the shell for the small icons registered for .xls and .doc. SHGFI_USEFILEATTRIBUTES
		/// lets it answer from the extension alone, so the dummy file names need not exist.
		/// Assigning the image list afterwards makes the nodes show these icons.
		/// </summary>
		private void LoadSmallIcons()
		{
			try
			{
				// Load Excel icon.
				string strPath = "foo.xls";
				Win32API.SHFILEINFO info = new Win32API.SHFILEINFO();
				Win32API.SHGetFileInfo(strPath, (uint)Win32API.FileAttributes.FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), (uint)(Win32API.SHGFI.SHGFI_ICON|Win32API.SHGFI.SHGFI_USEFILEATTRIBUTES|Win32API.SHGFI.SHGFI_SMALLICON));
				Icon icon =  System.Drawing.Icon.FromHandle(info.hIcon);
				imageListTreeViewWP.Images.Add(icon);

				// Load Word icon.
				strPath = "fool.doc";
				Win32API.SHGetFileInfo(strPath, (uint)Win32API.FileAttributes.FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), (uint)(Win32API.SHGFI.SHGFI_ICON|Win32API.SHGFI.SHGFI_USEFILEATTRIBUTES|Win32API.SHGFI.SHGFI_SMALLICON));
				icon =  System.Drawing.Icon.FromHandle(info.hIcon);
				imageListTreeViewWP.Images.Add(icon);

				treeViewWP.ImageList = imageListTreeViewWP;
			}
			catch(Exception eX)
			{
				KtMessageBox.ShowError(eX.Message);
			}
		}

		/// <summary>
		/// BeginUpdate and EndUpdate keep the tree from redrawing for each node.
		/// </summary>
		private void buttonExpandAll_Click(object sender, System.EventArgs e)
		{
			treeViewWP.BeginUpdate();
			treeViewWP.ExpandAll();
			treeViewWP.EndUpdate();
		}

		private void buttonCollapseAll_Click(object sender, System.EventArgs e)
		{
			treeViewWP.BeginUpdate();
			treeViewWP.CollapseAll();
			treeViewWP.EndUpdate();
		}
		/// <summary>
		/// Help
		/// </summary>
		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			// Help failures are only traced, not shown.
			try
			{
				HelpFileManager help = new HelpFileManager(m_strHelpFilePath);
				help.ShowHTMLHelp(Convert.ToInt32(HelpFileManager.KT_HH_HelpTopic.KT_HH_InsertMultiWorkpaper), 0);
			}
			catch(Exception eX)
			{
				GaldalinTrace.WriteException(eX);
			}

		}
		/// <summary>
		/// Reads the last chosen category from the current user's WM registry key; any failure is
		/// traced and gives an empty string, which makes LoadComboFolders pick the first folder.
		/// </summary>
		private string GetTitleDefaultValue()
		{
            using (FunctionTimer timer = new FunctionTimer(3))
            {
                try
                {
                    RegistryKey root = Registry.CurrentUser.OpenSubKey(Galdalin.CommonLibrary.RegKeys.WM, false);
                    return RegistryHelper.GetStringSafely(root, WmRegistryCurrentUser.REGVALUE_KT_DEFAULT_TITLE, string.Empty);
                }
                catch(Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
                return string.Empty;
            }
		}
		/// <summary>
		/// Writes the chosen category under the current user's WM key for GetTitleDefaultValue to
		/// read; failures are only traced.
		/// </summary>
		private void SetTitleDefaultValue(string titleDefault)
		{
            using (FunctionTimer timer = new FunctionTimer(3))
            {
                try
                {
                    RegistryKey root = Registry.CurrentUser.OpenSubKey(Galdalin.CommonLibrary.RegKeys.WM, false);
                    RegistryHelper.SetStringSafely(Galdalin.CommonLibrary.RegKeys.HKCU_WM, WmRegistryCurrentUser.REGVALUE_KT_DEFAULT_TITLE, titleDefault);
                }
                catch(Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
            }
		}
		/// <summary>
		/// Doubles single quotes so a value stays inside its quoted SQL literal, e.g. ab'c becomes
		/// ab''c; null is returned as null.
		/// </summary>
		private static string QuoteSqlValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
		/// <summary>
		/// Runs two stored procedures. USP_Admin_BinSelByBinder on the LocalAdmin database yields
		/// the bin database name in its first row, and USP_TabInfo is then run in that database for
		/// the same binder and roll-forward GUIDs into m_TabDataSet. Any failure returns false;
		/// query errors are traced and shown, exceptions only traced.
		/// </summary>
		private bool GetTabListFromDB()
		{
            using (FunctionTimer timer = new FunctionTimer(3))
            {
                try
                {
                    // Get Tab GUID from Binder GUID and Rollforward GUID
                    string strSQL = string.Format(@"USP_Admin_BinSelByBinder '{0}','{1}'", QuoteSqlValue(m_strBinderGUID), QuoteSqlValue(m_strLFRGUID));
                    string strRtn = string.Empty;
                    string strDBName = string.Empty;
                    m_TabDataSet = new DataSet();
                    DBAccessMgr dbao = new DBAccessMgr();
                    GaldalinTrace.WriteLine("Execute USP_Admin_BinSelByBinder");
                    if (!dbao.ExecuteGenericSQL(dbao.LocalDBServer, @"LocalAdmin", strSQL, ref m_TabDataSet, out strRtn))
                    {
                        // Log message here.
                        string strErrMsg = string.Format("Unable to execute USP_Admin_BinSelByBinder.  {0}", strRtn);
                        GaldalinTrace.WriteLine(strErrMsg);
                        KtMessageBox.ShowError(strErrMsg);
                        return false;
                    }
                    // An empty first result throws here and ends in the catch, which only traces.
                    strDBName = m_TabDataSet.Tables[0].Rows[0]["BinDBName"].ToString();
                    if (strDBName.Length < 1)
                    {
                        string strErrMsg = "Invalid bin database name.";
                        GaldalinTrace.WriteLine(strErrMsg);
                        KtMessageBox.ShowError(strErrMsg);
                        return false;
                    }

                    strSQL = string.Format(@"USP_TabInfo '{0}','{1}'", QuoteSqlValue(m_strBinderGUID), QuoteSqlValue(m_strLFRGUID));
                    GaldalinTrace.WriteLine("Execute USP_TabInfo");
                    // The same DataSet is passed again, and GetTabGuidFromTabIndexName later reads
                    // the tab rows from it.
                    if (!dbao.ExecuteGenericSQL(dbao.LocalDBServer, strDBName, strSQL, ref m_TabDataSet, out strRtn))
                    {
                        // Log message here.
                        string strErrMsg = string.Format("Unable to execute USP_TabInfo.  {0}", strRtn);
                        GaldalinTrace.WriteLine(strErrMsg);
                        KtMessageBox.ShowError(strErrMsg);
                        return false;
                    }
                    return true;
                }
                catch(Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
                return false;
            }
		}

		/// <summary>
		/// Returns the tab GUID for an index and name pair, compared case-insensitively against the
		/// TabIndex and Name columns of the first table; the first matching row wins. Returns
		/// Guid.Empty when nothing matches or an error occurs, which makes the caller keep its
		/// fallback.
		/// </summary>
		private Guid GetTabGuidFromTabIndexName(string strTabIndex, string strTabName)
		{
            using (FunctionTimer timer = new FunctionTimer(3))
            {
                Guid guidTab = Guid.Empty;

                try
                {
                    // Example: index "" and name "unfiled workpapers" returns
                    // GUID_UNFILED_WORKPAPERS before the table is searched.
                    if (strTabIndex.Length == 0 && string.Compare(strTabName, UNFILED_WORKPAPERS, true) == 0)
                    {
                        return GUID_UNFILED_WORKPAPERS;
                    }
                    if (m_TabDataSet != null)
                    {
                        foreach (DataRow tabRow in m_TabDataSet.Tables[0].Rows)
                        {
                            if (string.Compare(strTabIndex, tabRow["TabIndex"].ToString(), true) == 0
                                && string.Compare(strTabName, tabRow["Name"].ToString(), true) == 0)
                            {
                                guidTab = new Guid(tabRow["Tab"].ToString());
                                return guidTab;
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
                return guidTab;
            }
		}
	}
	#endregion
}
