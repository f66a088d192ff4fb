using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.Login
{
	/// <summary>
	/// The login dialog that LoginOrchestrator shows (its source is not in the tree): title and two labels, user name,
	/// password and the central server picked from (or typed over) the saved server names. Load asks the presenter for
	/// the saved names, OK hands over to the presenter, which closes the form on success.
	/// </summary>
	public class LoginForm : GenericBaseFormView<ILoginPresenter>, ILoginView
	{
		private readonly Label _label1 = new Label { Location = new Point(12, 12), AutoSize = true };
		private readonly Label _label2 = new Label { Location = new Point(12, 32), AutoSize = true };
		private readonly TextBox _userName = new TextBox { Location = new Point(100, 60), Width = 200 };
		private readonly TextBox _password = new TextBox { Location = new Point(100, 88), Width = 200, UseSystemPasswordChar = true };
		private readonly ComboBox _server = new ComboBox { Location = new Point(100, 116), Width = 200 };
		private readonly Button _ok = new Button { Text = "OK", Location = new Point(144, 150) };
		private readonly Button _cancel = new Button { Text = "Cancel", Location = new Point(225, 150), DialogResult = DialogResult.Cancel };
		private List<string> _serverNames = new List<string>();

		public LoginForm(string title, string label1, string label2, bool enableServerSelection)
		{
			Text = title;
			ClientSize = new Size(320, 190);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			Controls.AddRange(new Control[]
			{
				_label1, _label2,
				new Label { Text = "User name", Location = new Point(12, 63), AutoSize = true }, _userName,
				new Label { Text = "Password", Location = new Point(12, 91), AutoSize = true }, _password,
				new Label { Text = "Server", Location = new Point(12, 119), AutoSize = true }, _server,
				_ok, _cancel
			});
			AcceptButton = _ok;
			CancelButton = _cancel;
			UtilityTitle = title;
			UtilityLabel1 = label1;
			UtilityLabel2 = label2;
			EnableServerSelection = enableServerSelection;
			// _presenter comes from the base view and must be attached before the form loads.
			// HandleOnLoad is expected to supply the names through ServerNames.
			Load += (s, e) => _presenter.HandleOnLoad();
			// OK sets no DialogResult itself. The form stays open until the presenter calls
			// CloseForm.
			_ok.Click += (s, e) => _presenter.HandleOk();
		}

		public string UtilityTitle { get { return Text; } set { Text = value; } }
		public string UtilityLabel1 { get { return _label1.Text; } set { _label1.Text = value; } }
		public string UtilityLabel2 { get { return _label2.Text; } set { _label2.Text = value; } }
		public string UserName { get { return _userName.Text; } }
		public string Password { get { return _password.Text; } }
		/// <summary>
		/// Text, not SelectedItem, so a typed name that is not in the list is returned as is.
		/// </summary>
		public string SelectedServer { get { return _server.Text; } }
		public bool EnableServerSelection { set { _server.Enabled = value; } }

		public List<string> ServerNames
		{
			get { return _serverNames; }
			set
			{
				// Null becomes an empty list. When there are names, the first is preselected, so
				// SelectedServer is never empty at start.
				_serverNames = value ?? new List<string>();
				_server.Items.Clear();
				_server.Items.AddRange(_serverNames.ToArray());
				if (_serverNames.Count > 0) _server.SelectedIndex = 0;
			}
		}

		public void CloseForm()
		{
			// DialogResult is set before Close so ShowDialog returns OK. The Cancel button returns
			// Cancel.
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
