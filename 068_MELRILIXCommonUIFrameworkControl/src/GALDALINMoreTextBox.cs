/*
 * Combines a button and a text box supplied by the control template and re-raises the button's
 * Click as this control's bubbling MoreClicked routed event. The parts are found by name in
 * OnApplyTemplate, so clicks are forwarded only after a template containing them has been applied.
 * Text is coerced so it is never null, and each change is copied into the read-only TextString
 * property. Dispose detaches the forwarding handler, disposes both parts, and clears the control's
 * bindings, resources and style.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Interop;

namespace MELRILIX.CommonUIFramework.Controls
{
    [System.Windows.LocalizabilityAttribute(System.Windows.LocalizationCategory.Text)] 
    public class GALDALINMoreTextBox : Control, IDisposable
    {
        #region Variables

        GALDALINButton _MoreButton;
        GALDALINTextBox _TxtControl;
        /// <summary>
        /// Names the template must give its button and text box; parts with other names, or of
        /// other types, stay unresolved and the fields remain null.
        /// </summary>
        const string c_MoreButtonText = "btnControl";
        const string c_TextBox = "txtControl";

        /// <summary>
        /// The default is false; the change callback forwards to the virtual instance handler, and
        /// the coerce callback returns the value unchanged.
        /// </summary>
        public static readonly DependencyProperty IsTextFieldReadOnlyProperty = DependencyProperty.Register(
          "IsTextFieldReadOnly",
          typeof(bool),
          typeof(GALDALINMoreTextBox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None, OnIsTextFieldReadOnlyChanged, IsTextFieldReadOnlyValue));

        /// <summary>
        /// Reads and writes the registered dependency property.
        /// </summary>
        public bool IsTextFieldReadOnly
        {
            get
            {
                return (bool)GetValue(IsTextFieldReadOnlyProperty);
            }
            set
            {
                SetValue(IsTextFieldReadOnlyProperty, value);
            }
        }

        private static void OnIsTextFieldReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GALDALINMoreTextBox)d).OnIsTextFieldReadOnlyChanged(e);
        }

        private static object IsTextFieldReadOnlyValue(DependencyObject d, object value)
        {
            return value;
        }
        /// <summary>
        /// Called when the dependency property changes; does nothing here, derived controls may
        /// override it.
        /// </summary>
        protected virtual void OnIsTextFieldReadOnlyChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion

        #region Constructors

        static GALDALINMoreTextBox()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINMoreTextBox), new FrameworkPropertyMetadata(typeof(GALDALINMoreTextBox)));
        }

        #endregion

        #region Methods and Event Handlers

        /// <summary>
        /// Template parts are looked up by name; if a template lacks them, or they are not GALDALIN
        /// controls, the fields stay null and no handler is attached.
        /// </summary>
        public override void OnApplyTemplate()
        {
	        base.OnApplyTemplate();

	        // find the button controls and hook up event handlers

	        _MoreButton = this.GetTemplateChild(c_MoreButtonText) as GALDALINButton;
	        _TxtControl = this.GetTemplateChild(c_TextBox) as GALDALINTextBox;
            // Only the button gets a handler; the text box reference is used only by Dispose.
            if (_MoreButton != null)
	        {   _MoreButton.Click += new System.Windows.RoutedEventHandler(_MoreButton_Click);  }



        }

        void _MoreButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A new args object carrying MoreClickEvent is raised from this control, so the event
            // bubbles up from here rather than reusing the button's Click args.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(GALDALINMoreTextBox.MoreClickEvent);
            OnMoreClicked(newEventArgs);         
        }

        #endregion

        #region "More" clicked processing

        public GALDALINButton MoreButton
        {
            get { return _MoreButton; }
            // Assigning here does not attach the Click forwarding, which only OnApplyTemplate
            // does. Dispose still detaches and disposes whatever button is held.
            set { _MoreButton = value; }
        }

        protected virtual void OnMoreClicked(RoutedEventArgs args)
        {
            this.RaiseEvent(args);
        }

        public event RoutedEventHandler MoreClicked
        {
            add { this.AddHandler(GALDALINMoreTextBox.MoreClickEvent, value); }
            remove { this.RemoveHandler(GALDALINMoreTextBox.MoreClickEvent, value); }
        }

        /// <summary>
        /// Bubbling routing lets ancestors handle this event through AddHandler with
        /// MoreClickEvent.
        /// </summary>
        public static readonly RoutedEvent MoreClickEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GALDALINMoreTextBox));

        #endregion

        #region Text Display Syncronization

        [System.Windows.Localizability(System.Windows.LocalizationCategory.Text)] 
        public string TextString
        {
            get { return (string)GetValue(TextStringProperty); }
        }

        /// <summary>
        /// No default value is given, so TextString stays null until Text first changes; after that
        /// it mirrors Text.
        /// </summary>
        static readonly DependencyPropertyKey TextStringPropertyKey = DependencyProperty.RegisterAttachedReadOnly(
            "TextString", typeof(string), typeof(GALDALINMoreTextBox), new PropertyMetadata());

        void updateTextString()
        {
            // Text is never null here because CoerceText maps null to "", so the ToString call
            // cannot throw.
            SetValue(TextStringPropertyKey, this.Text.ToString());
        }

        public static readonly DependencyProperty TextStringProperty = TextStringPropertyKey.DependencyProperty;

		#endregion

		#region Text Property

        [System.Windows.Localizability(System.Windows.LocalizationCategory.Text)] 
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Runs after coercion. For example, setting Text from "abc" to null is coerced to "",
        /// which differs from "abc", so TextString becomes "". Setting null when Text is already ""
        /// leaves the value unchanged, and this callback does not run.
        /// </summary>
        static void OnTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ((GALDALINMoreTextBox)obj).updateTextString();
        }

        protected virtual void OnTextChanged(RoutedEventArgs args)
        {
            this.RaiseEvent(args);
        }

        private static object CoerceText(DependencyObject element, Object value)
        {
            return (value == null ? "" : value.ToString());
        }
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(GALDALINMoreTextBox),
            new FrameworkPropertyMetadata("", OnTextChanged, CoerceText));

        #endregion

        #region Memory Cleanup

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        } 

        #endregion

        #region IDisposable pattern - Protected (virtual) Disposal

        protected virtual void Dispose(bool disposing)
        {
            // When disposing is false, nothing is released.
            if (disposing == true)
            {
                // Dispose managed resources

                if (_MoreButton != null)
                {
                    // Handler removal matches by target and method, so this new delegate instance
                    // detaches the handler added in OnApplyTemplate.
                    _MoreButton.Click -= new System.Windows.RoutedEventHandler(_MoreButton_Click);
                    _MoreButton.Dispose();
                }
                if (_TxtControl != null)
                {
                    _TxtControl.Dispose();
                }
                if (_MoreButton != null)

                { _MoreButton = null; }

                if (_TxtControl != null)
                {
                    _TxtControl = null;
                }

                // Once the parts are released, the control's command bindings, resource
                // dictionaries and style are cleared so it no longer holds them.
                this.CommandBindings.Clear();
                this.Resources.MergedDictionaries.Clear();
                this.Resources.Clear();
                this.Style = null;
            }
        }

        #endregion
    }
}
