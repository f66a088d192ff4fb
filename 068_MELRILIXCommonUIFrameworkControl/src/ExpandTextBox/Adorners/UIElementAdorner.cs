/*
 * Places one element, supplied by the caller, in the adorner layer over another element and shifts
 * it by a left and top offset. GetDesiredTransform applies the offsets by adding a translation
 * after the layer's own transform. Changing an offset asks the parent AdornerLayer to update the
 * adorned element, which makes the new offset take effect. Measure and arrange pass straight to
 * the child, and Dispose detaches the child from both trees.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace ExpandTextBox.Adorners
{
    /// <summary>
    /// Hosts a single UI element in the adorner layer of another element
    /// </summary>
    internal class UIElementAdorner : Adorner, IDisposable
    {
        private UIElement child;
        private double offsetLeft;
        private double offsetTop;
        private bool disposed;

        public UIElementAdorner(UIElement adornedElement, UIElement elem)
            : base(adornedElement)
        {
            if (elem == null)
                throw new ArgumentNullException("elem");

            child = elem;
            // The child must be both the logical and the visual child so that it inherits
            // properties and resources and is rendered. Dispose undoes both steps.
            AddLogicalChild(elem);
            AddVisualChild(elem);
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            // The translation comes after the base transform. An offset of (10, 5) therefore moves
            // the child 10 right and 5 down from where the layer would place it.
            result.Children.Add(new TranslateTransform(offsetLeft, offsetTop));
            return result;
        }

        public double OffsetLeft
        {
            get
            {
                return offsetLeft;
            }

            set
            {
                offsetLeft = value;
                UpdateLocation();
            }
        }

        /// <summary>
        /// Sets both offsets with a single layer update, where setting OffsetLeft and OffsetTop one
        /// at a time causes two.
        /// </summary>
        public void SetOffsets(double left, double top)
        {
            offsetLeft = left;
            offsetTop = top;
            UpdateLocation();
        }

        public double OffsetTop
        {
            get
            {
                return offsetTop;
            }

            set
            {
                offsetTop = value;
                UpdateLocation();
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            child.Measure(constraint);
            return child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The child fills the whole final size starting at (0,0), and its position comes from
            // the desired transform, not from arrange.
            child.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            // Every index returns the single child, and VisualChildrenCount reports 1.
            return child;
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                var list = new ArrayList();
                list.Add(child);
                return list.GetEnumerator();
            }
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }

        private void UpdateLocation()
        {
            var adornerLayer = Parent as AdornerLayer;
            // Before the adorner is added to a layer, Parent is null and no update is requested.
            // The stored offsets are still used whenever GetDesiredTransform is next called.
            if (adornerLayer != null)
                adornerLayer.Update(AdornedElement);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here, so the child is removed only once.
            if (disposed)
                return;

            if (disposing)
            {
                RemoveVisualChild(child);
                RemoveLogicalChild(child);
                child = null;
            }

            disposed = true;
        }
    }
}
