/*
 * Lets a user drag one grid row onto another and reports the move as source and target indexes in
 * ViewableRecords. A left-button press on a data row copies its cell area into a translucent
 * adorner and runs a blocking DoDragDrop with the active record. Drag enter and drag over move the
 * adorner, drag leave hides it, and it is removed once DoDragDrop returns. The adorner, its layer,
 * the press point and the cell area are fields set at press time and read by the drag handlers.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Documents;
	using System.Windows.Input;
	using System.Windows.Media;
	using Infragistics.Windows;
	using Infragistics.Windows.DataPresenter;

	public class GALDALINDataGridDrag : GALDALINDataGrid
	{
        public event EventHandler Dropped;
		private AdornerLayer _layer;
		private Point _initialPoint;
		private DragAndDropAdorner _adorner;
		private DataRecordCellArea _presenter;

		public GALDALINDataGridDrag()
        {
			this.AllowDrop = true;
			this.GroupByAreaLocation = GroupByAreaLocation.AboveDataArea;
            this.FieldSettings.LabelClickAction = LabelClickAction.Nothing;
        }

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

            // If there is no DataRecord, no record presenter under the click or no cell area, the
            // press ends here without starting a drag.
            if (this.ActiveRecord == null)
            {
                return;
            }
			DataRecord dr = this.ActiveRecord as DataRecord;
			if (dr == null)
			{
				return;
			}

			DataRecordPresenter rp = this.GetRecordPresenter(e.OriginalSource as DependencyObject) as DataRecordPresenter;
			if (rp == null)
			{
				return;
			}

			this._presenter = Utilities.GetDescendantFromType(rp, typeof(DataRecordCellArea), false) as DataRecordCellArea;
			if (this._presenter == null)
			{
				return;
			}

			// The press point is relative to the cell area, the same frame that UpdatePosition
			// uses for its offsets.
			this._initialPoint = e.MouseDevice.GetPosition(this._presenter);
			this._layer = AdornerLayer.GetAdornerLayer(this._presenter);
			VisualBrush brush = new VisualBrush(this._presenter);
			this._adorner = new DragAndDropAdorner(this._presenter, this._presenter.RenderSize, brush);
			this._adorner.Opacity = 0.8;
			this._adorner.SetPosition(this._initialPoint.X, this._initialPoint.Y);
			this._layer.Add(this._adorner);

			// DoDragDrop blocks until the drag ends, so RemoveAdorner runs after either a drop or
			// a cancel.
			DragDrop.DoDragDrop(this, dr, DragDropEffects.Copy | DragDropEffects.Move);
			RemoveAdorner();
		}

		protected override void OnDrop(DragEventArgs e)
		{
			DataRecord drop1 = e.Data.GetData(typeof(DataRecord)) as DataRecord;
            // from is -1 when the dropped data is not a DataRecord in this grid's viewable
            // records.
            int from = this.ViewableRecords.IndexOf(drop1);

			DataRecordPresenter rp = this.GetRecordPresenter(e.OriginalSource as DependencyObject) as DataRecordPresenter;

			if (rp == null)
			{
				return;
			}

			DataRecord dr2 = rp.DataRecord;

			int to = this.ViewableRecords.IndexOf(dr2);
			if (to < 0)
			{
				to = 0;
			}

			DragDropHelper dataobj = new DragDropHelper(from, to);
			if (this.Dropped != null)
			{
				this.Dropped(dataobj, null);
			}

			base.OnDrop(e);
		}

		/// <summary>
		/// Example: a press at (10, 5) and a cursor at (40, 25) in cell-area coordinates give
		/// SetPosition(30, 20). Nothing moves until a press has set the cell area.
		/// </summary>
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
