/*
 * Shows a checkable three-level tree of titles, categories and templates, and reports user actions
 * to the host through delegate properties. The host sets DataSource, and TemplateImages for icons,
 * before calling BindData, which rebuilds the tree from each title's SubList and each category's
 * SubList. Checking a title or category cascades the check downward. BrowseSelectedTemplates then
 * walks the tree and hands each checked template to OnTemplateProcess, which can stop the walk
 * through the shared m_CancelBrowse flag. Selecting a node fills the description label and fires
 * the matching selection callback, and each operation logs exceptions through GaldalinTrace.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Model
{
    public class KTViewer : UserControl
    {
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox grpDescription;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TreeView treeTemplates;
        private IContainer components;
        private ToolTip toolTip1;
        /// <summary>
        /// Cancel flag for one browse run. It is reset when the run starts and passed by ref to
        /// OnTemplateProcess, so a handler can set it to stop the walk.
        /// </summary>
        private bool m_CancelBrowse;
        private EventTitleNodeSelected m_OnTitleNodeSelected;
        public EventCategoryNodeSelected m_OnCategoryNodeSelected;
        public EventTemplateNodeSelected m_OnTemplateNodeSelected;
        public EventTemplateProcess m_OnTemplateProcess;
        /// <summary>
        /// Titles that BindData turns into top-level nodes; while it is null, BindData does
        /// nothing.
        /// </summary>
        private KTEntityTitleList m_TitleList;
        /// <summary>
        /// Image provider consulted once for each node as the node is created; changing it later
        /// does not restyle nodes that already exist.
        /// </summary>
        private ITemplateImages m_TemplateImages;

        /// <summary>
        /// The designer container owns toolTip1, so disposing it releases the tooltip as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the split layout with the tree on the left and the description group on the
        /// right. Sizes and texts come from the resource file, and the four tree event handlers are
        /// wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KTViewer));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeTemplates = new System.Windows.Forms.TreeView();
            this.grpDescription = new System.Windows.Forms.GroupBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.grpDescription.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeTemplates);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.grpDescription);
            // 
            // treeTemplates
            // 
            this.treeTemplates.CheckBoxes = true;
            resources.ApplyResources(this.treeTemplates, "treeTemplates");
            this.treeTemplates.Name = "treeTemplates";
            this.treeTemplates.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeTemplates_AfterCheck);
            this.treeTemplates.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler(this.treeTemplates_NodeMouseHover);
            this.treeTemplates.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeTemplates_AfterSelect);
            this.treeTemplates.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeTemplates_NodeMouseClick);
            // 
            // grpDescription
            // 
            resources.ApplyResources(this.grpDescription, "grpDescription");
            this.grpDescription.Controls.Add(this.labelDescription);
            this.grpDescription.Name = "grpDescription";
            this.grpDescription.TabStop = false;
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            // 
            // KTViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "KTViewer";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.grpDescription.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        #region Methods
        public KTViewer()
        {
            InitializeComponent();

            //set culture and ui culture according to resource manager's language settings,
            //incase different resource manager use different language as the main program.
            GaldalinResManager.SetThreadCulture();

        }

        #region Properties
        public EventTitleNodeSelected OnTitleNodeSelected
        {
            get {return m_OnTitleNodeSelected;}
            set { m_OnTitleNodeSelected = value; }
        }

        public EventCategoryNodeSelected OnCategoryNodeSelected
        {
            get { return m_OnCategoryNodeSelected; }
            set { m_OnCategoryNodeSelected = value; }
        }

        public EventTemplateNodeSelected OnTemplateNodeSelected
        {
            get { return m_OnTemplateNodeSelected; }
            set { m_OnTemplateNodeSelected = value; }
        }

        public EventTemplateProcess OnTemplateProcess
        {
            get { return m_OnTemplateProcess; }
            set { m_OnTemplateProcess = value; }
        }

        /// <summary>
        /// Setting this only stores the list; call BindData to rebuild the tree from it.
        /// </summary>
        public KTEntityTitleList DataSource
        {
            get
            {
                return m_TitleList;
            }
            set
            {
                m_TitleList = value; ;
            }
        }


        /// <summary>
        /// Provide images for template list
        /// </summary>
        public ITemplateImages TemplateImages
        {
            get
            {
                return m_TemplateImages;
            }
            set
            {
                try
                {
                    // The tree's ImageList has to be the provider's Images so that the indexes the
                    // provider returns point into it. A null value clears the provider but leaves
                    // the tree's current ImageList in place.
                    m_TemplateImages = value;
                    //init image list for template list
                    if (value != null)
                        this.treeTemplates.ImageList = value.Images;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion

        #region Functional methods
        /// <summary>
        /// Rebuilds the whole tree. Existing nodes are cleared, then each title gets a node whose
        /// categories and their templates are loaded at once, and the title node is expanded.
        /// </summary>
        public void BindData()
        {
            using (FunctionTimer ft = new FunctionTimer(3))
            {
                try
                {
                    // With no DataSource set, the tree keeps its current nodes.
                    if (m_TitleList == null)
                        return;

                    KTTreeNodeTitle titleTreeNode = null;
                    //Each title as top level category
                    treeTemplates.Nodes.Clear();
                    foreach (KTEntityTitle titleInfo in m_TitleList)
                    {
                        titleTreeNode = CreateTitleTreeNode(titleInfo);
                        treeTemplates.Nodes.Add(titleTreeNode);
                        // Passing true loads templates for every category now, so the full tree is
                        // built in a single pass.
                        LoadTitleCategories(titleTreeNode, true);
                        // Only titles are expanded, so category nodes start collapsed.
                        titleTreeNode.Expand();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void ExpandAll()
        {
            using (FunctionTimer ft = new FunctionTimer(3))
            {
                try
                {
                    treeTemplates.ExpandAll();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void CollaspeAll()
        {
            try
            {
                treeTemplates.CollapseAll();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Expand current node
        /// </summary>
        public void ExpandCurrentNode()
        {
            try
            {
                if (treeTemplates.SelectedNode == null)
                    return;
                treeTemplates.SelectedNode.Expand();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Collapse current node
        /// </summary>
        public void CollaspeCurrentNode()
        {
            try
            {
                if (treeTemplates.SelectedNode == null)
                    return;
                treeTemplates.SelectedNode.Collapse();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Replaces the title node's children with one node for each entry in the title's SubList.
        /// The foreach casts each entry to KTEntityCategory, so any other type throws; the error is
        /// logged and the nodes built so far remain. With doLoadTemplates false, the category nodes
        /// stay empty until LoadCategoryTemplates is called for them.
        /// </summary>
        public void LoadTitleCategories(KTTreeNodeTitle titleTreeNode, bool doLoadTemplates)
        {
            using (FunctionTimer ft = new FunctionTimer(3))
            {
                try
                {
                    KTTreeNodeCateory categoryTreeNode = null;
                    titleTreeNode.Nodes.Clear();
                    foreach (KTEntityCategory categoryInfo in titleTreeNode.TitleInfo.SubList)
                    {
                        categoryTreeNode = CreateCategoryTreeNode(categoryInfo);
                        titleTreeNode.Nodes.Add(categoryTreeNode);
                        if (doLoadTemplates)
                            LoadCategoryTemplates(categoryTreeNode);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        /// <summary>
        /// Replaces the category node's children with a node for each template in its SubList. It
        /// shows only what SubList already holds; filling it, as GetTemplates does, happens
        /// elsewhere.
        /// </summary>
        public void LoadCategoryTemplates(KTTreeNodeCateory categoryTreeNode)
        {
            using (FunctionTimer ft = new FunctionTimer(3))
            {
                try
                {
                    KTTreeNodeTemplate templateTreeNode = null;
                    categoryTreeNode.Nodes.Clear();
                    foreach (KTEntityTemplate templateInfo in categoryTreeNode.CategoryInfo.SubList)
                    {
                        templateTreeNode = CreateTemplateTreeNode(templateInfo);
                        categoryTreeNode.Nodes.Add(templateTreeNode);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public bool IsAnyTemplateNodeSelected()
        {
            try
            {
                // Searches the whole tree; an error also yields false.
                return IsAnyTemplateNodeSelected(treeTemplates.Nodes);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);   
            }
            return false;
        }

        /// <summary>
        /// Starts a browse run. The cancel flag is cleared so a cancel left from an earlier run
        /// does not stop this one, and the wait cursor shows while the walk runs.
        /// </summary>
        public void BrowseSelectedTemplates()
        {
            using (FunctionTimer ft = new FunctionTimer(3))
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    m_CancelBrowse = false;
                    BrowseSelectedTemplates(treeTemplates.Nodes);
                    this.Cursor = Cursors.Default;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Depth-first search for a checked KTTreeNodeTemplate. A checked title or category counts
        /// only through a checked template below it. Each node's own check is tested first, then
        /// its subtree, and once foundAny is true the remaining siblings cannot change the result.
        /// Example: unchecked title, unchecked category, checked template returns true after two
        /// recursive calls.
        /// </summary>
        private bool IsAnyTemplateNodeSelected(TreeNodeCollection nodeCollection)
        {
            using (FunctionTimer ft = new FunctionTimer(3))
            {
                try
                {
                    bool foundAny = false;
                    //1. Search current nodes
                    //check if any include template
                    foreach (TreeNode node in nodeCollection)
                    {
                        if (node.Checked && (node is KTTreeNodeTemplate))
                        {
                            foundAny = true;
                            break;
                        }

                        if (foundAny == false)
                            foundAny = IsAnyTemplateNodeSelected(node.Nodes);
                    }
                    return foundAny; 
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
            return false;
        }

        #endregion
        #region Event handling
        private void btnExpand_Click(object sender, EventArgs e)
        {
            ExpandAll();
        }

        private void btnCollaspe_Click(object sender, EventArgs e)
        {
            CollaspeAll();
        }

        //Create title tree node related with title info
        private KTTreeNodeTitle CreateTitleTreeNode(KTEntityTitle titleInfo)
        {
            using (FunctionTimer ft = new FunctionTimer(3))
            {
                try
                {
                    KTTreeNodeTitle titleTreeNode = new KTTreeNodeTitle();
                    // Eight trailing spaces are added to the title's text. ToString of the entity
                    // stays unpadded, but the hover tooltip shows the padded Text.
                    titleTreeNode.Text = titleInfo.ToString() + "        ";
                    titleTreeNode.TitleInfo = titleInfo;
                    // When there is no provider, or the provider returns -1, the node keeps its
                    // default image indexes. Both indexes are set so the icon does not change when
                    // the node is selected.
                    int imageIndex = this.m_TemplateImages == null ? -1 : m_TemplateImages.GetTitleImageIndex(titleInfo);
                    if (imageIndex != -1)
                    {
                        titleTreeNode.SelectedImageIndex = imageIndex;
                        titleTreeNode.ImageIndex = imageIndex;
                    }
                    return titleTreeNode;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return null;
                }
            }
        }

        //Create category tree node related with category info
        private KTTreeNodeCateory CreateCategoryTreeNode(KTEntityCategory categoryInfo)
        {
            using (FunctionTimer ft = new FunctionTimer(3))
            {
                try
                {
                    KTTreeNodeCateory categoryTreeNode = new KTTreeNodeCateory();
                    // Category text gets two trailing spaces, unlike template text.
                    categoryTreeNode.Text = categoryInfo.ToString() + "  ";
                    categoryTreeNode.CategoryInfo = categoryInfo;
                    int imageIndex = this.m_TemplateImages == null ? -1 : m_TemplateImages.GetCategoryImageIndex(categoryInfo);
                    if (imageIndex != -1)
                    {
                        categoryTreeNode.SelectedImageIndex = imageIndex;
                        categoryTreeNode.ImageIndex = imageIndex;
                    }
                    return categoryTreeNode;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return null;
                }
            }
        }

        //Create template tree node related with template info
        private KTTreeNodeTemplate CreateTemplateTreeNode(KTEntityTemplate templateInfo)
        {
            using (FunctionTimer ft = new FunctionTimer(3))
            {
                try
                {
                    KTTreeNodeTemplate templateTreeNode = new KTTreeNodeTemplate();
                    templateTreeNode.Text = templateInfo.ToString();
                    templateTreeNode.TemplateInfo = templateInfo;
                    int imageIndex = this.m_TemplateImages == null ? -1 : m_TemplateImages.GetTemplateImageIndex(templateInfo);
                    if (imageIndex != -1)
                    {
                        templateTreeNode.SelectedImageIndex = imageIndex;
                        templateTreeNode.ImageIndex = imageIndex;
                    }
                    return templateTreeNode;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
            return null;
        }

        /// <summary>
        /// Selects the clicked node for any mouse button. A plain TreeView does not select on
        /// right-click, so without this, ExpandCurrentNode, CollaspeCurrentNode and
        /// GetExpandCollapseVisiblity would act on the previous selection.
        /// </summary>
        private void treeTemplates_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            using (FunctionTimer ft = new FunctionTimer(3))
            {
                try
                {
                    this.treeTemplates.SelectedNode = e.Node;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Pre-order walk: each checked template node is passed to OnTemplateProcess, then the
        /// node's children are visited. Checked titles and categories are not reported themselves,
        /// only the checked templates below them. m_CancelBrowse is tested before every node, so
        /// once a handler sets it, the current level breaks and each enclosing level breaks at its
        /// next node. With no OnTemplateProcess set, the walk still visits every node but reports
        /// nothing.
        /// </summary>
        private void BrowseSelectedTemplates(TreeNodeCollection nodes)
        {
            using(FunctionTimer ft = new FunctionTimer(3))
            {
            try
            {
                foreach (TreeNode node in nodes)
                {
                    if (m_CancelBrowse)
                        break;
                    if (node.Checked && node is KTTreeNodeTemplate)
                    {
                        if (this.OnTemplateProcess != null)
                            this.OnTemplateProcess((node as KTTreeNodeTemplate).TemplateInfo, ref m_CancelBrowse);
                    }
                    //continue enum child nodes
                    BrowseSelectedTemplates(node.Nodes);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            }
        }

        //automatic select all children nodes when current title or category is selected.
        private void treeTemplates_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Setting a child's Checked raises AfterCheck again for that child. Checking a title
            // therefore checks its categories, and each category then checks its templates;
            // unchecking cascades the same way. Template nodes end the cascade, and a child's
            // change never updates its parent.
            try
            {
                if (e.Node is KTTreeNodeTitle)
                {
                    foreach (TreeNode childNode in e.Node.Nodes)
                    {
                        childNode.Checked = e.Node.Checked;
                    }
                }
                else if (e.Node is KTTreeNodeCateory)
                {
                    foreach (TreeNode childNode in e.Node.Nodes)
                    {
                        childNode.Checked = e.Node.Checked;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExpandAll();
        }

        private void collapseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CollaspeAll();
        }

        private void expandToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ExpandCurrentNode();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void collapseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CollaspeCurrentNode();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// True only when a node is selected and has at least one child, that is, when expanding or
        /// collapsing the current node has an effect.
        /// </summary>
        public bool GetExpandCollapseVisiblity()
        {
            using (FunctionTimer ft = new FunctionTimer(3))
            {
                try
                {
                    if (this.treeTemplates.SelectedNode != null
                        && this.treeTemplates.SelectedNode.Nodes != null
                        && this.treeTemplates.SelectedNode.Nodes.Count > 0)
                        return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return false;
            }
        }
        #endregion

        #endregion
        private void treeTemplates_AfterSelect(object sender, TreeViewEventArgs e)
        {
            using (FunctionTimer ft = new FunctionTimer(3))
            {
                try
                {
                    // Templates show their TemplateDescription; categories and titles show their
                    // Name.
                    if (e.Node is KTTreeNodeTemplate)
                        this.labelDescription.Text = (e.Node as KTTreeNodeTemplate).TemplateInfo.TemplateDescription;
                    else if (e.Node is KTTreeNodeCateory)
                        this.labelDescription.Text = (e.Node as KTTreeNodeCateory).CategoryInfo.Name;
                    else if (e.Node is KTTreeNodeTitle)
                        this.labelDescription.Text = (e.Node as KTTreeNodeTitle).TitleInfo.Name;
                    else
                        this.labelDescription.Text = string.Empty;

                    // These are separate ifs, but a node is only one of the three types, so at
                    // most one callback fires, and it receives both the entity and its node.
                    if (e.Node is KTTreeNodeTitle && OnTitleNodeSelected != null)
                        OnTitleNodeSelected((e.Node as KTTreeNodeTitle).TitleInfo, (e.Node as KTTreeNodeTitle));
                    if (e.Node is KTTreeNodeCateory && OnCategoryNodeSelected != null)
                        OnCategoryNodeSelected((e.Node as KTTreeNodeCateory).CategoryInfo, (e.Node as KTTreeNodeCateory));
                    if (e.Node is KTTreeNodeTemplate && OnTemplateNodeSelected != null)
                        OnTemplateNodeSelected((e.Node as KTTreeNodeTemplate).TemplateInfo, (e.Node as KTTreeNodeTemplate));
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void treeTemplates_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            // The tooltip shows the node's full Text, including the padding added to titles and
            // categories.
            this.toolTip1.SetToolTip(this.treeTemplates, e.Node.Text);
        }
    }

}
