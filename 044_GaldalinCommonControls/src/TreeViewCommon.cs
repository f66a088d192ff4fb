using System;
using System.Windows.Forms;

namespace Galdalin.CommonControls
{
	#region Delegates
	//Event Handlers
	public delegate object ItemsDragged();
	/// <param name="itemData"></param>
	public delegate void ItemsDropped(object itemData);
	/// <param name="columnName"></param>
	public delegate void NodeClicked(string columnName);
	/// <param name="nodeData"></param>
	public delegate void NodeSelected(INodeRowData nodeData);

	/// <param name="columnData"></param>
	public delegate void ColumnClicked(INodeColumn columnData);

	/// <param name="columnCheckState"></param>
	/// <param name="columnData"></param>
	public delegate void ColumnStateChanged(CheckState columnCheckState, INodeColumn columnData);

	/// <summary>
	/// Raised with the node's new state. Intermediate and None are also possible values.
	/// </summary>
	public delegate void NodeExpandCollapse(ExpandState expandState);
	
	/// <summary>
	/// Method to check for column editable
	/// </summary>
	/// <param name="columnName"></param>
	/// <returns></returns>
	public delegate bool CheckColumnEditable(string columnName);
	/// <summary>
	/// Method to check the licence for a check state change
	/// </summary>
	/// <param name="checkState"></param>
	/// <returns></returns>
	public delegate bool CheckLicence(CheckState checkState);

	/// <param name="checkState"></param>
	/// <param name="nodeData"></param>
	/// <param name="columnName"></param>
	public delegate void NodeCheckedStateChanged(CheckState checkState, INodeRowData nodeData, string columnName);

	#endregion Delegates

	#region Enums
	//Node Expansion state
	public enum ExpandState
	{
		/// <summary>
		/// The values are set explicitly, so reordering the members keeps any stored numbers.
		/// </summary>
		Expand = 0,
		Collapse = 1,
		Intermediate = 2,
		None = 3
	}
	#region ColumnType
	/// <summary>
	/// Type of drop down as passed from calling control
	/// </summary>
	public enum ColumnType
	{
		/// <summary>
		/// Only CheckBox is pinned to 0, and the rest follow in order, so Image is 6 and None is 7.
		/// Inserting a member shifts every later value.
		/// </summary>
		CheckBox = 0,
		Button,
		Label,
		TextBox,
		MultilineTextBox,
		RichTextBox,
		Image,
		None,
		// The names the program-step pane (025) gives the columns above.
		TextColumn = Label,
		ToolTipTextColumn = Label,
		ImageColumn = Image,
		NodeTextButtonColumn = Button
	}
	#endregion" ColumnType"
	#region" ControlAlignment"
	/// <summary>
	/// Alignment of the control
	/// </summary>
	public enum ControlAlignment
	{
		/// <summary>
		/// The British spelling Centre is part of the public name.
		/// </summary>
		Left = 0,
		Right = 1,
		Centre = 2
	}
	#endregion" ControlAlignment"
	#endregion Enums
}
