using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Draws a brush-filled rectangle over the adorned element, shifted by Left and Top through
    /// GetDesiredTransform.
    /// </summary>
    public class DragAndDropAdorner : Adorner
    {
        private Rectangle _rectangle;

        private double _left;

        private double _top;

        public DragAndDropAdorner(UIElement element, Size size, Brush brush)
            : base(element)
        {
            Rectangle adornment = new Rectangle();
            // Five units wider than the header size passed in.
            adornment.Width = size.Width + 5;
            adornment.Height = size.Height;
            adornment.Fill = brush;
            // Without this the rectangle under the cursor would be seen as the drop source instead
            // of the node below it.
            adornment.IsHitTestVisible = false;

            this._rectangle = adornment;
        }

        /// <summary>
        /// left property of adorner
        /// </summary>
        public double Left
        {
            get { return this._left; }
            // Each change asks the layer to recompute the transform so the preview moves at once.
            set { this._left = value; UpdatePosition(); }
        }

        /// <summary>
        /// top property of adorner
        /// </summary>
        public double Top
        {
            get { return this._top; }
            set { this._top = value; UpdatePosition(); }
        }

        /// <summary>
        /// Method to set the left and position properties of adorner
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        public void SetPosition(double left, double top)
        {
            this._left = left;
            this._top = top;
            UpdatePosition();
        }

        /// <summary>
        /// This method will get the Desired Transfrom
        /// </summary>
        /// <param name="transform"></param>
        /// <returns></returns>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(_left, _top));
            return result;
        }

        #region Adorner Members

        /// <summary>
        /// return visual
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected override Visual GetVisualChild(int index)
        {
            // Only one child exists (VisualChildrenCount is 1), so the index is ignored.
            return this._rectangle;
        }

        /// <summary>
        /// messure the adorent
        /// </summary>
        /// <param name="constraint"></param>
        /// <returns></returns>
        protected override Size MeasureOverride(Size constraint)
        {
            this._rectangle.Measure(constraint);
            return this._rectangle.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            this._rectangle.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }
        #endregion
        /// <summary>
        /// method to update the position of adorner
        /// </summary>
        public void UpdatePosition()
        {
            AdornerLayer adornerLayer = this.Parent as AdornerLayer;

            if (adornerLayer != null)
            {
                adornerLayer.Update(this.AdornedElement);
            }
        }
    } 
}
