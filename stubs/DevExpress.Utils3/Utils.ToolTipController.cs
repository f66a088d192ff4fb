// Stand-in for the vendor's utilities library (DevExpress.Utils*): what the backup/restore wizard's validation
// page (039) calls: the tooltip controller of its grids, the behaviour manager, the look-and-feel style and the
// grid's selection-changed event. Only the members called; nothing is drawn.
using System;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum WordWrap { Default, Wrap, NoWrap }

    public partial class TextOptions
    {
        public WordWrap WordWrap { get; set; }
    }

    public partial class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
    }

    public partial class AppearanceObject
    {
        private readonly AppearanceOptions options = new AppearanceOptions();
        private readonly TextOptions textOptions = new TextOptions();
        public AppearanceOptions Options { get { return options; } }
        public TextOptions TextOptions { get { return textOptions; } }

        /// <summary>Copies the colours and option flags of another appearance into this one.</summary>
        public void Assign(AppearanceObject source)
        {
            if (source == null) return;
            BackColor = source.BackColor;
            ForeColor = source.ForeColor;
            options.UseBackColor = source.options.UseBackColor;
            options.UseForeColor = source.options.UseForeColor;
            options.UseTextOptions = source.options.UseTextOptions;
            textOptions.WordWrap = source.textOptions.WordWrap;
        }
    }

    /// <summary>What a tooltip shows for an object under the mouse.</summary>
    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public object Object { get; private set; }
        public string Text { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(System.Windows.Forms.Control control, Point controlMousePosition)
        {
            SelectedControl = control;
            ControlMousePosition = controlMousePosition;
        }
        public System.Windows.Forms.Control SelectedControl { get; private set; }
        public Point ControlMousePosition { get; private set; }
        public ToolTipControlInfo Info { get; set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Shows tooltips for the controls bound to it (stand-in: asks for the info; shows nothing).</summary>
    public partial class ToolTipController : Component
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        public ToolTipController() { }
        public ToolTipController(IContainer container) { if (container != null) container.Add(this); }
        public AppearanceObject Appearance { get { return appearance; } }
        public int AutoPopDelay { get; set; }
        public DefaultBoolean CloseOnClick { get; set; }
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        /// <summary>Raises GetActiveObjectInfo for a point of a control and answers the info the handler gave.</summary>
        public ToolTipControlInfo GetInfo(System.Windows.Forms.Control control, Point position)
        {
            var e = new ToolTipControllerGetActiveObjectInfoEventArgs(control, position);
            if (GetActiveObjectInfo != null) GetActiveObjectInfo(this, e);
            return e.Info;
        }
    }
}

namespace DevExpress.Utils.Behaviors
{
    public class BehaviorManager : Component, ISupportInitialize
    {
        public BehaviorManager() { }
        public BehaviorManager(IContainer container) { if (container != null) container.Add(this); }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

    public class UserLookAndFeel
    {
        public LookAndFeelStyle Style { get; set; }
        public bool UseDefaultLookAndFeel { get; set; }
    }
}

namespace DevExpress.Data
{

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() : this(System.ComponentModel.CollectionChangeAction.Refresh, -1) { }
        public SelectionChangedEventArgs(System.ComponentModel.CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        public System.ComponentModel.CollectionChangeAction Action { get; private set; }
        public int ControllerRow { get; private set; }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.Export
{
    public enum ClipboardMode { Default, PlainText, Formatted, Details }
}
