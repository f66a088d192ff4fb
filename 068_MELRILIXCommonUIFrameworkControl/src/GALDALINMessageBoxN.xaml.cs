namespace MELRILIX.CommonUIFramework.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.IO;
	using System.Reflection;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Input;
	using System.Windows.Interop;
	using System.Windows.Media.Imaging;
	using Melrilix.Galdalin.ResourceLibrary;

	/// <summary>
	/// Provides GALDALIN MessageBoxN. This inherits from the Window and Implements the IPFXMessageBoxResult interface.
	/// </summary>
	public partial class GALDALINMessageBoxN : Window, IPFXMessageBoxResult
	{
		//This window hidden window.
		private static GALDALINMessageBoxN galdalinMessageBox = new GALDALINMessageBoxN();
		/// <summary>
		/// True only until the first CheckHasInstance call. It lets that call adopt the window
		/// created by the field initializer above.
		/// </summary>
		private static bool _isFirstTime = true;

		private bool _isCustomButtons;

		private bool _isDefaultButton;

		private GALDALINMessageBoxDefaultButton _galdalinMessageBoxDefaultButton;

		private GALDALINMessageBoxButtons _galdalinMessageBoxButtons;

		private const string uriSourcePath = ".\\images\\trash_16.png";

		private const string uriSplitSourcePath = ".\\images\\split_tax_return_32.png";

		private const string uriCaution_Or_WarningSourcePath = ".\\images\\caution_or_warning_32.png";

		/// <summary>
		/// Parent window.
		/// </summary>
		private Window ownerWindow;

		/// <summary>
		/// has instance.
		/// </summary>
		private bool hasinstance = false;

		/// <summary>
		/// is open.
		/// </summary>
		private bool isopend = false;

		private bool iscancel = false;

		#region Properties

		/// <summary>
		/// Gets use to MessageBox Dialog result. 
		/// </summary>
		public GALDALINMessageBoxResult resultType
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or set  to Show or hide CheabBox Status
		/// </summary>
		public bool IsShowCheckBoxStatus
		{
			get;
			set;
		}

		private bool IsCustomButtons
		{
			get
			{
				return this._isCustomButtons;
			}

			set
			{
				this._isCustomButtons = value;
			}
		}

		private bool IsDefaultButton
		{
			get
			{
				return this._isDefaultButton;
			}

			set
			{
				this._isDefaultButton = true;
			}
		}

		private GALDALINMessageBoxDefaultButton DefaultButton
		{
			get
			{
				return this._galdalinMessageBoxDefaultButton;
			}

			set
			{
				this._galdalinMessageBoxDefaultButton = value;
			}
		}

		/// <summary>
		/// Gets or sets use to MessageBox Dialog selected Custom button.
		/// </summary>
		public GALDALINMessageBoxSelectedCustomButton customSelectedButton
		{
			get; set;
		}
		#endregion

		/// <summary>
		/// Private, so windows are created only by the static field, CheckHasInstance or
		/// ShowWithNewMessageBoxInstance.
		/// </summary>
		private GALDALINMessageBoxN()
			: base()
		{
			this.InitializeComponent();
			// All three buttons share one handler, which tells them apart by reference or by
			// caption.
			this.FirstButton.Click += MessageResult_Click;
			this.SecondButton.Click += MessageResult_Click;
			this.ThirdButton.Click += MessageResult_Click;
			this.Loaded += new RoutedEventHandler(GALDALINMessageBoxN_Loaded);
			// No owner at construction; Show assigns one just before ShowDialog.
			this.Owner = null;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.GALDALINMessageBox_Closing);
			this.Closed += new EventHandler(this.GALDALINMessageBoxN_Closed);
			// Kept off the taskbar because the dialog is meant to appear over its owner window.
			this.ShowInTaskbar = false;
		}

		#region Show
		#region Without Parent:

		/// <summary>
		/// show messagebox.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <returns>Dialog result</returns>
		public static IPFXMessageBoxResult Show(string messageText)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.resultType = GALDALINMessageBoxResult.None;
			galdalinMessageBox.MessageLbl.Text = messageText;

			// An owner passed to a With Parent overload takes precedence over the active window.
			if (galdalinMessageBox.ownerWindow != null)
			{
				galdalinMessageBox.Owner = galdalinMessageBox.ownerWindow;
			}
			else
			{
				if (Application.Current != null)
				{
					// Without an explicit owner, the active window becomes the owner. If several
					// report IsActive, the last one in the enumeration wins, and if none does, the
					// dialog has no owner.
					foreach (Window window in Application.Current.Windows)
					{
						// Each window gets the handler again on every Show. GALDALINMessageBoxN_Closed
						// removes only one subscription per window per close.
						window.Activated += window_Activated;
						if (window.IsActive)
						{
							galdalinMessageBox.Owner = window;
						}
					}
				}
			}

			// Set just before ShowDialog so the next Show call sees the window as used and
			// CheckHasInstance builds a new one, even if this dialog is still open.
			galdalinMessageBox.isopend = true;
			// Blocks until a button, Escape or a Close call ends the dialog. The result fields are
			// set by then.
			GALDALINMessageBoxN shownMessageBox = galdalinMessageBox;
			shownMessageBox.ShowDialog();

			//Activate while switching between the GALDALINMessageBox.
			shownMessageBox.Activate();
			// The window itself is returned as the result holder, so its properties reflect the
			// dialog that just closed.
			return shownMessageBox;
		}

		/// <summary>
		/// show messagebox with caption.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <returns>Dialog result</returns>
		public static IPFXMessageBoxResult Show(string messageText, string caption)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.Title = caption;
			// Title is set before delegating. The Show(string) call keeps it, because
			// CheckHasInstance does not reset a claimed instance.
			return GALDALINMessageBoxN.Show(messageText);
		}

		/// <summary>
		/// Show with messagebox buttons.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <returns>Dialog result</returns>
		public static IPFXMessageBoxResult Show(string messageText, string caption, GALDALINMessageBoxButtons messagebuttons)
		{
			galdalinMessageBox.CheckHasInstance();
			// Buttons are configured before the text overload runs. The settings survive the chain
			// because CheckHasInstance does not replace a claimed instance.
			galdalinMessageBox.AddButtons(messagebuttons);
			return Show(messageText, caption);
		}

		/// <summary>
		/// Show with message box image.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="messageImage">messageImage</param>
		/// <returns>Dialog result</returns>
		public static IPFXMessageBoxResult Show(string messageText, GALDALINMessageBoxImage messageImage)
		{
			galdalinMessageBox.CheckHasInstance();
			// The image is applied before delegating, and it is kept for the same reason.
			galdalinMessageBox.AddImage(messageImage);
			return Show(messageText);
		}

		/// <summary>
		/// Show with message box image and caption.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messageImage">messageImage</param>
		/// <returns>Dialog result</returns>
		public static IPFXMessageBoxResult Show(string messageText, string caption, GALDALINMessageBoxImage messageImage)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.AddImage(messageImage);
			return Show(messageText, caption);
		}

		/// <summary>
		/// Show with message box image,caption and message box buttons.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="messageImage">messageImage</param>
		/// <returns>Dialog result</returns>
		public static IPFXMessageBoxResult Show(string messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.AddImage(messageImage);
			return Show(messageText, caption, messagebuttons);
		}

		/// <summary>
		/// Show with MessageBoxbuttons and MessageBoxDefaultButton.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="defaultButton">defaultButton</param>
		/// <returns>Dialog result</returns>
		public static IPFXMessageBoxResult Show(string messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxDefaultButton defaultButton)
		{
			galdalinMessageBox.CheckHasInstance();
			// The default button must be recorded before AddButtons runs further down the chain,
			// because EnableTwoButtons and EnableThreeButtons read it.
			galdalinMessageBox._isDefaultButton = true;
			galdalinMessageBox.DefaultButton = defaultButton;
			return Show(messageText, caption, messagebuttons);
		}

		/// <summary>
		/// Show with MessageBoxbuttons,MessageBoxImage and MessageBoxDefaultButton
		/// </summary>
		/// <param name="messageText">Message text</param>
		/// <param name="caption">Caption</param>
		/// <param name="messagebuttons">Message buttons</param>
		/// <param name="messageImage">messageimage</param>
		/// <param name="defaultButton">DefaultButton</param>
		/// <returns>Dialog result</returns>
		public static IPFXMessageBoxResult Show(string messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage, GALDALINMessageBoxDefaultButton defaultButton)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox._isDefaultButton = true;
			galdalinMessageBox.DefaultButton = defaultButton;
			return Show(messageText, caption, messagebuttons, messageImage);
		}
		#endregion

		#region With Parent:

		/// <summary>
		/// Show Dialog with Owner window.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, string messageText)
		{
			galdalinMessageBox.CheckHasInstance();
			// Must be set after CheckHasInstance, which clears ownerWindow whenever it builds or
			// claims an instance.
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText);
		}

		/// <summary>
		/// Show Dialog with Owner window and caption.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, string messageText, string caption)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption);
		}

		/// <summary>
		/// Show GALDALIN Dialog with Owner Window,caption and message buttons.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, string messageText, string caption, GALDALINMessageBoxButtons messagebuttons)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, messagebuttons);
		}

		/// <summary>
		/// Show GALDALIN Dialog with Owner Window and MessageBoxImage.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="messageImage">messageImage</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, string messageText, GALDALINMessageBoxImage messageImage)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, messageImage);
		}

		/// <summary>
		/// Show GALDALIN Dialog with Owner Window, Caption and MessageBoxImage.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">Message text</param>
		/// <param name="caption">Caption</param>
		/// <param name="messageImage">Image for message</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, string messageText, string caption, GALDALINMessageBoxImage messageImage)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, messageImage);
		}

		/// <summary>
		/// Show GALDALIN Dialog Owner Window, Caption MessageBoxButtons and MessageBoxImage. 
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">Message text</param>
		/// <param name="caption">Caption</param>
		/// <param name="messagebuttons">message button</param>
		/// <param name="messageImage">Image on message</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, string messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, messagebuttons, messageImage);
		}

		/// <summary>
		/// Show GALDALIN Dialog with caption, message buttons,Owner window and MessageBoxImage.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="defaultButton">defaultButton</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, string messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxDefaultButton defaultButton)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, messagebuttons, defaultButton);
		}

		/// <summary>
		/// Show GALDALIN Dialog with caption, message buttons,Owner window and MessageBoxImage.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="messageImage">messageImage</param>
		/// <param name="defaultButton">defaultButton</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, string messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage, GALDALINMessageBoxDefaultButton defaultButton)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, messagebuttons, messageImage, defaultButton);
		}

		#endregion

		/// <summary>
		/// show messagebox
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <returns>Dialog result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText)
		{
			GALDALINMessageBoxN shownMessageBox = null;
			try
			{
				galdalinMessageBox.CheckHasInstance();
				galdalinMessageBox.resultType = GALDALINMessageBoxResult.None;
				// Clears any plain text before the inlines are appended. An Inline can belong to
				// only one collection, so the same Inline objects cannot be passed to a second
				// dialog while the first still holds them.
				galdalinMessageBox.MessageLbl.Text = null;
				foreach (Inline inline in messageText)
				{
					galdalinMessageBox.MessageLbl.Inlines.Add(inline);
				}

				galdalinMessageBox.isopend = true;

				// Owner is only assigned on the application's dispatcher thread, because WPF
				// requires owner and dialog to share that thread.
				if (Application.Current != null && Application.Current.Dispatcher.CheckAccess())
				{
					if (galdalinMessageBox.ownerWindow != null)
					{
						galdalinMessageBox.Owner = galdalinMessageBox.ownerWindow;
					}
					else
					{
						if (Application.Current != null)
						{
							foreach (Window window in Application.Current.Windows)
							{
								window.Activated += new EventHandler(GALDALINMessageBoxN.window_Activated);
								if (window.IsActive)
								{
									galdalinMessageBox.Owner = window;
								}
							}
						}
					}
				}

				shownMessageBox = galdalinMessageBox;
				shownMessageBox.ShowDialog();

				//Activate while switching between the MessageBox.
				shownMessageBox.Activate();
			}
			catch (Exception ex)
			{
				// Errors are shown to the user and then rethrown, so the caller still sees the
				// exception.
				System.Windows.MessageBox.Show(ex.Message);
				throw;
			}

			return shownMessageBox;
		}

		/// <summary>
		/// ShowAnyWays regardless of the IMaincontainer validation.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <returns>Dialog result</returns>
		public static IPFXMessageBoxResult ShowAnyways(List<Inline> messageText)
		{
			GALDALINMessageBoxN shownMessageBox = null;
			try
			{
				// Unlike Show, this assigns no owner and attaches no Activated handlers, so the
				// dialog is not kept in front of other windows.
				galdalinMessageBox.CheckHasInstance();
				galdalinMessageBox.resultType = GALDALINMessageBoxResult.None;
				galdalinMessageBox.MessageLbl.Text = null;
				foreach (Inline inline in messageText)
				{
					galdalinMessageBox.MessageLbl.Inlines.Add(inline);
				}

				galdalinMessageBox.isopend = true;
				shownMessageBox = galdalinMessageBox;
				shownMessageBox.ShowDialog();

				//Activate while switching between the MessageBox.
				shownMessageBox.Activate();
			}
			catch (Exception ex)
			{
				System.Windows.MessageBox.Show(ex.Message);
				throw;
			}

			return shownMessageBox;
		}

		/// <summary>
		/// show messagebox with caption.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <returns>Dialog result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.Title = caption;
			return Show(messageText);
		}

		/// <summary>
		/// Show messagebox with caption.
		/// </summary>
		/// <param name="ParentWindow"></param>
		/// <param name="messageText"></param>
		/// <param name="caption"></param>
		/// <returns></returns>
		public static IPFXMessageBoxResult Show(bool ParentWindow, List<Inline> messageText, string caption)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.Title = caption;
			// true takes the owner-seeking path of Show. false uses ShowAnyways, which leaves the
			// dialog without an owner.
			if (ParentWindow)
			{
				return Show(messageText);
			}
			else
			{
				return ShowAnyways(messageText);
			}
		}

		/// <summary>
		/// Show with messagebox buttons.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <returns>Dialog result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons)
		{
			galdalinMessageBox.CheckHasInstance();
			// Stored only; the button layout itself comes from AddButtons.
			galdalinMessageBox._galdalinMessageBoxButtons = messagebuttons;
			galdalinMessageBox.AddButtons(messagebuttons);
			return Show(messageText, caption);
		}

		/// <summary>
		/// Show with messagebox buttons.
		/// </summary>
		/// <param name="ParentWindow"></param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <returns>Dialog result</returns>
		public static IPFXMessageBoxResult Show(bool ParentWindow, List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox._galdalinMessageBoxButtons = messagebuttons;
			galdalinMessageBox.AddButtons(messagebuttons);
			return Show(ParentWindow, messageText, caption);
		}

		/// <summary>
		/// Show with message box image.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messageImage">messageImage</param>
		/// <returns>Dialog result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, GALDALINMessageBoxImage messageImage)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.AddImage(messageImage);
			return Show(messageText, caption);
		}

		/// <summary>
		/// Show with message box image,caption and message box buttons.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="messageImage">messageImage</param>
		/// <returns>Dialog result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.AddImage(messageImage);
			return Show(messageText, caption, messagebuttons);
		}

		/// <summary>
		/// Show with message box image,caption and message box buttons.
		/// </summary>
		/// <param name="ParentWindow"></param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="messageImage">messageImage</param>
		/// <returns>Dialog result</returns>
		public static IPFXMessageBoxResult Show(bool ParentWindow, List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.AddImage(messageImage);
			return Show(ParentWindow, messageText, caption, messagebuttons);
		}

		/// <summary>
		/// show messagebox with caption
		/// </summary>
		/// <param name="messageText">message text</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="defaultButton">defaultButton</param>
		/// <returns>buttons</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxDefaultButton defaultButton)
		{
			galdalinMessageBox.CheckHasInstance();
			// As with the string overloads, the default is recorded before the delegated overload
			// calls AddButtons.
			galdalinMessageBox._isDefaultButton = true;
			galdalinMessageBox.DefaultButton = defaultButton;
			return Show(messageText, caption, messagebuttons);
		}

		/// <summary>
		/// show messagebox with caption
		/// </summary>
		/// <param name="messageText">message text</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">message button</param>
		/// <param name="messageImage">message image</param>
		/// <param name="defaultButton">defaultButton</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage, GALDALINMessageBoxDefaultButton defaultButton)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox._isDefaultButton = true;
			galdalinMessageBox.DefaultButton = defaultButton;
			return Show(messageText, caption, messagebuttons, messageImage);
		}

		/// <summary>
		/// Show MessageBox by clearing the cache values
		/// </summary>
		/// <param name="ParentWindow"></param>
		/// <param name="messageText">Message text</param>
		/// <param name="caption">Caption</param>
		/// <param name="messagebuttons">Message button</param>
		/// <param name="messageImage">Message image</param>
		/// <param name="defaultButton">Default Button</param>
		/// <returns>GALDALINMessageBoxResult</returns>
		public static IPFXMessageBoxResult ShowWithNewMessageBoxInstance(bool ParentWindow, List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage, GALDALINMessageBoxDefaultButton defaultButton)
		{
			// Replaces the shared window before configuring it, and claims it, so the
			// CheckHasInstance calls of the chained Show overloads keep this new window.
			galdalinMessageBox = new GALDALINMessageBoxN();
			galdalinMessageBox.hasinstance = true;
			_isFirstTime = false;
			galdalinMessageBox._isDefaultButton = true;
			galdalinMessageBox.DefaultButton = defaultButton;
			return Show(ParentWindow, messageText, caption, messagebuttons, messageImage);
		}

		/// <summary>
		/// Get GALDALINMessageBoxN Instance
		/// </summary>
		/// <returns>GALDALINMessageBoxN</returns>
		public static GALDALINMessageBoxN GetInstance()
		{
			// Returns whichever window is current. CheckHasInstance may replace it on the next
			// Show.
			return galdalinMessageBox;
		}

		#region Show With Parent Window
		/// <summary>
		/// Show Dialog with Owner window.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText);
		}

		/// <summary>
		/// Show Dialog with Owner window and caption.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption);
		}

		/// <summary>
		/// Show GALDALIN Dialog with Owner Window,caption and message buttons.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, messagebuttons);
		}

		/// <summary>
		/// Show GALDALIN Dialog with Owner Window, Caption and MessageBoxImage.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">Message text</param>
		/// <param name="caption">Caption</param>
		/// <param name="messageImage">Image for message</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, GALDALINMessageBoxImage messageImage)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, messageImage);
		}

		/// <summary>
		/// Show GALDALIN Dialog Owner Window, Caption MessageBoxButtons and MessageBoxImage. 
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">Message text</param>
		/// <param name="caption">Caption</param>
		/// <param name="messagebuttons">message button</param>
		/// <param name="messageImage">Image on message</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, messagebuttons, messageImage);
		}

		/// <summary>
		/// Show GALDALIN Dialog with caption, message buttons,Owner window and MessageBoxImage.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="defaultButton">defaultButton</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxDefaultButton defaultButton)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, messagebuttons, defaultButton);
		}

		/// <summary>
		/// Show GALDALIN Dialog with caption, message buttons,Owner window and MessageBoxImage.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="messageImage">messageImage</param>
		/// <param name="defaultButton">defaultButton</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage, GALDALINMessageBoxDefaultButton defaultButton)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, messagebuttons, messageImage, defaultButton);
		}
		#endregion

		#region Show With Cuustom Buttons

		/// <summary>
		/// show GALDALIN Dialog with caption.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="customButtonsList">customButtonsList</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, List<GALDALINMessageBoxCustomButtons> customButtonsList)
		{
			galdalinMessageBox.CheckHasInstance();
			// The custom buttons switch click handling to position-based results for this
			// instance.
			galdalinMessageBox.AddCustomeButtons(customButtonsList);
			return Show(messageText);
		}

		/// <summary>
		/// show GALDALIN Dialog with caption.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="customButtonsList">customButtonsList</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, List<GALDALINMessageBoxCustomButtons> customButtonsList)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.AddCustomeButtons(customButtonsList);
			return Show(messageText, caption);
		}

		/// <summary>
		/// show GALDALIN Dialog with caption,MessageBoxImage.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="customButtonsList">customButtonsList</param>
		/// <param name="messageImage">messageImage</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, List<GALDALINMessageBoxCustomButtons> customButtonsList, GALDALINMessageBoxImage messageImage)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.AddImage(messageImage);
			return Show(messageText, caption, customButtonsList);
		}

		/// <summary>
		/// The progress bar is placed in row 4 before the buttons are added and the dialog is
		/// shown.
		/// </summary>
		public static IPFXMessageBoxResult ShowProgressBarMessage(List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.AddProgressBar();
			return Show(messageText, caption, messagebuttons);
		}
		#endregion

		#region With Parent Window with Cuustom Buttons:

		/// <summary>
		/// Show GALDALIN Dialog with parent.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="customButtonsList">customButtonsList</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, List<GALDALINMessageBoxCustomButtons> customButtonsList)
		{
			galdalinMessageBox.CheckHasInstance();

			// The owner is stored after CheckHasInstance so that the reset does not clear it.
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, customButtonsList);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="customButtonsList">customButtonsList</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, List<GALDALINMessageBoxCustomButtons> customButtonsList)
		{
			galdalinMessageBox.CheckHasInstance();

			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, customButtonsList);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="customButtonsList">customButtonsList</param>
		/// <param name="messageImage">messageImage</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, List<GALDALINMessageBoxCustomButtons> customButtonsList, GALDALINMessageBoxImage messageImage)
		{
			galdalinMessageBox.CheckHasInstance();

			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, customButtonsList, messageImage);
		}
		#endregion

		#region With CheckBox:

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, bool checkboxRequired)
		{
			galdalinMessageBox.CheckHasInstance();

			// Overloads without checkbox text use the shared CommonMessages.GaldalinCustom270 text. The
			// checkboxRequired flag is not read; the check box is always added.
			galdalinMessageBox.AddCheckBox(CommonMessages.GaldalinCustom270);
			return Show(messageText);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, bool checkboxRequired)
		{
			galdalinMessageBox.CheckHasInstance();

			galdalinMessageBox.AddCheckBox(CommonMessages.GaldalinCustom270);
			return Show(messageText, caption);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, bool checkboxRequired)
		{
			galdalinMessageBox.CheckHasInstance();

			galdalinMessageBox.AddCheckBox(CommonMessages.GaldalinCustom270);
			return Show(messageText, caption, messagebuttons);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="messageImage">messageImage</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage, bool checkboxRequired)
		{
			galdalinMessageBox.CheckHasInstance();

			galdalinMessageBox.AddCheckBox(CommonMessages.GaldalinCustom270);
			return Show(messageText, caption, messagebuttons, messageImage);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="messageImage">messageImage</param>
		/// <param name="defaultButton">defaultButton</param>
		/// <param name="checkbox">With checkbox True or False</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage, GALDALINMessageBoxDefaultButton defaultButton, bool checkbox)
		{
			galdalinMessageBox.CheckHasInstance();

			galdalinMessageBox.AddCheckBox(CommonMessages.GaldalinCustom270);
			return Show(messageText, caption, messagebuttons, messageImage, defaultButton);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="customButtonsList">customButtonsList</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, List<GALDALINMessageBoxCustomButtons> customButtonsList, bool checkboxRequired)
		{
			galdalinMessageBox.CheckHasInstance();

			galdalinMessageBox.AddCheckBox(CommonMessages.GaldalinCustom270);
			return Show(messageText, caption, customButtonsList);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="customButtonsList">customButtonsList</param>
		/// <param name="messageImage">messageImage</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, List<GALDALINMessageBoxCustomButtons> customButtonsList, GALDALINMessageBoxImage messageImage, bool checkboxRequired)
		{
			galdalinMessageBox.CheckHasInstance();

			galdalinMessageBox.AddCheckBox(CommonMessages.GaldalinCustom270);
			return Show(messageText, caption, customButtonsList, messageImage);
		}

		#region With Parent

		/// <summary>
		/// Show GALDALIN Dialog with parent and with check box.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, bool checkboxRequired)
		{
			galdalinMessageBox.CheckHasInstance();
			// Owner first, then the check box overload. The instance is already claimed, so both
			// settings survive.
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, checkboxRequired);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, bool checkboxRequired)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, checkboxRequired);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, bool checkboxRequired)
		{
			galdalinMessageBox.CheckHasInstance();
			// Same ordering. The delegated overload adds the check box and buttons to the instance
			// claimed here.
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, messagebuttons, checkboxRequired);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="messageImage">messageImage</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage, bool checkboxRequired)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, messagebuttons, messageImage, checkboxRequired);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="messageImage">messageImage</param>
		/// <param name="defaultButton">defaultButton</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage, GALDALINMessageBoxDefaultButton defaultButton, bool checkboxRequired)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, messagebuttons, messageImage, defaultButton, checkboxRequired);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="customButtonsList">customButtonsList</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, List<GALDALINMessageBoxCustomButtons> customButtonsList, bool checkboxRequired)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, customButtonsList, checkboxRequired);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="customButtonsList">customButtonsList</param>
		/// <param name="messageImage">messageImage</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, List<GALDALINMessageBoxCustomButtons> customButtonsList, GALDALINMessageBoxImage messageImage, bool checkboxRequired)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, customButtonsList, messageImage, checkboxRequired);
		}
		#endregion

		#region Optional Check Button
		/// <summary>
		/// Show GALDALIN Dialog with parent and box and check box text.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <param name="checkboxText">Text for the checkbox</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, bool checkboxRequired, string checkboxText)
		{
			galdalinMessageBox.CheckHasInstance();

			galdalinMessageBox.AddCheckBox(checkboxText);
			return Show(messageText);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and with check box text.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <param name="checkboxText">Text for the checkbox</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, bool checkboxRequired, string checkboxText)
		{
			galdalinMessageBox.CheckHasInstance();

			galdalinMessageBox.AddCheckBox(checkboxText);
			return Show(messageText, caption);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and with check box text.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <param name="checkboxText">Text for the checkbox</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, bool checkboxRequired, string checkboxText)
		{
			galdalinMessageBox.CheckHasInstance();

			galdalinMessageBox.AddCheckBox(checkboxText);
			return Show(messageText, caption, messagebuttons);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and with check box text.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="messageImage">messageImage</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <param name="checkboxText">Text for the checkbox</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage, bool checkboxRequired, string checkboxText)
		{
			galdalinMessageBox.CheckHasInstance();

			galdalinMessageBox.AddCheckBox(checkboxText);
			return Show(messageText, caption, messagebuttons, messageImage);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and with check box.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="messageImage">messageImage</param>
		/// <param name="defaultButton">defaultButton</param>
		/// <param name="checkbox">With checkbox True or False</param>
		/// <param name="checkboxText">Text for the checkbox</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage, GALDALINMessageBoxDefaultButton defaultButton, bool checkbox, string checkboxText)
		{
			galdalinMessageBox.CheckHasInstance();

			galdalinMessageBox.AddCheckBox(checkboxText);
			return Show(messageText, caption, messagebuttons, messageImage, defaultButton);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and check box text.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="customButtonsList">customButtonsList</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <param name="checkboxText">Text for the checkbox</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, List<GALDALINMessageBoxCustomButtons> customButtonsList, bool checkboxRequired, string checkboxText)
		{
			galdalinMessageBox.CheckHasInstance();

			galdalinMessageBox.AddCheckBox(checkboxText);
			return Show(messageText, caption, customButtonsList);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and check box text.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="customButtonsList">customButtonsList</param>
		/// <param name="messageImage">messageImage</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <param name="checkboxText">Text for the checkbox</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, List<GALDALINMessageBoxCustomButtons> customButtonsList, GALDALINMessageBoxImage messageImage, bool checkboxRequired, string checkboxText)
		{
			galdalinMessageBox.CheckHasInstance();

			galdalinMessageBox.AddCheckBox(checkboxText);
			return Show(messageText, caption, customButtonsList, messageImage);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and check box text.
		/// </summary>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="customButtonsList">customButtonsList</param>
		/// <param name="messageImage">messageImage</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <param name="checkboxText">Text for the checkbox</param>
		/// <param name="isEnabled">Enable or disable checkbox</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(List<Inline> messageText, string caption, List<GALDALINMessageBoxCustomButtons> customButtonsList, GALDALINMessageBoxImage messageImage, bool checkboxRequired, string checkboxText, bool isEnabled)
		{
			galdalinMessageBox.CheckHasInstance();

			// The only overload that sets whether the check box is enabled.
			galdalinMessageBox.AddCheckBox(checkboxText, isEnabled);
			return Show(messageText, caption, customButtonsList, messageImage);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and with check box.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <param name="checkboxText">Text for the checkbox</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, bool checkboxRequired, string checkboxText)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, checkboxRequired, checkboxText);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <param name="checkboxText">Text for the check box</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, bool checkboxRequired, string checkboxText)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, checkboxRequired, checkboxText);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <param name="checkboxText">Text for the checkbox</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, bool checkboxRequired, string checkboxText)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, messagebuttons, checkboxRequired, checkboxText);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="messageImage">messageImage</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <param name="checkboxText">Text for The check box</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage, bool checkboxRequired, string checkboxText)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, messagebuttons, messageImage, checkboxRequired, checkboxText);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="messagebuttons">messagebuttons</param>
		/// <param name="messageImage">messageImage</param>
		/// <param name="defaultButton">defaultButton</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <param name="checkboxText">Text for the check box</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, GALDALINMessageBoxButtons messagebuttons, GALDALINMessageBoxImage messageImage, GALDALINMessageBoxDefaultButton defaultButton, bool checkboxRequired, string checkboxText)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, messagebuttons, messageImage, defaultButton, checkboxRequired, checkboxText);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="customButtonsList">customButtonsList</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <param name="checkboxText">Text for the checkbox</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, List<GALDALINMessageBoxCustomButtons> customButtonsList, bool checkboxRequired, string checkboxText)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, customButtonsList, checkboxRequired, checkboxText);
		}

		/// <summary>
		/// Show GALDALIN Dialog with parent and caption.
		/// </summary>
		/// <param name="owner">owner</param>
		/// <param name="messageText">messageText</param>
		/// <param name="caption">caption</param>
		/// <param name="customButtonsList">customButtonsList</param>
		/// <param name="messageImage">messageImage</param>
		/// <param name="checkboxRequired">With checkbox True or False</param>
		/// <param name="checkboxText">Text for the checkbox</param>
		/// <returns>Dialog Result</returns>
		public static IPFXMessageBoxResult Show(Window owner, List<Inline> messageText, string caption, List<GALDALINMessageBoxCustomButtons> customButtonsList, GALDALINMessageBoxImage messageImage, bool checkboxRequired, string checkboxText)
		{
			galdalinMessageBox.CheckHasInstance();
			galdalinMessageBox.ownerWindow = owner;
			return Show(messageText, caption, customButtonsList, messageImage, checkboxRequired, checkboxText);
		}
		#endregion

		#endregion
		#endregion

		/// <summary>
		/// Closes the Method Box
		/// </summary>
		public static void CloseMessageBox()
		{
			// Must run on the dialog's thread. CloseMessageBoxUsingDispatcher is for callers on
			// other threads.
			galdalinMessageBox.Close();
		}

		/// <summary>
		/// Closes the message Box using dispatcher.
		/// </summary>
		public static void CloseMessageBoxUsingDispatcher()
		{
			// Queues Close on the window's own dispatcher, so it is safe to call from any thread.
			// The close happens later, not before this returns.
			galdalinMessageBox.Dispatcher.BeginInvoke(new Action(galdalinMessageBox.Close));
		}

		#region Private
		/// <summary>
		/// Attached to every open window while a message is shown. Whenever any of them is
		/// activated, the message box takes focus back so it stays in front.
		/// </summary>
		private static void window_Activated(object sender, EventArgs e)
		{
			// hasinstance is cleared on Closing, so windows that still hold this handler do
			// nothing once the dialog is gone.
			if (galdalinMessageBox != null && galdalinMessageBox.hasinstance)
			{
				galdalinMessageBox.Activate();
				galdalinMessageBox.Focusable = true;
				galdalinMessageBox.Focus();
			}
		}

		/// <summary>
		/// AddButtons
		/// </summary>
		/// <param name="button">GALDALINMessageBoxButtons</param>
		private void AddButtons(GALDALINMessageBoxButtons button)
		{
			// ThirdButton is always visible and holds the rightmost caption. Two-button sets use
			// SecondButton and ThirdButton, and three-button sets use all three. When iscancel is
			// true, OnKeyDown leaves Escape to the IsCancel button.
			switch (button)
			{
				case GALDALINMessageBoxButtons.OK:
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.OkAltO;
					galdalinMessageBox.ThirdButton.IsDefault = true;
					// With OK alone there is no cancel button, so OnKeyDown's Escape handling
					// closes the dialog with None.
					this.iscancel = false;
					galdalinMessageBox.ThirdButton.Focus();
					break;
				case GALDALINMessageBoxButtons.Close:
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings._Close;
					galdalinMessageBox.ThirdButton.IsDefault = true;
					galdalinMessageBox.ThirdButton.IsCancel = true;
					this.iscancel = true;
					galdalinMessageBox.ThirdButton.Focus();
					break;
				case GALDALINMessageBoxButtons.OKCancel:
					galdalinMessageBox.SecondButton.Content = CommonUIStrings.OkAltO;
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.CancelAltC;
					EnableTwoButtons();
					this.iscancel = true;
					galdalinMessageBox.ThirdButton.IsCancel = true;
					break;
				case GALDALINMessageBoxButtons.OpenCancel:
					galdalinMessageBox.SecondButton.Content = CommonUIStrings._Open;
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.CancelAltC;
					EnableTwoButtons();
					this.iscancel = true;
					galdalinMessageBox.ThirdButton.IsCancel = true;
					break;
				case GALDALINMessageBoxButtons.RecoverCancel:
					// This literal must stay equal to the one MessageResult_Click compares
					// against, or the click falls through to Enum.Parse.
					galdalinMessageBox.SecondButton.Content = "_Recover";
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.CancelAltC;
					EnableTwoButtons();
					this.iscancel = true;
					galdalinMessageBox.ThirdButton.IsCancel = true;
					break;
				// Neither button is IsCancel here unless EnableTwoButtons sets it. iscancel is
				// false, so Escape closes the dialog with result None.
				case GALDALINMessageBoxButtons.YesNo:
					galdalinMessageBox.SecondButton.Content = CommonUIStrings.YesAltY;
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.NoAltN;
					EnableTwoButtons();
					this.iscancel = false;
					break;
				case GALDALINMessageBoxButtons.YesNoCancel:
					galdalinMessageBox.FirstButton.Content = CommonUIStrings.YesAltY;
					galdalinMessageBox.SecondButton.Content = CommonUIStrings.NoAltN;
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.CancelAltC;
					EnableThreeButtons();
					this.iscancel = true;
					galdalinMessageBox.ThirdButton.IsCancel = true;
					break;
				case GALDALINMessageBoxButtons.SkipDontSkip:
					galdalinMessageBox.SecondButton.Content = CommonUIStrings.SkipAltS;
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.DontSkipAltD;
					EnableTwoButtons();
					this.iscancel = false;
					break;
				case GALDALINMessageBoxButtons.SaveDontSave:
					galdalinMessageBox.SecondButton.Content = CommonUIStrings._Save;
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.DontSaveAltD;
					EnableTwoButtons();
					this.iscancel = false;
					break;
				case GALDALINMessageBoxButtons.SaveDontSaveCancel:
					galdalinMessageBox.FirstButton.Content = CommonUIStrings._Save;
					galdalinMessageBox.SecondButton.Content = CommonUIStrings.DontSaveAltD;
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.Cancel;
					EnableThreeButtons();
					this.iscancel = true;
					galdalinMessageBox.ThirdButton.IsCancel = true;
					break;
				case GALDALINMessageBoxButtons.RemoveDontRemove:
					galdalinMessageBox.SecondButton.Content = CommonUIStrings._Remove;
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.DontRemoveAltD;
					EnableTwoButtons();
					this.iscancel = false;
					break;
				case GALDALINMessageBoxButtons.RemoveCancel:
					galdalinMessageBox.SecondButton.Content = CommonUIStrings._Remove;
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.CancelAltC;
					EnableTwoButtons();
					galdalinMessageBox.ThirdButton.IsCancel = true;
					this.iscancel = true;
					break;
				case GALDALINMessageBoxButtons.RemoveDontRemoveCancel:
					galdalinMessageBox.FirstButton.Content = CommonUIStrings._Remove;
					galdalinMessageBox.SecondButton.Content = CommonUIStrings.DontRemoveAltD;
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.CancelAltC;
					EnableThreeButtons();
					this.iscancel = true;
					galdalinMessageBox.ThirdButton.IsCancel = true;
					break;
				case GALDALINMessageBoxButtons.DeleteDontDelete:
					galdalinMessageBox.SecondButton.Content = CommonUIStrings._Delete;
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.DontDeleteAltD;
					EnableTwoButtons();
					this.iscancel = false;
					break;
				case GALDALINMessageBoxButtons.DeleteCancel:
					galdalinMessageBox.SecondButton.Content = CommonUIStrings._Delete;
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.CancelAltC;
					EnableTwoButtons();
					this.iscancel = true;
					galdalinMessageBox.ThirdButton.IsCancel = true;
					break;
				case GALDALINMessageBoxButtons.TryAgainExit:
					galdalinMessageBox.SecondButton.Content = CommonUIStrings.TryAgain;
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.Exit;
					EnableTwoButtons();
					this.iscancel = true;
					galdalinMessageBox.ThirdButton.IsCancel = true;
					break;
				case GALDALINMessageBoxButtons.Stop:
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.Stop;
					galdalinMessageBox.ThirdButton.IsDefault = true;
					galdalinMessageBox.ThirdButton.IsCancel = true;
					this.iscancel = true;
					galdalinMessageBox.ThirdButton.Focus();
					break;
				case GALDALINMessageBoxButtons.Cancel:
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.Cancel;
					galdalinMessageBox.ThirdButton.IsDefault = true;
					galdalinMessageBox.ThirdButton.IsCancel = true;
					this.iscancel = true;
					galdalinMessageBox.ThirdButton.Focus();
					break;
				case GALDALINMessageBoxButtons.DeleteDontDeleteCancel:
					galdalinMessageBox.FirstButton.Content = CommonUIStrings._Delete;
					galdalinMessageBox.SecondButton.Content = CommonUIStrings.DontDeleteAltD;
					galdalinMessageBox.ThirdButton.Content = CommonUIStrings.CancelAltC;
					EnableThreeButtons();
					galdalinMessageBox.ThirdButton.IsCancel = true;
					this.iscancel = true;
					break;
			}
		}

		/// <summary>
		/// EnableTwoButtons
		/// </summary>
		private void EnableTwoButtons()
		{
			// Clears the IsDefault flag that the XAML puts on ThirdButton, so Enter triggers at
			// most the button chosen below.
			galdalinMessageBox.FirstButton.IsDefault = false;
			galdalinMessageBox.SecondButton.IsDefault = false;
			galdalinMessageBox.ThirdButton.IsDefault = false;
			// The default button is matched by caption text. The enum name with a leading
			// underscore must equal the button caption exactly. For example, a DefaultButton of
			// Save gives "_Save". DontDelete is mapped to its resource string because its caption
			// does not follow that pattern. If nothing matches, no button is default.
			if (this.IsDefaultButton)
			{
				string defaultbutton = string.Empty;
				if (this.DefaultButton.Equals(GALDALINMessageBoxDefaultButton.DontDelete))
				{
					defaultbutton = CommonUIStrings.DontDeleteAltD;
				}
				else
				{
					defaultbutton = "_" + this.DefaultButton.ToString();
				}

				if (galdalinMessageBox.SecondButton.Content.ToString() == defaultbutton)
				{
					galdalinMessageBox.SecondButton.IsDefault = true;
					galdalinMessageBox.SecondButton.Focus();
				}

				if (galdalinMessageBox.ThirdButton.Content.ToString() == defaultbutton)
				{
					galdalinMessageBox.ThirdButton.IsDefault = true;
					galdalinMessageBox.ThirdButton.Focus();
				}
			}
			else
			{
				// With no explicit default, the left-hand action button is the default and the
				// right-hand one answers Escape.
				galdalinMessageBox.SecondButton.IsDefault = true;
				galdalinMessageBox.SecondButton.Focus();
				galdalinMessageBox.ThirdButton.IsCancel = true;
			}

			// FirstButton is collapsed explicitly because a reused instance may have shown three
			// buttons before.
			galdalinMessageBox.SecondButton.Visibility = Visibility.Visible;
			galdalinMessageBox.FirstButton.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// EnableThreeButtons
		/// </summary>
		private void EnableThreeButtons()
		{
			// Clears any earlier IsDefault so that only one of the three buttons reacts to Enter.
			galdalinMessageBox.FirstButton.IsDefault = false;
			galdalinMessageBox.SecondButton.IsDefault = false;
			galdalinMessageBox.ThirdButton.IsDefault = false;
			if (this.IsDefaultButton)
			{
				// Same caption matching as the two-button case, but with no special mapping. Only
				// the first matching button becomes the default.
				string defaultbutton = "_" + this.DefaultButton.ToString();

				if (galdalinMessageBox.FirstButton.Content.ToString() == defaultbutton)
				{
					galdalinMessageBox.FirstButton.IsDefault = true;
					galdalinMessageBox.FirstButton.Focus();
				}
				else if (galdalinMessageBox.SecondButton.Content.ToString() == defaultbutton)
				{
					galdalinMessageBox.SecondButton.IsDefault = true;
					galdalinMessageBox.SecondButton.Focus();
				}
				else if (galdalinMessageBox.ThirdButton.Content.ToString() == defaultbutton)
				{
					galdalinMessageBox.ThirdButton.IsDefault = true;
					galdalinMessageBox.ThirdButton.Focus();
				}
			}
			else
			{
				// With no explicit default, the leftmost button is the default and the rightmost
				// one answers Escape.
				galdalinMessageBox.FirstButton.IsDefault = true;
				galdalinMessageBox.FirstButton.Focus();
				galdalinMessageBox.ThirdButton.IsCancel = true;
			}

			galdalinMessageBox.SecondButton.Visibility = Visibility.Visible;
			galdalinMessageBox.FirstButton.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// AddImage
		/// </summary>
		/// <param name="messageBoxImageType">GALDALINMessageBoxImage</param>
		private void AddImage(GALDALINMessageBoxImage messageBoxImageType)
		{
			// Cleared first so that an unrecognised value shows no icon. The icon is made visible
			// at the end only when a source was set.
			MessageIcon.Source = null;

			if (messageBoxImageType != GALDALINMessageBoxImage.None)
			{
				if (messageBoxImageType == GALDALINMessageBoxImage.Asterisk)
				{
					MessageIcon.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Asterisk.Handle, System.Windows.Int32Rect.Empty, null);
				}

				if (messageBoxImageType == GALDALINMessageBoxImage.Error)
				{
					MessageIcon.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Error.Handle, System.Windows.Int32Rect.Empty, null);
				}

				if (messageBoxImageType == GALDALINMessageBoxImage.Exclamation)
				{
					MessageIcon.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Exclamation.Handle, System.Windows.Int32Rect.Empty, null);
				}

				if (messageBoxImageType == GALDALINMessageBoxImage.Hand)
				{
					MessageIcon.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Hand.Handle, System.Windows.Int32Rect.Empty, null);
				}

				if (messageBoxImageType == GALDALINMessageBoxImage.Information)
				{
					MessageIcon.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Information.Handle, System.Windows.Int32Rect.Empty, null);
				}

				if (messageBoxImageType == GALDALINMessageBoxImage.Question)
				{
					MessageIcon.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Question.Handle, System.Windows.Int32Rect.Empty, null);
				}

				if (messageBoxImageType == GALDALINMessageBoxImage.Stop)
				{
					// Stop uses the system Error icon.
					MessageIcon.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Error.Handle, System.Windows.Int32Rect.Empty, null);
				}

				if (messageBoxImageType == GALDALINMessageBoxImage.Warning)
				{
					MessageIcon.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Warning.Handle, System.Windows.Int32Rect.Empty, null);
				}

				// These three images are loaded from files relative to the assembly folder rather
				// than from system icons; see AddIcon.
				if (messageBoxImageType == GALDALINMessageBoxImage.Trash)
				{
					AddIcon(uriSourcePath);
				}

				if (messageBoxImageType == GALDALINMessageBoxImage.SplitReturn)
				{
					AddIcon(uriSplitSourcePath);
				}

				if (messageBoxImageType == GALDALINMessageBoxImage.TaxCaution)
				{
					AddIcon(uriCaution_Or_WarningSourcePath);
				}
			}
			else
			{
				MessageIcon.Visibility = Visibility.Visible;
			}

			if (MessageIcon.Source != null)
			{
				MessageIcon.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Add a progress bar control at run time.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "TODO: Review suppression.")]
		private void AddProgressBar()
		{
			Grid messageBoxGrid = this.FindName("grdMessageBox") as Grid;

			// Row 4 has height 0 in the XAML, so it takes no space until a progress bar is added.
			if (messageBoxGrid != null && messageBoxGrid.RowDefinitions.Count > 4)
			{
				// 21 pixels is the bar's 15-pixel height plus its 6-pixel bottom margin.
				messageBoxGrid.RowDefinitions[4].Height = new GridLength(21, GridUnitType.Pixel);
				GALDALINProgressBar galdalinProgressBar = new GALDALINProgressBar();
				galdalinProgressBar.Height = 15;
				galdalinProgressBar.Margin = new Thickness(0, 0, 0, 6);
				galdalinProgressBar.SetValue(Grid.ColumnProperty, 3);
				galdalinProgressBar.SetValue(Grid.RowProperty, 4);
				// Fixed at 100; nothing shown here updates it later.
				galdalinProgressBar.Value = 100;
				messageBoxGrid.Children.Add(galdalinProgressBar);
			}
		}

		/// <summary>
		/// Add a icon control at run time.
		/// </summary>
		/// <param name="urisourcepath">uri path for Icon.</param>
		private void AddIcon(string urisourcepath)
		{
			string assemblyDirectory = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
			BitmapImage myBitmapImage = new BitmapImage();

			UriBuilder fileUri = new UriBuilder(new Uri(Path.GetFullPath(Path.Combine(assemblyDirectory, urisourcepath))));
			myBitmapImage.BeginInit();
			myBitmapImage.UriSource = fileUri.Uri;
			try
			{
				// A missing or unreadable image file throws here. The exception is written to the
				// console and rethrown to the Show caller.
				myBitmapImage.EndInit();
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				throw;
			}

			MessageIcon.Source = myBitmapImage;
		}

		/// <summary>
		/// AddCustomeButtons
		/// </summary>
		/// <param name="buttonList">buttonList</param>
		private void AddCustomeButtons(List<GALDALINMessageBoxCustomButtons> buttonList)
		{
			this.IsCustomButtons = true;
			// A null or empty list leaves only the XAML's OK button on ThirdButton, but clicks are
			// still reported as custom positions.
			if (buttonList != null && buttonList.Count >= 1)
			{
				// Buttons fill from the right. Two entries go to Second and Third, and one entry
				// goes to Third. A list with more than three entries adds no buttons.
				if (buttonList.Count == 3)
				{
					this.SetValuesCustomeButtons(this.FirstButton, buttonList[0]);
					this.SetValuesCustomeButtons(this.SecondButton, buttonList[1]);
					this.SetValuesCustomeButtons(this.ThirdButton, buttonList[2]);
				}
				else if (buttonList.Count == 2)
				{
					this.SetValuesCustomeButtons(this.SecondButton, buttonList[0]);
					this.SetValuesCustomeButtons(this.ThirdButton, buttonList[1]);
				}
				else if (buttonList.Count == 1)
				{
					this.SetValuesCustomeButtons(this.ThirdButton, buttonList[0]);
				}
			}
		}

		/// <summary>
		/// SetValuesCustomeButtons
		/// </summary>
		/// <param name="button">button</param>
		/// <param name="customeButton">customeButton</param>
		private void SetValuesCustomeButtons(GALDALINButton button, GALDALINMessageBoxCustomButtons customeButton)
		{
			// The caption, default and cancel flags come straight from the caller, with no caption
			// parsing, because MessageResult_Click maps custom clicks by position only.
			button.Content = customeButton.Caption;
			button.IsDefault = customeButton.IsDefault;
			button.IsCancel = customeButton.IsCancel;
			button.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// CheckHasInstance
		/// </summary>
		private void CheckHasInstance()
		{
			// Every Show overload calls this first, and overloads chain into each other, so it
			// runs several times for one dialog. Only the first call in a chain replaces the
			// window. It does so when the current one is not yet claimed or has already been
			// shown. Later calls in the same chain see hasinstance true and isopend false and keep
			// the settings already applied, such as buttons, image, default button and check box.
			if (!galdalinMessageBox.hasinstance || galdalinMessageBox.isopend)
			{
				// The very first call reuses the window built by the static initializer instead of
				// building a second one. Every later reset builds a fresh window, so labels,
				// inlines, added check boxes and progress bars from an earlier message never carry
				// over.
				if (!_isFirstTime)
				{
					galdalinMessageBox = null;
					galdalinMessageBox = new GALDALINMessageBoxN();
				}

				_isFirstTime = false;

				// Claims the instance for the chain now in progress, and clears any owner left
				// from before, so an owner is only used when the current call passes one.
				galdalinMessageBox.hasinstance = true;
				galdalinMessageBox.ownerWindow = null;
				galdalinMessageBox.isopend = false;
			}
		}

		/// <summary>
		/// MessageResult_Click
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void MessageResult_Click(object sender, RoutedEventArgs e)
		{
			GALDALINButton button = sender as GALDALINButton;

			// Custom buttons report only their position, never a resultType, so resultType stays
			// at the None set by Show.
			if (this.IsCustomButtons)
			{
				if (button.Equals(this.FirstButton))
				{
					this.customSelectedButton = GALDALINMessageBoxSelectedCustomButton.First;
				}
				else if (button.Equals(this.SecondButton))
				{
					this.customSelectedButton = GALDALINMessageBoxSelectedCustomButton.Second;
				}
				else
				{
					this.customSelectedButton = GALDALINMessageBoxSelectedCustomButton.Third;
				}
			}
			else
			{
				try
				{
					// These captions are checked first because they do not reduce to an enum name
					// by removing a single leading underscore.
					if (button.Content.ToString() == CommonUIStrings.DontSaveAltD)
					{
						this.resultType = GALDALINMessageBoxResult.DontSave;
					}
					else if (button.Content.ToString() == CommonUIStrings.DontRemoveAltD)
					{
						this.resultType = GALDALINMessageBoxResult.DontRemove;
					}
					else if (button.Content.ToString() == CommonUIStrings.DontDeleteAltD)
					{
						this.resultType = GALDALINMessageBoxResult.DontDelete;
					}
					else if (button.Content.ToString() == CommonUIStrings.DontSkipAltD)
					{
						this.resultType = GALDALINMessageBoxResult.DontSkip;
					}
					else if (button.Content.ToString() == CommonUIStrings._Open)
					{
						this.resultType = GALDALINMessageBoxResult.Open;
					}
					else if (button.Content.ToString() == "_Recover")
					{
						this.resultType = GALDALINMessageBoxResult.Recover;
					}
					else if (button.Content.ToString() == CommonUIStrings.TryAgain)
					{
						this.resultType = GALDALINMessageBoxResult.TryAgain;
					}
					else
					{
						// Standard captions that are not matched above are turned into a result by
						// name. A leading access-key underscore is removed and the rest is parsed
						// case-insensitively. For example, "_Yes" becomes "Yes", which parses to
						// GALDALINMessageBoxResult.Yes. A caption that names no enum member makes
						// Enum.Parse throw.
						string content = button.Content.ToString();
						string resultTypeString = string.Empty;
						// An empty caption would make Substring(0, 1) throw here, so every
						// standard button caption must be at least one character.
						if (content.Substring(0, 1).Equals("_"))
						{
							resultTypeString = content.Substring(1, content.Length - 1);
						}
						else
						{
							resultTypeString = content;
						}

						this.resultType = (GALDALINMessageBoxResult)Enum.Parse(typeof(GALDALINMessageBoxResult), resultTypeString, true);
					}

					// Standard buttons report through resultType and clear the custom selection,
					// so callers read only one of the two.
					this.customSelectedButton = GALDALINMessageBoxSelectedCustomButton.None;
				}
				catch
				{
					throw;
				}
			}

			// ShowDialog returns after this, and the caller reads resultType or
			// customSelectedButton from the returned instance.
			this.Close();
		}

		/// <summary>
		/// GALDALINMessageBoxN_Closed
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void GALDALINMessageBoxN_Closed(object sender, EventArgs e)
		{
			// Removes the Activated handlers that Show attached to every application window, so
			// closed dialogs stop pulling focus.
			if (Application.Current != null && Application.Current.Windows != null)
			{
				foreach (Window window in Application.Current.Windows)
				{
					window.Activated -= window_Activated;
				}
			}

			// Releases the owner so a closed dialog keeps no reference to it.
			this.Owner = null;
		}

		/// <summary>
		/// MessageCheckBox_Checked
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void MessageCheckBox_Checked(object sender, RoutedEventArgs e)
		{
			// Fires only on a change to checked, so the status is true exactly while the box is
			// ticked.
			GALDALINCheckBox checkBox = sender as GALDALINCheckBox;
			if (checkBox != null)
			{
				if (checkBox.IsChecked == true)
				{
					this.IsShowCheckBoxStatus = true;
				}
			}
		}

		/// <summary>
		/// chkMessageCheckBox_Unchecked
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void chkMessageCheckBox_Unchecked(object sender, RoutedEventArgs e)
		{
			// Mirrors the Checked handler and puts the status back to false.
			GALDALINCheckBox checkBox = sender as GALDALINCheckBox;
			if (checkBox != null)
			{
				if (checkBox.IsChecked == false)
				{
					this.IsShowCheckBoxStatus = false;
				}
			}
		}

		/// <summary>
		/// GALDALINMessageBox_Closing
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void GALDALINMessageBox_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Clears the flags as the window closes, so the next Show call builds a fresh instance
			// and Escape handling starts from its default.
			this.hasinstance = false;
			this.isopend = false;
			this.iscancel = false;
		}

		/// <summary>
		/// AddCheckBox
		/// </summary>
		/// <param name="content">content</param>
		/// <param name="isEnable">isEnable</param>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "TODO: Review suppression.")]
		private void AddCheckBox(string content, bool isEnable)
		{
			// Row 3 is empty in the XAML and reserved for this check box. Its state is reported
			// through IsShowCheckBoxStatus, which starts false.
			GALDALINCheckBox galdalinCheckBox = new GALDALINCheckBox();
			galdalinCheckBox.IsChecked = false;
			galdalinCheckBox.Content = content;
			galdalinCheckBox.IsEnabled = isEnable;

			galdalinCheckBox.Checked += MessageCheckBox_Checked;
			galdalinCheckBox.Unchecked += chkMessageCheckBox_Unchecked;

			Grid.SetColumn(galdalinCheckBox, 3);
			Grid.SetRow(galdalinCheckBox, 3);
			grdMessageBox.Children.Add(galdalinCheckBox);
			// Reset here because the returned instance carries the status to the caller after the
			// dialog closes.
			galdalinMessageBox.IsShowCheckBoxStatus = false;
		}

		/// <summary>
		/// AddCheckBox
		///  check box is always enabled
		/// </summary>
		/// <param name="content">content</param>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "TODO: Review suppression.")]
		private void AddCheckBox(string content)
		{
			// Same as the overload above, without setting IsEnabled, so the check box keeps its
			// default enabled state.
			GALDALINCheckBox galdalinCheckBox = new GALDALINCheckBox();
			galdalinCheckBox.IsChecked = false;
			galdalinCheckBox.Content = content;

			galdalinCheckBox.Checked += MessageCheckBox_Checked;
			galdalinCheckBox.Unchecked += chkMessageCheckBox_Unchecked;

			Grid.SetColumn(galdalinCheckBox, 3);
			Grid.SetRow(galdalinCheckBox, 3);
			grdMessageBox.Children.Add(galdalinCheckBox);
			galdalinMessageBox.IsShowCheckBoxStatus = false;
		}

		/// <summary>
		/// GALDALINMessageBoxN_Loaded
		/// </summary>
		/// <param name="sender">GALDALINMessageBoxN sender object</param>
		/// <param name="e">RoutedEventArgs</param>
		private void GALDALINMessageBoxN_Loaded(object sender, RoutedEventArgs e)
		{
			/* This is condition is used to  Disable all the Open window except the GALDALINMessageBoxN window and owner window.
			 * Ex: Depreciation -- Provision-- Delete Message
			 *   Provision Window -- DB Message (Initial Load -- when message is shown)-- Provistion  new window -- Delete Message.
			 * Message order: -- waiting for user is: Provison window -- Provistion DB message -- Provision new window -- Delete Message.
				As per the Framework logic , DB Message window is disables the Provison window and has added to the application window in 
				close methode. Forcefully enableling the second window .If the active window is not Owner Window and owned by GALDALINMessageBoxN window.
				Enable it again, this so that the GALDALINMessageBoxN can have focus when it is open. It has to be disabled before going to loaded event.
				This has been written here because enable has to happeb after the block is sucessfully disabled.
			 * */
			if (Application.Current != null && Application.Current.Windows != null && this.ownerWindow != null)
			{
				// Windows other than this dialog and its owner may have been disabled by another
				// modal dialog. They are re-enabled once loading finishes, so the box can take
				// focus. This only runs when an owner was passed in.
				foreach (Window window in Application.Current.Windows)
				{
					if (window != this && window != this.ownerWindow)
					{
						WindowInteropHelper windowInteropHelper = new WindowInteropHelper(window);
						Utility.EnableWindow(windowInteropHelper.Handle, true);
					}
				}
			}

			// Runs on every load, because each reset creates a new window.
			this.Icon = Utility.GetIcon(@"pack://application:,,," + BrandingMessages.AlphaSmartClientImagePath);
		}


		/// <summary>
		/// When no button is marked IsCancel, Escape closes the dialog with result None. When one
		/// is, WPF routes Escape to that button and its caption decides the result.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (!iscancel)
			{
				if (e.Key == Key.Escape)
				{
					this.resultType = GALDALINMessageBoxResult.None;
					e.Handled = true;
					this.Close();
				}
			}
		}

		#endregion
	}
}
