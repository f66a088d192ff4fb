// Stand-in for the vendor's utilities library (DevExpress.Utils*): the popup menu and menu items that the engagement
// UI's (070) drop-down buttons open, shown in a plain ContextMenuStrip, and the image collection of its tree lists.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    /// <summary>A menu entry: its caption, image and tag; clicking it calls the handler with the item as sender.</summary>
    public class DXMenuItem
    {
        private readonly EventHandler m_Click;
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) : this(caption) { m_Click = click; }
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click) { Image = image; }
        public string Caption { get; set; }
        public Image Image { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public void PerformClick() { if (m_Click != null) m_Click(this, EventArgs.Empty); }
    }

    public class DXMenuItemCollection : List<DXMenuItem> { }

    /// <summary>A popup menu of DXMenuItem entries.</summary>
    public class DXPopupMenu : DXMenuItem
    {
        public DXPopupMenu() { Items = new DXMenuItemCollection(); }
        public DXMenuItemCollection Items { get; private set; }

        /// <summary>Shows the items at a point of the given control.</summary>
        public void ShowPopup(Control control, Point point)
        {
            var strip = new ContextMenuStrip();
            foreach (var item in Items)
            {
                var entry = item;
                var menuItem = new ToolStripMenuItem(entry.Caption, entry.Image, (s, e) => entry.PerformClick()) { Enabled = entry.Enabled };
                strip.Items.Add(menuItem);
            }
            strip.Show(control, point);
        }
    }
}

namespace DevExpress.Utils
{
    /// <summary>The serialized form of an image collection's images in a resource file.</summary>
    public class ImageCollectionStreamer { }

    /// <summary>A list of images that tree lists and menus pick by index.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        private readonly ImageList m_ImageList = new ImageList();
        public ImageCollection() { Images = new Images(m_ImageList); }
        public ImageCollection(IContainer container) : this() { if (container != null) container.Add(this); }
        public Images Images { get; private set; }
        public ImageCollectionStreamer ImageStream { get; set; }
        public Size ImageSize { get { return m_ImageList.ImageSize; } set { m_ImageList.ImageSize = value; } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class Images
    {
        private readonly ImageList m_ImageList;
        internal Images(ImageList imageList) { m_ImageList = imageList; }
        public int Count { get { return m_ImageList.Images.Count; } }
        public Image this[int index] { get { return m_ImageList.Images[index]; } }
        public void Add(Image image) { m_ImageList.Images.Add(image); }
        public void AddRange(IEnumerable<Image> images) { foreach (var image in images) m_ImageList.Images.Add(image); }
        public void SetKeyName(int index, string name) { m_ImageList.Images.SetKeyName(index, name); }
    }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary>The graphics a custom draw event paints on.</summary>
    public class GraphicsCache
    {
        public GraphicsCache(Graphics graphics) { Graphics = graphics; }
        public Graphics Graphics { get; private set; }
    }
}

namespace DevExpress.Utils
{
    public partial class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        /// <summary>The string format for drawing text with these options (wrapping as WordWrap says).</summary>
        public StringFormat GetStringFormat()
        {
            var format = new StringFormat();
            if (WordWrap == WordWrap.NoWrap) format.FormatFlags |= StringFormatFlags.NoWrap;
            return format;
        }
    }

    public partial class AppearanceObject
    {
        /// <summary>Draws the text in the bounds with the given font, in the fore colour.</summary>
        public void DrawString(DevExpress.Utils.Drawing.GraphicsCache cache, string text, Rectangle bounds, Font font, StringFormat format)
        {
            using (var brush = new SolidBrush(ForeColor.IsEmpty ? SystemColors.WindowText : ForeColor))
                cache.Graphics.DrawString(text, font, brush, bounds, format);
        }
    }
}

namespace DevExpress.Data.Filtering.Helpers
{
    /// <summary>Declared so that the namespace the grid extension methods import exists.</summary>
    public static class HelpersNamespace { }
}

namespace DevExpress.Utils
{
    public enum VertAlignment { Default, Top, Center, Bottom }
}

namespace DevExpress.Data
{
    public enum CacheRowValuesMode { CacheAll, Disabled }
}

