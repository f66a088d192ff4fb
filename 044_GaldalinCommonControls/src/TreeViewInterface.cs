/*
 * Data contracts for the multi-column tree: column definitions, saved column widths, per-cell
 * content and text styling.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galdalin.CommonControls
{
	public interface INodeColumn
	{
		string Name { get; set; }
		string HeaderName { get; set; }
		int Width { get; set; }
		int MinimumColumnWidth { get; set; }
		bool IsVisible { get; set; }
		bool HeaderImageRequired { get; set; }
		Image HeaderImage { get; set; }
		ColumnType ControlType { get; set; }
		ControlAlignment ImageAlignment { get; set; }
		ControlAlignment DataAlignment { get; set; }
		bool IsEditable { get; set; }
		Object ParentNode { get; set; }
		int ColumnIndex { get; set; }
		bool IsCellCheckChange { get; set; }
	}
	/// <summary>
	/// ColumnSettingList saves this as the name and width attributes of a column element, and it
	/// expects ColumnSettings as the implementation.
	/// </summary>
	public interface IColumnSetting
	{
		#region Variables
		#region Public Properties
		/// <summary>
		/// Name of the column
		/// </summary>
		string ColumnName { get; set; }
		/// <summary>
		/// Width of the column
		/// </summary>
		int Width { get; set; }
		#endregion
		#endregion
	}
	/// <summary>
	/// One cell of a row, tied to its column through ColumnName and holding an image, a value, a
	/// style and tooltip text.
	/// </summary>
	public interface INodeData
	{
		String ColumnName { get; set; }
		Image ImageData { get; set; }
		Object Data { get; set; }
		INodeStyle NodeStyle { get; set; }
		String ToolTipText { get; set; }
	}

	public interface INodeStyle
	{
		Font TextFont { get; set; }
		Color TextColor { get; set; }
		Color BackColor { get; set; }
	}
}
