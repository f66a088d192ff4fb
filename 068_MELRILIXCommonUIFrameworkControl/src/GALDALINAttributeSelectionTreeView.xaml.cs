using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{

    public partial class GALDALINAttributeSelectionTreeView : UserControl
    {
        public GALDALINAttributeSelectionTreeView()
        {
            InitializeComponent();

            btnNext.Click += new RoutedEventHandler(btnNext_Click);
            btnPrevious.Click += new RoutedEventHandler(btnPrevious_Click);
            btnAllNext.Click += new RoutedEventHandler(btnAllNext_Click);
            btnPreviousAll.Click += new RoutedEventHandler(btnPreviousAll_Click);

            // Tags each top-level node of the left tree with its position, so groups moved back
            // and forth can be reinserted in their original order.
            PopulateTag(_tvLeft);
        }
        public TreeView LeftTreeView
        {
            get
            { return _tvLeft; }
            set
            { _tvLeft = value; }
        }
        public TreeView RightTreeView
        {
            get
            { return _tvRight; }
            set
            { _tvRight = value; }
        }

        /// <summary>
        /// Move all codes from right treeview to left
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnPreviousAll_Click(object sender, RoutedEventArgs e)
        {
            PopulateAll(_tvRight, _tvLeft);

        }

        /// <summary>
        /// Move all codes from left treeview to right
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnAllNext_Click(object sender, RoutedEventArgs e)
        {
            PopulateAll(_tvLeft, _tvRight);

        }

        /// <summary>
        /// Move the single code from right treeview to left
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            populateTreeView(_tvRight, _tvLeft);
        }

        /// <summary>
        /// Move the single code from left treeview to right
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnNext_Click(object sender, RoutedEventArgs e)
        {
            populateTreeView(_tvLeft, _tvRight);
        }

        /// <summary>
        /// Move the codes from one treeview to another as per sequence
        /// </summary>
        /// <param name="_tvFrom"></param>
        /// <param name="_tvTo"></param>
        void populateTreeView(TreeView _tvFrom, TreeView _tvTo)
        {
            bool blnInserted = false;
            if (_tvFrom.SelectedItem != null)
            {
                TreeViewItem _item = _tvFrom.SelectedItem as TreeViewItem;
                TreeViewItem _node = new TreeViewItem();
                if (((TreeViewItem)_tvFrom.SelectedItem).HasItems)
                {
                    for (int i = 0; i < _tvTo.Items.Count; i++)
                    {
                        // Only top-level group nodes carry a MyStruct tag, so a group is placed
                        // before the first target group whose original index is larger.
                        if (((MyStruct)((TreeViewItem)_tvFrom.SelectedItem).Tag).Index < ((MyStruct)((TreeViewItem)_tvTo.Items[i]).Tag).Index)
                        {
                            blnInserted = true;
                            _node = (TreeViewItem)_tvFrom.SelectedItem;
                            _tvFrom.Items.Remove(_node);
                            _tvTo.Items.Insert(i, _node);
                            if (blnInserted)
                                break;
                        }
                    }
                    // When no target group has a larger index, the group belongs after all of them
                    // and is appended.
                    if (!blnInserted)
                    {
                        _node = (TreeViewItem)_tvFrom.SelectedItem;
                        _tvFrom.Items.Remove(_node);
                        _tvTo.Items.Add(_node);
                    }
                }
                else
                {
                    if (_item != null)
                    {
                        //add header
                        if (((TreeViewItem)_tvFrom.SelectedItem).Parent != null)
                        {
                            _node.Header = ((TreeViewItem)((TreeViewItem)_tvFrom.SelectedItem).Parent).Header;
                            _node.Tag = ((TreeViewItem)_item.Parent).Tag;
                            // If this code is the last child of its group, the now-empty group
                            // node is removed from the source tree too.
                            if (((TreeViewItem)_item.Parent).Items.Count == 1)
                            {
                                TreeViewItem _parent = (TreeViewItem)_item.Parent;
                                _parent.Items.Remove(_item);
                                _tvFrom.Items.Remove(_parent);
                            }
                            else
                            {
                                (_item.Parent as TreeViewItem).Items.Remove(_tvFrom.SelectedItem);
                            }
                        }
                        else
                        {
                            _tvFrom.Items.Remove(_tvFrom.SelectedItem);
                        }

                        //find header
                        TreeViewItem _dummyNode = new TreeViewItem();
                        bool blnHeaderFound = false;
                        for (int i = 0; i < _tvTo.Items.Count; i++)
                        {
                            _dummyNode.Header = ((TreeViewItem)_tvTo.Items[i]).Header;
                            // Headers are compared by reference, so a group is matched only when
                            // both nodes share the same header object, not merely equal text.
                            if (_dummyNode.Header == _node.Header)  //if header found in to treeview
                            {
                                ((TreeViewItem)_tvTo.Items[i]).Items.Add(_item);
                                blnHeaderFound = true;
                                if (blnHeaderFound)
                                    break;
                            }
                        }
                        // When the target has no matching group, a new group node carrying the
                        // source header is created around the moved code.
                        if (!blnHeaderFound) //if header not found
                        {
                            _node.Items.Add(_item);
                            _tvTo.Items.Add(_node);
                        }
                    }

                }
            }


        }

        /// <summary>
        /// Move all the codes from one treeview to another treeview
        /// </summary>
        /// <param name="_tvFrom"></param>
        /// <param name="_tvTo"></param>
        void PopulateAll(TreeView _tvFrom, TreeView _tvTo)
        {
            if (_tvFrom.Items.Count != 0)
            {
                TreeViewItem _node = new TreeViewItem();
                int count = _tvFrom.Items.Count;
                for (int i = 0; i < count; i++)
                {
                    // Always takes index 0 because each removal shifts the remaining items down;
                    // count is captured first since Items.Count shrinks while looping.
                    _node = (TreeViewItem)_tvFrom.Items[0];
                    _tvFrom.Items.Remove(_node);
                    _tvTo.Items.Add(_node);

                }

            }

        }


        /// <summary>
        /// Index is the node's position at construction time; Parent is its trimmed header text.
        /// Group nodes created later by moving a single code take the tag of their source group.
        /// </summary>
        void PopulateTag(TreeView _tvFrom)
        {
            if (_tvFrom.Items.Count != 0)
            {
                TreeViewItem _node = new TreeViewItem();

                for (int j = 0; j < _tvFrom.Items.Count; j++)
                {
                    _node = (TreeViewItem)_tvFrom.Items[j];

                    MyStruct myStruct = new MyStruct();
                    myStruct.Index = j;
                    // Throws if a top-level node has a null header.
                    myStruct.Parent = _node.Header.ToString().Trim();
                    ((TreeViewItem)_tvFrom.Items[j]).Tag = myStruct;

                }

            }

        }

        /// <summary>
        /// Custom struct for sorting tags when move tree view to tree view
        /// </summary>
        private class MyStruct
        {
            public int Index;
            public string Parent;
        }
    }
}