namespace DevExpress.Data.Filtering
{
    public enum FunctionOperatorType { StartsWith, EndsWith, Contains }

    /// <summary>A property of the row a criteria is evaluated on.</summary>
    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; private set; }
        public override string ToString() { return "[" + PropertyName + "]"; }
    }

    /// <summary>A text function of a property and a value: StartsWith, EndsWith or Contains.</summary>
    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator(FunctionOperatorType type, OperandProperty property, string value)
        {
            OperatorType = type; Property = property; Value = value;
        }
        public FunctionOperatorType OperatorType { get; private set; }
        public OperandProperty Property { get; private set; }
        public string Value { get; private set; }
        public override string ToString() { return OperatorType + "(" + Property + ", " + ValueToString(Value) + ")"; }
    }
}

namespace DevExpress.Data.Filtering.Helpers
{
    /// <summary>Evaluates a criteria on a row: binary comparisons and the text functions; no criteria fits every row.</summary>
    public class ExpressionEvaluator
    {
        private readonly System.ComponentModel.PropertyDescriptorCollection m_Properties;
        private readonly CriteriaOperator m_Criteria;

        public ExpressionEvaluator(System.ComponentModel.PropertyDescriptorCollection properties, CriteriaOperator criteria)
        {
            m_Properties = properties; m_Criteria = criteria;
        }

        public bool Fit(object row)
        {
            if (m_Criteria == null) return true;
            var binary = m_Criteria as BinaryOperator;
            if (binary != null) return FitBinary(Value(row, binary.PropertyName), binary.Value, binary.OperatorType);
            var function = m_Criteria as FunctionOperator;
            if (function != null)
            {
                string text = Convert.ToString(Value(row, function.Property.PropertyName)) ?? string.Empty;
                string value = function.Value ?? string.Empty;
                switch (function.OperatorType)
                {
                    case FunctionOperatorType.StartsWith: return text.StartsWith(value, StringComparison.OrdinalIgnoreCase);
                    case FunctionOperatorType.EndsWith: return text.EndsWith(value, StringComparison.OrdinalIgnoreCase);
                    default: return text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
                }
            }
            throw new NotSupportedException("Criteria not supported: " + m_Criteria);
        }

        private object Value(object row, string propertyName)
        {
            var property = m_Properties[propertyName];
            if (property == null) throw new ArgumentException("No property " + propertyName);
            return property.GetValue(row);
        }

        private static bool FitBinary(object left, object right, BinaryOperatorType type)
        {
            if (type == BinaryOperatorType.Like)
            {
                string pattern = "^" + System.Text.RegularExpressions.Regex.Escape(Convert.ToString(right) ?? string.Empty).Replace("%", ".*").Replace("_", ".") + "$";
                return System.Text.RegularExpressions.Regex.IsMatch(Convert.ToString(left) ?? string.Empty, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            int compare;
            if (left == null || right == null) compare = left == null && right == null ? 0 : (left == null ? -1 : 1);
            else if (left is IComparable && left.GetType() == right.GetType()) compare = ((IComparable)left).CompareTo(right);
            else compare = string.Compare(Convert.ToString(left), Convert.ToString(right), StringComparison.OrdinalIgnoreCase);
            switch (type)
            {
                case BinaryOperatorType.Equal: return compare == 0;
                case BinaryOperatorType.NotEqual: return compare != 0;
                case BinaryOperatorType.Greater: return compare > 0;
                case BinaryOperatorType.Less: return compare < 0;
                case BinaryOperatorType.LessOrEqual: return compare <= 0;
                default: return compare >= 0;
            }
        }
    }
}

namespace DevExpress.XtraPrinting
{
    public enum TextExportMode { Value, Text }

    /// <summary>Options of an xlsx export: whether cells hold their values or their display texts.</summary>
    public class XlsxExportOptionsEx
    {
        public XlsxExportOptionsEx() { }
        public XlsxExportOptionsEx(TextExportMode textExportMode) { TextExportMode = textExportMode; }
        public TextExportMode TextExportMode { get; set; }
    }
}
