/*
 * Connects GridView to its subscribers and to its DataController. Each public event stores its
 * handlers in the component's Events list under its own key field, and each Raise method reads the
 * delegate back under that same key and invokes it only when something is subscribed. The explicit
 * IDataControllerRelationSupport members turn the controller's master-detail questions into
 * MasterRow* events. The IDataControllerValidationSupport members turn the controller's new-row,
 * validation and current-row callbacks into focus changes and row events. The VisualClient
 * overrides turn controller change notices into layout, scroll bar and footer refreshes, and each
 * returns at once while IsLockUpdate is set.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Drawing.Drawing2D;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Data;
using DevExpress.Data.Summary;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Internal;
using DevExpress.Accessibility;
using DevExpress.XtraGrid.Design;

namespace DevExpress.XtraGrid.Views.Grid {
	public partial class GridView : ColumnView, IGridDesignTime, IDataControllerRelationSupport, IDataControllerValidationSupport, IAccessibleGrid {
		/// <summary>
		/// Invokes whatever is stored under the customDrawRowPreview key, which the
		/// CustomDrawRowPreview accessors below fill, so every subscriber runs and all of them
		/// share the same e.
		/// </summary>
		protected internal virtual void RaiseCustomDrawRowPreview(RowObjectCustomDrawEventArgs e) {
			RowObjectCustomDrawEventHandler handler = (RowObjectCustomDrawEventHandler)Events[customDrawRowPreview];
			if(handler != null) handler(this, e);
		}
		/// <summary>
		/// Lets painting code check for CustomDrawCell subscribers before it builds per-cell draw
		/// arguments it would otherwise throw away.
		/// </summary>
		protected internal bool CanRaiseCustomDrawCell { get { return Events[customDrawCell] != null; } }
		/// <summary>
		/// Uses the single styleEventArgs field instead of a new args object per cell, setting
		/// appearance, row handle and column before the call. Because the same instance serves
		/// every cell, a handler must not keep a reference to it past its own call.
		/// </summary>
		protected virtual AppearanceObject RaiseGetRowCellStyle(int rowHandle, GridColumn column, AppearanceObject appearance) {
			RowCellStyleEventHandler handler = (RowCellStyleEventHandler)Events[rowCellStyle];
			// With no RowCellStyle subscriber the caller's appearance object comes back as it was
			// passed in.
			if(handler == null) return appearance;
			styleEventArgs.SetAppearance(appearance);
			styleEventArgs.rowHandle = rowHandle;
			styleEventArgs.column = column;
			handler(this, styleEventArgs);
			return styleEventArgs.Appearance;
		}
		/// <summary>
		/// Unlike the cell path, each call allocates its args and hands handlers a Clone of the
		/// appearance. Changes made in a RowStyle handler therefore land on the copy that is
		/// returned, not on the object the caller passed in. With no subscriber the original object
		/// is returned untouched.
		/// </summary>
		protected internal virtual AppearanceObject RaiseGetRowStyle(int rowHandle, AppearanceObject appearance) {
			RowStyleEventHandler handler = (RowStyleEventHandler)Events[rowStyle];
			if(handler == null) return appearance;
			RowStyleEventArgs e = new RowStyleEventArgs(rowHandle, appearance.Clone() as AppearanceObject);
			handler(this, e);
			return e.Appearance;
		}
		/// <summary>
		/// DragObjectDrop and DragObjectOver return nothing, so handlers can only report back by
		/// changing e.
		/// </summary>
		protected internal virtual void RaiseDragObjectDrop(DragObjectDropEventArgs e) {
			DragObjectDropEventHandler handler = (DragObjectDropEventHandler)Events[dragObjectDrop];
			if(handler != null) handler(this, e);
		}
		protected internal virtual void RaiseDragObjectOver(DragObjectOverEventArgs e) {
			DragObjectOverEventHandler handler = (DragObjectOverEventHandler)Events[dragObjectOver];
			if(handler != null) handler(this, e);
		}
		/// <summary>
		/// Returns e.Allow whether or not a handler ran. With no subscriber, the value e was built
		/// with decides whether the drag starts.
		/// </summary>
		protected internal virtual bool RaiseDragObjectStart(DragObjectStartEventArgs e) {
			DragObjectStartEventHandler handler = (DragObjectStartEventHandler)Events[dragObjectStart];
			if(handler != null) handler(this, e);
			return e.Allow;
		}
		/// <summary>
		/// Raised when the customization form is hidden; the matching show helper follows and uses
		/// the same plain EventHandler pattern.
		/// </summary>
		protected virtual void RaiseHideCustomizationForm(EventArgs e) {
			EventHandler handler = (EventHandler)Events[hideCustomizationForm];
			if(handler != null) handler(this, e);
		}
		protected virtual void RaiseShowCustomizationForm(EventArgs e) {
			EventHandler handler = (EventHandler)Events[showCustomizationForm];
			if(handler != null) handler(this, e);
		}
		/// <summary>
		/// Raised for each merge decision. The caller reads the outcome from e once handlers
		/// return.
		/// </summary>
		protected internal virtual void RaiseCellMerge(CellMergeEventArgs e) {
			CellMergeEventHandler handler = (CellMergeEventHandler)Events[cellMerge];
			if(handler != null) handler(this, e);
		}
		/// <summary>
		/// Each event below keeps its subscribers in the Events list under a private key. Its Raise
		/// counterpart must read that same key, or handlers added here never run.
		/// </summary>
		[DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,CellMerge"), Category("Merge")]
		public event CellMergeEventHandler CellMerge { 
			add { Events.AddHandler(cellMerge, value); }
			remove { Events.RemoveHandler(cellMerge, value); }
		}
		[Category("DragDrop"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,DragObjectDrop")]
		public event DevExpress.XtraGrid.Views.Base.DragObjectDropEventHandler DragObjectDrop {
			add { Events.AddHandler(dragObjectDrop, value); }
			remove { Events.RemoveHandler(dragObjectDrop, value); } 
		}
		[Category("DragDrop"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,DragObjectStart")]
		public event DevExpress.XtraGrid.Views.Base.DragObjectStartEventHandler DragObjectStart { 
			add { Events.AddHandler(dragObjectStart, value); }
			remove { Events.RemoveHandler(dragObjectStart, value); }
		}
		[Category("DragDrop"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,DragObjectOver")]
		public event DevExpress.XtraGrid.Views.Base.DragObjectOverEventHandler DragObjectOver { 
			add { Events.AddHandler(dragObjectOver, value); }
			remove { Events.RemoveHandler(dragObjectOver, value); }	
		}
		[Category("CustomDraw"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,CustomDrawGroupPanel")]
		public event DevExpress.XtraGrid.Views.Base.CustomDrawEventHandler CustomDrawGroupPanel { 
			add { Events.AddHandler(customDrawGroupPanel, value); }
			remove { Events.RemoveHandler(customDrawGroupPanel, value); }
		}
		[Category("CustomDraw"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,CustomDrawColumnHeader")]
		public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader { 
			add { Events.AddHandler(customDrawColumnHeader, value); }
			remove { Events.RemoveHandler(customDrawColumnHeader, value); }	
		}
		[Category("CustomDraw"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,CustomDrawRowIndicator")]
		public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator { 
			add { Events.AddHandler(customDrawRowIndicator, value); }
			remove { Events.RemoveHandler(customDrawRowIndicator, value); }
		}
		[Category("CustomDraw"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,CustomDrawCell")]
		public event RowCellCustomDrawEventHandler CustomDrawCell { 
			add { Events.AddHandler(customDrawCell, value); }
			remove { Events.RemoveHandler(customDrawCell, value); }
		}
		[Category("CustomDraw"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,CustomDrawRowFooterCell")]
		public event FooterCellCustomDrawEventHandler CustomDrawRowFooterCell { 
			add { Events.AddHandler(customDrawRowFooterCell, value); }
			remove { Events.RemoveHandler(customDrawRowFooterCell, value); }
		}
		[Category("CustomDraw"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,CustomDrawFooterCell")]
		public event FooterCellCustomDrawEventHandler CustomDrawFooterCell { 
			add { Events.AddHandler(customDrawFooterCell, value); }
			remove { Events.RemoveHandler(customDrawFooterCell, value); }
		}
		[Category("CustomDraw"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,CustomDrawRowPreview")]
		public event RowObjectCustomDrawEventHandler CustomDrawRowPreview {
			add { this.Events.AddHandler(customDrawRowPreview, value); }
			remove { this.Events.RemoveHandler(customDrawRowPreview, value); }
		}
		[Category("CustomDraw"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,CustomDrawGroupRow")]
		public event DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler CustomDrawGroupRow { 
			add { Events.AddHandler(customDrawGroupRow, value); }
			remove { Events.RemoveHandler(customDrawGroupRow, value); }
		}
		[Category("CustomDraw"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,CustomDrawRowFooter")]
		public event DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler CustomDrawRowFooter { 
			add { Events.AddHandler(customDrawRowFooter, value); }
			remove { Events.RemoveHandler(customDrawRowFooter, value); }
		}
		[Category("CustomDraw"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,CustomDrawFooter")]
		public event DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler CustomDrawFooter { 
			add { Events.AddHandler(customDrawFooter, value); }
			remove { Events.RemoveHandler(customDrawFooter, value); }
		}
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,GroupLevelStyle")]
		public event GroupLevelStyleEventHandler GroupLevelStyle { 
			add { Events.AddHandler(groupLevelStyle, value); }
			remove { Events.RemoveHandler(groupLevelStyle, value); }
		}
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,RowCellStyle")]
		public event RowCellStyleEventHandler RowCellStyle { 
			add { Events.AddHandler(rowCellStyle, value); }
			remove { Events.RemoveHandler(rowCellStyle, value); }
		}
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,RowStyle")]
		public event RowStyleEventHandler RowStyle { 
			add { Events.AddHandler(rowStyle, value); }
			remove { Events.RemoveHandler(rowStyle, value); }
		}
		[Category("MasterDetail"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,MasterRowEmpty")]
		public event MasterRowEmptyEventHandler MasterRowEmpty { 
			add { Events.AddHandler(masterRowEmpty, value); }
			remove { Events.RemoveHandler(masterRowEmpty, value); }
		}
		[Category("MasterDetail"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,MasterRowExpanding")]
		public event MasterRowCanExpandEventHandler MasterRowExpanding { 
			add { Events.AddHandler(masterRowExpanding, value); }
			remove { Events.RemoveHandler(masterRowExpanding, value); }
		}
		[Category("MasterDetail"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,MasterRowExpanded")]
		public event CustomMasterRowEventHandler MasterRowExpanded { 
			add { Events.AddHandler(masterRowExpanded, value); }
			remove { Events.RemoveHandler(masterRowExpanded, value); }
		}
		[Category("MasterDetail"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,MasterRowCollapsing")]
		public event MasterRowCanExpandEventHandler MasterRowCollapsing { 
			add { Events.AddHandler(masterRowCollapsing, value); }
			remove { Events.RemoveHandler(masterRowCollapsing, value); }
		}
		[Category("MasterDetail"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,MasterRowCollapsed")]
		public event CustomMasterRowEventHandler MasterRowCollapsed { 
			add { Events.AddHandler(masterRowCollapsed, value); }
			remove { Events.RemoveHandler(masterRowCollapsed, value); }
		}
		[Category("MasterDetail"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,MasterRowGetLevelDefaultView")]
		public event MasterRowGetLevelDefaultViewEventHandler MasterRowGetLevelDefaultView {
			add { Events.AddHandler(masterRowGetLevelDefaultView, value); }
			remove { Events.RemoveHandler(masterRowGetLevelDefaultView, value); }
		}
		[Category("MasterDetail"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,MasterRowGetChildList")]
		public event MasterRowGetChildListEventHandler MasterRowGetChildList { 
			add { Events.AddHandler(masterRowGetChildList, value); }
			remove { Events.RemoveHandler(masterRowGetChildList, value); }
		}
		[Category("MasterDetail"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,MasterRowGetRelationName")]
		public event MasterRowGetRelationNameEventHandler MasterRowGetRelationName { 
			add { Events.AddHandler(masterRowGetRelationName, value); }
			remove { Events.RemoveHandler(masterRowGetRelationName, value); }
		}
		[Category("MasterDetail"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,MasterRowGetRelationDisplayCaption")]
		public event MasterRowGetRelationNameEventHandler MasterRowGetRelationDisplayCaption { 
			add { Events.AddHandler(masterRowGetRelationDisplayCaption, value); }
			remove { Events.RemoveHandler(masterRowGetRelationDisplayCaption, value); }
		}
		[Category("MasterDetail"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,MasterRowGetRelationCount")]
		public event MasterRowGetRelationCountEventHandler MasterRowGetRelationCount { 
			add { Events.AddHandler(masterRowGetRelationCount, value); }
			remove { Events.RemoveHandler(masterRowGetRelationCount, value); }
		}
		[Category("Editor"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,CustomRowCellEdit")]
		public event CustomRowCellEditEventHandler CustomRowCellEdit { 
			add { Events.AddHandler(customRowCellEdit, value); }
			remove { Events.RemoveHandler(customRowCellEdit, value); }
		}
		[Category("Property Changed"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,LeftCoordChanged")]
		public event EventHandler LeftCoordChanged {
			add { Events.AddHandler(leftCoordChanged, value); }
			remove { Events.RemoveHandler(leftCoordChanged, value); }
		}
		[Category("Property Changed"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,ColumnWidthChanged")]
		public event DevExpress.XtraGrid.Views.Base.ColumnEventHandler ColumnWidthChanged {
			add { Events.AddHandler(columnWidthChanged, value); }
			remove { Events.RemoveHandler(columnWidthChanged, value); }
		}
		[Category("Property Changed"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,TopRowChanged")]
		public event EventHandler TopRowChanged {
			add { Events.AddHandler(topRowChanged, value); }
			remove { Events.RemoveHandler(topRowChanged, value); }
		}
		[Category("Behavior"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,GridMenuItemClick")]
		public event GridMenuItemClickEventHandler GridMenuItemClick {
			add { Events.AddHandler(gridMenuItemClick, value); }
			remove { Events.RemoveHandler(gridMenuItemClick, value); }
		}
		[Category("Behavior"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,ShowGridMenu")]
		public event GridMenuEventHandler ShowGridMenu {
			add { Events.AddHandler(showGridMenu, value); }
			remove { Events.RemoveHandler(showGridMenu, value); }
		}
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,CalcRowHeight")]
		public event RowHeightEventHandler CalcRowHeight {
			add { Events.AddHandler(calcRowHeight, value); }
			remove { Events.RemoveHandler(calcRowHeight, value); }
		}
		[Category("Data"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,CustomSummaryCalculate")]
		public event CustomSummaryEventHandler CustomSummaryCalculate { 
			add { Events.AddHandler(customSummaryCalculate, value); }
			remove { Events.RemoveHandler(customSummaryCalculate, value); }
		}
		[Category("Data"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,CustomSummaryExists")]
		public event CustomSummaryExistEventHandler CustomSummaryExists { 
			add { Events.AddHandler(customSummaryExists, value); }
			remove { Events.RemoveHandler(customSummaryExists, value); }
		}
		[Category("Data"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,CalcPreviewText")]
		public event CalcPreviewTextEventHandler CalcPreviewText {
			add { Events.AddHandler(calcPreviewText, value); }
			remove { Events.RemoveHandler(calcPreviewText, value); }
		}		
		[DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,GroupRowExpanded"), Category("Behavior")]
		public event DevExpress.XtraGrid.Views.Base.RowEventHandler GroupRowExpanded	{ 
			add { Events.AddHandler(groupRowExpanded, value); }
			remove { Events.RemoveHandler(groupRowExpanded, value); }
		}
		[Category("Behavior"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,GroupRowCollapsed")]
		public event DevExpress.XtraGrid.Views.Base.RowEventHandler GroupRowCollapsed { 
			add { Events.AddHandler(groupRowCollapsed, value); }
			remove { Events.RemoveHandler(groupRowCollapsed, value); }
		}
		[Category("Behavior"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,GroupRowCollapsing")]
		public event DevExpress.XtraGrid.Views.Base.RowAllowEventHandler GroupRowCollapsing { 
			add { Events.AddHandler(groupRowCollapsing, value); }
			remove { Events.RemoveHandler(groupRowCollapsing, value); }
		}
		[Category("Behavior"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,GroupRowExpanding")]
		public event DevExpress.XtraGrid.Views.Base.RowAllowEventHandler GroupRowExpanding { 
			add { Events.AddHandler(groupRowExpanding, value); }
			remove { Events.RemoveHandler(groupRowExpanding, value); }
		}
		[Category("Customization"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,ShowCustomizationForm")]
		public event System.EventHandler ShowCustomizationForm {
			add { Events.AddHandler(showCustomizationForm, value); }
			remove { Events.RemoveHandler(showCustomizationForm, value); }
		}
		[Category("Customization"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,HideCustomizationForm")]
		public event System.EventHandler HideCustomizationForm {
			add { Events.AddHandler(hideCustomizationForm, value); }
			remove { Events.RemoveHandler(hideCustomizationForm, value); }
		}
		[Category("Sort"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,CustomColumnGroup")]
		public event DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler CustomColumnGroup {
			add { Events.AddHandler(customColumnGroup, value); }
			remove { Events.RemoveHandler(customColumnGroup, value); }
		}
		#region IDataControllerRelationSupport for interaction with DataController
		/// <summary>
		/// Passes the controller's relation name through the MasterRowGetRelationName event as the
		/// default value, so subscribers can rename a relation for this controller row and relation
		/// index.
		/// </summary>
		string IDataControllerRelationSupport.GetRelationName(string name, int controllerRow, int relationIndex) {
			return RaiseGetRelationName(new MasterRowGetRelationNameEventArgs(controllerRow, relationIndex, name)); 
		}
		/// <summary>
		/// Builds the caption for a detail tab. It takes the caption from the level's default view
		/// and prefers that view's ViewCaption when it is non-empty. The result then goes through
		/// the MasterRowGetRelationDisplayCaption event for a final override.
		/// </summary>
		string IDataControllerRelationSupport.GetRelationDisplayName(string displayName, int controllerRow, int relationIndex) {
			string caption = displayName;
			DevExpress.XtraGrid.Views.Base.BaseView view = null;
			// view starts as null, so GetLevelDefault runs on every call and sets caption through
			// its out parameter.
			if(view == null) view = GetLevelDefault(controllerRow, relationIndex, out caption);
			if(view != null && view.ViewCaption != "")
				caption = view.ViewCaption;
			return RaiseGetRelationDisplayCaption(new MasterRowGetRelationNameEventArgs(controllerRow, relationIndex, caption));
		}
		/// <summary>
		/// Reuses the isMasterRowEmptyEventArgs field. It loads row, relation index and the
		/// controller's own answer before raising, so a handler that does nothing leaves isEmpty as
		/// the result.
		/// </summary>
		bool IDataControllerRelationSupport.IsMasterRowEmpty(bool isEmpty, int controllerRow, int relationIndex) {
			isMasterRowEmptyEventArgs.rowHandle = controllerRow;
			isMasterRowEmptyEventArgs.relationIndex = relationIndex;
			isMasterRowEmptyEventArgs.isEmpty = isEmpty;
			RaiseMasterRowEmpty(isMasterRowEmptyEventArgs);
			return isMasterRowEmptyEventArgs.IsEmpty;
		}
		/// <summary>
		/// The detail list comes from GetChildDataView for this controller row and relation index.
		/// </summary>
		IList IDataControllerRelationSupport.GetDetailList(int controllerRow, int relationIndex) {
			return GetChildDataView(controllerRow, relationIndex); 
		}
		/// <summary>
		/// Builds event args only when MasterRowGetRelationCount has a subscriber. Example: the
		/// controller reports 2 relations and a handler sets RelationCount to 3, so 3 is returned.
		/// With no handler, 2 comes back unchanged.
		/// </summary>
		int IDataControllerRelationSupport.GetRelationCount(int relationCount, int controllerRow) {
			MasterRowGetRelationCountEventHandler handler = (MasterRowGetRelationCountEventHandler)Events[masterRowGetRelationCount];
			if(handler != null) {
				MasterRowGetRelationCountEventArgs e = new MasterRowGetRelationCountEventArgs(controllerRow, relationCount);
				handler(this, e);
				relationCount = e.RelationCount;
			}
			return relationCount;
		}
		#endregion
		/// <summary>
		/// Moves the visible window to a new first row. The index is clamped at zero first, so a
		/// request of -3 becomes 0. ViewInfo then renumbers its rows and the topRowIndex field is
		/// stored. The scroll bar update runs last, after both are done.
		/// </summary>
		protected override void VisualClientUpdateRowIndexes(int newTopRowIndex) {
			// While updates are locked nothing is changed, not even the stored top row index.
			if(IsLockUpdate) return;
			newTopRowIndex = Math.Max(0, newTopRowIndex);
			ViewInfo.UpdateRowIndexes(newTopRowIndex);
			topRowIndex = newTopRowIndex;
			VisualClientUpdateScrollBar();
		}
		/// <summary>
		/// A view other than the grid's DefaultView goes through VisualClientUpdateLayout, which
		/// also clears ViewInfo.IsReady. The default view, or a view with no GridControl, only
		/// marks its layout dirty.
		/// </summary>
		protected override void VisualClientUpdateRows() {
			if(IsLockUpdate) return;
			if(GridControl != null && GridControl.DefaultView != this) {
				VisualClientUpdateLayout();
				return;
			}
			SetLayoutDirty();
		}
		/// <summary>
		/// Does nothing without a ViewInfo or GridControl, even though VisualClientUpdateRows still
		/// marks the layout dirty when GridControl is null. The default view is only marked dirty.
		/// Any other view also has ViewInfo.IsReady cleared.
		/// </summary>
		protected override void VisualClientUpdateLayout() {
			if(IsLockUpdate || ViewInfo == null) return;
			if(GridControl == null) return;
			if(GridControl.DefaultView == this) {
				SetLayoutDirty();
				return;
			}
			SetLayoutDirty();
			ViewInfo.IsReady = false;
		}
		/// <summary>
		/// Scroll bars are refreshed directly instead of through the layout, unless updates are
		/// locked.
		/// </summary>
		protected override void VisualClientUpdateScrollBar() {
			if(IsLockUpdate) return;
			UpdateScrollBars();
		}
		/// <summary>
		/// Total summary changes touch only the footer. Its view info is marked dirty first and
		/// then only the footer area is invalidated, rather than the whole layout.
		/// </summary>
		protected override void VisualClientUpdateTotalSummary() {
			if(IsLockUpdate) return;
			ViewInfo.FooterInfo.SetDirty();
			InvalidateFooter();
		}
		/// <summary>
		/// Reports TopRowIndex, the value VisualClientUpdateRowIndexes stores after clamping.
		/// </summary>
		protected override int VisualClientTopRowIndex { get { return TopRowIndex; } }
		/// <summary>
		/// One more than the rows currently laid out: with 20 entries in RowsInfo the controller is
		/// told 21.
		/// </summary>
		protected override int VisualClientPageRowCount { get { return ViewInfo.RowsInfo.Count + 1; } }
		#region IDataControllerValidation
		Control IDataControllerValidationSupport.BoundControl { get { return GridControl; } }
		/// <summary>
		/// When the new item row sits at the top, the layout is rebuilt synchronously before focus
		/// moves to it. Editing begins only if FocusedRowHandle really became NewItemRow, because
		/// assigning it can leave focus elsewhere. InitNewRow is raised in either case.
		/// </summary>
		void IDataControllerValidationSupport.OnStartNewItemRow() {
			if(OptionsView.NewItemRowPosition == DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top) LayoutChangedSynchronized();
			FocusedRowHandle = DataController.NewItemRow;
			if(FocusedRowHandle == DataController.NewItemRow) DataController.BeginCurrentRowEdit();
			RaiseInitNewRow(new InitNewRowEventArgs(DataController.NewItemRow));
		}
		/// <summary>
		/// For a top new item row the layout is rebuilt. If focus is still on that row it moves to
		/// the last visible row. The new item row is then redrawn for every position.
		/// </summary>
		void IDataControllerValidationSupport.OnEndNewItemRow() {
			if(OptionsView.NewItemRowPosition == DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top) {
				LayoutChangedSynchronized();
				if(FocusedRowHandle == DataController.NewItemRow) MoveLastVisible();
			}
			RefreshRow(DataController.NewItemRow);
		}
		/// <summary>
		/// Nothing has to happen when the controller starts editing the current row.
		/// </summary>
		void IDataControllerValidationSupport.OnBeginCurrentRowEdit() {
		}
		/// <summary>
		/// Converts the controller's row handle and row object into RowObjectEventArgs for the
		/// RowUpdated event.
		/// </summary>
		void IDataControllerValidationSupport.OnCurrentRowUpdated(ControllerRowEventArgs e) {
			RaiseRowUpdated(new RowObjectEventArgs(e.RowHandle, e.Row));
		}
		/// <summary>
		/// Validation runs only for the focused row; any other row handle passes without raising
		/// ValidateRow. The handler starts from the controller's Valid flag and ErrorText. If it
		/// leaves Valid false, the WarningException carrying its ErrorText goes back to the
		/// DataController. Example: a handler sets Valid false and ErrorText "Required", so the
		/// controller receives a WarningException with "Required".
		/// </summary>
		void IDataControllerValidationSupport.OnValidatingCurrentRow(ValidateControllerRowEventArgs e) {
			if(e.RowHandle != FocusedRowHandle) return;
			ValidateRowEventArgs eventArgs = new ValidateRowEventArgs(FocusedRowHandle, e.Row);
			eventArgs.Valid = e.Valid;
			eventArgs.ErrorText = e.ErrorText;
			RaiseValidateRow(eventArgs);
			if(!eventArgs.Valid) throw new WarningException(eventArgs.ErrorText);
		}
		/// <summary>
		/// Row post failures are passed to the view's own OnPostRowException.
		/// </summary>
		void IDataControllerValidationSupport.OnPostRowException(ControllerRowExceptionEventArgs e) {
			OnPostRowException(e);
		}
		/// <summary>
		/// Cell post failures are not handled here; the controller's exception is thrown again to
		/// the caller.
		/// </summary>
		void IDataControllerValidationSupport.OnPostCellException(ControllerRowCellExceptionEventArgs e) {
			throw e.Exception;
		}
		/// <summary>
		/// Focus follows the controller's current row at all times. Scrolling the row into view
		/// waits until the view is initialized.
		/// </summary>
		void IDataControllerValidationSupport.OnCurrentControllerRowChanged() {
			FocusedRowHandle = DataController.CurrentControllerRow;
			if(!IsInitialized) return;
			MakeRowVisible(FocusedRowHandle, true);
		}
		#endregion
	}
}
