// Stands in for Infragistics.Win's UI element model (Infragistics4.Win.v11.2): the element a control is laid out as,
// and the draw filter contract by which callers change how an element is drawn.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public abstract partial class UIElement
    {
        public Rectangle Rect { get; set; }

        public UIElement Parent { get; set; }

        /// <summary>The object (row, cell, column ...) the element shows.</summary>
        public object Context { get; set; }

        public object GetContext(Type type) => type.IsInstanceOfType(Context) ? Context : Parent?.GetContext(type);
    }

    [Flags]
    public enum DrawPhase
    {
        None = 0,
        BeforeDrawElement = 1,
        BeforeDrawBackColor = 2,
        AfterDrawBackColor = 4,
        BeforeDrawBorders = 8,
        AfterDrawBorders = 16,
        AfterDrawElement = 32
    }

    public struct UIElementDrawParams
    {
        public UIElementDrawParams(UIElement element, Graphics graphics)
        {
            Element = element;
            Graphics = graphics;
        }

        public UIElement Element { get; }

        public Graphics Graphics { get; }

        public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Rectangle rect)
        {
            // Every style but None draws the same one-pixel ControlDark line in this stub, whereas
            // Infragistics draws the border style asked for.
            if (Graphics == null || borderStyle == UIElementBorderStyle.None) return;
            using (var pen = new Pen(SystemColors.ControlDark))
            {
                if ((sides & Border3DSide.Left) != 0) Graphics.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1);
                if ((sides & Border3DSide.Top) != 0) Graphics.DrawLine(pen, rect.Left, rect.Top, rect.Right - 1, rect.Top);
                if ((sides & Border3DSide.Right) != 0) Graphics.DrawLine(pen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
                if ((sides & Border3DSide.Bottom) != 0) Graphics.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
            }
        }
    }

    public interface IUIElementDrawFilter
    {
        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);

        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
    }

    public class UIElementEventArgs : EventArgs
    {
        public UIElementEventArgs(UIElement element) { Element = element; }

        public UIElement Element { get; }
    }

    public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);
}
