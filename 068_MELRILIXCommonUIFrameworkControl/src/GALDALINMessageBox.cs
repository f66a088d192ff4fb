/*
 * Shows a modal WPF message box whose look comes from a control template with named PART_
 * elements. Each static Show or ShowCustomMessageBox overload creates an instance, fills its
 * fields through a constructor or an object initializer, and blocks in ShowDialog until the window
 * closes. When the template is applied, OnApplyTemplate finds the parts and wires the three
 * buttons' Click handlers, then GetMessageBox fills in the text, sets each button's caption,
 * visibility and default or cancel role by message-box type, picks the icon and moves focus. A
 * button click turns the clicked slot and the type into a GALDALINMessageBoxResult, or for Custom
 * dialogs into a 1-based ClickedButtonIndex and an event, then closes the window. The Closed
 * handler turns any other kind of close into None, and the Loaded handler removes system-menu
 * entries through user32.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Melrilix.Galdalin.ResourceLibrary;
using MessageBoxImage = System.Windows.MessageBoxImage;
using Image = System.Windows.Controls.Image;

namespace MELRILIX.CommonUIFramework.Controls
{
    [TemplatePart(Name = c_FirstMesageLbl, Type = typeof(GALDALINLabel))]
    [TemplatePart(Name = c_FirstButtonTemplateName, Type = typeof(GALDALINButton))]
    [TemplatePart(Name = c_SecondButtonTemplateName, Type = typeof(GALDALINButton))]
    [TemplatePart(Name = c_ThirdButtonTemplateName, Type = typeof(GALDALINButton))]
    public partial class GALDALINMessageBox : Window
    {
        #region Constants

        /// <summary>
        /// Names of the three button parts. The slots are fixed, and dialogs with fewer buttons
        /// hide the first or second slot rather than the third, so the third button is always the
        /// one left visible.
        /// </summary>
        private const string c_FirstButtonTemplateName = "PART_FirstButton";
        private const string c_SecondButtonTemplateName = "PART_SecondButton";
        private const string c_ThirdButtonTemplateName = "PART_ThirdButton";
        /// <summary>
        /// Part looked up for _MessageLbl, which SetMessage collapses when the message has no
        /// second line.
        /// </summary>
        private const string c_MessageLblTemplateName = "PART_FirstMessageLabel";
        /// <summary>
        /// Part for the first of the two message text blocks. SetMessage fills it only when a
        /// second message exists; otherwise the main message goes into the second block.
        /// </summary>
        private const string c_FirstMesageLbl = "PART_MessageLbl";
        private const string c_SecondMessageLbl = "PART_SecondMessageLbl";
        /// <summary>
        /// Content part. It is looked up only when Content is non-null, so a dialog without extra
        /// content never touches it.
        /// </summary>
        private const string c_ContenControlName = "PART_Content";
        private const string c_GridDeleteSecurityGroups = "PART_grdMessageBox";
        private const string c_ImageIconName = "PART_Icon";
        private const string c_GridMain = "PART_grdMain";
        /// <summary>
        /// Flag passed to DeleteMenu so its second argument is read as a zero-based position in the
        /// menu rather than as a command ID.
        /// </summary>
        public const int MF_BYPOSITION = 0x400;
        public const int SC_RESTORE = 0;
        public const int SC_MAXIMIZE = 2;
        public const int SC_MINIMIZE = 2;
        
        /// <summary>
        /// Upper bound for the window width in device-independent units. With SizeToContent the
        /// window grows with the message up to this width.
        /// </summary>
        const int c_MsgWidth = 400;

        const int c_ThirdButtonColIndex = 6;

        const int c_SecondButtonColIndex = 4;

        const string c_NewLineChar = "\n";
       
        #endregion Constants

        #region internal class
        /// <summary>
        /// P/Invoke declarations for the Win32 calls that edit this window's system menu, used only
        /// by the Loaded handler.
        /// </summary>
        internal static class GALDALINMessageBoxNativeMethods
        {
            /// <summary>
            /// Given false for bRevert, this returns the handle of the window's own copy of the
            /// system menu, which can then be edited.
            /// </summary>
            [DllImport("user32.dll")]
            internal static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

            [DllImport("user32.dll")]
            internal static extern bool DeleteMenu(IntPtr hMenu, int wPosition, int wFlags);

        }
        #endregion
        #region Fields

        /// <summary>
        /// These fields hold what the caller asked for. They are read only when the template is
        /// applied, so they must be set before ShowDialog.
        /// </summary>
        string _title = string.Empty;
        string _message = string.Empty;
        string _firstButtonText = string.Empty;
        string _secondButtonText = string.Empty;
        string _thirdButtonText = string.Empty;
        /// <summary>
        /// When true, confirmation types show a three-button layout with Cancel in the third slot;
        /// when false, they show two buttons.
        /// </summary>
        bool _showCancelButton;
        /// <summary>
        /// Changes only the third button's caption to Cancel in two-button confirmation layouts.
        /// The click handlers test it after _showCancelButton, so it overrides that choice.
        /// </summary>
        bool _showTwoButtonsOnly;
        /// <summary>
        /// Used only by the Custom type, where it sets how many of the three slots are visible.
        /// Valid values are 1 to 3; any other value leaves captions unset and hides no buttons. It
        /// starts at 3 for callers that never set it.
        /// </summary>
        int _noOfCustomButtons = 3;
        GALDALINMessageBoxType _messageBoxType;
        /// <summary>
        /// Written by the click handlers and by the Closed handler, then returned by ShowDialog
        /// after the window closes.
        /// </summary>
        GALDALINMessageBoxResult _messageBoxResult;
        GALDALINMessageBoxImage _messageBoxImageType;
        MessageBoxImage _tempMessageBoxImageType;
        string _messageBoxImagePath = string.Empty;
        /// <summary>
        /// Extra content placed into PART_Content. Its type is open, so both strings and UI
        /// elements can be passed.
        /// </summary>
        object _content;
        GALDALINButton _FirstButton;
        GALDALINButton _SecondButton;
        GALDALINButton _ThirdButton;
        GALDALINLabel _MessageLbl;
        GALDALINTextBlock _FirstMessageLbl;
        GALDALINTextBlock _SecondMessageLbl;
        Grid grdMessageBox;
        Image _ImageIcon;
        ContentControl _ContentControl;
        /// <summary>
        /// 1-based index of the clicked button, counted over the visible Custom buttons. It stays
        /// -1 when the dialog closes without a click, and also for types other than Custom.
        /// </summary>
        public int ClickedButtonIndex = -1;
        /// <summary>
        /// 1-based index of the button that gets focus, read by ChangeDefaultButton. Zero means no
        /// focus change for non-Custom types, and 3 always focuses the third slot.
        /// </summary>
        int _defaultButtonIndex = 1;
        /// <summary>
        /// When non-empty, it replaces the OK caption, but only for the Warning type.
        /// </summary>
        string _defaultButtonCaption = string.Empty;
        /// <summary>
        /// When it holds any value other than string.Empty, including null, SetMessage shows the
        /// main message and this text as two separate lines.
        /// </summary>
        public string SecondMessage = string.Empty;
       
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Basic constructor. Defaults stay in place: one default button at index 1, three Custom
        /// buttons and no second message. InitialiseWindow runs first so the window settings and
        /// event hooks exist on every path.
        /// </summary>
        public GALDALINMessageBox(GALDALINMessageBoxType messageBoxType, string title, string message, bool showCancelButton)
        {
            InitialiseWindow();
            _messageBoxType = messageBoxType;
            _title = title;
            _message = message;
            _showCancelButton = showCancelButton;
        }

        /// <summary>
        /// Same as the basic constructor, but it also supplies extra content and the index of the
        /// button to focus.
        /// </summary>
        public GALDALINMessageBox(GALDALINMessageBoxType messageBoxType, string title, string message, bool showCancelButton, object content, int defaultButtonIndex)
        {
            InitialiseWindow();
            _messageBoxType = messageBoxType;
            _title = title;
            _message = message;
            _content = content;
            _showCancelButton = showCancelButton;
            _defaultButtonIndex = defaultButtonIndex;
        }

        /// <summary>
        /// Custom-button constructor. noOfButtons picks how many slots are used, and the three
        /// texts fill them as SetButtonsAndIcons maps them. ShowCancelButton keeps its default of
        /// false.
        /// </summary>
        public GALDALINMessageBox(GALDALINMessageBoxType messageBoxType, string title, string message, int noOfButtons, string firstButtonText, string secondButtonText, string thirdButtonText, string content)
        {
            InitialiseWindow();
            _messageBoxType = messageBoxType;
            _title = title;
            _message = message;
            _firstButtonText = firstButtonText;
            _secondButtonText = secondButtonText;
            _thirdButtonText = thirdButtonText;
            _noOfCustomButtons = noOfButtons;
            _content = content;
        }

        /// <summary>
        /// Like the Custom-button constructor, plus an image file path. A non-empty path takes
        /// priority over any image type.
        /// </summary>
        public GALDALINMessageBox(GALDALINMessageBoxType messageBoxType, string title, string message, int noOfCustomButtons, string firstButtonText, string secondButtonText, string thirdButtonText, string content, string messageBoxImagePath)
        {
            InitialiseWindow();
            _messageBoxType = messageBoxType;
            _title = title;
            _message = message;
            _noOfCustomButtons = noOfCustomButtons;
            _firstButtonText = firstButtonText;
            _secondButtonText = secondButtonText;
            _thirdButtonText = thirdButtonText;
            _content = content;
            _messageBoxImagePath = messageBoxImagePath;
        }

        /// <summary>
        /// Minimal constructor used by the static overloads, which set the other fields through
        /// their object initializers.
        /// </summary>
        public GALDALINMessageBox(GALDALINMessageBoxType messageBoxType)
        {
            InitialiseWindow();
            _messageBoxType = messageBoxType;
        }

        // static constructor
        static GALDALINMessageBox()
        {
            // This points the default style key at this type, so the control template with the
            // PART_ names is looked up for GALDALINMessageBox rather than for Window.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINMessageBox), new FrameworkPropertyMetadata(typeof(GALDALINMessageBox)));
        }

        #endregion Constructors

        #region Private Methods

        // initialisewindow of the Message box
        private void InitialiseWindow()
        {
            // Settings shared by every constructor. A non-resizable window with no taskbar entry,
            // centred on the screen and kept above other windows.
            this.ResizeMode = ResizeMode.NoResize;
            this.MaxWidth = c_MsgWidth;
            this.ShowInTaskbar = false;
            // WindowStyle is set again below. The later ToolWindow value is the one that takes
            // effect.
            this.WindowStyle = WindowStyle.SingleBorderWindow;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.HorizontalAlignment = HorizontalAlignment.Stretch;
            this.VerticalAlignment = VerticalAlignment.Stretch;
            // Loaded edits the system menu, Closed settles the result for non-button closes, and
            // KeyUp lets Escape close the dialog. Each is wired once per instance because
            // InitialiseWindow runs only from the constructors.
            this.Loaded += GALDALINMessageBox_Loaded;
            this.Closed += GALDALINMessageBox_Closed;
            this.KeyUp += GALDALINMessageBox_Keyup;
            // The window sizes itself to the template content, with width capped by MaxWidth
            // above.
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.WindowStyle = WindowStyle.ToolWindow;
            this.Topmost = true;
        }

        // close when esc button is pressed
        void GALDALINMessageBox_Keyup(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Closing through Escape leaves windowClosedByButtons false, so the Closed handler
            // sets the result to None and ClickedButtonIndex stays -1.
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
       
        // Handled the loaded event of the Messagebox
        void GALDALINMessageBox_Loaded(object sender, RoutedEventArgs e)
        {
            // The native handle exists once the window is loaded, so the system menu can be
            // fetched here.
            IntPtr hMenu = GALDALINMessageBoxNativeMethods.GetSystemMenu(this.Handle, false);
            // Each call removes the item that is at the given position right then. Later items
            // move up after every removal, so each following call works on the menu as the earlier
            // calls left it.
            GALDALINMessageBoxNativeMethods.DeleteMenu(hMenu,0, MF_BYPOSITION);
            GALDALINMessageBoxNativeMethods.DeleteMenu(hMenu, SC_MAXIMIZE, MF_BYPOSITION);
            GALDALINMessageBoxNativeMethods.DeleteMenu(hMenu, SC_MINIMIZE, MF_BYPOSITION);
        }

        //Handled the closed event of the Messagebox
        void GALDALINMessageBox_Closed(object sender, EventArgs e)
        {
            // Button and hyperlink handlers set this flag before calling Close. Any other close,
            // such as Escape or the title-bar close, ends here with the result None.
            if (!windowClosedByButtons)
            {
                _messageBoxResult = GALDALINMessageBoxResult.None;
            }
            // Drops the references to template parts once the dialog has closed. The instance is
            // used only to read its result after this point.
            _MessageLbl = null;
            _ContentControl = null;
        }

        #endregion

        #region Protected Methods

        // override the onapplytemplate
        /// <summary>
        /// method overridden the onapplytemplate()
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The base call must come first so the template's named children exist for
            // GetTemplateChild.
            base.OnApplyTemplate();

            // Parts are looked up and the click handlers are wired first, because GetMessageBox
            // needs every part it uses to be present and does nothing otherwise.
            AttachToVisualTree();
            // This is the only place the stored fields are copied into the UI. Property changes
            // made after the template is applied are therefore never shown.
            GetMessageBox();
        }

        #endregion Private Methods

        #region public methods


        /// <summary>
        /// Win32 handle of this window. It is zero until the native window has been created, so the
        /// Loaded handler is the earliest point where it is used.
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                return new WindowInteropHelper(this).Handle;
            }
        }

        /// <summary>
        /// Shows a message of the given type, using the type name as title
        /// </summary>
        /// <param name="text">message Content</param>
        /// <param name="type">GALDALINMessageType</param>
        public static void Show(string text, GALDALINMessageBoxType type)
        {
            // The title is the enum member's name: Enum.Format with "g" turns
            // GALDALINMessageBoxType.Warning into "Warning". No cancel button is shown, and the
            // result is thrown away.
            GALDALINMessageBox galdalinMessageBox = new GALDALINMessageBox(type, Enum.Format(typeof(GALDALINMessageBoxType), type, "g"), text, false);

            galdalinMessageBox.ShowDialog();
        }

        // messagebox result
        public GALDALINMessageBoxResult ShowDialog()
        {
            // Hides Window.ShowDialog. The base call blocks until the window closes, and then the
            // result set by a click handler or by the Closed handler is returned instead of the
            // bool? from Window.
            base.ShowDialog();

            return _messageBoxResult;
        }

        // show messagebox
        public void Show()
        {
            // Hides Window.Show but always shows the dialog modally, so every caller of this
            // method blocks until the window closes. A caller holding only a Window reference
            // still reaches the base, modeless Show.
            ShowDialog();
        }

        /// <summary>
        /// Show Message method with minimum required parameters
        /// </summary>
        /// <param name="messageBoxType">GALDALINMessageType</param>
        /// <param name="title">title of the message</param>
        /// <param name="message">message Content</param>
        /// <param name="showCancelButton">Show cancel Button</param>
        /// <returns>Galdalin Message Box Result</returns>
        public static GALDALINMessageBoxResult Show(GALDALINMessageBoxType messageBoxType, string title, string message, bool showCancelButton)
        {
            // The constructor keeps the default button index 1 and no image.
            GALDALINMessageBox galdalinMessageBox = new GALDALINMessageBox(messageBoxType, title, message, showCancelButton);

            galdalinMessageBox.Show();

            // By now the window has closed, so the result is final: either the mapped button
            // result or None.
            return galdalinMessageBox.MessageBoxResult;
        }

        /// <summary>
        /// This returns ClickedButtonIndex, counted from 1 over the visible buttons, rather than a
        /// GALDALINMessageBoxResult. It returns -1 when the window is closed without a button.
        /// </summary>
        public static int ShowCustomMessageBox(string title, string message, int defaultButtonIndex, string firstButtonText, string secondButtonText, string thirdButtonText, int numberOfCustomButtons, object content, GALDALINMessageBoxImage messageBoxImage)
        {
            // Custom type: captions come from the three texts, and the result of interest is
            // ClickedButtonIndex rather than MessageBoxResult. The object initializer runs before
            // Show, so every value is in place when the template is applied.
            GALDALINMessageBox galdalinMessageBox = new GALDALINMessageBox(GALDALINMessageBoxType.Custom)
            {
                Title = title,
                message = message,
                DefaultButtonIndex = defaultButtonIndex,
                FirstButtonText = firstButtonText,
                SecondButtonText = secondButtonText,
                ThirdButtonText = thirdButtonText,
                NoOfCustomButtons = numberOfCustomButtons,
                GALDALINMessageBoxImageType = messageBoxImage,
                Content = content
            };

            galdalinMessageBox.Show();

            // For example, with numberOfCustomButtons = 2, the second slot shows firstButtonText
            // and returns 1, and the third slot shows secondButtonText and returns 2.
            return galdalinMessageBox.ClickedButtonIndex;
        }

        /// <summary>
        /// Same as the previous overload, but SecondMessage is set as well, so SetMessage shows
        /// mainMessage and secondMessage as two lines.
        /// </summary>
        public static int ShowCustomMessageBox(string title, string mainMessage, string secondMessage, int defaultButtonIndex, string firstButtonText, string secondButtonText, string thirdButtonText, int numberOfCustomButtons, object content, GALDALINMessageBoxImage messageBoxImage)
        {
            GALDALINMessageBox galdalinMessageBox = new GALDALINMessageBox(GALDALINMessageBoxType.Custom)
            {
                Title = title,
                message = mainMessage,
                SecondMessage = secondMessage,
                DefaultButtonIndex = defaultButtonIndex,
                FirstButtonText = firstButtonText,
                SecondButtonText = secondButtonText,
                ThirdButtonText = thirdButtonText,
                NoOfCustomButtons = numberOfCustomButtons,
                GALDALINMessageBoxImageType = messageBoxImage,
                Content = content
            };

            galdalinMessageBox.Show();

            return galdalinMessageBox.ClickedButtonIndex;
        }

        /// <summary>
        /// Show Message method with minimum required parameters
        /// </summary>
        /// <param name="messageBoxType">GALDALINMessageType</param>
        /// <param name="title">title of the message</param>
        /// <param name="message">message Content</param>
        /// <param name="content">Second Content</param>
        /// <param name="showTwoButtonsOnly">Show Two Buttons only</param>
        /// <param name="messageBoxImage">GALDALINMessageBoxImage</param>
        /// <returns>GALDALIN Message Box Result</returns>
        public static GALDALINMessageBoxResult Show(GALDALINMessageBoxType messageBoxType, string title, string message, object content, bool showTwoButtonsOnly, GALDALINMessageBoxImage messageBoxImage)
        {
            // Assigns _showTwoButtonsOnly directly, which the class can do inside its own static
            // method. Content sets this class's Content property, not the Window's, so it ends up
            // in PART_Content rather than replacing the template.
            GALDALINMessageBox galdalinMessageBox = new GALDALINMessageBox(messageBoxType)
            {
                Title = title,
                message = message,
                _showTwoButtonsOnly = showTwoButtonsOnly,
                GALDALINMessageBoxImageType = messageBoxImage,
                Content = content
            };

            galdalinMessageBox.Show();

            // ShowCancelButton stays false here, so confirmation types use the two-button layout,
            // with Cancel as the second caption when showTwoButtonsOnly is true.
            return galdalinMessageBox.MessageBoxResult;
        }

        /// <summary>
        /// Show Message method with minimum required parameters
        /// </summary>
        /// <param name="messageBoxType">GALDALINMessageType</param>
        /// <param name="title">title of the message</param>
        /// <param name="message">message Content</param>
        /// <param name="content">Second Content</param>
        /// <param name="showTwoButtonsOnly">Show Two Buttons only</param>
        /// <returns>GALDALIN Message Box Result</returns>
        public static GALDALINMessageBoxResult Show(GALDALINMessageBoxType messageBoxType, string title, string message, object content, bool showTwoButtonsOnly)
        {
            // Same as the previous overload, but without an image type. An Error or Warning dialog
            // still gets its icon, because SetButtonsAndIcons forces it.
            GALDALINMessageBox galdalinMessageBox = new GALDALINMessageBox(messageBoxType)
            {
                Title = title,
                message = message,
                _showTwoButtonsOnly = showTwoButtonsOnly,
                Content = content
            };

            galdalinMessageBox.Show();

            return galdalinMessageBox.MessageBoxResult;
        }

        /// <summary>
        /// Show Message method with optional parameters
        /// </summary>
        /// <param name="messageBoxType">GALDALINMessageType</param>
        /// <param name="title">title of the message</param>
        /// <param name="mainMessage">message Content</param>
        /// <param name="secondMessage">second message</param>
        /// <param name="messageBoxImage">PFXmessagebox Image</param>
        /// <param name="showCancelButton">Show cancel Button</param>
        /// <param name="defaultButtonIndex">default button select</param>
        /// <returns>Galdalin Message Box Result</returns>
        public static GALDALINMessageBoxResult Show(GALDALINMessageBoxType messageBoxType, string title, string mainMessage, string secondMessage, GALDALINMessageBoxImage messageBoxImage, bool showCancelButton, int defaultButtonIndex)
        {
            // Overload with a second message and a choice of button to focus. With
            // showCancelButton = true and defaultButtonIndex = 2, for example, the middle button
            // of three gets focus.
            GALDALINMessageBox galdalinMessageBox = new GALDALINMessageBox(messageBoxType)
            {
                Title = title,
                message = mainMessage,
                SecondMessage = secondMessage,
                DefaultButtonIndex = defaultButtonIndex,
                GALDALINMessageBoxImageType = messageBoxImage,
                ShowCancelButton = showCancelButton
            };

            galdalinMessageBox.Show();

            return galdalinMessageBox.MessageBoxResult;
        }

        /// <summary>
        /// Show Message method with optional parameters
        /// </summary>
        /// <param name="messageBoxType">GALDALINMessageType</param>
        /// <param name="title">title of the message</param>
        /// <param name="mainMessage">message Content</param>
        /// <param name="secondMessage">second message</param>
        /// <param name="messageBoxImage">PFXmessagebox Image</param>
        /// <param name="showCancelButton">Show cancel Button</param>
        /// <param name="owner">message box should be parent</param>
        /// <param name="defaultButtonIndex">default button select</param>
        /// <returns>Galdalin Message Box Result</returns>
        public static GALDALINMessageBoxResult Show(GALDALINMessageBoxType messageBoxType, string title, string mainMessage, string secondMessage, GALDALINMessageBoxImage messageBoxImage, bool showCancelButton, Window owner, int defaultButtonIndex)
        {
            // Owner makes the dialog belong to the given window. The start location is still
            // CenterScreen, as set in InitialiseWindow.
            GALDALINMessageBox galdalinMessageBox = new GALDALINMessageBox(messageBoxType)
            {
                Title = title,
                message = mainMessage,
                SecondMessage = secondMessage,
                DefaultButtonIndex = defaultButtonIndex,
                GALDALINMessageBoxImageType = messageBoxImage,
                ShowCancelButton = showCancelButton,
                Owner = owner
            };

            galdalinMessageBox.Show();

            return galdalinMessageBox.MessageBoxResult;
        }

        /// <summary>
        /// Show Message method with optional parameters
        /// </summary>
        /// <param name="messageBoxType">GALDALINMessageType</param>
        /// <param name="title">title of the message</param>
        /// <param name="mainMessage">message Content</param>
        /// <param name="secondMessage">second message</param>
        /// <param name="messageBoxImage">PFXmessagebox Image</param>
        /// <param name="showCancelButton">Show cancel Button</param>
        /// <param name="defaultButtonIndex">default button select</param>
        /// <param name="resourceDictionary">Resource Dictionary to show message box</param>
        /// <returns>Galdalin Message Box Result</returns>
        public static GALDALINMessageBoxResult Show(GALDALINMessageBoxType messageBoxType, string title, string mainMessage, string secondMessage, GALDALINMessageBoxImage messageBoxImage, bool showCancelButton, int defaultButtonIndex, ResourceDictionary resourceDictionary)
        {
            // Resources replaces the window's resource dictionary before the template is applied,
            // so resources the template looks up can come from the dictionary passed in.
            GALDALINMessageBox galdalinMessageBox = new GALDALINMessageBox(messageBoxType)
            {
                Title = title,
                message = mainMessage,
                SecondMessage = secondMessage,
                DefaultButtonIndex = defaultButtonIndex,
                GALDALINMessageBoxImageType = messageBoxImage,
                ShowCancelButton = showCancelButton,
                Resources = resourceDictionary
            };

            galdalinMessageBox.Show();

            return galdalinMessageBox.MessageBoxResult;
        }

        /// <summary>
        /// Adds defaultButtonCaption, which SetButtonsAndIcons uses only for the Warning type, as
        /// the caption of its single button.
        /// </summary>
        public static GALDALINMessageBoxResult Show(GALDALINMessageBoxType messageBoxType, string title, string mainMessage, string secondMessage, GALDALINMessageBoxImage messageBoxImage, bool showCancelButton, int defaultButtonIndex, string defaultButtonCaption, ResourceDictionary resourceDictionary)
        {
            GALDALINMessageBox galdalinMessageBox = new GALDALINMessageBox(messageBoxType)
            {
                Title = title,
                message = mainMessage,
                SecondMessage = secondMessage,
                DefaultButtonIndex = defaultButtonIndex,
                GALDALINMessageBoxImageType = messageBoxImage,
                ShowCancelButton = showCancelButton,
                DefaultButtonCaption = defaultButtonCaption,
                Resources = resourceDictionary
            };

            galdalinMessageBox.Show();

            return galdalinMessageBox.MessageBoxResult;
        }

        /// <summary>
        /// Show Message method with optional parameters
        /// </summary>
        /// <param name="messageBoxType">GALDALINMessageType</param>
        /// <param name="title">title of the message</param>
        /// <param name="mainMessage">message Content</param>
        /// <param name="secondMessage">second message list of Inlines</param>
        /// <param name="messageBoxImage">PFXmessagebox Image</param>
        /// <param name="showCancelButton">Show cancel Button</param>
        /// <param name="defaultButtonIndex">default button select</param>
        /// <param name="resourceDictionary">Resource Dictionary to show message box</param>
        /// <returns>Galdalin Message Box Result</returns>
        public static GALDALINMessageBoxResult Show(GALDALINMessageBoxType messageBoxType, string title, string mainMessage, List<Inline> secondMessage, GALDALINMessageBoxImage messageBoxImage, bool showCancelButton, int defaultButtonIndex, ResourceDictionary resourceDictionary)
        {
            // Sets the second message as a list of inlines rather than text. A Hyperlink among
            // them closes the dialog with the result Link when clicked.
            GALDALINMessageBox galdalinMessageBox = new GALDALINMessageBox(messageBoxType)
            {
                Title = title,
                message = mainMessage,
                InlineSecondMessage = secondMessage,
                DefaultButtonIndex = defaultButtonIndex,
                GALDALINMessageBoxImageType = messageBoxImage,
                ShowCancelButton = showCancelButton,
                Resources = resourceDictionary
            };

            galdalinMessageBox.Show();

            return galdalinMessageBox.MessageBoxResult;
        }

        /// <summary>
        /// Show Message method with minimum required parameters
        /// </summary>
        /// <param name="messageBoxType">GALDALINMessageType</param>
        /// <param name="title">title of the message</param>
        /// <param name="message">message Content</param>
        /// <param name="content">Second Content</param>
        /// <param name="showTwoButtonsOnly">Show Two Buttons only</param>
        /// <param name="messageBoxImage">GALDALINMessageBoxImage</param>
        /// <param name="resourceDictionary">Resource Dictionary</param>
        /// <returns>GALDALIN Message Box Result</returns>
        public static GALDALINMessageBoxResult Show(GALDALINMessageBoxType messageBoxType, string title, string message, object content, bool showTwoButtonsOnly, GALDALINMessageBoxImage messageBoxImage, ResourceDictionary resourceDictionary)
        {
            // Same as the overload with an image, plus a replacement resource dictionary.
            GALDALINMessageBox galdalinMessageBox = new GALDALINMessageBox(messageBoxType)
            {
                Title = title,
                message = message,
                _showTwoButtonsOnly = showTwoButtonsOnly,
                GALDALINMessageBoxImageType = messageBoxImage,
                Resources = resourceDictionary,
                Content = content
            };

            galdalinMessageBox.Show();

            return galdalinMessageBox.MessageBoxResult;
        }

        /// <summary>
        /// ShowCancelButton is false and NoOfCustomButtons keeps its default of 3. For the Custom
        /// type, all three texts are used in order.
        /// </summary>
        public static GALDALINMessageBoxResult Show(GALDALINMessageBoxType messageBoxType, string title, string message, int defaultButtonIndex, string firstButtonText, string secondButtonText, string thirdButtonText)
        {
            GALDALINMessageBox galdalinMessageBox = new GALDALINMessageBox(messageBoxType)
            {
                Title = title,
                message = message,
                DefaultButtonIndex = defaultButtonIndex,
                FirstButtonText = firstButtonText,
                SecondButtonText = secondButtonText,
                ThirdButtonText = thirdButtonText
            };

            galdalinMessageBox.Show();

            return galdalinMessageBox.MessageBoxResult;
        }

        /// <summary>
        /// Same as the previous overload, but sets how many Custom slots are used. Only values from
        /// 1 to 3 change the layout.
        /// </summary>
        public static GALDALINMessageBoxResult Show(GALDALINMessageBoxType messageBoxType, string title, string message, int defaultButtonIndex, string firstButtonText, string secondButtonText, string thirdButtonText, int numberOfCustomButtons)
        {
            GALDALINMessageBox galdalinMessageBox = new GALDALINMessageBox(messageBoxType)
            {
                Title = title,
                message = message,
                DefaultButtonIndex = defaultButtonIndex,
                FirstButtonText = firstButtonText,
                SecondButtonText = secondButtonText,
                ThirdButtonText = thirdButtonText,
                NoOfCustomButtons = numberOfCustomButtons
            };

            galdalinMessageBox.Show();

            return galdalinMessageBox.MessageBoxResult;
        }

        /// <summary>
        /// Goes through the six-argument constructor, so content and the button to focus are set
        /// without an object initializer.
        /// </summary>
        public static GALDALINMessageBoxResult Show(GALDALINMessageBoxType messageBoxType, string title, string message, int defaultButtonIndex, object content, bool showCancelButton)
        {
            GALDALINMessageBox galdalinMessageBox = new GALDALINMessageBox(
                messageBoxType,
                title,
                message,
                showCancelButton,
                content,
                defaultButtonIndex);

            galdalinMessageBox.Show();

            return galdalinMessageBox.MessageBoxResult;
        }

        /// <summary>
        /// Goes through the Custom-button constructor. The content string appears in PART_Content,
        /// and the return value is MessageBoxResult, not ClickedButtonIndex.
        /// </summary>
        public static GALDALINMessageBoxResult Show(GALDALINMessageBoxType messageBoxType, string title, string message, int noOfButtons, string firstButtonText, string secondButtonText, string thirdButtonText, string content)
        {
            GALDALINMessageBox galdalinMessageBox = new GALDALINMessageBox(
                messageBoxType,
                title,
                message,
                noOfButtons,
                firstButtonText,
                secondButtonText,
                thirdButtonText,
                content);

            galdalinMessageBox.Show();

            return galdalinMessageBox.MessageBoxResult;
        }

        /// <summary>
        /// Like the previous overload, plus an image file path that SetButtonsAndIcons loads in
        /// place of a system icon.
        /// </summary>
        public static GALDALINMessageBoxResult Show(GALDALINMessageBoxType messageBoxType, string title, string message, int noOfCustomButtons, string firstButtonText, string secondButtonText, string thirdButtonText, string content, string messageBoxImagePath)
        {
            GALDALINMessageBox galdalinMessageBox = new GALDALINMessageBox(
                messageBoxType,
                title,
                message,
                noOfCustomButtons,
                firstButtonText,
                secondButtonText,
                thirdButtonText,
                content,
                messageBoxImagePath);

            galdalinMessageBox.Show();

            return galdalinMessageBox.MessageBoxResult;
        }

        #endregion Public Methods

        #region Events

        // Event to fire for firstbutton click
        public event EventHandler FirstButtonClick;

        // event to fire for secondbutton click
        public event EventHandler SecondButtonClick;

        // event to fire for thirdbutton click
        public event EventHandler ThirdButtonClick;

        //Raise FirstButtonClick
        private void RaiseFirstButtonClick()
        {
            // Raised from the click handlers before Close, so subscribers run while the dialog is
            // still open. Only Custom dialogs raise these events.
            if (FirstButtonClick != null)
            {
                FirstButtonClick(this, new EventArgs());
            }
        }

        // raise second button click
        private void RaiseSecondButtonClick()
        {
            if (SecondButtonClick != null)
            {
                SecondButtonClick(this, new EventArgs());
            }
        }

        // Raise Third button click
        private void RaiseThirdButtonClick()
        {
            if (ThirdButtonClick != null)
            {
                ThirdButtonClick(this, new EventArgs());
            }
        }

        #endregion Events

        #region EventHandler

        /// <summary>
        /// 1-based button to focus. See ChangeDefaultButton for how each value maps to a slot in
        /// each layout.
        /// </summary>
        public int DefaultButtonIndex
        {
            get { return _defaultButtonIndex; }
            set { _defaultButtonIndex = value; }
        }
        /// <summary>
        /// Chooses between the three-button layout (with Cancel) and the two-button layout for
        /// confirmation types. Other types ignore it.
        /// </summary>
        public bool ShowCancelButton
        {
            get
            {
                return _showCancelButton;
            }
            set
            {
                _showCancelButton = value;
            }
        }

        /// <summary>
        /// Used only by the Warning type, and only when it is non-empty.
        /// </summary>
        public string DefaultButtonCaption
        {
            get
            {
                return _defaultButtonCaption;
            }
            set
            {
                _defaultButtonCaption = value;
            }
        }

        /// <summary>
        /// Picks both the button layout in SetButtonsAndIcons and the result mapping in the click
        /// handlers.
        /// </summary>
        public GALDALINMessageBoxType MessageBoxType
        {
            get
            {
                return _messageBoxType;
            }
            set
            {
                _messageBoxType = value;
            }
        }

        /// <summary>
        /// Read-only. It is set only inside the class, by a click handler or the Closed handler.
        /// </summary>
        public GALDALINMessageBoxResult MessageBoxResult
        {
            get
            {
                return _messageBoxResult;
            }
        }

        /// <summary>
        /// Hides Window.Title. The value is only stored here and is copied to the real window
        /// caption in GetMessageBox.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Main message text. SetMessage places it in the first or second text block, depending on
        /// whether a second message exists.
        /// </summary>
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Caption for the first used Custom slot. With one button it lands on the third slot, with
        /// two on the second, and with three on the first.
        /// </summary>
        public string FirstButtonText
        {
            get
            {
                return _firstButtonText;
            }
            set
            {
                _firstButtonText = value;
            }
        }

        public string SecondButtonText
        {
            get
            {
                return _secondButtonText;
            }
            set
            {
                _secondButtonText = value;
            }
        }

        public string ThirdButtonText
        {
            get
            {
                return _thirdButtonText;
            }
            set
            {
                _thirdButtonText = value;
            }
        }

        /// <summary>
        /// Read by SetButtonsAndIcons, ChangeDefaultButton and the three click handlers, which must
        /// all agree on how slots map to indexes.
        /// </summary>
        public int NoOfCustomButtons
        {
            get
            {
                return _noOfCustomButtons;
            }
            set
            {
                _noOfCustomButtons = value;
            }
        }

        /// <summary>
        /// Chooses the system icon. For the Error and Warning types, SetButtonsAndIcons overwrites
        /// it, and a non-empty MessageBoxImagePath wins over it.
        /// </summary>
        public GALDALINMessageBoxImage GALDALINMessageBoxImageType
        {
            get
            {
                return _messageBoxImageType;
            }
            set
            {
                _messageBoxImageType = value;
            }
        }

        /// <summary>
        /// This value is stored only. The icon selection below uses GALDALINMessageBoxImageType instead.
        /// </summary>
        public System.Windows.MessageBoxImage MessageBoxImageType
        {
            get
            {
                return _tempMessageBoxImageType;
            }
            set
            {
                _tempMessageBoxImageType = value;
            }
        }

        /// <summary>
        /// A non-empty path takes priority over GALDALINMessageBoxImageType. A relative path is resolved
        /// against the process working directory.
        /// </summary>
        public string MessageBoxImagePath
        {
            get
            {
                return _messageBoxImagePath;
            }
            set
            {
                _messageBoxImagePath = value;
            }
        }

        /// <summary>
        /// Hides Window.Content. Setting it does not replace the window's visual tree; it is copied
        /// into PART_Content in GetMessageBox.
        /// </summary>
        public object Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
            }
        }

        #endregion EventHandler

        #region Style Properties

        /// <summary>
        /// method Attach to visual Tree
        /// </summary>
        private void AttachToVisualTree()
        {
            // Unhooks the handlers from the buttons found by an earlier template application, so
            // that applying the template again never leaves a button subscribed twice.
            DetachFromVisualTree();

            // get the visual tree info
            _MessageLbl = GetTemplateChild(c_MessageLblTemplateName) as GALDALINLabel;
            // Each lookup uses as, so a missing part or one of the wrong type yields null.
            // GetMessageBox then skips all setup unless every part it needs was found.
            _FirstMessageLbl = GetTemplateChild(c_FirstMesageLbl) as GALDALINTextBlock;
            _SecondMessageLbl = GetTemplateChild(c_SecondMessageLbl) as GALDALINTextBlock;
            _ImageIcon = GetTemplateChild(c_ImageIconName) as Image;
            grdMessageBox = GetTemplateChild(c_GridDeleteSecurityGroups) as Grid;           
            _FirstButton = GetTemplateChild(c_FirstButtonTemplateName) as GALDALINButton;
            _SecondButton = GetTemplateChild(c_SecondButtonTemplateName) as GALDALINButton;
            _ThirdButton = GetTemplateChild(c_ThirdButtonTemplateName) as GALDALINButton;

            // PART_Content is fetched only when there is content to show. When Content is null,
            // _ContentControl keeps whatever value it already had.
            if (_content != null)
            {
                _ContentControl = GetTemplateChild(c_ContenControlName) as ContentControl;
            }  

            // hook up routed event handlers
            if (_FirstButton != null)
            {
                _FirstButton.Click += _FirstButton_Click;
            }

            if (_SecondButton != null)
            {
                _SecondButton.Click += _SecondButton_Click;
            }

            if (_ThirdButton != null)
            {
                _ThirdButton.Click += _ThirdButton_Click;
            }                      
        }

        // method for detach from visual tree
        private void DetachFromVisualTree()
        {
            // unhook all events attached
            if (_FirstButton != null)
            {
                // Handlers are removed one by one because any of the buttons may be null if the
                // template lacks that part.
                _FirstButton.Click -= _FirstButton_Click;
            }

            if (_SecondButton != null)
            {
                _SecondButton.Click -= _SecondButton_Click;
            }

            if (_ThirdButton != null)
            {
                _ThirdButton.Click -= _ThirdButton_Click;
            }
        }
        
        // method for firstbutton click
        private void _FirstButton_Click(object sender, RoutedEventArgs e)
        {
            // First slot. It is visible only in three-button layouts, where it holds the
            // affirmative action such as Yes, Delete, Remove or Save.
            switch (_messageBoxType)
            {
                // Custom dialogs change ClickedButtonIndex rather than the result, which keeps its
                // current value. The first slot counts only when three buttons are shown, because
                // it is hidden otherwise.
                case GALDALINMessageBoxType.Custom:
                    if (_noOfCustomButtons == 3)
                    {
                        this.ClickedButtonIndex = 1;
                        this.RaiseFirstButtonClick();

                    }
                    break;

                // Three-button confirmation types: the first slot is the affirmative choice, so it
                // returns the matching positive result.
                case GALDALINMessageBoxType.DefaultConfirmtion:
                    _messageBoxResult = GALDALINMessageBoxResult.Yes;
                    break;
                case GALDALINMessageBoxType.DeleteConfirmation:
                    _messageBoxResult = GALDALINMessageBoxResult.Delete;
                    break;
                case GALDALINMessageBoxType.Error:
                    _messageBoxResult = GALDALINMessageBoxResult.Ok;
                    break;
                case GALDALINMessageBoxType.RemoveItemConfirmation:
                    _messageBoxResult = GALDALINMessageBoxResult.Remove;
                    break;
                case GALDALINMessageBoxType.Information:
                    _messageBoxResult = GALDALINMessageBoxResult.Close;
                    break;
                case GALDALINMessageBoxType.SaveConfirmation:
                    _messageBoxResult = GALDALINMessageBoxResult.Save;
                    break;
                case GALDALINMessageBoxType.Warning:
                    _messageBoxResult = GALDALINMessageBoxResult.Ok;
                    break;
                default:
                    _messageBoxResult = GALDALINMessageBoxResult.None;
                    break;
            }
            // The flag must be set before Close. Close raises Closed right away, and that handler
            // would otherwise replace the result with None.
            windowClosedByButtons = true;
            this.Close();
        }
       
        // method for second button click
        private void _SecondButton_Click(object sender, RoutedEventArgs e)
        {
            // Middle slot. Its meaning depends on the layout: the negative choice in three-button
            // layouts, and the affirmative choice in two-button layouts, where the first slot is
            // hidden.
            switch (_messageBoxType)
            {
                case GALDALINMessageBoxType.Custom:
                    // With two Custom buttons, the middle slot holds the first text, so it counts
                    // as button 1 and raises FirstButtonClick.
                    if (_noOfCustomButtons == 2)
                    {
                        this.ClickedButtonIndex = 1;
                        this.RaiseFirstButtonClick();

                    }
                    // With three Custom buttons, the middle slot is button 2. With one button, the
                    // slot is hidden, so no branch applies.
                    if (_noOfCustomButtons == 3)
                    {
                        this.ClickedButtonIndex = 2;
                        this.RaiseSecondButtonClick();

                    }
                    break;
                // Example: with _showCancelButton true, the layout is Yes, No, Cancel, so this
                // slot is No. With it false, the slot holds the Yes caption.
                case GALDALINMessageBoxType.DefaultConfirmtion:
                    if (_showCancelButton)
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.No;
                    }
                    else
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.Yes;
                    }

                    // Checked last, so when it is true it overrides whatever the _showCancelButton
                    // branch chose.
                    if (_showTwoButtonsOnly)
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.Yes;
                    }
                    break;
                case GALDALINMessageBoxType.DeleteConfirmation:
                    if (_showCancelButton)
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.DontDelete;
                    }
                    else
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.Delete;
                    }
                    if (_showTwoButtonsOnly)
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.Delete;
                    }
                    break;
                case GALDALINMessageBoxType.Error:
                    _messageBoxResult = GALDALINMessageBoxResult.Ok;
                    break;
                case GALDALINMessageBoxType.Information:
                    _messageBoxResult = GALDALINMessageBoxResult.Close;
                    break;
                case GALDALINMessageBoxType.RemoveItemConfirmation:
                    if (_showCancelButton)
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.DontRemove;
                    }
                    else
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.Remove;
                    }
                    if (_showTwoButtonsOnly)
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.Remove;
                    }
                    break;
                case GALDALINMessageBoxType.SaveConfirmation:
                    if (_showCancelButton)
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.DontSave;
                    }
                    else
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.Save;
                    }
                    if (_showTwoButtonsOnly)
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.Save;
                    }
                    break;
                case GALDALINMessageBoxType.Warning:
                    _messageBoxResult = GALDALINMessageBoxResult.Ok;
                    break;
                default:
                    _messageBoxResult = GALDALINMessageBoxResult.None;
                    break;
            }
            windowClosedByButtons = true;
            this.Close();
        }

        // method for third button click
        private void _ThirdButton_Click(object sender, RoutedEventArgs e)
        {
            // Third slot. It is the one button present in every layout: Cancel in three-button
            // layouts, the second choice in two-button layouts, and OK or Close in one-button
            // layouts.
            switch (_messageBoxType)
            {
                case GALDALINMessageBoxType.Custom:
                    // Custom dialogs report through ClickedButtonIndex, so the result is set to
                    // None here.
                    _messageBoxResult = GALDALINMessageBoxResult.None;
                    // With one Custom button, the third slot holds the first text, so the index is
                    // 1 even though ThirdButtonClick is raised.
                    if (_noOfCustomButtons == 1)
                    {
                        ClickedButtonIndex = 1;
                        this.RaiseThirdButtonClick();

                    }
                    // With two Custom buttons, the third slot holds the second text, so it returns
                    // 2 and raises SecondButtonClick.
                    if (_noOfCustomButtons == 2)
                    {
                        this.ClickedButtonIndex = 2;
                        this.RaiseSecondButtonClick();

                    }
                    if (_noOfCustomButtons == 3)
                    {
                        this.ClickedButtonIndex = 3;
                        this.RaiseThirdButtonClick();

                    }

                    break;
                // With _showCancelButton true, this slot is Cancel. With it false, it holds the
                // negative choice, unless _showTwoButtonsOnly makes it Cancel below.
                case GALDALINMessageBoxType.DefaultConfirmtion:
                    if (_showCancelButton)
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.Cancel;
                    }
                    else
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.No;
                    }
                    // Mirrors the Cancel caption that SetButtonsAndIcons puts on this slot when
                    // _showTwoButtonsOnly is set.
                    if (_showTwoButtonsOnly)
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.Cancel;
                    }

                    break;
                case GALDALINMessageBoxType.DeleteConfirmation:
                    if (_showCancelButton)
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.Cancel;
                    }
                    else
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.DontDelete;
                    }
                    if (_showTwoButtonsOnly)
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.Cancel;
                    }
                    break;
                case GALDALINMessageBoxType.RemoveItemConfirmation:
                    if (_showCancelButton)
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.Cancel;
                    }
                    else
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.DontRemove;
                    }
                    if (_showTwoButtonsOnly)
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.Cancel;
                    }
                    break;
                case GALDALINMessageBoxType.Error:
                    _messageBoxResult = GALDALINMessageBoxResult.Ok;
                    break;
                case GALDALINMessageBoxType.Information:
                    _messageBoxResult = GALDALINMessageBoxResult.Close;
                    break;
                case GALDALINMessageBoxType.SaveConfirmation:
                    if (_showCancelButton)
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.Cancel;
                    }
                    else
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.DontSave;
                    }
                    if (_showTwoButtonsOnly)
                    {
                        _messageBoxResult = GALDALINMessageBoxResult.Cancel;
                    }
                    break;
                case GALDALINMessageBoxType.Warning:
                    _messageBoxResult = GALDALINMessageBoxResult.Ok;
                    break;
            }
            // Types not listed in the switch above leave _messageBoxResult unchanged before the
            // window closes.
            windowClosedByButtons = true;
            this.Close();
        }

        /// <summary>
        /// Attached in SetMessage to each Hyperlink in InlineSecondMessage. A click closes the
        /// dialog with the result Link.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // The flag is set before Close, so the Closed handler keeps Link rather than replacing
            // it with None.
            _messageBoxResult = GALDALINMessageBoxResult.Link;
            windowClosedByButtons = true;
            Close();
        }
        /// <summary>
        /// Gets Messagebox with different messages/buttons/croppings
        /// </summary>
        private void GetMessageBox()
        {
            // Setup runs only when every part it uses directly was found. If any is missing, the
            // window shows the bare template with no text, captions or focus changes.
            if (_FirstMessageLbl != null && _SecondMessageLbl != null && _FirstButton != null && _SecondButton != null && _ThirdButton != null && grdMessageBox != null && _ImageIcon != null)
            {
                // Copies the stored title to the real window caption, because the Title property
                // of this class hides the Window one.
                base.Title = _title;               
                SetMessage();
                SetButtonsAndIcons();

                // Content is shown only when it was given and the template has a PART_Content
                // part.
                if (_content != null && _ContentControl != null)
                {
                    _ContentControl.Content = _content;
                }

                // Change the Default Button Focus based on the Default Button passed in the Message Box
                ChangeDefaultButton();
                
            }
        }

        /// <summary>
        /// Picks one of three layouts: plain second text, a second line of inlines, or a single
        /// message. The order of the checks makes a set SecondMessage win over InlineSecondMessage.
        /// </summary>
        private void SetMessage()
        {
            // The test is against string.Empty, so a null SecondMessage also takes this branch and
            // leaves the second block with empty text.
            if (SecondMessage != string.Empty)
            {
                _FirstMessageLbl.Text = _message;
                _SecondMessageLbl.Text = SecondMessage;
                // The top margin of 11 separates the second line from the main message.
                _SecondMessageLbl.Margin = new Thickness(0, 11, 0, 0);
            }
            else if (InlineSecondMessage != null)
            {
                // Inline branch: the main message goes into the first block, and the caller's
                // inline objects are moved one by one into the second block.
                _FirstMessageLbl.Text = _message;
                // Clearing first removes any inlines from an earlier template application before
                // the list is added again.
                _SecondMessageLbl.Inlines.Clear();

                for (int i = 0; i < InlineSecondMessage.Count; ++i)
                {
                    _SecondMessageLbl.Inlines.Add(InlineSecondMessage[i]);
                    // Each Hyperlink gets a Click handler here, so following a link closes the
                    // dialog with the result Link.
                    if (InlineSecondMessage[i] is Hyperlink)
                    {
                        Hyperlink hLink = InlineSecondMessage[i] as Hyperlink;
                        hLink.Click += new RoutedEventHandler(Hyperlink_Click);
                    }
                }
                _SecondMessageLbl.Margin = new Thickness(0, 11, 0, 0);
            }
            else
            {
                // Single-message layout: the main text is shown in the second block.
                _SecondMessageLbl.Text = message;
                // This reaches _MessageLbl with no null check, so in this branch the template must
                // contain PART_FirstMessageLabel.
                _MessageLbl.Visibility = Visibility.Collapsed;
            }
        }

        // this method is for the changing the Default button of Mesagebox based on the passed Default Button from the Message box
        private void ChangeDefaultButton()
        {
            // Default custom button will always be third button
            if (_defaultButtonIndex == 3)
            {
                // Index 3 is checked before any type test, so it focuses the third slot in every
                // layout. For example, in a one-button Error dialog, index 3 focuses its only
                // button.
                _ThirdButton.Focus();
                return;
            }

            // If the message box is of custom type and with custom images
            if (_messageBoxType == GALDALINMessageBoxType.Custom && _noOfCustomButtons != 3)
            {
                // With one Custom button, only the third slot is visible, so it gets focus
                // whatever the index is, including 0.
                if (_noOfCustomButtons == 1)
                {
                    _ThirdButton.Focus();
                }

                if (_noOfCustomButtons == 2)
                {
                    // With two Custom buttons, the visible slots are second and third, so the
                    // index shifts by one: 1 focuses the second slot and 2 focuses the third.
                    if (_defaultButtonIndex == 1)
                    {
                        _SecondButton.Focus();
                    }

                    if (_defaultButtonIndex == 2)
                    {
                        _ThirdButton.Focus();
                    }
                }
            }
            else
            {
                // Three-button Custom dialogs also come here. The mapping keys on
                // _showCancelButton, or on the Custom type, which shows all three buttons here.
                switch (_defaultButtonIndex)
                {
                    // Switch between Yes == 1 || OK == 1
                    case 1:
                        // Layouts without Cancel show only the second and third slots, so index 1
                        // means the second slot there. Three-button layouts, Custom ones included,
                        // use the first slot.
                        if (_showCancelButton == true || _messageBoxType == GALDALINMessageBoxType.Custom)
                        {
                            _FirstButton.Focus();
                        }
                        else
                        {
                            _SecondButton.Focus();
                        }
                        break;

                    // Switch between NO == 2 || DONT SAVE == 2 || DONT DELETE == 2
                    case 2:
                        // Example: a SaveConfirmation without Cancel shows Save and DontSave in
                        // slots two and three, so index 2 focuses the third slot.
                        if (_showCancelButton == true || _messageBoxType == GALDALINMessageBoxType.Custom)
                        {
                            _SecondButton.Focus();
                        }
                        else
                        {
                            _ThirdButton.Focus();
                        }
                        break;

                    // Switch between CANCEL == 3
                    case 3:
                        // This case is never reached for index 3, because the early return at the
                        // top of the method handles it.
                        if (_showCancelButton == true)
                        {
                            _ThirdButton.Focus();
                        }
                      
                        break;

                    // _defaultButtonIndex == 0 indicates no default button
                    case 0:
                        // Any index other than 0 to 3 matches no case, so focus stays where WPF
                        // put it.
                        break;
                }
            }
        }

        // method for setting buttons and icons
        private void SetButtonsAndIcons()
        {
            // Sets the captions, visibility and default or cancel role of the three slots for the
            // current type, then chooses an icon. Layouts with fewer buttons fill slots from the
            // right and hide the leftmost ones. IsDefault makes Enter click that button.
            string _tempMessagBoxImagePath = string.Empty;
            BitmapImage _imageSource;


            // Each case assigns the captions before calling RemoveButtons, so the hidden slots may
            // still hold template or earlier captions but are not shown.
            switch (_messageBoxType)
            {
                case GALDALINMessageBoxType.Custom:

                    // These three if statements are independent. A _noOfCustomButtons value other
                    // than 1, 2 or 3 matches none of them, leaving every slot as the template made
                    // it.
                    if (_noOfCustomButtons == 1)
                    {
                        // With one button, its caption goes on the third slot, and the first and
                        // second slots are hidden.
                        _ThirdButton.Content = _firstButtonText;
                        _ThirdButton.IsDefault = true;
                        RemoveButtons(false, false);
                    }

                    // With two buttons, the second and third slots are used: firstButtonText on
                    // the second slot as the default and secondButtonText on the third as the
                    // cancel button.
                    if (_noOfCustomButtons == 2)
                    {
                        _SecondButton.Content = _firstButtonText;
                        _SecondButton.IsDefault = true;

                        _ThirdButton.Content = _secondButtonText;
                        _ThirdButton.IsCancel = true;
                        RemoveButtons(false, true);
                    }

                    if (_noOfCustomButtons == 3)
                    {
                        _FirstButton.Content = _firstButtonText;
                        _FirstButton.IsDefault = true;

                        _SecondButton.Content = _secondButtonText;

                        _ThirdButton.Content = _thirdButtonText;
                        _ThirdButton.IsCancel = true;

                        // Keeps the first and second slots visible, even if the template hid them.
                        RemoveButtons(true, true);
                    }
                    break;
                case GALDALINMessageBoxType.DefaultConfirmtion:
                    // Three-button layout: Yes, No and Cancel. RemoveButtons is not called in this
                    // branch, so every slot keeps the visibility the template gave it.
                    if (_showCancelButton)
                    {
                        _FirstButton.Content = CommonUIStrings.Yes;
                        _FirstButton.IsDefault = true;

                        _SecondButton.Content = CommonUIStrings.No;

                        _ThirdButton.Content = CommonUIStrings.Cancel;
                        _ThirdButton.IsCancel = true;
                    }
                    else
                    {
                        // Two-button layout: the affirmative caption goes on the second slot, and
                        // the third slot is Cancel or No depending on _showTwoButtonsOnly.
                        if (_showTwoButtonsOnly)
                        {
                            _SecondButton.Content = CommonUIStrings.Yes;
                            _SecondButton.IsDefault = true;
                            _ThirdButton.Content = CommonUIStrings.Cancel;
                            _ThirdButton.IsCancel = true;
                        }
                        else
                        {
                            _SecondButton.Content = CommonUIStrings.Yes;
                            _SecondButton.IsDefault = true;

                            _ThirdButton.Content = CommonUIStrings.No;
                            _ThirdButton.IsCancel = true;
                        }
                        // Hides the first slot and shows the second, for both two-button variants
                        // above.
                        RemoveButtons(false, true);
                    }
                    break;

                case GALDALINMessageBoxType.DeleteConfirmation:
                    // Same three-button and two-button pattern as DefaultConfirmtion, with Delete
                    // and DontDelete captions. This branch does call RemoveButtons(true, true) to
                    // show all three slots.
                    if (_showCancelButton)
                    {
                        _FirstButton.Content = CommonUIStrings.Delete;
                        _FirstButton.IsDefault = true;

                        _SecondButton.Content = CommonUIStrings.DontDelete;

                        _ThirdButton.Content = CommonUIStrings.Cancel;
                        _ThirdButton.IsCancel = true;

                        RemoveButtons(true, true);
                    }
                    else
                    {
                        if (_showTwoButtonsOnly)
                        {
                            _SecondButton.Content = CommonUIStrings.Delete;
                            _SecondButton.IsDefault = true;
                            _ThirdButton.Content = CommonUIStrings.Cancel;
                            _ThirdButton.IsCancel = true;
                        }
                        else
                        {
                            _SecondButton.Content = CommonUIStrings.Delete;
                            _SecondButton.IsDefault = true;

                            _ThirdButton.Content = CommonUIStrings.DontDelete;
                            _ThirdButton.IsCancel = true;
                        }
                        RemoveButtons(false, true);
                    }

                    break;

                case GALDALINMessageBoxType.RemoveItemConfirmation:
                    if (_showCancelButton)
                    {
                        _FirstButton.Content = CommonUIStrings.Remove;
                        _FirstButton.IsDefault = true;

                        _SecondButton.Content = CommonUIStrings.DontRemove;

                        _ThirdButton.Content = CommonUIStrings.Cancel;
                        _ThirdButton.IsCancel = true;

                        RemoveButtons(true, true);
                    }
                    else
                    {
                        if (_showTwoButtonsOnly)
                        {
                            _SecondButton.Content = CommonUIStrings.Remove;
                            _SecondButton.IsDefault = true;
                            _ThirdButton.Content = CommonUIStrings.Cancel;
                            _ThirdButton.IsCancel = true;
                        }
                        else
                        {
                            _SecondButton.Content = CommonUIStrings.Remove;
                            _SecondButton.IsDefault = true;

                            _ThirdButton.Content = CommonUIStrings.DontRemove;
                            _ThirdButton.IsCancel = true;
                        }
                        RemoveButtons(false, true);
                    }

                    break;

                // One-button layout: the third slot is OK and is both default and cancel, so Enter
                // and Escape both activate it.
                case GALDALINMessageBoxType.Error:
                    _ThirdButton.Content = CommonUIStrings.OKInCaps;
                    _ThirdButton.IsDefault = true;
                    RemoveButtons(false, false);
                    _ThirdButton.IsCancel = true;
                    // Forces the Error icon, replacing any image type the caller set. An image
                    // path still takes priority below.
                    _messageBoxImageType = GALDALINMessageBoxImage.Error;
                    break;

                // Same single-button pattern as Error, with a Close caption. The caller's image
                // type is kept, because nothing forces an icon here.
                case GALDALINMessageBoxType.Information:
                    // set third button as the cancel button
                    _ThirdButton.Content = CommonUIStrings.Close;
                    _ThirdButton.IsDefault = true;

                    // hide the other two buttons
                    RemoveButtons(false, false);
                    _ThirdButton.IsCancel = true;

                    break;

                case GALDALINMessageBoxType.SaveConfirmation:
                    if (_showCancelButton)
                    {
                        _FirstButton.Content = CommonUIStrings.Save;
                        _FirstButton.IsDefault = true;

                        _SecondButton.Content = CommonUIStrings.DontSave;

                        _ThirdButton.Content = CommonUIStrings.Cancel;
                        _ThirdButton.IsCancel = true;

                        RemoveButtons(true, true);
                    }
                    else
                    {
                        if (_showTwoButtonsOnly)
                        {
                            _SecondButton.Content = CommonUIStrings.Save;
                            _SecondButton.IsDefault = true;
                            _ThirdButton.Content = CommonUIStrings.Cancel;
                            _ThirdButton.IsCancel = true;
                        }
                        else
                        {

                            _SecondButton.Content = CommonUIStrings.Save;
                            _SecondButton.IsDefault = true;

                            _ThirdButton.Content = CommonUIStrings.DontSave;
                            _ThirdButton.IsCancel = true;
                        }
                        RemoveButtons(false, true);
                    }
                    break;
                case GALDALINMessageBoxType.Warning:

                    // DefaultButtonCaption is used only in this case. The single button is not
                    // marked IsCancel, unlike the Error and Information cases.
                    if (_defaultButtonCaption != string.Empty)
                    {
                        _ThirdButton.Content = _defaultButtonCaption;
                    }
                    else
                    {
                        _ThirdButton.Content = CommonUIStrings.OKInCaps;
                    }
                   
                    _ThirdButton.IsDefault = true;
                    RemoveButtons(false, false);
                    // Forces the Warning icon in the same way the Error case forces its icon.
                    _messageBoxImageType = GALDALINMessageBoxImage.Warning;
                    break;

                // Every other type, including any value not listed above, gets a single OK button
                // in the third slot.
                default:
                    _ThirdButton.Content = CommonUIStrings.OKInCaps;
                    _ThirdButton.IsDefault = true;
                    RemoveButtons(false, false);
                    break;
            }

            // A system icon is chosen only when no image path is given. The Error and Warning
            // cases above have already set their image type by this point.
            if (_messageBoxImagePath == null || _messageBoxImagePath == string.Empty)
            {
                // GALDALINMessageBox Images
                if (_messageBoxImageType != GALDALINMessageBoxImage.None)
                {
                    // The image type's name picks the matching System.Drawing system icon, which
                    // is turned into a WPF bitmap source from its icon handle. The None type
                    // leaves the source unset.
                    if (_messageBoxImageType == GALDALINMessageBoxImage.Asterisk)
                    {
                        _ImageIcon.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Asterisk.Handle, Int32Rect.Empty, null);
                    }

                    if (_messageBoxImageType == GALDALINMessageBoxImage.Error)
                    {
                        _ImageIcon.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Error.Handle, Int32Rect.Empty, null);
                    }

                    if (_messageBoxImageType == GALDALINMessageBoxImage.Exclamation)
                    {
                        _ImageIcon.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Exclamation.Handle, Int32Rect.Empty, null);
                    }

                    if (_messageBoxImageType == GALDALINMessageBoxImage.Hand)
                    {
                        _ImageIcon.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Hand.Handle, Int32Rect.Empty, null);
                    }

                    if (_messageBoxImageType == GALDALINMessageBoxImage.Information)
                    {
                        _ImageIcon.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Information.Handle, Int32Rect.Empty, null);
                    }

                    if (_messageBoxImageType == GALDALINMessageBoxImage.Question)
                    {
                        _ImageIcon.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Question.Handle, Int32Rect.Empty, null);
                    }

                    if (_messageBoxImageType == GALDALINMessageBoxImage.Warning)
                    {
                        _ImageIcon.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Warning.Handle, Int32Rect.Empty, null);
                    }
                }
            }
            else
            {
                // A non-empty path wins over any image type, including the ones forced for Error
                // and Warning.
                _tempMessagBoxImagePath = _messageBoxImagePath;
            }

            // messageBox Images
            if (_tempMessagBoxImagePath != null && _tempMessagBoxImagePath != string.Empty)
            {
                _imageSource = new BitmapImage();
                // Path.GetFullPath resolves a relative path against the process working directory.
                // The result is turned into a file URI for the bitmap.
                var UriBuilder = new UriBuilder(new Uri(Path.GetFullPath(_tempMessagBoxImagePath)));
                
                // UriSource must be set between BeginInit and EndInit. The image is loaded at
                // EndInit.
                _imageSource.BeginInit();
                _imageSource.UriSource = UriBuilder.Uri;
                try
                {
                    // A bad path or an unreadable image throws here.
                    _imageSource.EndInit();
                }
                catch (Exception ex)
                {
                   // The message is written to the console and the exception is rethrown, so it
                   // leaves OnApplyTemplate and the dialog is not set up.
                   Console.WriteLine(ex.Message);
                    throw;
                }

                _ImageIcon.Source = _imageSource;
            }
          // The icon is made visible only when a source was set. Otherwise it keeps the visibility
          // the template gave it.
          if (_ImageIcon.Source != null)
                {
                    _ImageIcon.Visibility = Visibility.Visible;

                }

        }

        // this method is for hiding the two buttons
        private void RemoveButtons(bool showFirstButton, bool showSecondButton)
        {
            // Sets the visibility of the first two slots, since the third is always shown. Hidden,
            // unlike Collapsed, keeps the layout space of a hidden button, so the remaining
            // buttons stay where the template placed them.
            if (showFirstButton)
            {
                _FirstButton.Visibility = Visibility.Visible;
            }
            else
            {
                _FirstButton.Visibility = Visibility.Hidden;
            }

            if (showSecondButton)
            {
                _SecondButton.Visibility = Visibility.Visible;
            }
            else
            {
                _SecondButton.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Alternative to SecondMessage, shown as rich text. It is used only when SecondMessage is
        /// string.Empty. The inline objects belong to the caller and are added to the second text
        /// block directly.
        /// </summary>
        public List<Inline> InlineSecondMessage;

        /// <summary>
        /// Set by the button and hyperlink handlers just before Close. The Closed handler reads it
        /// to tell a button close from any other close.
        /// </summary>
        private bool windowClosedByButtons = false;

        #endregion Style Properties
    }

}
