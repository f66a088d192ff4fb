/*
 * Lets a user edit txtDesc's text in a second box, txtInput, shown in a popup placed on txtDesc,
 * and then either keeps or discards the edit. Typing or double-clicking in txtDesc records the
 * caret and text, copies them into txtInput, moves grdSpellCheck into a fresh container that
 * becomes the popup's child, and gives txtInput focus. Save copies txtInput's text back to
 * txtDesc, and Cancel restores the text snapshot taken when the popup opened. The Isopend flag is
 * shared by all of these and stops the popup from reopening while it is already open. Handlers are
 * wired through CustomWeakEventManager by event name, and mouse-downs or resizes on the parent
 * window close the popup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using MELRILIX.CommonUIFramework.WeakEvents;
namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Interaction logic for AutoExpandTextBox.xaml
    /// </summary>
    public partial class AutoExpandTextBox : UserControl, IDisposable
    {
        #region Private Fields
        /// <summary>
        /// Set false each time the popup opens and true by Save.
        /// </summary>
        private bool isSaveClicked;
        /// <summary>
        /// Wrapper whose content is spellGrid; InitializeAdorner rebuilds it on every open and
        /// makes it the popup's child.
        /// </summary>
        private UserControl ucspellcheckerControl;
        private Grid spellGrid;
        /// <summary>
        /// True from ExpandSpellCheckControl until Save, Cancel or CloseAdornerOnDemand; while
        /// true, further keys or double-clicks do not re-snapshot or reload txtInput.
        /// </summary>
        private bool Isopend;
        private bool needToCloseAdorner;
        private Popup _autopopup;
        /// <summary>
        /// Last caret offset read from txtDesc; txtDesc_TextChanged compares against it, and
        /// ExpandSpellCheckControl places txtInput's caret at it.
        /// </summary>
        private int caretIndex;
        private bool disposed = false;
        #endregion
        #region Public Elements
        // Event to detect text change to update error on UI
        public event System.EventHandler OnDescTextChanged;

        /// <summary>
        /// Write-only; it sizes the display box txtDesc.
        /// </summary>
        public double TextBoxWidth
        {
            set
            {
                txtDesc.Width = value;
            }
        }

        /// <summary>
        /// Sets borderMain and recTextBox to the same width so they stay aligned.
        /// </summary>
        public double SpellControlWidth
        {
            set
            {
                borderMain.Width = value;
                recTextBox.Width = value;
            }
        }

        public string TextBoxValue
        {
            get
            {
                return txtDesc.Text;
            }
            set
            {
                txtDesc.Text = value;
            }
        }
        /// <summary>
        /// Snapshot of txtDesc's text taken when the popup opens; Cancel writes it back.
        /// </summary>
        private string previousText = string.Empty;

        /// <summary>
        /// Gets or sets a value indicating whether the Enter key is treated as Tab.
        /// </summary>
        /// <value>
        /// <c>true</c> if the Enter key is treated as Tab; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnterKeyAsTabApplicable
        {
            get
            { return isEnterKeyAsTabApplicable; }
            set
            {
                isEnterKeyAsTabApplicable = value;
                // Swaps btnAutoSave's CommandName between two fixed values according to the flag.
                if (value)
                {
                    this.btnAutoSave.CommandName = "Save";
                }
                else
                {
                    this.btnAutoSave.CommandName = "S_ave";
                }
            }
        }
        #endregion

        #region private fields
        private bool isEnterKeyAsTabApplicable = false;
        #endregion
        #region Public Methods
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoExpandTextBox"/> class.
        /// </summary>
        public AutoExpandTextBox()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because the named elements it subscribes to are
            // only created there.
            AttachEvents();
        }

        private void txtDesc_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The subscriber is notified of every change, including those written by Save, Cancel
            // and the trim on focus, before the caret test below.
            if (OnDescTextChanged != null)
            {
                OnDescTextChanged.Invoke(sender, e);
            }
            // Opens the popup only when the caret has moved since the last recorded offset. For
            // example, a recorded 5 and a current 6 records 6 and opens; a current 5 returns here.
            if (this.caretIndex == txtDesc.CaretIndex)
            {
                return;
            }
            this.caretIndex = txtDesc.CaretIndex;
            this.ExpandSpellCheckControl();
        }
        /// <summary>
        /// Shortcut handling inside the popup editor: Tab and Ctrl+S save, Alt+V saves unless
        /// IsEnterKeyAsTabApplicable is set, Escape cancels, and Alt+P shows suggestions.
        /// </summary>
        private void txtInput_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                Save();
                e.Handled = true;
                return;
            }
            // Only the inner Alt+V test can save here, because it requires SystemKey V; Ctrl+S is
            // taken by the next block.
            if ((Keyboard.Modifiers == ModifierKeys.Alt) || (e.SystemKey == Key.S && Keyboard.Modifiers == ModifierKeys.Control))
            {
                // shortcut to handle save with combination of ALT+V and Ctrl +VS
                if (e.SystemKey == Key.V && !this.IsEnterKeyAsTabApplicable)
                {
                    Save();
                    // After a shortcut save, txtDesc's caret goes to the start rather than
                    // mirroring txtInput.
                    this.txtDesc.CaretIndex = 0;
                    e.Handled = true;
                    return;
                }
            }
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.S)
            {
                Save();
                this.txtDesc.CaretIndex = 0;
                e.Handled = true;
                return;
            }
            if (e.Key == Key.Escape)
            {
                Cancel();
                // Cancel has already restored previousText; the caret is then mirrored from
                // txtInput.
                this.txtDesc.CaretIndex = this.txtInput.CaretIndex;
                e.Handled = true;
                return;
            }

            if ((e.SystemKey == Key.P) && (Keyboard.Modifiers == ModifierKeys.Alt))
            {
                AutoSpellCheck();
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Focus moving to one of the popup's own buttons or to the suggestion list, matched by
        /// element Name, keeps the popup open. Focus going anywhere else closes it and returns
        /// focus to txtDesc.
        /// </summary>
        private void txtInput_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (e.NewFocus != null && (((FrameworkElement)e.NewFocus).Name.Equals("btnAutoSpellCheck") || ((FrameworkElement)e.NewFocus).Name.Equals("btnAutoSave") || ((FrameworkElement)e.NewFocus).Name.Equals("btnAutoCancel") || ((FrameworkElement)e.NewFocus).Name.Equals("lstSuggestion")))
            {
                needToCloseAdorner = false;
                return;
            }
            needToCloseAdorner = true;
            CloseAdornerOnDemand();
            txtDesc.Focus();
        }
        private void txtInput_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// Keys typed into txtDesc. Tab closes the popup without saving and Escape restores the
        /// snapshot while the popup is open. Any other key except Shift opens the popup.
        /// </summary>
        private void txtDesc_KeyDown(object sender, KeyEventArgs e)
        {

            // Tab closes the popup without copying txtInput's text, then passes the key to the
            // control's base handling.
            if (e.Key == Key.Tab)
            {
                CloseAdornerOnDemand();
                base.OnKeyDown(e);
                Isopend = false;
                return;
            }
            if (e.Key == Key.Escape)
            {
                if (this.Isopend)
                {
                    Cancel();
                }
                e.Handled = true;
                txtDesc.Focus();
                return;
            }
            // When enter-key traversal is enabled on txtDesc, every key other than Tab and Escape
            // closes the popup instead of opening it.
            if (MELRILIX.CommonUIFramework.Controls.EnterKeyTraversal.GetIsEnabled(txtDesc))
            {
                CloseAdornerOnDemand();
                base.OnKeyDown(e);
                Isopend = false;
                return;
            }
            // Records the caret before opening so txtInput starts at the same offset; a lone Shift
            // press does not open the popup.
            this.caretIndex = txtDesc.CaretIndex;
            if (e.Key != Key.LeftShift && e.Key != Key.RightShift)
            {
                this.ExpandSpellCheckControl();
            }
        }


        private void AutoExpandTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Trims surrounding whitespace and selects all text whenever the control gets focus;
            // the trim can raise TextChanged and notify subscribers.
            this.txtDesc.Text = this.txtDesc.Text.Trim();
            this.txtDesc.SelectionStart = 0;
            this.txtDesc.SelectionLength = this.txtDesc.Text.Length;
        }

        private void btnAutoCancel_Click(object sender, RoutedEventArgs e)
        {
            Cancel();
            this.txtDesc.CaretIndex = txtInput.CaretIndex;
        }

        private void btnAutoSave_Click(object sender, RoutedEventArgs e)
        {
            Save();
            // With IsEnterKeyAsTabApplicable set, the caret goes to the start; otherwise it takes
            // txtInput's offset.
            if (this.IsEnterKeyAsTabApplicable)
            {
                this.txtDesc.CaretIndex = 0;
            }
            else
            {
                this.txtDesc.CaretIndex = txtInput.CaretIndex;
            }
        }

        private void btnAutoSpellCheck_Click(object sender, RoutedEventArgs e)
        {
            AutoSpellCheck();
        }

        private void txtInput_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void textParentWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CloseAdornerOnDemand();
        }

        private void textParentWindow_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            CloseAdornerOnDemand();
        }

        /// <summary>
        /// The attach events.
        /// </summary>
        private void AttachEvents()
        {
            // Subscriptions are made by event-name string through the weak manager, so each string
            // must match an event on the given element type.
            CustomWeakEventManager<Button, RoutedEventArgs>.AddHandler(btnAutoSpellCheck, "Click", new EventHandler<RoutedEventArgs>(this.btnAutoSpellCheck_Click));
            CustomWeakEventManager<Button, RoutedEventArgs>.AddHandler(btnAutoSave, "Click", new EventHandler<RoutedEventArgs>(this.btnAutoSave_Click));
            CustomWeakEventManager<Button, RoutedEventArgs>.AddHandler(btnAutoCancel, "Click", new EventHandler<RoutedEventArgs>(this.btnAutoCancel_Click));
            CustomWeakEventManager<GALDALINTextBox, KeyEventArgs>.AddHandler(txtDesc, "KeyDown", new EventHandler<KeyEventArgs>(this.txtDesc_KeyDown));
            CustomWeakEventManager<GALDALINTextBox, TextChangedEventArgs>.AddHandler(txtDesc, "TextChanged", new EventHandler<TextChangedEventArgs>(this.txtDesc_TextChanged));
            CustomWeakEventManager<GALDALINTextBox, MouseButtonEventArgs>.AddHandler(txtDesc, "PreviewMouseDoubleClick", new EventHandler<MouseButtonEventArgs>(this.txtDesc_PreviewMouseDoubleClick));
            CustomWeakEventManager<SpellCheckTextBox, TextChangedEventArgs>.AddHandler(txtInput, "TextChanged", new EventHandler<TextChangedEventArgs>(this.txtInput_TextChanged));
            CustomWeakEventManager<SpellCheckTextBox, KeyEventArgs>.AddHandler(txtInput, "KeyDown", new EventHandler<KeyEventArgs>(this.txtInput_KeyDown));
            CustomWeakEventManager<SpellCheckTextBox, KeyEventArgs>.AddHandler(txtInput, "PreviewKeyDown", new EventHandler<KeyEventArgs>(this.txtInput_PreviewKeyDown));
            CustomWeakEventManager<SpellCheckTextBox, KeyboardFocusChangedEventArgs>.AddHandler(txtInput, "LostKeyboardFocus", new EventHandler<KeyboardFocusChangedEventArgs>(this.txtInput_LostKeyboardFocus));
            CustomWeakEventManager<SpellCheckTextBox, RoutedEventArgs>.AddHandler(txtInput, "GotFocus", new EventHandler<RoutedEventArgs>(this.txtInput_GotFocus));
            CustomWeakEventManager<AutoExpandTextBox, RoutedEventArgs>.AddHandler(this, "GotFocus", new EventHandler<RoutedEventArgs>(this.AutoExpandTextBox_GotFocus));
        }
        private void txtInput_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt+Enter appends a line break at the end of the text, not at the caret, and moves
            // the caret to the end. IsKeyDown is used because with Alt held the key arrives as a
            // system key.
            if (Keyboard.Modifiers == ModifierKeys.Alt && Keyboard.IsKeyDown(System.Windows.Input.Key.Return))
            {
                txtInput.Text = txtInput.Text + System.Environment.NewLine;
                txtInput.SelectionStart = txtInput.Text.Length;
                e.Handled = true;
                return;
            }

            // Enter without Shift, when the flag and the traversal setting are both on, saves and
            // moves focus to the next element. The save handler is called with null arguments
            // because it does not read them.
            if (IsEnterKeyAsTabApplicable && e.Key == Key.Return && Keyboard.Modifiers != ModifierKeys.Shift && MELRILIX.CommonUIFramework.Controls.EnterKeyTraversal.GetIsEnabled(this))
            {
                this.btnAutoSave_Click(null, null);
                e.Handled = true;
                this.txtDesc.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
            else if (e.Key == Key.Tab)
            {
                this.btnAutoSave_Click(null, null);
                e.Handled = true;
                this.txtDesc.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
            else if (e.Key == Key.Return && Keyboard.Modifiers != ModifierKeys.Shift)
            {
                this.btnAutoSave_Click(null, null);
                this.txtDesc.Focus();
                this.txtDesc.CaretIndex = 0;
                e.Handled = true;
            }

        }
        private void txtDesc_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.caretIndex = txtDesc.CaretIndex;
            this.ExpandSpellCheckControl();
            // Marking the event handled stops the text box's default double-click handling after
            // the popup opens.
            e.Handled = true;
        }

        /// <summary>
        /// The expand spell check control.
        /// </summary>
        private void ExpandSpellCheckControl()
        {
            // Guard so repeated keys while the popup is open do not overwrite the previousText
            // snapshot.
            if (Isopend)
            {
                return;
            }
            this.Isopend = true;
            // The snapshot must be taken before txtInput is loaded, so that Cancel can return to
            // the text as it was at open time.
            previousText = txtDesc.Text;
            isSaveClicked = false;
            this.txtInput.Text = txtDesc.Text;
            this.txtInput.CaretIndex = this.caretIndex;
            this.InitializeAdorner();
            // Moving focus to txtInput makes further typing go into the popup editor.
            txtInput.Focus();
        }

        /// <summary>
        /// Copies back only the caret, not the text, so edits in txtInput are dropped unless Save
        /// ran. Isopend is cleared even when the popup was already closed.
        /// </summary>
        private void CloseAdornerOnDemand()
        {
            if (_autopopup != null && _autopopup.IsOpen)
            {
                _autopopup.IsOpen = false;
                this.txtDesc.CaretIndex = this.txtInput.CaretIndex;
            }
            this.Isopend = false;
        }

        /// <summary>
        /// Initializing the Adorner
        /// </summary>
        private void InitializeAdorner()
        {
            // grdSpellCheck can have only one parent. The first open detaches it from rootauto,
            // where the markup placed it, and later opens detach it from the previous spellGrid;
            // each open then wraps it in a new Grid and UserControl.
            if (this.ucspellcheckerControl == null)
            {
                this.rootauto.Children.Remove(grdSpellCheck);
                this.spellGrid = new Grid();
                this.spellGrid.Children.Add(this.grdSpellCheck);
                ucspellcheckerControl = new UserControl();
                ucspellcheckerControl.Content = spellGrid;
            }
            else
            {
                this.spellGrid.Children.Remove(this.grdSpellCheck);
                this.spellGrid = new Grid();
                this.spellGrid.Children.Add(this.grdSpellCheck);
                ucspellcheckerControl = new UserControl();
                ucspellcheckerControl.Content = spellGrid;
            }

            // The window close handlers are registered every time the popup opens, and only when a
            // Window is found up the logical tree.
            Window ParentWindow = GetParetntWindow(this) as Window;
            if (ParentWindow != null)
            {
                CustomWeakEventManager<Window, MouseButtonEventArgs>.AddHandler(ParentWindow, "PreviewMouseDown", new EventHandler<MouseButtonEventArgs>(this.textParentWindow_PreviewMouseDown));
                CustomWeakEventManager<Window, SizeChangedEventArgs>.AddHandler(ParentWindow, "SizeChanged", new EventHandler<SizeChangedEventArgs>(this.textParentWindow_SizeChanged));
            }

            // The popup is created once and reused; its child and placement are reset on each
            // open.
            if (_autopopup == null)
            {
                _autopopup = new Popup();
                _autopopup.Child = ucspellcheckerControl;
                _autopopup.PlacementTarget = txtDesc;
                _autopopup.IsOpen = true;
            }
            else
            {
                _autopopup.Child = ucspellcheckerControl;
                _autopopup.PlacementTarget = txtDesc;
                _autopopup.IsOpen = true;
            }
            this.txtInput.Text = this.txtDesc.Text;
        }
        /// <summary>
        /// The save.
        /// </summary>
        private void Save()
        {
            // Closes the popup, copies txtInput's text to txtDesc, which raises TextChanged and
            // OnDescTextChanged, and ends the open session. The caret is left for the caller to
            // set.
            if (_autopopup != null)
            {
                _autopopup.IsOpen = false;
            }
            this.txtDesc.Text = this.txtInput.Text;
            this.Isopend = false;
            this.isSaveClicked = true;
            this.txtDesc.Focus();
        }

        /// <summary>
        /// Close the popup
        /// </summary>
        private void Cancel()
        {
            // Closing first mirrors the caret; it is set again after previousText is written back,
            // because replacing Text moves the caret.
            CloseAdornerOnDemand();
            this.txtDesc.Text = this.previousText;
            this.txtDesc.CaretIndex = this.txtInput.CaretIndex;
            this.txtDesc.Focus();
            this.Isopend = false;
        }

        /// <summary>
        /// The auto spell check.
        /// </summary>
        private void AutoSpellCheck()
        {
            // When suggestions are showing, focus moves to the list with no item selected, so a
            // key press picks the first choice deliberately.
            this.txtInput.ShowSuggestions();
            if (this.txtInput.AreSuggestionsVisible)
            {
                this.txtInput.suggestionList.Focus();
                this.txtInput.suggestionList.SelectedIndex = -1;
            }
        }
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        object GetParetntWindow(object val)
        {
            object lstrparentWindow = null;

            if (val == null)
            {
                return val;
            }
            if (val is System.Windows.FrameworkElement)
            {
                if (val is System.Windows.Window)
                {
                    return val;
                }
                else
                {
                    return GetParetntWindow(((System.Windows.FrameworkElement)(val)).Parent);
                }
            }
            return lstrparentWindow;
        }
        /// <summary>
        /// The focus in text box.
        /// </summary>
        public void FocusInTextBox()
        {
            txtDesc.Focus();
        }

        /// <summary>
        /// dispose the data
        /// </summary>
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose baseObject
        /// </summary>
        /// <param name="disposing">if set to true able to dispose.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes repeat calls do nothing. Managed teardown clears txtInput's
            // bindings, disposes it, and detaches and nulls the popup chain and grids. docPanel is
            // emptied but keeps its reference.
            if (!disposed)
            {
                if (disposing)
                {
                    BindingOperations.ClearAllBindings(this.txtInput);
                    this.txtInput.Dispose();
                    this.txtInput = null;
                    if (this.spellGrid != null)
                    {
                        this.spellGrid.Children.Clear();
                        this.spellGrid = null;
                    }

                    if (this.ucspellcheckerControl != null)
                    {
                        this.ucspellcheckerControl.Content = null;
                        this.ucspellcheckerControl = null;
                    }
                    if (this._autopopup != null)
                    {
                        this._autopopup.Child = null;
                        this._autopopup = null;
                    }
                    if (this.rootauto != null)
                    {
                        this.rootauto.Children.Clear();
                        this.rootauto = null;
                    }
                    if (this.grdSpellCheck != null)
                    {
                        this.grdSpellCheck.Children.Clear();
                        this.grdSpellCheck = null;
                    }
                    if (this.docPanel != null)
                    {
                        this.docPanel.Children.Clear();
                    }
                }
                disposed = true;
            }
        }
        #endregion
    }
}
