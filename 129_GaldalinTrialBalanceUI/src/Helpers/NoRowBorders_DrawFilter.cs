/*
 * Stops grid cells from painting their own background and borders, and draws only a solid
 * right-hand line for each cell instead. GetPhasesToFilter asks to take part in the background and
 * border phases for cell elements only, and DrawElement then handles those two phases. Any
 * exception is traced and shown, and falls back to default drawing.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.UI.Helpers
{
    internal class NoRowBorders_DrawFilter : IUIElementDrawFilter
    {
        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            try
            {

                switch (drawPhase)
                {
                    // Returning true tells the grid the phase is handled, so the cell's default
                    // back colour is not painted.
                    case DrawPhase.BeforeDrawBackColor:
                        {
                            return true;
                        }

                    case DrawPhase.BeforeDrawBorders:
                        {
                            // The cast is safe only because GetPhasesToFilter requests these
                            // phases for CellUIElement alone.
                            CellUIElement cellUIElement = (CellUIElement)drawParams.Element;
                            // Inflating by 0, 1 extends the line one pixel above and below the
                            // cell. A cell at y 10 with height 20 gets a line from y 9 with height
                            // 22, so lines of stacked cells meet.
                            drawParams.DrawBorders(UIElementBorderStyle.Solid, Border3DSide.Right, Rectangle.Inflate(cellUIElement.Rect, 0, 1));
                            return true;
                        }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }
            // Phases not handled above, and any that throw, return false so the grid draws them
            // normally.
            return false;
        }

        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            try
            {

                if (drawParams.Element is CellUIElement)
                {
                    // Other element types return None and are never passed to DrawElement.
                    return DrawPhase.BeforeDrawBackColor | DrawPhase.BeforeDrawBorders;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }
            return DrawPhase.None;
        }
    }
}
