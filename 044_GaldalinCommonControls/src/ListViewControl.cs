/*
 * A list view that owner-draws sub-items carrying an image index. Images come from LargeImageList
 * and are placed by each sub-item's alignment, and the cell is repainted with a blue fill when its
 * row is selected. Sub-items that are not ListViewControlSubItem, or whose index does not point
 * into LargeImageList, fall back to default drawing. Columns with a header image and blank text
 * are held at that image's width.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using System.Drawing;

namespace Galdalin.CommonControls
{
	/// <summary>
	/// Class : ListViewControl
	/// Purpose : 
	/// </summary>
	public class ListViewControl : ListViewEx
	{
		public ListViewControl()
		{
			try
			{
				// Without OwnerDraw set, WinForms never raises the sub-item draw override below.
				this.OwnerDraw = true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		#region Events
		protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
		{
			try
			{
				e.DrawDefault = true;
				if (e.SubItem is ListViewControlItem.ListViewControlSubItem)
				{
					ListViewControlItem.ListViewControlSubItem ISubItem = e.SubItem as ListViewControlItem.ListViewControlSubItem;
					if (ISubItem.ItemImageIndex > -1 && this.LargeImageList != null && this.LargeImageList.Images.Count > ISubItem.ItemImageIndex)
					{
						Image Iimage = this.LargeImageList.Images[ISubItem.ItemImageIndex];
						e.DrawDefault = false;
						Point p = new Point();
						// MiddleCenter puts the image's left edge at the middle of the cell and
						// centres the image vertically. For example, with bounds at (100, 20), a
						// 60 by 18 cell and an image 16 pixels high, p is (130, 21). MiddleRight
						// gives (101, 21), and any other alignment leaves p at (0, 0).
						switch (ISubItem.ImageAlignment)
						{
							case ContentAlignment.MiddleCenter:
								p = new Point(ISubItem.Bounds.Location.X + ISubItem.Bounds.Width / 2, ISubItem.Bounds.Location.Y + ISubItem.Bounds.Height / 2 - Iimage.Height / 2);
								break;
							case ContentAlignment.MiddleRight:
								p = new Point(ISubItem.Bounds.Location.X + 1, ISubItem.Bounds.Location.Y + ISubItem.Bounds.Height / 2 - Iimage.Height / 2);
								break;

						}

						e.Graphics.DrawImage(Iimage, p);
						if (e.SubItem.Text != null && e.SubItem.Text.Trim().Length > 0)
						{
							e.Graphics.DrawString(e.SubItem.Text, e.SubItem.Font, new SolidBrush(e.SubItem.ForeColor), e.Bounds.Location.X, e.Bounds.Location.Y);
						}


						if ((e.ItemState & ListViewItemStates.Selected) != 0)
						{
							// The fill covers the image and text drawn just above, so both are
							// drawn again afterwards. The selected image is used only when its
							// index falls within LargeImageList.
							e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(49, 106, 197)), e.SubItem.Bounds);
							if (ISubItem.SelectedItemImageIndex > -1 && this.LargeImageList.Images.Count > ISubItem.SelectedItemImageIndex)
							{
								Image image = this.LargeImageList.Images[ISubItem.SelectedItemImageIndex];
								e.Graphics.DrawImage(image, p);
							}
							else
							{
								e.Graphics.DrawImage(Iimage, p);
							}
							if (e.SubItem.Text != null && e.SubItem.Text.Trim().Length > 0)
							{
								e.Graphics.DrawString(e.SubItem.Text, e.SubItem.Font, new SolidBrush(e.SubItem.ForeColor), e.Bounds.Location.X, e.Bounds.Location.Y);
							}
						}
					}
				}



			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Event OnColumnWidthChanging - to set image width to column
		/// </summary>
		/// 
		/// <param name="e">Passed event args as parameter</param>
		/// 
		protected override void OnColumnWidthChanging(ColumnWidthChangingEventArgs e)
		{
			try
			{
				ColumnHeader sender = this.Columns[e.ColumnIndex];
				if (sender.ImageIndex >= 0 && sender.Text.Trim().Length <= 0)
				{
					// The image is looked up by column index, not by the header's ImageIndex.
					// Setting Cancel keeps the user's drag from changing the column width.
					Image image = this.LargeImageList.Images[e.ColumnIndex];
					e.NewWidth = image.Width;
					e.Cancel = true;
				}
				base.OnColumnWidthChanging(e);
			}
			catch (Exception eob)
			{
				throw eob;
			}
		}
		#endregion
	}
}
