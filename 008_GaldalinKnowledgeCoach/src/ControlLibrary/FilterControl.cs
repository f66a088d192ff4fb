using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    public partial class FilterControl : Form
    {
        /// <summary>
        /// Win32 key-down message ids. ProcessCmdKey acts only on these two, so key-up and other
        /// messages pass through untouched.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;

        /// <summary>
        /// Must be filled before the form loads, because PopulateItems reads it in Load. A null or
        /// empty list leaves the tree with no nodes at all, not even "Select All".
        /// </summary>
        public OptionDataList OptionList = new OptionDataList();

        /// <summary>
        /// Set once the form is closing through OK, Cancel or a key, so Deactivate does not apply
        /// the selection again.
        /// </summary>
        private bool isClosing = false;
        public FilterControl()
        {
            try
            {
                InitializeComponent();
                SetControlText();
            }
            catch (Exception e)
            {
                throw e;
            }
            
        }

        private void SetControlText()
        {
            btnOk.Text = ResourceHelper.GetString("Cntl_OK");
            btnCancel.Text = ResourceHelper.GetString("Cntl_Cancel");
        }

        /// <summary>
        /// Handles the node mouse click to perform checking/unchecking of nodes.
        /// 1. Checks on "Select All" node should check every node.
        /// 2. Unchecking on "Select All" node should uncheck every node.
        /// 3. Unchecking all items should uncheck "Select All" node.
        /// 4. Disables Ok Button if cursor is on "Select All" node when unchecking.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvwFilterList_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A node counts as checked only when Checked is true and its image is 1. A partially
            // selected "Select All" node (image 2) therefore becomes fully checked on click, not
            // unchecked.
            try
            {
                if (e.Node != null)
                {
                    // Enabled on every click. The branches below disable it again when nothing is
                    // left selected.
                    btnOk.Enabled = true;

                    // Node 0 is always the "Select All" node added first by PopulateItems. Every
                    // other node carries its OptionData in Tag.
                    if (e.Node.Index != 0)
                    {
                        if (e.Node.Checked && e.Node.ImageIndex == 1)
                        {
                            e.Node.Checked = false;
                            e.Node.ImageIndex = 0;
                            e.Node.SelectedImageIndex = 0;
                        }
                        else
                        {
                            e.Node.ImageIndex = 1;
                            e.Node.SelectedImageIndex = 1;
                            e.Node.Checked = true;
                        }
                        //Handle UnChecking child nodes of selecte all node.
                        UpdateCheckedStatus();
                    }
                    else //Handling check event on "Select all" node
                    {
                        if (e.Node.Checked && e.Node.ImageIndex == 1)
                        {
                            e.Node.Checked = false;
                            e.Node.ImageIndex = 0;
                            e.Node.SelectedImageIndex = 0;
                            btnOk.Enabled = false;
                        }
                        else
                        {
                            e.Node.Checked = true;
                            e.Node.ImageIndex = 1;
                            e.Node.SelectedImageIndex = 1;
                        }
                        // Also visits node 0 itself, so every node ends with the same Checked
                        // value and image as "Select All".
                        foreach (TreeNode node in tvwFilterList.Nodes)
                        {
                            node.Checked = e.Node.Checked;
                            node.ImageIndex = e.Node.ImageIndex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 1. Updates "Select All" node on checked/unchecked child nodes.
        /// 2. Sets "Select All" node checked if all of the child nodes are checked.
        /// 3. Sets "Select All" node unchecked if no child node is checked.
        /// 4. Set "Select All" node partially checked if some of the child nodes are checked.
        /// </summary>
        private void UpdateCheckedStatus()
        {
            // Image indices follow imageList1: 0 unchecked, 1 checked, 2 partial. Node 0's Checked
            // is set to true in every branch below, so its image is what records its state. That
            // is why the click handler tests ImageIndex.
            try
            {
                // Empty when OptionList was empty. Returning here avoids indexing Nodes[0].
                if (tvwFilterList.Nodes == null || tvwFilterList.Nodes.Count == 0)
                {
                    return;
                }
                int checkCount = 0; // number of checked nodes.
                int unCheckCount = 0; //number of unchecked nodes.
                foreach (TreeNode node in tvwFilterList.Nodes)
                {
                    // Only option nodes are counted. For example, with 3 options and 2 checked,
                    // checkCount is 2 and unCheckCount is 1, so "Select All" gets the partial
                    // image.
                    if (node.Index != 0)
                    {
                        if (node.Checked)
                        {
                            ++checkCount;
                        }
                        else
                        {
                            ++unCheckCount;
                        }
                    }
                }
                //If some of the child nodes are checked, set select all node
                // and partially selected image.
                if (checkCount > 0 && unCheckCount > 0)
                {
                    tvwFilterList.Nodes[0].Checked = true;
                    tvwFilterList.Nodes[0].ImageIndex = 2;
                    tvwFilterList.Nodes[0].SelectedImageIndex = 2;
                }

                // If no node is checked. Then, uncheck select all node.
                if (checkCount == 0)
                {
                    tvwFilterList.Nodes[0].Checked = true;
                    tvwFilterList.Nodes[0].ImageIndex = 0;
                    tvwFilterList.Nodes[0].SelectedImageIndex = 0;
                    // OK stays disabled while no option is selected.
                    btnOk.Enabled = false;
                }

                // If all nodes are checked, selectg "Select All" node.
                else if (unCheckCount == 0)
                {
                    tvwFilterList.Nodes[0].Checked = true;
                    tvwFilterList.Nodes[0].ImageIndex = 1;
                    tvwFilterList.Nodes[0].SelectedImageIndex = 1;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Private Methods
        /// <summary>
        /// Order matters. Nodes must exist before UpdateCheckedStatus sets the "Select All" image
        /// from the preselected items. That method never enables OK, so OK stays disabled until the
        /// user clicks a node.
        /// </summary>
        private void FilterControl_Load(object sender, EventArgs e)
        {
            try
            {
                PopulateItems();
                btnOk.Enabled = false;
                UpdateCheckedStatus();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Handles forced closing of Filter Control
        /// </summary>
        public void HandleFilterClose()
        {
            try
            {
                this.Close();
            }
            catch
            {
                throw;
            }
        }

        private void PopulateItems()
        {
            try
            {
                if (OptionList == null || OptionList.Count == 0)
                {
                    return;
                }
                TreeNode node = null;
                node = new TreeNode();
                node.Text = ResourceHelper.GetString("Cntl_Select_All_Text");
                this.tvwFilterList.Nodes.Add(node);

                foreach (OptionData item in OptionList)
                {
                    node = new TreeNode(item.Text);
                    node.Name = item.Text;
                    node.Tag = item;
                    // (int)CheckState.Checked is 1, which matches "Checked.JPG". Unselected nodes
                    // keep the tree's default image 0.
                    if (item.IsSelected)
                    {
                        node.Checked = item.IsSelected;
                        node.ImageIndex = (int)CheckState.Checked;
                        node.SelectedImageIndex = (int)CheckState.Checked;
                    }
                    this.tvwFilterList.Nodes.Add(node);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Applies the selection through FilterClose, the same path as the keys and losing focus.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                FilterClose();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Node 0 has no Tag, so it is skipped. IsSelected is set to true on the shared OptionData
        /// of each checked node. OptionData of unchecked nodes is left as it was.
        /// </summary>
        private OptionDataList GetCheckedItems()
        {
            OptionDataList items = new OptionDataList();
            try
            {
                foreach (TreeNode node in this.tvwFilterList.Nodes)
                {
                    if (node.Tag as OptionData != null)
                    {
                        if (node.Checked)
                        {
                            (node.Tag as OptionData).IsSelected = node.Checked;
                            items.Add(node.Tag as OptionData);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return items;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                isClosing = true;
                this.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        private void FilterControl_Resize(object sender, EventArgs e)
        {
            try
            {
                // Keeps the pop-up at least 164 by 155 so the tree and buttons stay visible.
                if (this.Width < 164)
                    this.Width = 164;
                else
                    this.Width = this.Width;

                if (this.Height < 155)
                    this.Height = 155;
                else
                    this.Height = this.Height;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Applies the selection and closes the filter when Esc, Alt,
        /// Shift+Tab, Return, Right or Left key is pressed.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // Each listed key applies the selection and closes. The message is still passed to the
            // base class afterwards.
            try
            {
                //WM_KEYDOWN and WM_SYSKEYDOWN events
                if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
                {
                    //if User press Esc key
                    if (keyData == Keys.Escape)
                    {
                        //Performs cleanup
                        FilterClose();
                    }

                    //if User press Alt key
                    else if (keyData == (Keys.Menu | Keys.Alt))
                    {
                        FilterClose();
                    }

                    //if User press back Tab
                    else if (keyData == (Keys.Tab | Keys.Shift))
                    {
                        FilterClose();
                    }

                    //if User press Return key
                    else if (keyData == Keys.Return)
                    {
                        FilterClose();
                    }

                    //if User press Right key
                    else if (keyData == Keys.Right)
                    {
                        FilterClose();
                    }

                    //if User press Left key
                    else if (keyData == Keys.Left)
                    {
                        FilterClose();
                    }

                }
                return base.ProcessCmdKey(ref msg, keyData);
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// Passes the checked items to the listeners and closes the filter.
        /// </summary>
        private void FilterClose()
        {
            try
            {
                OptionDataList outPut = GetCheckedItems();
                if (OnUpdateItems != null)
                {
                    OnUpdateItems(outPut);
                }
                isClosing = true;
                Close();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Clicking outside the pop-up applies the current selection, just like OK.
        /// </summary>
        private void FilterControl_Deactivate(object sender, EventArgs e)
        {
            try
            {
                if (!isClosing)
                {
                    FilterClose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Listeners are told each time the pop-up gains focus. Their errors are logged only.
        /// </summary>
        private void FilterControl_Activated(object sender, EventArgs e)
        {
            try
            {
                if (OnFilterActivated != null)
                {
                    OnFilterActivated();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }
        #endregion


        public event UpdateItems OnUpdateItems;
        public event FilterActivated OnFilterActivated;
    }
}
