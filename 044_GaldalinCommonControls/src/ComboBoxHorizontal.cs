using System.Windows.Forms;

namespace Galdalin.CommonControls
{
    /// <summary>
    /// Combo box whose drop-down list widens to show its longest item in full.
    /// </summary>
    public class ComboBoxHorizontal : ComboBox
    {
        /// <summary>Widens the drop-down list to the widest item text (never narrower than the box).</summary>
        public void SetHorizontalExtent()
        {
            int width = this.Width;
            foreach (object item in this.Items)
            {
                int itemWidth = TextRenderer.MeasureText(GetItemText(item), this.Font).Width + SystemInformation.VerticalScrollBarWidth;
                if (itemWidth > width)
                {
                    width = itemWidth;
                }
            }
            this.DropDownWidth = width;
        }
    }
}
