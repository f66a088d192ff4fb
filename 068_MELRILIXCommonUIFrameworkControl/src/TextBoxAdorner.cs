/*
 * Hosts a single element over a TextBox in the adorner layer. The element is added as the
 * adorner's only visual child, so it is rendered and hit-tested, and as a logical child of the
 * text box, so it inherits from that logical tree. Arrange places it at a fixed-size rectangle
 * whose offset is derived from the text box's width and the element's desired height.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

namespace MELRILIX.CommonUIFramework.Controls
{
    public class TextBoxAdorner : Adorner
    {
        readonly UIElement adorningElement;
        double _width;
        public TextBoxAdorner(TextBox textBox, UIElement adorningElement)
            : base(textBox)
        {
            this.adorningElement = adorningElement;
            // The text box's Width at construction is kept as the baseline for the horizontal
            // offset in ArrangeOverride.
            this._width = textBox.Width;
            if (adorningElement != null)
            {
                this.AddVisualChild(adorningElement);
                FrameworkElementExtensions.AddLogicalChild(textBox, adorningElement);
            }
        }


        /// <summary>
        /// Must agree with GetVisualChild: one child when an element was supplied, none otherwise.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                if (this.adorningElement != null)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            if (this.adorningElement != null)
            {
                Point gap = new Point();
                // The horizontal offset is the growth since construction. For example, a Width of
                // 200 and a current ActualWidth of 250 give X = 50, and the element is placed one
                // desired-height below the top at a fixed 300 by 100 size.
                gap.X = ((TextBox)this.AdornedElement).ActualWidth - this._width;
                gap.Y = this.adorningElement.DesiredSize.Height;
                this.adorningElement.Arrange(new Rect(gap.X, gap.Y, 300, 100));

            }

            return finalSize;
        }


        protected override Visual GetVisualChild(int index)
        {
            if (index == 0 && this.adorningElement != null)
            {
                return this.adorningElement;
            }
            else
            {
                return base.GetVisualChild(index);
            }

        }
    }
}
