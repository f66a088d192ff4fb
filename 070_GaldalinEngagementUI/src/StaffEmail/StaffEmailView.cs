/*
 * Dialog for entering a work e-mail. Typing enables OK and clears any error, leaving the box asks
 * the presenter to validate, and OK sends the address for update. Attach must run before the
 * dialog is shown, because these handlers call the presenter.
 */
using Galdalin.Engagement.BL;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.StaffEmail
{
  public partial class StaffEmailView : Form, IStaffEmailView
  {
    private IStaffEmailPresenter _presenter;

    public StaffEmailViewModel ViewModel { get; set; }

    /// <summary>
    /// Reads return trimmed text, so input that is only whitespace counts as empty.
    /// </summary>
    public string StaffEmail
    {
      get
      {
        return textBoxEmail.Text.Trim();
      }
      set
      {
        textBoxEmail.Text = value;
      }
    }

    public StaffEmailView()
    {
      InitializeComponent();
    }

    public void Attach(IStaffEmailPresenter presenter)
    {
      _presenter = presenter;
    }

    private void ButtonOK_Click(object sender, EventArgs e)
    {
      // Passes the raw text, not the trimmed StaffEmail.
      _presenter.UpdateStaffEmail(textBoxEmail.Text);
      Close();
    }

    private void TextBoxEmail_Validating(object sender, CancelEventArgs e)
    {
      string errorMessage;
      if (!_presenter.ValidateEmailAddress(textBoxEmail.Text, out errorMessage))
      {
        // Cancelling keeps focus in the box and disables OK until the next edit clears the error.
        e.Cancel = true;
        buttonOK.Enabled = false;
        dxErrorProvider1.SetError(textBoxEmail, errorMessage);
      }
    }

    private void TextBoxEmail_TextChange(object sender, EventArgs e)
    {
      buttonOK.Enabled = !string.IsNullOrEmpty(StaffEmail);
      dxErrorProvider1.SetError(textBoxEmail, null);
    }

    private void Form_load(object sender, EventArgs e)
    {
      textBoxEmail.Focus();
    }

    /// <summary>
    /// Replaces any earlier binding with a fresh, empty view model bound to TextEmail.
    /// </summary>
    public void DataBind()
    {
      textBoxEmail.DataBindings.Clear();
      ViewModel = new StaffEmailViewModel("");
      textBoxEmail.DataBindings.Add("Text", ViewModel, "TextEmail");
    }
  }
}
