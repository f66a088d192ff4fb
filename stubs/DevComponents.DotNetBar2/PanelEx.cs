// Stands in for the vendor control suite's styled panel (DevComponents.DotNetBar.PanelEx) with its colour-scheme
// style, as the knowledge-coach title controls (025) set it up: a plain WinForms panel that keeps its settings and
// paints its canvas colour.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eDotNetBarStyle { OfficeXP, Office2003, VS2005, Office2007, StyleManagerControlled }
    public enum eColorSchemePart { None, PanelBackground, PanelBackground2, PanelBorder, PanelText, BarDockedBorder, ItemText }
    public enum eBorderType { None, SingleLine, RaisedInner }

    public class ColorEx
    {
        public eColorSchemePart ColorSchemePart { get; set; }
        public Color Color { get; set; }
    }

    public class ItemStyle
    {
        private readonly ColorEx m_BackColor1 = new ColorEx(), m_BackColor2 = new ColorEx(), m_BorderColor = new ColorEx(), m_ForeColor = new ColorEx();
        public StringAlignment Alignment { get; set; }
        public ColorEx BackColor1 { get { return m_BackColor1; } }
        public ColorEx BackColor2 { get { return m_BackColor2; } }
        public ColorEx BorderColor { get { return m_BorderColor; } }
        public ColorEx ForeColor { get { return m_ForeColor; } }
        public eBorderType Border { get; set; }
        public int GradientAngle { get; set; }
        public bool WordWrap { get; set; }
    }

    public class PanelEx : Panel
    {
        private readonly ItemStyle m_Style = new ItemStyle();
        public ItemStyle Style { get { return m_Style; } }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color CanvasColor { get { return BackColor; } set { BackColor = value; } }
    }
}
