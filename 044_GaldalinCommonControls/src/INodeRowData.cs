/*
 * Contract for one row of a multi-column tree: an ID, row and header styles, a header image, a
 * list of per-column cell items and a link to the parent row. It also holds flags for text-only
 * display, whether the row can be selected, its check state and whether it is expanded. Cell
 * values and styles are read and written by column name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Galdalin.CommonControls
{
	public interface INodeRowData
	{
		#region Public Variable
		string ID { get; set; }
		#endregion

		#region Public Properties
		/// <summary>
		/// NodeStyle
		/// </summary>
		INodeStyle NodeStyle { get; set; }
		/// <summary>
		/// HeaderStyle
		/// </summary>
		INodeStyle HeaderStyle { get; set; }
		Image HeaderImage { get; set; }
		/// <summary>
		/// Items
		/// </summary>
		List<INodeData> Items { get; set; }
		#endregion 
		#region Method
		void SetNodeStyle(string columnName, INodeStyle nodeStyle);
		INodeStyle GetNodeStyle(string columnName);

		void SetRowData(string columnName, Object data);
		void SetRowData(INodeRowData data);

		INodeRowData ParentRowData { get; set; }

		object GetRowData(string columnName);
		bool DisplayTextOnly { get; set; }
		bool IsSelectable { get; set; }
		CheckState NodeCheckedState { get; set; }
		bool IsExpanded { get; set; }
		#endregion  Methods
	}
}
