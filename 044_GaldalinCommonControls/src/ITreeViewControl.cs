/*
 * Contract for a multi-column tree control that a host drives through INodeRowData rows and
 * INodeColumn columns. Columns come in through PopulateColumn and rows through AddParent or
 * AddChild. Rows can then be found, checked, selected, hidden, updated or removed, either as
 * objects or by ID. The host listens to six events: selection, drops, column clicks, expand or
 * collapse, licence checks and check-state changes.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Galdalin.CommonControls
{
	public interface ITreeViewControl
	{
		Control TreeViewControl { get; }

		void ChangeHeaderImage(INodeColumn nodeColumnData);
		void SetCheckBoxImage(Image checkedImage, Image uncheckedImage, Image intermediateImage);

		void ExpandAll();
		void CollapseAll();
		void Expand(INodeRowData nodeData);
		void Collapse(INodeRowData nodeData);
		void PopulateColumn(List<INodeColumn> treeViewColumnList);

		/// <summary>
		/// The overloads find the parent either as a row object or by its ID, and the third
		/// overload also takes an insertID.
		/// </summary>
		void AddChild(INodeRowData nodeData, INodeRowData parentNode);
		void AddChild(INodeRowData nodeData, string parentID);
		void AddChild(INodeRowData nodeData, string parentID, string insertID);
		void AddParent(INodeRowData nodeData);

		void CheckNode(string columnName,INodeRowData nodeData, bool bIsChecked);
		void CheckNode(string columnName, INodeRowData nodeData, CheckState checkState);
		void SelectNode(string Id);
		void SelectandCheckNode(string Id);
		void SelectandUnCheckNode(string Id);
		bool IsNodeChecked(string Id, string columnName);

		INodeRowData GetTreeNodeData(string Id);
		INodeRowData GetTreeNodeData(string Id, string parentID);
		List<INodeRowData> GetProgramStepNodes();
		void UpdateNodeData(INodeRowData rowNodeData);
		void UpdateNodeData(INodeRowData rowNodeData, INodeRowData parentNodeData);
		void HideNode(INodeRowData nodeData, bool bHide);
		void ClearTreeData();
		void SetImage(string Id, string columnName, Image imageData);
		/// <summary>
		/// SetColumnAttributes takes name and width pairs, such as a deserialized
		/// ColumnSettingList. GetColumnAttributes returns nothing, so its results can only come
		/// back through the list passed in.
		/// </summary>
		void SetColumnAttributes(List<IColumnSetting> columnSettings);

		void GetColumnAttributes(List<IColumnSetting> columnSettingList);

		void SelectNode(List<string> nodeIdList);

		void SetCheckBoxImage(Image imageData, INodeRowData nodeData, string columnName);

		event NodeSelected OnNodeSelected;
		event ItemsDropped OnItemDropped;
		event ColumnClicked OnColumnClicked;
		event NodeExpandCollapse OnNodeExpandCollapse;
		/// <summary>
		/// CheckLicence returns a bool for a requested CheckState, while the other five events
		/// return nothing.
		/// </summary>
		event CheckLicence OnCheckLicence;
		event NodeCheckedStateChanged OnNodeCheckedChanged;
		
		int GetColumnWidth(string columnName);
		int GetColumnWidth(int columnIndex);
		void SetColumnWidth(string columnName, int columnWidth);
		void SetColumnWidth(int columnIndex, int columnWidth);

		INodeColumn GetTreeViewColumnData(string columnName);

		void ExpandCollapseToPrevState();

        void RemoveNode(INodeRowData nodeData);
    }
}
