// Stands in for Infragistics.Win.Appearance and the shared enums of Infragistics4.Win.v11.2: the colours, image and
// alignment a cell, row or node is shown with.
using System.Drawing;

namespace Infragistics.Win
{
    public partial class Appearance
    {
        public Appearance() { }

        public Appearance(string key) { Key = key; }

        public string Key { get; }

        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public object Image { get; set; }

        public HAlign TextHAlign { get; set; }

        public Alpha BorderAlpha { get; set; }

        public Color BorderColor { get; set; }

        /// <summary>The designer's string form of TextHAlign.</summary>
        public string TextHAlignAsString
        {
            get => TextHAlign.ToString();
            set => TextHAlign = (HAlign)System.Enum.Parse(typeof(HAlign), value, true);
        }

        public FontData FontData { get; } = new FontData();
    }

    public class FontData
    {
        public DefaultableBoolean Bold { get; set; }

        public DefaultableBoolean Italic { get; set; }

        public DefaultableBoolean Underline { get; set; }

        public string Name { get; set; }

        public float SizeInPoints { get; set; }
    }

    public enum Alpha { Default, UseAlphaLevel, Opaque, Transparent }

    public enum HeaderStyle { Default, Standard, XPThemed, WindowsXPCommand, WindowsVista }

    public enum DefaultableBoolean { Default, True, False }

    public enum HAlign { Default, Left, Center, Right }

    public enum UIElementBorderStyle { Default, None, Dotted, Dashed, Solid, Inset, Raised, InsetSoft, RaisedSoft, Etched, Rounded1, Rounded4, TwoColor, WindowsVista }
}
