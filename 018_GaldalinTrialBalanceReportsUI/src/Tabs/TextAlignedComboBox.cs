using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
    /// <summary>
    /// Extends a Combobox control with a setting for aligning the text in the primary control 
    /// right or left.
    /// </summary>
    public class TextAlignedComboBox : ComboBox
    {
        private HorizontalAlignment _alignment;

        /// <summary>
        /// The standard constructor.
        /// </summary>
        public TextAlignedComboBox()
        {
            //DrawMode is DrawMode.Normal and DropDownStyle is ComboBoxStyle.DropDownList 
            // to allow a disabled state when the combobox is locked.

            DrawMode = DrawMode.Normal;
            // Setters are private, so the designer and callers cannot change these two values
            // after construction.
            DropDownStyle = ComboBoxStyle.DropDownList;
            // This sets Right, while the attribute declares Left as the default, so the designer
            // writes Right out as a non-default value.
            TextAlign = HorizontalAlignment.Right;
        }

        /// <summary>
        /// Infrastructure. Prevented from display in designer.
        /// </summary>
        [Category("Behaviour")]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue(DrawMode.Normal)]
        public new DrawMode DrawMode
        {
            get { return base.DrawMode; }
            private set { base.DrawMode = value; }
        }
        /// <summary>
        /// Infrastructure. Prevented from display in designer.
        /// </summary>
        [Category("Appearance")]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue(ComboBoxStyle.DropDownList)]
        public new ComboBoxStyle DropDownStyle
        {
            get { return base.DropDownStyle; }
            private set { base.DropDownStyle = value; }
        }
        /// <summary>
        /// Gets or sets the text alignment as a 'HorizontalAlignment' (Left or Right).
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment TextAlign
        {
            // Only stored here. Nothing in this class draws the text using it.
            get { return _alignment; }
            set { _alignment = value; }
        }
    }
}
