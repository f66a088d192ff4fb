/*
 * Lets a user move tree nodes by pressing the mouse on a node's image or text and dropping it onto
 * another node's image or text. A press records which node is being moved and where it was
 * grabbed, shows a semi-transparent copy of the node in an adorner, and then runs a blocking drag
 * loop. While the loop runs, drag events move that copy by the mouse offset and mark targets that
 * are not allowed. A drop moves the node under its new parent and raises Moved. The fields below
 * hold the state of one drag, from press to drop.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Documents;
using Melrilix.Galdalin.ResourceLibrary;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Tree that moves GALDALINTreeViewImageItem nodes by dragging them onto another node, showing a
    /// faded copy of the dragged header under the mouse.
    /// </summary>
    public class GALDALINTreeViewDragAndDrop : TreeView
    {
        /// <summary>
        /// Adorner layer above the pressed node. RemoveAdorner clears the adorner only when both
        /// this field and _adorner are set.
        /// </summary>
        private AdornerLayer _layer;
        /// <summary>
        /// Node pressed last. It stays set after the drag so UpdatePosition can measure against it,
        /// and it is reset at every new press.
        /// </summary>
        private GALDALINTreeViewImageItem _moveItem;
        private DragAndDropAdorner _adorner;
        /// <summary>
        /// Mouse position inside _moveItem at press time. It is subtracted from later positions so
        /// the ghost keeps the same grab offset.
        /// </summary>
        private Point _initialPoint;

        public GALDALINTreeViewDragAndDrop() { }

        //to notify user when item is dragged and dropped successfully
        public event EventHandler Moved;

        //to notify user when node in treeview is left clicked with mouse
        public event EventHandler Click;

        /// <summary>
        /// Highlights the newly selected node and clears the old highlight. Both casts assume the
        /// header is the DockPanel that the item builds for itself.
        /// </summary>
        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            GALDALINTreeViewImageItem oldItem = e.OldValue as GALDALINTreeViewImageItem;
            GALDALINTreeViewImageItem newItem = e.NewValue as GALDALINTreeViewImageItem;

            if (oldItem != null)
            {
                (oldItem.Header as DockPanel).Background = Brushes.Transparent;
            }

            if (newItem != null)
            {
                (newItem.Header as DockPanel).Background = new LinearGradientBrush(Colors.AliceBlue, Colors.CornflowerBlue, 0);
            }

            base.OnSelectedItemChanged(e);
        }

        /// <summary>
        /// Refuses a drop target by setting Effects to None; allowed targets keep the effects the
        /// drag source offered. Targets are found through the Image or TextBox inside a node
        /// header, so drags over empty tree space are left unchanged.
        /// </summary>
        private void ChangeDragEffects(DragEventArgs e)
        {
            Image image = e.Source as Image;
            TextBox textBox = e.Source as TextBox;

            GALDALINTreeViewImageItem dropItem = e.Data.GetData(typeof(GALDALINTreeViewImageItem)) as GALDALINTreeViewImageItem;

            if (image == null && textBox == null)
            {
                return;
            }

            GALDALINTreeViewImageItem destinationItem;

            if (image != null)
            {
                destinationItem = (image.Parent as DockPanel).Parent as GALDALINTreeViewImageItem;
            }
            else
            {
                destinationItem = (textBox.Parent as DockPanel).Parent as GALDALINTreeViewImageItem;
            }

            // Refused targets: the node itself, any node inside the dragged subtree (moving a
            // folder into its own child would make a cycle), any target while the dragged node
            // sits directly under the TreeView, and the node's current parent, where a move would
            // change nothing.
            if (destinationItem == dropItem || destinationItem.IsDescendantOf(dropItem) || ((dropItem.Parent as TreeView) != null) || dropItem.Parent == destinationItem)
            {
                e.Effects = DragDropEffects.None;
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            // The position is updated first, so the ghost follows the mouse even over targets that
            // are then refused.
            UpdatePosition(e);
            ChangeDragEffects(e);
            base.OnDragEnter(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            UpdatePosition(e);
            ChangeDragEffects(e);
            base.OnDragOver(e);
        }

        /// <summary>
        /// Hides the ghost instead of removing it; UpdatePosition makes it visible again when the
        /// mouse comes back in.
        /// </summary>
        protected override void OnDragLeave(DragEventArgs e)
        {
            if (_adorner != null)
            {
                _adorner.Visibility = Visibility.Hidden;
            }

            e.Effects = DragDropEffects.Copy | DragDropEffects.Move;
        }

        protected override void OnDrop(DragEventArgs e)
        {
            Image image = e.Source as Image;
            TextBox textBox = e.Source as TextBox;

            // Removed before any check, so the ghost disappears whether the drop is accepted or
            // rejected.
            RemoveAdorner();

            GALDALINTreeViewImageItem dropItem = e.Data.GetData(typeof(GALDALINTreeViewImageItem)) as GALDALINTreeViewImageItem;

            if (image == null && textBox == null)
            {
                return;
            }

            GALDALINTreeViewImageItem destinationItem;

            if (image != null)
            {
                destinationItem = (image.Parent as DockPanel).Parent as GALDALINTreeViewImageItem;
            }
            else
            {
                destinationItem = (textBox.Parent as DockPanel).Parent as GALDALINTreeViewImageItem;
            }

            // The same rules as in ChangeDragEffects, repeated here so a refused target leaves the
            // tree untouched.
            if (destinationItem == dropItem || destinationItem.IsDescendantOf(dropItem) || ((dropItem.Parent as TreeView) != null) || dropItem.Parent == destinationItem)
            {
                return;
            }

            // A destination child whose name matches ignoring case blocks the move and shows an
            // error; for example, dropping "Reports" onto a node that already holds "reports".
            if (CheckName(destinationItem, dropItem))
            {
                
                string message = CommonMessages.GaldalinCustom179;

                string caption = CommonMessages.GaldalinCustom182;

                MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);

                return;
            }

            //remove item from its source item collection
            if (dropItem.Parent is GALDALINTreeViewImageItem)
            {
                if (destinationItem != dropItem)
                {
                    (dropItem.Parent as GALDALINTreeViewImageItem).Items.Remove(dropItem);
                }
            }
            else
            {
                // Reached when the dragged node's parent is not an image item; removal is then
                // tried on the destination's own children.
                destinationItem.Items.Remove(dropItem);
            }

            //insert item to destination item
            if (destinationItem != dropItem)
            {
                // Index 0 puts the moved node first among the destination's children. Expanding
                // the destination makes the node visible so it can be focused and selected.
                destinationItem.Items.Insert(0, dropItem);

                destinationItem.IsExpanded = true;
            }

            dropItem.Focus();
            
            dropItem.IsSelected = true;
            
            // Moved is raised last, with the moved node as sender and null event data.
            OnDragDropSuccess(dropItem);
            
            base.OnDrop(e);
        }

        /// <summary>
        /// Function to check whether the destination already holds an item with the same name
        /// </summary>
        /// <param name="_destinationItem"></param>
        /// <param name="_dropItem"></param>
        /// <returns></returns>
        private bool CheckName(GALDALINTreeViewImageItem _destinationItem, GALDALINTreeViewImageItem _dropItem)
        {
            // Compares against direct children only, so a deeper node with the same name does not
            // block the move.
            foreach (GALDALINTreeViewImageItem item in _destinationItem.Items)
            {
                if (item.Text.Equals(_dropItem.Text, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                } 
            }

            return false;
        }

        /// <summary>
        /// on drag and drop success
        /// </summary>
        /// <param name="_item"></param>
        private void OnDragDropSuccess(GALDALINTreeViewImageItem _item)
        {
            if (Moved != null)
            {
                Moved.Invoke(_item, null);
            }
        }

        /// <summary>
        /// Starts a drag when the press lands on a node's image or text. The order matters: the
        /// state of any earlier drag is cleared, the node is selected and its grab offset stored,
        /// and then the ghost is added to the adorner layer before the drag loop starts.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            DependencyObject element = InputHitTest(e.GetPosition(this)) as DependencyObject;

            _moveItem = null;

            RemoveAdorner();

            // InputHitTest picks the branch, but the node is then found from e.Source. Both paths
            // expect the Image or TextBox to sit directly in the header DockPanel.
            if (element is Image)
            {
                Image image = e.Source as Image;

                _moveItem = (image.Parent as DockPanel).Parent as GALDALINTreeViewImageItem;
            }
            else
            {
                TextBox textBox = e.Source as TextBox;

                if (textBox != null)
                {
                    _moveItem = (textBox.Parent as DockPanel).Parent as GALDALINTreeViewImageItem;
                }
            }

            if (_moveItem != null)
            {
                _initialPoint = e.MouseDevice.GetPosition(_moveItem);

                if (_moveItem.HasItems)
                {
                    _moveItem.IsExpanded = true;
                }

                _moveItem.IsSelected = true;

                //if already one treeviewitem is in editable mode then dont allow drag and drop so that
                //user will be able to change the text of treeviewitem. otherwise this level wont be editable

                if (_moveItem.IsTextBoxEnabled || (SelectedItem as GALDALINTreeViewImageItem).IsTextBoxEnabled)
                {
                    // A press while a node is being edited returns before any drag starts and
                    // leaves the event unhandled, so the TextBox being edited can still get it.
                    return;
                }

                _moveItem.Focus();

                // A separate copy with a different background is painted into the brush, so the
                // ghost looks different from the real node, which stays in place.
                GALDALINTreeViewImageItem dragItem = new GALDALINTreeViewImageItem(_moveItem);

                (dragItem.Header as DockPanel).Background = new LinearGradientBrush(Colors.AliceBlue, Colors.LightSkyBlue, 0);

                _layer = AdornerLayer.GetAdornerLayer(_moveItem);

                VisualBrush brush = new VisualBrush(dragItem);

                // Sized from the header's rendered size; the adorner adds 5 to that width.
                _adorner = new DragAndDropAdorner(_moveItem, (_moveItem.Header as DockPanel).RenderSize, brush);
                _adorner.Opacity = 0.8;

                // The starting offset equals the grab point, so the ghost is shifted by that
                // amount until the first drag event moves it.
                _adorner.SetPosition(_initialPoint.X, _initialPoint.Y);

                _layer.Add(_adorner);

                // DoDragDrop blocks until the drop or a cancel, so the lines after it run once the
                // drag is over. Click is raised whether or not a move happened.
                DragDrop.DoDragDrop(this, _moveItem, DragDropEffects.Copy | DragDropEffects.Move);

                RemoveAdorner();

                if (Click != null)
                {
                    Click.Invoke(_moveItem, null);
                }

                // Marked handled so later handlers of this preview press see it as consumed.
                e.Handled = true;
            }

            base.OnMouseLeftButtonDown(e);
        }

        /// <summary>
        /// method to update position of the adorner
        /// </summary>
        /// <param name="e"></param>
        private void UpdatePosition(DragEventArgs e)
        {
            if (_moveItem != null)
            {
                // Offset from the grab point: a node grabbed at (10, 5) with the mouse now at (40,
                // 25) inside it gives Left 30 and Top 20, so the ghost moves with the mouse.
                Point dragPosition = e.GetPosition(_moveItem);

                double newLeft = dragPosition.X - _initialPoint.X;
                double newTop = dragPosition.Y - _initialPoint.Y;

                if (_adorner != null)
                {
                    _adorner.Visibility = Visibility.Visible;
                    _adorner.SetPosition(newLeft, newTop);
                }
            }
        }

        /// <summary>
        /// remove the adorned
        /// </summary>
        private void RemoveAdorner()
        {
            // Setting _adorner to null makes repeat calls do nothing; _layer is kept and replaced
            // on the next press.
            if (_layer != null && _adorner != null)
            {
                _layer.Remove(_adorner);
                _adorner = null;
            }
        }
    }
}
