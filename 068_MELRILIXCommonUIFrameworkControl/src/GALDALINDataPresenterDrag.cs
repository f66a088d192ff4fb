/*
 * Gives the same row drag-and-drop as the grid variant, but the drag starts when the mouse moves
 * rather than when the button is pressed. A preview left-button press stores the press point and
 * the record presenter under it. A preview mouse move with the button held past the system drag
 * distance calls StartDrag, which builds the adorner from that presenter's cell area and runs a
 * blocking DoDragDrop with the active record. Drag enter, over and leave move or hide the adorner,
 * and OnDrop raises Dropped with source and target indexes in ViewableRecords.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
	using Infragistics.Windows;
	using Infragistics.Windows.DataPresenter;
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Documents;
	using System.Windows.Input;
	using System.Windows.Media;

	public class GALDALINDataPresenterDrag : GALDALINDataPresenter
	{
        /// <summary>
        /// Raised on drop, with a DragDropHelper holding the two indexes as sender and the drop's
        /// DragEventArgs as args.
        /// </summary>
        public event EventHandler Dropped;
        private AdornerLayer _layer;
        private Point _initialPoint;
        private DragAndDropAdorner _adorner;
        private DataRecordCellArea _presenter;
        private Point _startPoint;
        /// <summary>
        /// True only while StartDrag runs, so mouse moves during the blocking DoDragDrop do not
        /// start a nested drag.
        /// </summary>
        private bool IsDragging;
        private DataRecordPresenter rp;

        public GALDALINDataPresenterDrag()
        {
			this.AllowDrop = true;
			this.GroupByAreaLocation = GroupByAreaLocation.AboveDataArea;
            this.FieldSettings.LabelClickAction = LabelClickAction.Nothing;
        }


        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);

            if (e.LeftButton == MouseButtonState.Pressed && !IsDragging)
            {
                // Uses the same null reference as the press, so the two points can be compared.
                // Example: with a horizontal threshold of 4, moving from X 100 to 105 starts a
                // drag, but moving to 104 does not.
                Point currentPosition = e.GetPosition(null);

                if ((Math.Abs(currentPosition.X - _startPoint.X) > SystemParameters.MinimumHorizontalDragDistance) ||
                    (Math.Abs(currentPosition.Y - _startPoint.Y) > SystemParameters.MinimumVerticalDragDistance))
                {
                    StartDrag(e);
                }
            }
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            _startPoint = e.GetPosition(null);
            base.OnPreviewMouseLeftButtonDown(e);

            // The presenter is captured on the press because the cursor may have left the row by
            // the time the move threshold is crossed.
            rp = GetRecordPresenter(e.OriginalSource as DependencyObject) as DataRecordPresenter;
        }

        private void StartDrag(MouseEventArgs e)
        {
            IsDragging = true;

            DataRecord dr = this.ActiveRecord as DataRecord;


            // When the press was not on a record presenter, there is no adorner and no drag, but
            // IsDragging is still reset below.
            if (rp != null)
            {
                this._presenter = Utilities.GetDescendantFromType(rp, typeof(DataRecordCellArea), false) as DataRecordCellArea;
                this._initialPoint = e.MouseDevice.GetPosition(this._presenter);
                this._layer = AdornerLayer.GetAdornerLayer(this._presenter);
                VisualBrush brush = new VisualBrush(this._presenter);
                this._adorner = new DragAndDropAdorner(this._presenter, this._presenter.RenderSize, brush);
                this._adorner.Opacity = 0.8;
                this._adorner.SetPosition(this._initialPoint.X, this._initialPoint.Y);
                this._layer.Add(this._adorner);

                DragDrop.DoDragDrop(this, dr, DragDropEffects.Copy | DragDropEffects.Move);
                RemoveAdorner();
            }
            IsDragging = false;
        }


		protected override void OnDrop(DragEventArgs e)
		{
			DataRecord drop1 = e.Data.GetData(typeof(DataRecord)) as DataRecord;
            int from = this.ViewableRecords.IndexOf(drop1);

			// This local hides the rp field, so the presenter saved at press time stays unchanged.
			DataRecordPresenter rp = this.GetRecordPresenter(e.OriginalSource as DependencyObject) as DataRecordPresenter;

			if (rp == null)
			{
				return;
			}

			DataRecord dr2 = rp.DataRecord;

			// A target outside ViewableRecords is clamped to 0, and from stays -1 when the dropped
			// data is not one of the viewable records.
			int to = this.ViewableRecords.IndexOf(dr2);
			if (to < 0)
			{
				to = 0;
			}

			DragDropHelper dataobj = new DragDropHelper(from, to);
			if (this.Dropped != null)
			{
                this.Dropped(dataobj, e);
			}

			base.OnDrop(e);
		}

		private void UpdatePosition(DragEventArgs e)
		{
			if (this._presenter != null)
			{
				Point currentPosition = e.GetPosition(this._presenter);
				double offsetX = currentPosition.X - this._initialPoint.X;
				double offsetY = currentPosition.Y - this._initialPoint.Y;

				if (this._adorner != null)
				{
					this._adorner.Visibility = Visibility.Visible;
					this._adorner.SetPosition(offsetX, offsetY);
				}
			}
		}

		protected override void OnDragEnter(DragEventArgs e)
		{
			UpdatePosition(e);
			base.OnDragEnter(e);
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			UpdatePosition(e);
			base.OnDragOver(e);
		}

		protected override void OnDragLeave(DragEventArgs e)
		{
			if (this._adorner != null)
			{
				this._adorner.Visibility = Visibility.Hidden;
			}

			e.Effects = DragDropEffects.Copy | DragDropEffects.Move;
		}

		private void RemoveAdorner()
		{
			if (this._layer != null && this._adorner != null)
			{
				this._layer.Remove(this._adorner);
				this._adorner = null;
			}
		}

		[SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
		private DependencyObject GetRecordPresenter(DependencyObject obj)
		{
			if (obj == null || obj is RecordPresenter)
			{
				return obj;
			}

			return this.GetRecordPresenter(VisualTreeHelper.GetParent(obj));
		}
	}
}
