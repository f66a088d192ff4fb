// Stand-in for the vendor's utilities library (DevExpress.Utils*): only the members the product and the
// first commit's GridView partial call.
using System;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>Design-time description of a member (stand-in: only keeps the key).</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class DXDescriptionAttribute : Attribute
    {
        public DXDescriptionAttribute(string key) { Key = key; }
        public string Key { get; private set; }
    }

    /// <summary>Appearance settings of a view element.</summary>
    public partial class AppearanceObject : ICloneable
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public FontStyle FontStyleDelta { get; set; }
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>Old-style collection of named view styles.</summary>
    public class ViewStyles
    {
    }

    /// <summary>Base of the option groups; an option group is serialized only when it differs from its defaults.</summary>
    public class BaseOptions
    {
        public virtual bool ShouldSerializeCore(IComponent owner) { return false; }
    }

    public static class ControlUtils
    {
        /// <summary>
        /// Places a rectangle of <paramref name="size"/> at <paramref name="location"/> so that it stays inside the
        /// working area of the screen that holds <paramref name="screenPoint"/>.
        /// </summary>
        public static Point CalcLocation(Point location, Point screenPoint, Size size)
        {
            Rectangle area = System.Windows.Forms.Screen.GetWorkingArea(screenPoint);
            if (location.X + size.Width > area.Right) location.X = area.Right - size.Width;
            if (location.Y + size.Height > area.Bottom) location.Y = area.Bottom - size.Height;
            if (location.X < area.Left) location.X = area.Left;
            if (location.Y < area.Top) location.Y = area.Top;
            return location;
        }
    }
}

namespace DevExpress.Utils.Serializing
{
    public enum XtraSerializationVisibility { Hidden, Visible, Content, Collection, Reference, SimpleCollection, NameCollection }

    [Flags]
    public enum XtraSerializationFlags { None = 0, Cloneable = 1, DefaultValue = 2, UseAssign = 4 }

    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyAttribute : Attribute
    {
        public XtraSerializablePropertyAttribute() : this(XtraSerializationVisibility.Visible) { }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility) : this(visibility, XtraSerializationFlags.None) { }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility, XtraSerializationFlags flags) { Visibility = visibility; Flags = flags; }
        public XtraSerializationVisibility Visibility { get; private set; }
        public XtraSerializationFlags Flags { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyIdAttribute : Attribute
    {
        public XtraSerializablePropertyIdAttribute(int id) { Id = id; }
        public int Id { get; private set; }
    }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary>State of a drawn element.</summary>
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }
}

namespace DevExpress.Utils.Internal
{
    /// <summary>Declared so that the namespace the GridView partial imports exists.</summary>
    public static class InternalNamespace { }
}

namespace DevExpress.Accessibility
{
    /// <summary>Accessibility contract of a grid view.</summary>
    public interface IAccessibleGrid { }
}

namespace DevExpress.XtraPrinting
{
    /// <summary>Something that can be printed or exported.</summary>
    public interface IPrintable { }
}
