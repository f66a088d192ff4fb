using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galdalin.KnowledgeCoach.Interface;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using Galdalin.CommonLibrary.Tracing;
using System.Drawing;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{

   /// <summary>
   /// Marks every node it visits as selected; used with NodesIterator to select the whole tree.
   /// </summary>
   class SelectNodeOperation : TreeListOperation
   {
      public override void Execute(TreeListNode node)
      {
         node.Selected = true;
      }
   }

   public partial class TreeListDropdown : UserControl
   {
      #region Fields
      private RepositoryItemCheckEdit checkEdit;
      private List<string> selectedList;

      #endregion

      #region Events
      public event EditClosed onEditClosed;
      #endregion

      #region Propert Declaration

      /// <summary>
      /// Gets/Sets the DataSource Property
      /// </summary>
      public List<string> DataSource { get; set; }
      #endregion

      #region Constructor
      /// <summary>
      /// Initializes a new instance of the <see cref="TreeListDropdown"/> class.
      /// </summary>
      public TreeListDropdown()
      {
         InitializeComponent();
         // Set after InitializeComponent so it overrides the designer settings.
         this.treeList1.OptionsSelection.MultiSelect = true;
         // This editor is not bound to any column; it is used only to paint the "Select All" check
         // box in the header.
         this.checkEdit = (RepositoryItemCheckEdit)this.treeList1.RepositoryItems.Add("CheckEdit");
      }
      #endregion

      #region Events
      #region Check All
      /// <summary>
      /// Checks the all.
      /// </summary>
      public void CheckAll()
      {
         try
         {
            this.treeList1.CheckAll();
         }
         catch (Exception exception)
         {
            GaldalinTrace.WriteException(exception);
         }
      }
      /// <summary>
      /// Set the Edit Value Text.
      /// </summary>
      public void SetEditValueText()
      {
         try
         {
            bool hasChanges;
            lookUpEdit1.EditValue = UpdateEditValue(out hasChanges);
         }
         catch (Exception exception)
         {
            GaldalinTrace.WriteException(exception);
         }
      }
      /// <summary>
      /// Get the selected items into a List
      /// </summary>
      public List<string> GetSelectedList()
      {
         return selectedList;
      }
      /// <summary>
      /// Get the Selected Values.
      /// </summary>
      public String GetSelectedValues()
      {
         try
         {
            bool hasChanges;
            return UpdateEditValue(out hasChanges);
         }
         catch (Exception exception)
         {
            GaldalinTrace.WriteException(exception);
         }
         return string.Empty;
      }
      #endregion

      #region Data Bind
      /// <summary>
      /// Data Binds this instance.
      /// </summary>
      public void DataBind()
      {
         try
         {
            this.treeList1.BeginUnboundLoad();
            foreach (string row in DataSource)
            {
               CreateNode(row);
            }
            this.treeList1.EndUnboundLoad();
         }
         catch (Exception exception)
         {
            GaldalinTrace.WriteException(exception);
         }
      }
      #endregion

      #region Clear
      /// <summary>
      /// Clear Method.
      /// </summary>
      public void Clear()
      {
         try
         {
            this.treeList1.ClearNodes();
         }
         catch (Exception exception)
         {
            GaldalinTrace.WriteException(exception);
         }
      }
      #endregion

      #region Tree List Events
      /// <summary>
      /// Handles the MouseDown event of the treeList1 control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
      private void treeList1_MouseDown(object sender, MouseEventArgs e)
      {
         try
         {
            TreeList tree = (TreeList)sender;
            TreeListHitInfo hitInfo = tree.CalcHitInfo(e.Location);
            TreeListNode node = hitInfo.Node;

            // A click anywhere on a row toggles its check, except on the expand button. This is
            // the only way a node gets checked by mouse, because BeforeCheckNode blocks the
            // built-in toggle.
            if (hitInfo.HitInfoType != HitInfoType.Button && node != null)
            {
               node.Checked = !node.Checked;
            }

            // Repaints the header so the "Select All" box follows the new row state.
            tree.InvalidateColumnHeader(colName);
         }
         catch (Exception exception)
         {
            GaldalinTrace.WriteException(exception);
         }
      }
      /// <summary>
      /// Handles the Closed event of the lookUpEdit1 control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ClosedEventArgs"/> instance containing the event data.</param>
      private void lookUpEdit1_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
      {
         try
         {
            bool hasChanges;
            // Rebuilds the display text and selectedList when the popup closes, then reports
            // whether the set of checked entries differs from the last time.
            lookUpEdit1.EditValue = UpdateEditValue(out hasChanges);

            if (onEditClosed != null)
            {
               onEditClosed(hasChanges);
            }
         }
         catch (Exception exception)
         {
            GaldalinTrace.WriteException(exception);
         }
      }
      /// <summary>
      /// Handles the BeforeCheckNode event of the treeList1 control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="DevExpress.XtraTreeList.CheckNodeEventArgs"/> instance containing the event data.</param>
      private void treeList1_BeforeCheckNode(object sender, CheckNodeEventArgs e)
      {
         try
         {
            // Cancels the tree's own check box toggle so that a click on the box does not toggle
            // twice together with MouseDown.
            e.CanCheck = false;
         }
         catch (Exception exception)
         {
            GaldalinTrace.WriteException(exception);
         }
      }
      #endregion
      #endregion

      #region Tree List Helpers

      #region Data & Node Creation
      /// <summary>
      /// Updates the edit value.
      /// </summary>
      private string UpdateEditValue(out bool hasChanges)
      {
         try
         {
            StringBuilder result = new StringBuilder();

            // Keeps the previous selection so the new one can be compared against it; selectedList
            // is replaced, never changed in place.
            List<string> oldList = selectedList;
            selectedList = new List<string>();
            hasChanges = false;

            for (int i = 0; i < this.treeList1.Nodes.Count; i++)
            {
               if (this.treeList1.Nodes[i].Checked)
               {
                  string s = this.treeList1.Nodes[i].GetDisplayText(0);
                  if (result.Length > 0)
                  {
                     result.Append(", ");
                  }
                  result.Append(s);

                  selectedList.Add(s);
               }
            }

            // Compares the lists as sets in both directions, so order and duplicates do not count
            // as changes. For example, {A, B} against {B, A} gives no change, and {A} against {A,
            // B} gives a change.
            if (oldList != null)
            {
               List<string> deletedFromList = oldList.Except(selectedList).ToList();
               List<string> addedToList = selectedList.Except(oldList).ToList();

               if (deletedFromList.Count() != 0 || addedToList.Count() != 0)
               {
                  hasChanges = true;
               }
            }
            else
            {
               // The first call has nothing to compare with, so it always reports a change, even
               // when nothing is checked.
               hasChanges = true;
            }

            // Shows "All" when every top-level node is checked. With no nodes at all, 0 == 0 also
            // gives "All".
            return selectedList.Count == this.treeList1.Nodes.Count ? "All" : result.ToString();
         }
         catch (Exception exception)
         {
            GaldalinTrace.WriteException(exception);
         }

         // On failure, no change is reported and the text is empty. selectedList may then be left
         // partly filled.
         hasChanges = false;
         return string.Empty;
      }


      /// <summary>
      /// Creates the node.
      /// </summary>
      /// <param name="row">The row.</param>
      private void CreateNode(string row)
      {
         try
         {
            // Each string becomes one root node; its single value fills the first column,
            // Description.
            this.treeList1.AppendNode
                   (new object[] { row }, null);
         }
         catch (Exception exception)
         {
            GaldalinTrace.WriteException(exception);
         }
      }
      #endregion

      #region Check Boxes
      /// <summary>
      ///Draws the Check Box Method
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="DevExpress.XtraTreeList.CustomDrawColumnHeaderEventArgs"/> instance containing the event data.</param>
      private void treeList1_CustomDrawColumnHeader(object sender, CustomDrawColumnHeaderEventArgs e)
      {
         try
         {
            if (e.Column != null && e.Column.VisibleIndex == 0)
            {
               // The header check box is a 12x12 square near the left edge of the first column.
               // MouseUp tests a box at Left + 3, not Left + 1, so its hit area is 2 pixels to the
               // right of the drawn box.
               Rectangle bounds = new Rectangle(e.Bounds.Left + 1, e.Bounds.Top + 3, 12, 12);
               ColumnInfo ci = (ColumnInfo)e.ObjectArgs;
               // Moves the caption 15 pixels to the right so the "Select All" text does not
               // overlap the drawn box.
               if (ci.CaptionRect.Left < 15)
               {
                  ci.CaptionRect = new Rectangle(new Point(ci.CaptionRect.Left + 15, ci.CaptionRect.Top), ci.CaptionRect.Size);
               }
               e.Painter.DrawObject(ci);
               // e.Handled stops the default header painting, so the box and caption drawn here
               // are the only ones shown.
               DrawCheckBox(e.Graphics, this.checkEdit, bounds, IsAllSelected((sender as TreeList).Nodes));
               e.Handled = true;
            }
         }
         catch (Exception exception)
         {
            GaldalinTrace.WriteException(exception);
         }
      }

      /// <summary>
      /// Determines whether [is all selected] [the specified nodes].
      /// </summary>
      /// <param name="nodes">The nodes.</param>
      /// <returns><c>true</c> if [is all selected] [the specified nodes]; otherwise, <c>false</c>.</returns>
      private bool IsAllSelected(TreeListNodes nodes)
      {
         try
         {
            // Walks the tree recursively: one unchecked node at any depth makes the result false.
            // An empty tree counts as all selected.
            foreach (TreeListNode node in nodes)
            {
               if (node.Checked == false)
               {
                  return false;
               }
               if (IsAllSelected(node.Nodes) == false)
               {
                  return false;
               }
            }

            return true;
         }
         catch (Exception exception)
         {
            GaldalinTrace.WriteException(exception);
         }
         return false;
      }

      /// <summary>
      /// Handles the MouseUp event of the treeList1 control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
      private void treeList1_MouseUp(object sender, MouseEventArgs e)
      {
         try
         {
            var treeList = sender as TreeList;
            Point p = new Point(e.X, e.Y);
            var hi = treeList.CalcHitInfo(p);
            // Any column header click inside the 12x12 box toggles all rows. Only column 0 draws
            // the box, so other columns rely on hi.Column being the first column.
            if (hi.Column != null)
            {
               ColumnInfo ci = treeList.ViewInfo.ColumnsInfo[hi.Column];
               Rectangle rect1 = new Rectangle(ci.Bounds.Left + 3, ci.Bounds.Top + 3, 12, 12);
               if (rect1.Contains(p))
               {
                  EmbeddedCheckBoxChecked(treeList);
               }
            }
         }
         catch (Exception exception)
         {
            GaldalinTrace.WriteException(exception);
         }
      }

      /// <summary>
      /// Embeddeds the check box checked.
      /// </summary>
      /// <param name="tree">The tree.</param>
      private void EmbeddedCheckBoxChecked(TreeList tree)
      {
         try
         {
            // Works like a tri-state toggle: if every node is checked it clears them all,
            // otherwise (none or some checked) it checks them all.
            if (IsAllSelected(tree.Nodes) == true)
            {
               tree.UncheckAll();
            }
            else
            {
               tree.CheckAll();
            }
         }
         catch (Exception exception)
         {
            GaldalinTrace.WriteException(exception);
         }
      }

      /// <summary>
      /// Selects all.
      /// </summary>
      /// <param name="tree">The tree.</param>
      private void SelectAll(TreeList tree)
      {
         // This changes row selection, not check state. BeginUpdate and EndUpdate batch the
         // repaint so it happens once for the whole tree.
         try
         {
            tree.BeginUpdate();
            tree.NodesIterator.DoOperation(new SelectNodeOperation());
            tree.EndUpdate();
         }
         catch (Exception exception)
         {
            GaldalinTrace.WriteException(exception);
         }
      }
      #endregion

      #endregion

      #region Mouse Enter
      /// <summary>
      /// Handles the MouseEnter event of the lookUpEdit1 control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
      private void lookUpEdit1_MouseEnter(object sender, EventArgs e)
      {
         try
         {
            // Keeps the control, the popup and the tree as wide as the editor, so the drop-down
            // matches the editor's width when it opens.
            this.Width = this.lookUpEdit1.Width;
            this.popupContainerControl1.Width = this.lookUpEdit1.Width;
            this.treeList1.Width = this.lookUpEdit1.Width;
         }
         catch (Exception exception)
         {
            GaldalinTrace.WriteException(exception);
         }
      }
      #endregion
   }
}
