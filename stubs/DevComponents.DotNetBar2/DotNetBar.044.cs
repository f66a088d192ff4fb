// Stands in for DevComponents.DotNetBar, .Controls, .Rendering and DevComponents.WinForms.Drawing
// (DevComponents.DotNetBar2): element styles, the super tooltip, ButtonX, ListViewEx and the Office 2007
// renderer's colour table, as plain objects and stock WinForms controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eStyleTextAlignment { Near, Center, Far }
    public enum eStyleTextTrimming { None, Character, EllipsisCharacter, EllipsisPath, EllipsisWord, Word }
    public enum eTooltipColor { Default, System, Gray, Blue, Yellow, Green, Red, Magenta, Lemon, Apple, Silver, Teal, Orange, BlueMist, Tan, Office2003 }

    public class ElementStyle
    {
        public string Name { get; set; }
        public string Class { get; set; }
        public Color TextColor { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Font Font { get; set; }
        public int Padding { get; set; }
        public bool WordWrap { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public eStyleTextTrimming TextTrimming { get; set; }
    }

    public class ElementStyleCollection : IEnumerable
    {
        private readonly List<ElementStyle> m_List = new List<ElementStyle>();
        public int Count { get { return m_List.Count; } }
        public ElementStyle this[int index] { get { return m_List[index]; } }
        public int Add(ElementStyle style) { m_List.Add(style); return m_List.Count - 1; }
        public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
    }

    public class SuperTooltipInfo
    {
        public SuperTooltipInfo() { }
        public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage, Image footerImage, eTooltipColor color)
        {
            HeaderText = headerText; FooterText = footerText; BodyText = bodyText; BodyImage = bodyImage; FooterImage = footerImage; Color = color;
        }
        public string HeaderText { get; set; }
        public string FooterText { get; set; }
        public string BodyText { get; set; }
        public Image BodyImage { get; set; }
        public Image FooterImage { get; set; }
        public eTooltipColor Color { get; set; }
    }

    /// <summary>Keeps the tooltip set for each component; shows nothing.</summary>
    public class SuperTooltip : Component
    {
        public SuperTooltip() { SuperTooltipInfoTable = new Hashtable(); }
        public Hashtable SuperTooltipInfoTable { get; private set; }
        public bool CheckTooltipPosition { get; set; }
        public bool IgnoreFormActiveState { get; set; }
        public string LicenseKey { get; set; }
        public bool PositionBelowControl { get; set; }
        public bool ShowTooltipImmediately { get; set; }

        public void SetSuperTooltip(IComponent component, SuperTooltipInfo info)
        {
            if (info == null) SuperTooltipInfoTable.Remove(component);
            else SuperTooltipInfoTable[component] = info;
        }

        public SuperTooltipInfo GetSuperTooltip(IComponent component)
        {
            return SuperTooltipInfoTable[component] as SuperTooltipInfo;
        }
    }

    public abstract class ShapeDescriptor { }
    public class EllipticalShapeDescriptor : ShapeDescriptor { }
    public class RoundRectangleShapeDescriptor : ShapeDescriptor { }

    /// <summary>A plain button with the vendor button's extra properties.</summary>
    public partial class ButtonX : Button
    {
        public ShapeDescriptor Shape { get; set; }
    }

    public static class RibbonPredefinedColorSchemes
    {
        /// <summary>
        /// This stub leaves the control as it is, while DotNetBar's method applies its Office 2007
        /// colour table to the control.
        /// </summary>
        public static void ApplyOffice2007ColorTable(Control control) { }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>The stock list view.</summary>
    public class ListViewEx : ListView
    {
    }
}

namespace DevComponents.DotNetBar.Rendering
{
    using DevComponents.WinForms.Drawing;

    public abstract class BaseRenderer { }

    // DotNetBar keeps GlobalManager in this namespace (008 names it DevComponents.DotNetBar.Rendering.GlobalManager).
    public static class GlobalManager
    {
        private static BaseRenderer m_Renderer = new Office2007Renderer();
        public static BaseRenderer Renderer
        {
            get { return m_Renderer; }
            set { m_Renderer = value; }
        }
    }

    public class Office2007Renderer : BaseRenderer
    {
        public Office2007Renderer() { ColorTable = new Office2007ColorTable(); }
        public Office2007ColorTable ColorTable { get; set; }
    }

    public class Office2007ColorTable
    {
        public Office2007ColorTable() { AdvTree = new TreeColorTable(); }
        public TreeColorTable AdvTree { get; set; }
    }

    public class TreeColorTable
    {
        public TreeColorTable() { Selection = new TreeSelectionColors(); }
        public TreeSelectionColors Selection { get; set; }
    }

    public class TreeSelectionColors
    {
        public TreeSelectionColors() { HighlightCells = new SelectionColorTable(); }
        public SelectionColorTable HighlightCells { get; set; }
    }

    public class SelectionColorTable
    {
        public Fill Fill { get; set; }
        public Border Border { get; set; }
        public Border InnerBorder { get; set; }
    }
}

namespace DevComponents.WinForms.Drawing
{
    public abstract class Fill { }

    public class GradientFill : Fill
    {
        public GradientFill(Color color1, Color color2) { Color1 = color1; Color2 = color2; }
        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
    }

    public abstract class Border { }

    public class SolidBorder : Border
    {
        public SolidBorder(Color color) { Color = color; }
        public Color Color { get; set; }
    }
}
