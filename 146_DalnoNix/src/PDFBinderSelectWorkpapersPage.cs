/*
 * Builds a wizard page where the user picks which binder documents to include, using a check-box
 * tree filled from the wizard's binder data. On load, the tree gets a root node for the binder
 * with its nested tabs and documents, plus one top-level node per special tab. Each node's icon
 * comes from a shared static image list. A user's check change spreads down to every descendant
 * and up through the ancestors, keeping each BinderDoc's IsSelected in step, and user check
 * changes are blocked while "include all" is chosen. Leaving the page writes the checked state of
 * the nodes under the first top-level node back to the binder through SetWorkpaper.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Wizard.Lib;
using System.Collections.Generic;
using DalnoNix.Resources;
using Galdalin.Engagement.DataAccess;
using System.Drawing;
using Galdalin.CommonLibrary;
using System.ComponentModel;
using WorkpaperType = Galdalin.Engagement.DataAccess.DBAccessMgr.WorkpaperType;
using Enums = Galdalin.CommonLibrary.Enums;

namespace DalnoNix
{
    /// <summary>
    /// Wizard page whose data access all goes through TheWizard, so it has to be hosted by a
    /// PDFBinderPkgWizard.
    /// </summary>
    public class PDFBinderSelectWorkpapersPage : GaldalinInteriorWizardPage
    {
        private IContainer components;
        RadioButton includeAll_radioBtn;
        RadioButton includeSelected_radioBtn;
        /// <summary>
        /// Tree with check boxes. For each node built from a BinderDoc, Name is the document ID and
        /// Tag is the BinderDoc. The binder root's Name and Tag are its display text instead.
        /// </summary>
        TreeViewDblClk treeView1;

        /// <summary>
        /// Exceptions from designer setup are traced and swallowed, so the page is still created
        /// with whatever controls were built before the failure.
        /// </summary>
        public PDFBinderSelectWorkpapersPage()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Null when the hosting wizard is another type; the cast does not throw.
        /// </summary>
        public PDFBinderPkgWizard TheWizard
        {
            get
            {
                return Wizard as PDFBinderPkgWizard;
            }
        }

        /// <summary>
        /// The tree must be built before include-all is checked below, because that check fires
        /// RadioButton_CheckedChanged, which ticks the nodes that already exist.
        /// </summary>
        private void BinderSelectWorkpaper_Load(object sender, EventArgs e)
        {
            try
            {
                int diff = 0;

                InitializeTreeView();

                // The vertical gap between the title label and the first radio button. For
                // example, with the title at Y = 8 and the button at 58, diff is 50: the buttons
                // move to 8 and 27, and the tree moves from 105 to 55 and grows from 225 to 275 in
                // height.
                diff = includeAll_radioBtn.Location.Y - m_titleLabel.Location.Y;
                m_headerPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                m_headerPanel.Size = this.MinimumSize;

                // The controls move up by the same amount so their spacing is kept, and the tree
                // takes the freed height.
                includeAll_radioBtn.Location = new System.Drawing.Point(includeAll_radioBtn.Location.X, includeAll_radioBtn.Location.Y - diff);
                includeSelected_radioBtn.Location = new System.Drawing.Point(includeSelected_radioBtn.Location.X, includeSelected_radioBtn.Location.Y - diff);
                treeView1.Location = new System.Drawing.Point(treeView1.Location.X, treeView1.Location.Y - diff);
                treeView1.Size = new System.Drawing.Size(treeView1.Size.Width, treeView1.Size.Height + diff);

                // The captions come from the wizard's resource manager and replace the designer
                // text.
                includeAll_radioBtn.Text = TheWizard.DataManager.ResManager.GetString("CTRL_RADIO_INCLUDE_ALL");
                includeSelected_radioBtn.Text = TheWizard.DataManager.ResManager.GetString("CTRL_RADIO_INCLUDE_SELECTED");

                // Starts in include-all mode. Through the CheckedChanged handler this checks every
                // node and locks user checking.
                includeAll_radioBtn.Checked = true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sets the banner text and enables only Back and Next each time the page is shown.
        /// </summary>
        protected override bool OnSetActive()
        {
            TheWizard.BannerText = TheWizard.DataManager.ResManager.GetString("STR_BANNER_TXT_BINDER_WORKPAPERS_PAGE");
            TheWizard.SetWizardButtons(SMS.Windows.Forms.WizardButton.Back | SMS.Windows.Forms.WizardButton.Next);
            return base.OnSetActive();
        }

        /// <summary>
        /// Copies each node's check state into its BinderDoc before the wizard moves on, so later
        /// pages see the user's selection. Failures are traced, and the base result is still
        /// returned.
        /// </summary>
        protected override bool OnKillActive()
        {
            try
            {
                List<TreeNode> tnList = new List<TreeNode>();
                // Only the subtree of the first top-level node (the binder root) is collected, and
                // GetAllNodes leaves out that node itself.
                if (treeView1.Nodes.Count > 0)
                {
                    GetAllNodes(ref tnList, treeView1.Nodes[0]);
                }
                // Nodes whose Tag is not a BinderDoc, such as the binder root with its string tag,
                // are skipped.
                foreach (TreeNode tn in tnList)
                {
                    if (tn.Tag is BinderDoc)
                    {
                        (tn.Tag as BinderDoc).IsSelected = tn.Checked;
                        // Stores the updated document under its ID in the binder's workpaper data.
                        TheWizard.DataManager.Binder.SetWorkpaper((tn.Tag as BinderDoc).ID, (tn.Tag as BinderDoc));
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return base.OnKillActive();
        }

        /// <summary>
        /// Loads the image list first because LoadBinder and SetCurrentNode look up icon indexes in
        /// it. The binder root is added before the special tabs, which keeps the binder at index 0
        /// for OnKillActive.
        /// </summary>
        private void InitializeTreeView()
        {
            try
            {
                string curBinder = string.Empty;

                LoadImages();
                // BeginUpdate suspends redrawing while many nodes are added. Both the normal path
                // and the catch call EndUpdate, so the tree is never left suspended.
                treeView1.BeginUpdate();
                treeView1.ImageList = imageList;
                LoadBinder();
                LoadSpecialTabs();
                // The tree opens collapsed, and the binder root, selected in LoadBinder, is
                // scrolled into view.
                treeView1.CollapseAll();
                if (treeView1.SelectedNode != null)
                {
                    treeView1.SelectedNode.EnsureVisible();
                }
                treeView1.TreeViewNodeSorter = new NodeSorter();

                treeView1.EndUpdate();
            }
            catch (Exception e)
            {
                // Resumes drawing even when building failed partway, so the nodes loaded so far
                // stay visible.
                treeView1.EndUpdate();
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Static, so every instance of this page and the static helpers below share one list.
        /// LoadImages replaces it on each tree build.
        /// </summary>
        public static ImageList imageList { get; set; }

        /// <summary>
        /// Registers each icon under a string key. Workpaper types use their enum name so that
        /// SetCurrentNode can find them from DocType.ToString(). IndexOfKey returns -1 for a key
        /// that was never added.
        /// </summary>
        private void LoadImages()
        {
            try
            {
                imageList = new ImageList();
                imageList.Images.Add(WorkpaperType.Unknown.ToString(), ResourceFile1.unknown_file_type);
                imageList.Images.Add(WorkpaperType.TabItem.ToString(), ResourceFile1.tab);
                imageList.Images.Add(WorkpaperType.Device.ToString(), ResourceFile1.unknown_file_type);
                imageList.Images.Add(WorkpaperType.Workpaper.ToString(), ResourceFile1.manual_workpaper);
                imageList.Images.Add(WorkpaperType.ServiceWorkpaper.ToString(), ResourceFile1.unknown_file_type);
                imageList.Images.Add(WorkpaperType.SingleTBMaint.ToString(), ResourceFile1.single_tb);
                imageList.Images.Add(WorkpaperType.ConsolidatedTBMaint.ToString(), ResourceFile1.consolidated_tb);
                imageList.Images.Add(WorkpaperType.FundTBMaint.ToString(), ResourceFile1.fund_tb);
                imageList.Images.Add(WorkpaperType.WriteUpTBMaint.ToString(), ResourceFile1.write_up_tb);
                imageList.Images.Add(WorkpaperType.MillerTBMaint.ToString(), ResourceFile1.miller);
                imageList.Images.Add(WorkpaperType.TBReport.ToString(), ResourceFile1.tb_report);
                imageList.Images.Add(WorkpaperType.JournalEntryReport.ToString(), ResourceFile1.journal_entry_report);
                imageList.Images.Add(WorkpaperType.HeaderMasterFormat.ToString(), ResourceFile1.unknown_file_type);
                imageList.Images.Add(WorkpaperType.WriteUpReport.ToString(), ResourceFile1.write_up_report);
                imageList.Images.Add(WorkpaperType.ConsolidatedReport.ToString(), ResourceFile1.consolidated_report);
                imageList.Images.Add(WorkpaperType.MillerConsolidatedReport.ToString(), ResourceFile1.galsatec);
                imageList.Images.Add(WorkpaperType.DocumentWithoutSmartLinks.ToString(), ResourceFile1.unknown_file_type);
                imageList.Images.Add(WorkpaperType.Leadsheet.ToString(), ResourceFile1.unknown_file_type);
                imageList.Images.Add(WorkpaperType.AcrobatPDF.ToString(), ResourceFile1.PDF);
                imageList.Images.Add(WorkpaperType.AcrobatPDFWS.ToString(), ResourceFile1.PDF);
                imageList.Images.Add(WorkpaperType.AcrobatPDFAF.ToString(), ResourceFile1.PDF);
                imageList.Images.Add(WorkpaperType.PlaceHolder.ToString(), ResourceFile1.placeholder);
                imageList.Images.Add(WorkpaperType.SingleTB.ToString(), ResourceFile1.single_tb);
                imageList.Images.Add(WorkpaperType.ConsolidatedTB.ToString(), ResourceFile1.consolidated_tb);
                imageList.Images.Add(WorkpaperType.FundTB.ToString(), ResourceFile1.fund_tb);
                imageList.Images.Add(WorkpaperType.WriteUpTB.ToString(), ResourceFile1.write_up_tb);
                imageList.Images.Add(WorkpaperType.WorkpaperOther.ToString(), ResourceFile1.unknown_file_type);
                imageList.Images.Add(WorkpaperType.WorkpaperManual.ToString(), ResourceFile1.unknown_file_type);
                imageList.Images.Add(WorkpaperType.Basket.ToString(), ResourceFile1.unknown_file_type);
                // Fixed keys for binder and special-tab icons, plus the Word and Excel variants
                // chosen by extension in SetCurrentNode.
                imageList.Images.Add("binder_closed", ResourceFile1.binder_closed);
                imageList.Images.Add("binder_open", ResourceFile1.binder_open);
                imageList.Images.Add("Unfiled Workpapers", ResourceFile1.unfiled_workpaper);
                imageList.Images.Add("Published Workpapers", ResourceFile1.publish_workpapers);
                imageList.Images.Add("pdf", ResourceFile1.PDF);
                imageList.Images.Add("pdf_document", ResourceFile1.PDF_document);
                imageList.Images.Add("kc_wp_word", ResourceFile1.kc_wp_word);
                imageList.Images.Add("kc_wp_excel", ResourceFile1.kc_wp_excel);
                imageList.Images.Add("kt_wp_word", ResourceFile1.kt_wp_word);
                imageList.Images.Add("kt_wp_excel", ResourceFile1.kt_wp_excel);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Recursively adds tab and document nodes. The top-level call passes an empty sTabId and a
        /// null parent, and adds only tabs whose TabGuid is the empty Guid under rootNode. Each
        /// nested call receives a tab's ID and node and adds the entries whose TabGuid equals that
        /// node's Name. Each call rescans every binder key, and a failure ends only the scan at its
        /// own level, because every call has its own catch.
        /// </summary>
        private void LoadWorkpapers(string sTabId, TreeNode curParentNode, TreeNode rootNode, string sRoot)
        {
            try
            {
                string sWorkpaperKey = string.Format("{0}:", TheWizard.DataManager.ResManager.GetString("STR_WORKPAPER_TXT"));
                string sTabKey = string.Format("{0}:", TheWizard.DataManager.ResManager.GetString("STR_TAB_TXT"));
                string wpName = string.Empty;

                TreeNode curNode = null;
                BinderDoc bdoc = null;
                string sRootGuid = string.Empty;
                // The braced empty Guid that marks a tab sitting directly under the binder.
                sRootGuid = "{" + Guid.Empty.ToString() + "}";

                // Only keys containing the localized workpaper prefix followed by a colon are
                // treated as documents or tabs.
                foreach (string key in TheWizard.DataManager.Binder.BinderData.Keys)
                {
                    if (key.Contains(sWorkpaperKey))
                    {
                        bdoc = TheWizard.DataManager.Binder.BinderData[key] as BinderDoc;
                        if (bdoc.IsTab)
                        {
                            // Nested calls pass "sRoot", so only a non-nested call places
                            // root-level tabs. Both operands of the non-short-circuit & have no
                            // side effects, so it behaves like &&.
                            if (bdoc.TabGuid == sRootGuid & sRoot != "sRoot")
                            {
                                // Find searches the whole tree by node Name (the document ID).
                                // This stops a tab from being added twice, for example when
                                // LoadSpecialTabs rescans tabs that are already under the binder
                                // root.
                                if (treeView1.Nodes.Find(bdoc.ID, true).Length == 0)
                                {
                                    curNode = SetCurrentNode(curNode, bdoc);
                                    rootNode.Nodes.Add(curNode);
                                    curParentNode = curNode;
                                    // The recursion fills this tab's children before the scan
                                    // moves on to the next key.
                                    LoadWorkpapers(bdoc.ID, curNode, rootNode, "sRoot");
                                }
                            }
                            else if (curParentNode != null && sTabId != "" && bdoc.TabGuid == curParentNode.Name)
                            {
                                // A subtab whose TabGuid names the current parent is nested under
                                // it, then filled recursively.
                                if (treeView1.Nodes.Find(bdoc.ID, true).Length == 0)
                                {
                                    curNode = SetCurrentNode(curNode, bdoc);
                                    curParentNode.Nodes.Add(curNode);
                                    LoadWorkpapers(bdoc.ID, curNode, rootNode, "sRoot");
                                }
                            }
                        }
                        else if (curParentNode != null && sTabId != "" && bdoc.TabGuid == curParentNode.Name)
                        {
                            // Documents have no Find check, so a document is added once for each
                            // call that reaches it with a matching parent.
                            curNode = SetCurrentNode(curNode, bdoc);
                            curParentNode.Nodes.Add(curNode);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Creates the single binder root node and then fills its tabs and documents through the
        /// top-level LoadWorkpapers call.
        /// </summary>
        private void LoadBinder()
        {
            try
            {
                string binderName = string.Empty;
                string binderId = string.Empty;
                TreeNode rootNode = null;

                binderName = TheWizard.DataManager.Binder.GetGeneralProp("binderName");
                binderId = TheWizard.DataManager.Binder.GetGeneralProp("binderID");

                rootNode = new TreeNode();
                // The root text is "ID - Name" when an ID exists, for example "B1 - Audit".
                // Otherwise it is just the binder name.
                if (binderId.Length > 0)
                {
                    rootNode.Text = string.Format("{0} - {1}", binderId, binderName);
                }
                else
                {
                    rootNode.Text = binderName;
                }

                // Name and Tag hold a string rather than a BinderDoc, which is how OnKillActive
                // and UpdateParent recognise the root.
                rootNode.Name = rootNode.Text;
                rootNode.Tag = rootNode.Text;
                // Set image here 
                rootNode.ImageIndex = imageList.Images.IndexOfKey("binder_closed");
                rootNode.SelectedImageIndex = rootNode.ImageIndex;

                treeView1.Nodes.Add(rootNode);
                treeView1.SelectedNode = rootNode;
                // Passing an empty tab ID and a null parent limits this first pass to root-level
                // tabs.
                LoadWorkpapers(string.Empty, null, rootNode, "");
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Adds a top-level node for each entry whose key contains the localized special-tab
        /// prefix, then loads the documents filed under it.
        /// </summary>
        private void LoadSpecialTabs()
        {
            try
            {
                string wpName = string.Empty;
                string wpIndex = string.Empty;
                TreeNode curNode = null;
                string sSpecialTab = string.Format("{0}:", TheWizard.DataManager.ResManager.GetString("STR_SPECIAL_TAB_TXT"));

                foreach (string key in TheWizard.DataManager.Binder.BinderData.Keys)
                {
                    // The cast yields null for values that are not BinderDoc. Such values are used
                    // only after the key check.
                    BinderDoc bdoc = TheWizard.DataManager.Binder.BinderData[key] as BinderDoc;
                    if (key.Contains(sSpecialTab))
                    {
                        wpName = bdoc.WpName;
                        wpIndex = bdoc.Index;

                        curNode = new TreeNode();

                        if (wpIndex.Length > 0)
                        {
                            curNode.Text = string.Format("{0} - {1}", wpIndex, wpName);
                        }
                        else
                        {
                            curNode.Text = wpName;
                        }

                        curNode.Name = bdoc.ID;
                        curNode.Tag = bdoc;
                        // The icon is looked up by the tab's name, so only names that match a
                        // registered key, such as "Unfiled Workpapers", get an image. Other names
                        // get -1.
                        curNode.ImageIndex = imageList.Images.IndexOfKey(wpName);
                        curNode.SelectedImageIndex = curNode.ImageIndex;

                        // Added beside the binder root, not under it, so these nodes stay outside
                        // the subtree that OnKillActive reads.
                        treeView1.Nodes.Add(curNode);

                        // The special tab acts as both parent and root. With sRoot empty,
                        // root-level tabs are considered again, but the Find check skips tabs that
                        // are already placed.
                        LoadWorkpapers(bdoc.ID, curNode, curNode, "");
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Builds a display node for one document or tab. The incoming curNode is ignored and
        /// replaced. The icon is chosen by document type, and for some types by extension; for
        /// example, SmartTools with Ext "docx" gets "kt_wp_word". Returns null when anything
        /// throws.
        /// </summary>
        private static TreeNode SetCurrentNode(TreeNode curNode, BinderDoc bdoc)
        {
            try
            {
                string keyName = string.Empty;
                string keyExt = "-1";

                // Text is "Index - WpName" when an index exists, for example "A1 - Cash". Name is
                // set to the ID, which Find and the TabGuid comparisons in LoadWorkpapers depend
                // on.
                curNode = new TreeNode();

                if (bdoc.Index.Length > 0)
                {
                    curNode.Text = string.Format("{0} - {1}", bdoc.Index, bdoc.WpName);
                }
                else
                {
                    curNode.Text = bdoc.WpName;
                }

                curNode.Name = bdoc.ID;
                curNode.Tag = bdoc;

                keyName = bdoc.DocType.ToString();
                int keyIndex = imageList.Images.IndexOfKey(keyName);

                // Tabs always use the icon registered for their type name.
                if (bdoc.IsTab)
                {
                    curNode.ImageIndex = keyIndex;
                }
                else if (keyName == "KC_WP")
                {
                    // Extension checks are exact, case-sensitive string comparisons. Any other
                    // extension falls back to a system icon keyed by that extension.
                    if (bdoc.Ext == "xls" || bdoc.Ext == "xlsx" || bdoc.Ext == "xlsm")
                    {
                        curNode.ImageIndex = imageList.Images.IndexOfKey("kc_wp_excel");
                    }
                    else if (bdoc.Ext == "doc" || bdoc.Ext == "docx" || bdoc.Ext == "docm")
                    {
                        curNode.ImageIndex = imageList.Images.IndexOfKey("kc_wp_word");
                    }
                    else
                    {
                        keyExt = bdoc.Ext;
                        SetImageIcon(curNode, bdoc, keyExt, keyIndex);
                    }

                }
                else if (keyName == "SmartTools")
                {
                    // Same extension mapping as above, but with the SmartTools icon set.
                    if (bdoc.Ext == "xls" || bdoc.Ext == "xlsx" || bdoc.Ext == "xlsm")
                    {
                        curNode.ImageIndex = imageList.Images.IndexOfKey("kt_wp_excel");
                    }
                    else if (bdoc.Ext == "doc" || bdoc.Ext == "docx" || bdoc.Ext == "docm")
                    {
                        curNode.ImageIndex = imageList.Images.IndexOfKey("kt_wp_word");
                    }
                    else
                    {
                        keyExt = bdoc.Ext;
                        SetImageIcon(curNode, bdoc, keyExt, keyIndex);
                    }
                }
                else if (keyName == "Workpaper" || keyName == "Other" || keyName == "Manual")
                {
                    // These types use a per-extension system icon when an extension is known.
                    // Otherwise they use their type icon.
                    if (bdoc.Ext != "")
                    {
                        keyExt = bdoc.Ext;
                        SetImageIcon(curNode, bdoc, keyExt, keyIndex);
                    }
                    else
                    {
                        curNode.ImageIndex = keyIndex;
                    }
                }
                else
                {
                    curNode.ImageIndex = keyIndex;
                }

                curNode.SelectedImageIndex = curNode.ImageIndex;
                return curNode;
            }
            catch (Exception got)
            {
                GaldalinTrace.WriteException(got);
                // A null return makes the caller's Nodes.Add fail, and that caller's catch ends
                // its scan.
                return null;
            }
        }

        /// <summary>
        /// Uses the icon stored under the extension key. If there is none yet, it loads the system
        /// icon for that extension once and caches it in the shared list. If loading fails, the
        /// type icon passed in as index is used.
        /// </summary>
        private static void SetImageIcon(TreeNode curNode, BinderDoc bdoc, string sKey, int index)
        {
            if (!imageList.Images.ContainsKey(sKey))
            {
                int iKeyIndex = LoadSystemIcons(sKey, bdoc.Ext);
                if (iKeyIndex != -1)
                {
                    curNode.ImageIndex = iKeyIndex;
                }
                else
                {
                    curNode.ImageIndex = index;
                }
            }
            else
            {
                curNode.ImageIndex = imageList.Images.IndexOfKey(sKey);
            }
        }

        private static int LoadSystemIcons(string sKey, string sExt)
        {
            try
            {
                string iconPath = string.Empty;

                // A made-up file name with the given extension, so the icon is looked up by
                // extension only.
                Icon sysIcon = FileExtensionHelper.GetIcon("foo." + sExt, Enums.IconSize.Small);
                imageList.Images.Add(sKey, sysIcon);

                return imageList.Images.IndexOfKey(sKey);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return -1;
            }
        }

        /// <summary>
        /// Post-order walk: children are handled before the current node. Every descendant takes
        /// the starting node's check state, and each BinderDoc visited gets IsSelected set to
        /// match. These programmatic Checked changes raise AfterCheck with an Unknown action, which
        /// the handler ignores, so the walk does not trigger itself again.
        /// </summary>
        private void TraverseTree(TreeView tree, TreeNode startingNode, TreeNode currentNode)
        {
            // Traverse the children nodes 
            foreach (TreeNode eachChildNode in currentNode.Nodes)
            {
                TraverseTree(tree, startingNode, eachChildNode);
            }

            // Give the node the checked state of the starting node 
            if (startingNode != currentNode)
            {
                currentNode.Checked = startingNode.Checked;
            }

            // For each document node visited, the ancestors are updated starting from the starting
            // node's parent, because all visited nodes now share the starting node's state.
            BinderDoc bdoc = currentNode.Tag as BinderDoc;
            if (bdoc != null)
            {
                bdoc.IsSelected = startingNode.Checked;

                // Update the parent nodes 
                UpdateParent(startingNode.Parent, currentNode);
            }
        }

        /// <summary>
        /// Moves a check change up the tree. A checked child checks its parent. An unchecked child
        /// unchecks its parent only if no sibling is still checked. When the parent is top-level,
        /// or has no BinderDoc tag (the binder root), the decision is made by UpdateRoot and the
        /// climb stops. Example: unchecking doc X under Tab B while sibling Y is still checked
        /// leaves B checked.
        /// </summary>
        private void UpdateParent(TreeNode currParentNode, TreeNode currentNode)
        {
            try
            {
                if (currParentNode == null) { return; }
                // The parent's document takes the child's state before the parent's check box is
                // decided.
                BinderDoc bdoc = currParentNode.Tag as BinderDoc;
                if (bdoc != null)
                {
                    bdoc.IsSelected = currentNode.Checked;

                    // Make sure the node isn't the root node 
                    if (currParentNode.Parent != null)
                    {
                        // If the child was un-checked, the parent must be unchecked as well 
                        if (currentNode.Checked == false)
                        {
                            // but only if no other child is still checked
                            if (false == CheckChildren(currParentNode, currentNode))
                            {
                                // The parent is now unchecked, so its own parent is updated the
                                // same way, up to the root.
                                currParentNode.Checked = currentNode.Checked;
                                UpdateParent(currParentNode.Parent, currParentNode);
                            }
                        }
                        else
                        {
                            // Else, the child was checked so the parent must be checked too 
                            currParentNode.Checked = currentNode.Checked;
                            UpdateParent(currParentNode.Parent, currParentNode);
                        }
                    }
                    else
                    {
                        // We're at the root of the tree so update the current parent (depending on the node checked) 
                        UpdateRoot(currParentNode, currentNode);
                    }
                }
                else
                {
                    // We're at the root of the tree so update the current parent (depending on the node checked) 
                    UpdateRoot(currParentNode, currentNode);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Same rule as UpdateParent for a top-level node, without climbing further or touching any
        /// BinderDoc.
        /// </summary>
        private void UpdateRoot(TreeNode currParentNode, TreeNode currentNode)
        {
            try
            {
                // If not checked, check if the children are all unselected first 
                if (currentNode.Checked == false)
                {
                    // The root is unchecked only when none of its other children are checked.
                    if (false == CheckChildren(currParentNode, currentNode))
                    {
                        // Update the root with the checked status of the current node 
                        currParentNode.Checked = currentNode.Checked;
                    }
                }
                else
                {
                    if (currentNode.Checked == true)
                    {
                        // A checked child always checks the root.
                        currParentNode.Checked = currentNode.Checked;
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary> 
        /// Check if any child of the parent other than the current node is checked 
        /// </summary> 
        /// <param name="parentNode"></param> 
        /// <returns></returns> 
        private bool CheckChildren(TreeNode parentNode, TreeNode currentNode)
        {
            try
            {
                // True as soon as another checked child is found. A parent with zero or one child
                // returns false, and any exception also returns false.
                bool check = false;

                // Only look when the parent has more than one child 
                if (parentNode.Nodes.Count > 1)
                {
                    // Check if another child is checked 
                    foreach (TreeNode eachChild in parentNode.Nodes)
                    {
                        if (eachChild.Checked == true && eachChild != currentNode)
                        {
                            check = true;
                            break;
                        }
                    }

                }

                return check;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return false;
            }
        }

        /// <summary>
        /// Collects descendants in post-order, children before their parent, leaving out
        /// currentNode itself. Nodes with a null Tag are skipped, but their children are still
        /// collected.
        /// </summary>
        private void GetAllNodes(ref List<TreeNode> nodesList, TreeNode currentNode)
        {
            try
            {
                foreach (TreeNode node in currentNode.Nodes)
                {
                    // Recurses first, so nested nodes are added to the list before the node that
                    // holds them.
                    if (node.Nodes.Count > 0)
                    {
                        GetAllNodes(ref nodesList, node);
                    }

                    if (node.Tag != null)
                    {
                        nodesList.Add(node);
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Only check changes made by the user spread through the tree. Changes made in code arrive
        /// with another action and are ignored.
        /// </summary>
        private void TreeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            using (new FunctionTimer())
            {
                if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
                {
                    TraverseTree(sender as TreeView, e.Node, e.Node);
                }
            }
        }

        /// <summary>
        /// Wired only to the include-all button. Choosing include-selected leaves the existing
        /// checks as they are, and only becoming checked, not unchecked, re-checks the tree.
        /// </summary>
        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if ((sender as RadioButton).Name.CompareTo(includeAll_radioBtn.Name) == 0
                    && (sender as RadioButton).Checked == true)
                {
                    // An empty tree gives null, and nothing is done.
                    TreeNodeCollection nodes = treeView1.Nodes.Count > 0 ? treeView1.Nodes : null;
                    if (nodes != null)
                    {
                        foreach (TreeNode currNode in nodes)
                        {
                            currNode.Checked = true;
                            // Each top-level node is checked and its whole subtree follows. A
                            // top-level node has no parent, so UpdateParent stops at once.
                            TraverseTree(treeView1, currNode, currNode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// While include-all is selected, user clicks and key presses on check boxes are cancelled.
        /// Changes made in code, which have a different action, still go through.
        /// </summary>
        private void TreeView1_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                // This is the page state that blocks check changes from the user.
                if (includeAll_radioBtn.Checked == true)
                {
                    if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
                    {
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Releases the designer component container when disposing managed resources, then lets
        /// the base page clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. Only includeAll_radioBtn is wired to CheckedChanged. Each
        /// SetChildIndex(…, 0) moves that control to the front, so the last control set ends up
        /// frontmost. The header controls belong to the base page and are only adjusted here.
        /// </summary>
        private void InitializeComponent()
        {
            this.includeAll_radioBtn = new System.Windows.Forms.RadioButton();
            this.includeSelected_radioBtn = new System.Windows.Forms.RadioButton();
            this.treeView1 = new TreeViewDblClk();
            ((System.ComponentModel.ISupportInitialize)(this.m_headerPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // pageHeader
            // 
            this.m_headerPanel.AutoSize = true;
            this.m_headerPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            // 
            // titleLabel
            // 
            this.m_titleLabel.Font = new System.Drawing.Font("Segoe UI", 11.5F, System.Drawing.FontStyle.Bold);
            this.m_titleLabel.Size = new System.Drawing.Size(136, 27);
            // 
            // subTitleLabel
            // 
            this.m_subtitleLabel.Location = new System.Drawing.Point(46, 37);
            this.m_subtitleLabel.Size = new System.Drawing.Size(98, 14);
            // 
            // includeAll_radioBtn
            // 
            this.includeAll_radioBtn.AutoSize = true;
            this.includeAll_radioBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.includeAll_radioBtn.Location = new System.Drawing.Point(30, 58);
            this.includeAll_radioBtn.Name = "includeAll_radioBtn";
            this.includeAll_radioBtn.Size = new System.Drawing.Size(93, 19);
            this.includeAll_radioBtn.TabIndex = 5;
            this.includeAll_radioBtn.TabStop = true;
            this.includeAll_radioBtn.Text = "radioButton1";
            this.includeAll_radioBtn.UseVisualStyleBackColor = true;
            this.includeAll_radioBtn.CheckedChanged += new System.EventHandler(RadioButton_CheckedChanged);
            // 
            // includeSelected_radioBtn
            // 
            this.includeSelected_radioBtn.AutoSize = true;
            this.includeSelected_radioBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.includeSelected_radioBtn.Location = new System.Drawing.Point(30, 77);
            this.includeSelected_radioBtn.Name = "includeSelected_radioBtn";
            this.includeSelected_radioBtn.Size = new System.Drawing.Size(93, 19);
            this.includeSelected_radioBtn.TabIndex = 6;
            this.includeSelected_radioBtn.TabStop = true;
            this.includeSelected_radioBtn.Text = "radioButton2";
            this.includeSelected_radioBtn.UseVisualStyleBackColor = true;
            // 
            // treeView1
            // 
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeView1.CheckBoxes = true;
            this.treeView1.Location = new System.Drawing.Point(32, 105);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(570, 225);
            this.treeView1.TabIndex = 7;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeView1_AfterCheck);
            this.treeView1.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeView1_BeforeCheck);
            // 
            // PDFBinderSelectWorkpapersPage
            // 
            this.Controls.Add(this.includeSelected_radioBtn);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.includeAll_radioBtn);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PDFBinderSelectWorkpapersPage";
            this.Size = new System.Drawing.Size(626, 347);
            this.Load += new System.EventHandler(this.BinderSelectWorkpaper_Load);
            this.Controls.SetChildIndex(this.m_headerPanel, 0);
            this.Controls.SetChildIndex(this.m_headerSeparator, 0);
            this.Controls.SetChildIndex(this.m_titleLabel, 0);
            this.Controls.SetChildIndex(this.m_subtitleLabel, 0);
            this.Controls.SetChildIndex(this.m_headerPicture, 0);
            this.Controls.SetChildIndex(this.includeAll_radioBtn, 0);
            this.Controls.SetChildIndex(this.treeView1, 0);
            this.Controls.SetChildIndex(this.includeSelected_radioBtn, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_headerPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
