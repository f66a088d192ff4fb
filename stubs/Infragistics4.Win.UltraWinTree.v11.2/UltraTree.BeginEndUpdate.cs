// Stands in for more of Infragistics' UltraTree (Infragistics4.Win.UltraWinTree.v11.2), as 129's account groupings
// view uses it: BeginUpdate/EndUpdate (nested; the tree draws no nodes, so the outermost EndUpdate only repaints it)
// and the tree's own UI element, which covers its client area.
using Infragistics.Win;

namespace Infragistics.Win.UltraWinTree
{
    public partial class UltraTree
    {
        private int _updateCount;
        private UltraTreeUIElement _uiElement;

        public void BeginUpdate() => _updateCount++;

        public void EndUpdate()
        {
            if (_updateCount > 0 && --_updateCount == 0) Invalidate();
        }

        public UltraTreeUIElement UIElement
        {
            get
            {
                if (_uiElement == null) _uiElement = new UltraTreeUIElement { Context = this };
                _uiElement.Rect = ClientRectangle;
                return _uiElement;
            }
        }
    }

    public class UltraTreeUIElement : UIElement
    {
    }
}
