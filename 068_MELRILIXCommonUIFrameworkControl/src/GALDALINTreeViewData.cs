/*
 * Holds a serializable tree model. A collection object wraps the list of root nodes. Each node
 * carries a name, an expanded flag, a selected flag and its own list of child nodes, so the tree
 * can nest to any depth. Every list field starts as an empty list. The setters and the list-taking
 * constructor store whatever reference they are given, null included.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// The Data For Tree
    /// </summary>
    [Serializable]
    public class GALDALINTreeViewDataCollection
    {
        #region property

        public List<GALDALINTreeViewData> TreeViewDataColletion
        {
            get { return _treeviewDataCollection; }
            set { _treeviewDataCollection = value; }
        }

        /// <summary>
        /// Starts empty so that items can be added to a default-constructed collection without a
        /// null check.
        /// </summary>
        private List<GALDALINTreeViewData> _treeviewDataCollection = new List<GALDALINTreeViewData>();

        #endregion

        #region constructor

        public GALDALINTreeViewDataCollection()
        { }

        /// <param name="treeviewDataCollection"></param>
        public GALDALINTreeViewDataCollection(List<GALDALINTreeViewData> treeviewDataCollection)
        {
            // Stores the caller's list reference as is, so later changes the caller makes to that
            // list show up here.
            _treeviewDataCollection = treeviewDataCollection;
        }
        #endregion

    }

    /// <summary>
    /// Entity Of TreeView
    /// </summary>
    [Serializable]
    public class GALDALINTreeViewData
    {
        private string _name;
        private bool _isexpanded;
        private bool _isSelected;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool ISExpanded
        {
            get { return _isexpanded; }
            set { _isexpanded = value; }
        }

        public bool ISSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }

        public List<GALDALINTreeViewData> TreeViewDataList
        {
            get { return _treeViewDataList; }
            set { _treeViewDataList = value; }
        }

        /// <summary>
        /// Holds this node's children, each one another GALDALINTreeViewData, which is what gives
        /// the tree its depth.
        /// </summary>
        private List<GALDALINTreeViewData> _treeViewDataList = new List<GALDALINTreeViewData>();

        #region constructor

        public GALDALINTreeViewData()
        { }

         /// <param name="name"></param>
         /// <param name="isexpanded"></param>
         /// <param name="isselected"></param>
        public GALDALINTreeViewData(string name, bool isexpanded, bool isselected)
        {
            // This constructor does not touch the child list, so it keeps its empty initial value.
            this._isexpanded = isexpanded;
            this._name = name;
            this._isSelected = isselected;
        }
        #endregion

    }
}
