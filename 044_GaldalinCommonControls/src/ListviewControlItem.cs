/*
 * A ListViewItem whose nested sub-item type adds the per-cell image indexes and alignment that
 * ListViewControl reads when owner-drawing. The item itself only passes its constructor arguments
 * on to ListViewItem.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Galdalin.CommonControls
{
	/// <summary>
	/// Class : ListViewControlItem
	/// Purpose : Inherited class of ListViewItem
	/// </summary>
	public class ListViewControlItem : ListViewItem
	{
		#region "ListviewSubItem Class"
		public class ListViewControlSubItem : ListViewItem.ListViewSubItem
		{
			/// <summary>
			/// A value of -1 means no image: ListViewControl draws an image only for an index above
			/// -1 that falls inside LargeImageList.
			/// </summary>
			private int iItemImageIndex = -1;
			private int iSelectedImageIndex = -1;
			/// <summary>
			/// The default is MiddleRight, which ListViewControl draws one pixel in from the cell's
			/// left edge.
			/// </summary>
			private ContentAlignment caImageAlignement = ContentAlignment.MiddleRight;
			public ListViewControlSubItem() { }

			public ContentAlignment ImageAlignment
			{
				get { return caImageAlignement; }
				set { caImageAlignement = value; }
			}

			public int ItemImageIndex
			{
				get { return iItemImageIndex; }
				set { iItemImageIndex = value; }
			}

			public int SelectedItemImageIndex
			{
				get { return iSelectedImageIndex; }
				set { iSelectedImageIndex = value; }
			}
		}

		#endregion "ListviewSubItem Class"

		#region "Constructors"
		/// <summary>
		/// Constructors for ListViewControlItem to initialize the item.
		/// </summary>
		/// <param name="Text">Initialize values to constructors.</param>
		public ListViewControlItem(string Text)
			: base(Text)
		{

		}
		public ListViewControlItem(ListViewGroup group)
			: base(group)
		{

		}
		public ListViewControlItem(string[] items)
			: base(items)
		{

		}
		#endregion "Constructors"
	}
}
