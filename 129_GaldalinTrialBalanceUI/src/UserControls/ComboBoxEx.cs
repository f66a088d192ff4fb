/*
 * Wraps a standard combo box so that listeners can veto a selection and hear about it only when
 * the index really moves. OnSelectedIndexChanged compares the new index with previousSelectedIndex
 * under a semaphore, raises the cancellable SelectedIndexChanging event, and rolls back on cancel.
 * It then raises the shadowing SelectedIndexChanged event only if the index still differs. A
 * single ToolTip instance is shared by hover and owner-draw handling to show full item text, is
 * hidden when the list closes, and is disposed with the control.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.UI.UserControls
{
    /// <summary>
    /// Combo box that raises a cancellable SelectedIndexChanging event before the selection changes,
    /// raises SelectedIndexChanged only when the selected index really changes, and can show a tooltip
    /// with the whole item text.
    /// </summary>
    internal class ComboBoxEx : ComboBox
    {
        /// <summary>
        /// Named with a new GUID and a count of one, so each control instance gets its own
        /// semaphore held while the selection logic runs.
        /// </summary>
        private readonly SemaphoreHelper indexChangedSemaphore;
        private readonly System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// Last index accepted and reported; -1 means no selection. It is both the comparison
        /// baseline and the rollback target on cancel.
        /// </summary>
        private int previousSelectedIndex;
        private bool showToolTip;
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Occurs before the value of the SelectedIndex property changes.")]
        public event System.ComponentModel.CancelEventHandler SelectedIndexChanging;
        /// <summary>
        /// Hides the base event, so only subscribers holding a ComboBoxEx reference get the
        /// filtered notification. Code holding a plain ComboBox reference still sees every base
        /// change.
        /// </summary>
        public new event EventHandler SelectedIndexChanged;

        #region Public properties

        /// <summary>
        /// Gets or sets a boolean indicating if the control should show a tooltip displaying the whole
        /// item text when drop down items are highlighted.
        /// </summary>
        public bool ShowToolTip
        {
            get { return showToolTip; }
            set { showToolTip = value; }
        }

        #endregion

        #region Constructors and destructor

        public ComboBoxEx()
            : base()
        {
            indexChangedSemaphore = new SemaphoreHelper(Guid.NewGuid().ToString(), 1);
            previousSelectedIndex = -1;
            toolTip = new System.Windows.Forms.ToolTip();
            // A zero delay makes the tip appear as soon as Show is called.
            toolTip.InitialDelay = 0;
            ShowToolTip = false;
        }

        #endregion

        #region Event-related methods

        protected override void OnDataSourceChanged(EventArgs e)
        {
            base.OnDataSourceChanged(e);
            // Reset the previous selected index when the data source changes
            previousSelectedIndex = -1;
            // After the reset, previousSelectedIndex is already -1, so any change event caused by
            // this set finds no difference and raises nothing.
            this.SelectedIndex = -1;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // The block runs only when WaitOne returns true, and finally always releases the
            // semaphore.
            if (indexChangedSemaphore.WaitOne())
            {
                try
                {
                    /* Invoke the SelectedIndexChanged event if it is not cancelled */
                    if (SelectedIndexChanging != null)
                    {
                        if (this.SelectedIndex != previousSelectedIndex)
                        {
                            System.ComponentModel.CancelEventArgs ev = new System.ComponentModel.CancelEventArgs();
                            SelectedIndexChanging(this, ev);
                            if (ev.Cancel)
                            {
                                // Example: with previous 2, the user picks 5 and a handler
                                // cancels. The index returns to 2, the check below sees 2 == 2,
                                // and SelectedIndexChanged is not raised.
                                this.SelectedIndex = previousSelectedIndex;
                            }
                        }
                    }
                    // The check is repeated because a cancel may have restored the index. The
                    // baseline is updated before notifying, so handlers see the accepted index as
                    // current.
                    if (this.SelectedIndex != previousSelectedIndex)
                    {
                        previousSelectedIndex = this.SelectedIndex;
                        if (SelectedIndexChanged != null)
                        {
                            SelectedIndexChanged(this, new EventArgs());
                        }
                    }
                }
                catch (Exception ex)
                {
                    int lineNumber = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                }
                finally
                {
                    indexChangedSemaphore.Release();
                }
            }
        }
        
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            // Index 0 is treated like no selection here, so the first item never shows a hover
            // tip.
            if (this.SelectedIndex == 0 || this.SelectedIndex == -1)
            {
                toolTip.Active = false;
                return;
            }
            string text = GetItemText(Items[this.SelectedIndex]);
            if (ShowToolTip)
            {
                toolTip.Active = true;
                toolTip.Show(text, this);
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            // The bounds check skips draw calls for the empty edit area (-1) or stale indexes.
            if (e.Index < 0 || !(e.Index < Items.Count))
                return;
            string text = GetItemText(Items[e.Index]);
            e.DrawBackground();
            using (SolidBrush brush = new SolidBrush(e.ForeColor))
            {
                // The item text is drawn manually; this only runs when the control is owner-drawn.
                e.Graphics.DrawString(text, e.Font, brush, e.Bounds);
            }
            if (ShowToolTip)
            {
                if (DroppedDown)
                {
                    if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                    {
                        // Measured with the control font; the tip appears only for text at least
                        // as wide as the drop-down, placed 15 pixels in from the item's left edge,
                        // just below it.
                        if (e.Graphics.MeasureString(text, this.Font).Width >= DropDownWidth)
                        {
                            toolTip.Active = true;
                            toolTip.Show(text, this, e.Bounds.Left + 15, e.Bounds.Bottom);
                        }
                        else
                        {
                            toolTip.Active = false;
                        }
                    }
                }
            }
            e.DrawFocusRectangle();
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            toolTip.Hide(this);
            base.OnDropDownClosed(e);
        }

        #endregion

        #region Others

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
