// Stands in for more of Infragistics.Win's UI element model (Infragistics4.Win.v11.2), as 129's account groupings
// view uses it: the element at a point of a control's element. Elements here have no child elements laid out, so it
// is the element itself where its rectangle holds the point, else none.
using System.Drawing;

namespace Infragistics.Win
{
    public abstract partial class UIElement
    {
        public UIElement ElementFromPoint(Point point) => Rect.Contains(point) ? this : null;
    }
}
