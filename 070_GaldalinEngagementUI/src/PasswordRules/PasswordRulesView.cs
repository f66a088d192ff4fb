using System.Windows.Forms;

namespace Galdalin.Engagement.UI.PasswordRules
{
  using System;

  public partial class PasswordRulesView : Form, IPasswordRulesView
  {
    private IPasswordRulesPresenter _presenter;

    public PasswordRulesView()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// This must be set before DataBind, which adds this instance to the binding source.
    /// </summary>
    public PasswordRulesViewModel ViewModel { get; set; }

    /// <summary>
    /// This must be called before the OK button can be clicked, or the handler has no presenter.
    /// </summary>
    public void Attach(IPasswordRulesPresenter presenter)
    {
      this._presenter = presenter;
    }

    public void DataBind()
    {
      // Get rid of any existing model instances -- since this is a dialog, it
      // can be used multiple times.
      this._bindingSource.Clear();

      // Supply and instance type so we can bind to static properties.
      this._bindingSource.DataSource = typeof(PasswordRulesViewModel);

      // Add the actual model instance.
      this._bindingSource.Add(this.ViewModel);

      // Bind the checkboxes
      this._minimumCharacterCheckbox.DataBindings.Clear();
      this._minimumCharacterCheckbox.DataBindings.Add("Checked", this._bindingSource, "MinimumCharacters", true, updateMode: DataSourceUpdateMode.OnPropertyChanged);
      // The minimum length rule cannot be switched off here; the box only shows the model's value.
      this._minimumCharacterCheckbox.Enabled = false;

      // Bind the spinner
      this._minimumCharacterSpinner.DataBindings.Clear();
      this._minimumCharacterSpinner.DataBindings.Add("Value", this._bindingSource, "MinimumCharacterLength", true, updateMode: DataSourceUpdateMode.OnPropertyChanged);
      // Never: the range flows from the model into the spinner and is never written back.
      this._minimumCharacterSpinner.DataBindings.Add("Minimum", this._bindingSource, "MinimumCharacterLengthMinimum", true, updateMode: DataSourceUpdateMode.Never);
      this._minimumCharacterSpinner.DataBindings.Add("Maximum", this._bindingSource, "MinimumCharacterLengthMaximum", true, updateMode: DataSourceUpdateMode.Never);
      // The spinner follows its checkbox, so it is greyed out whenever the minimum length rule is
      // off.
      this._minimumCharacterSpinner.DataBindings.Add("Enabled", this._bindingSource, "MinimumCharacters", true, updateMode: DataSourceUpdateMode.OnPropertyChanged);

      // Bind the checkboxes
      this._oneUpperCaseCheckbox.DataBindings.Clear();
      this._oneUpperCaseCheckbox.DataBindings.Add("Checked", this._bindingSource, "OneUpperCharacter", true, updateMode: DataSourceUpdateMode.OnPropertyChanged);

      this._oneLowerCaseCheckbox.DataBindings.Clear();
      this._oneLowerCaseCheckbox.DataBindings.Add("Checked", this._bindingSource, "OneLowerCharacter", true, updateMode: DataSourceUpdateMode.OnPropertyChanged);

      this._onedigitCheckbox.DataBindings.Clear();
      this._onedigitCheckbox.DataBindings.Add("Checked", this._bindingSource, "OneDigit", true, updateMode: DataSourceUpdateMode.OnPropertyChanged);

      this._specialcharaterCheckbox.DataBindings.Clear();
      this._specialcharaterCheckbox.DataBindings.Add("Checked", this._bindingSource, "OneSpecialCharacter", true, updateMode: DataSourceUpdateMode.OnPropertyChanged);

      this._staffmembernameCheckbox.DataBindings.Clear();
      this._staffmembernameCheckbox.DataBindings.Add("Checked", this._bindingSource, "CannotContainLogin", true, updateMode: DataSourceUpdateMode.OnPropertyChanged);

      // Set the checkbox binding
      this._historicalReuseCheckBox.DataBindings.Clear();
      this._historicalReuseCheckBox.DataBindings.Add("Checked", this._bindingSource, "HistoricalReuse", true, updateMode: DataSourceUpdateMode.OnPropertyChanged);

      // Bind the spinner
      this._historicalPasswordCountUpDown.DataBindings.Clear();
      // Minimum and Maximum are bound before Value, so the range is in place when the value
      // arrives; NumericUpDown throws on a Value outside its range.
      this._historicalPasswordCountUpDown.DataBindings.Add("Minimum", this._bindingSource, "HistoricalReuseCountMinimum", true, updateMode: DataSourceUpdateMode.Never);
      this._historicalPasswordCountUpDown.DataBindings.Add("Maximum", this._bindingSource, "HistoricalReuseCountMaximum", true, updateMode: DataSourceUpdateMode.Never);
      this._historicalPasswordCountUpDown.DataBindings.Add("Value", this._bindingSource, "HistoricalReuseCount", true, updateMode: DataSourceUpdateMode.OnPropertyChanged);
      // The count can only be edited while historical reuse is checked.
      this._historicalPasswordCountUpDown.DataBindings.Add("Enabled", this._bindingSource, "HistoricalReuse", true, updateMode: DataSourceUpdateMode.OnPropertyChanged);

      // Set the checkbox binding
      this._passwordExpireInDaysCheckBox.DataBindings.Clear();
      this._passwordExpireInDaysCheckBox.DataBindings.Add("Checked", this._bindingSource, "PasswordExpiresInDays", true, updateMode: DataSourceUpdateMode.OnPropertyChanged);
      // Bind the spinner
      this._expireDaysSpinner.DataBindings.Clear();
      // Range first, then Value, for the same reason as the history spinner.
      this._expireDaysSpinner.DataBindings.Add("Minimum", this._bindingSource, "ExpireDaysMinimum", true, updateMode: DataSourceUpdateMode.Never);
      this._expireDaysSpinner.DataBindings.Add("Maximum", this._bindingSource, "ExpireDaysMaximum", true, updateMode: DataSourceUpdateMode.Never);
      this._expireDaysSpinner.DataBindings.Add("Value", this._bindingSource, "ExpireDays", true, updateMode: DataSourceUpdateMode.OnPropertyChanged);
      this._expireDaysSpinner.DataBindings.Add("Enabled", this._bindingSource, "PasswordExpiresInDays", true, updateMode: DataSourceUpdateMode.OnPropertyChanged);      
    }

    /// <summary>
    /// This is an explicit interface member, so this.Close() resolves to Form.Close rather than
    /// calling itself.
    /// </summary>
    void IPasswordRulesView.Close()
    {
      this.Close();
    }

    /// <summary>
    /// This is an explicit interface member, so this.ShowDialog() below calls Form.ShowDialog
    /// rather than recursing.
    /// </summary>
    void IPasswordRulesView.ShowDialog()
    {
      // Make sure the spinners' values are picked up.  This is a workaround
      // for a binding bug whereby the form is not dirty when the user
      // makes changes to the spinners (specifically because the mouse is not
      // moved).  It does not accept the spinners' values if they are still in
      // the spinner and there's no way to make it happen.  See:
      // https://stackoverflow.com/questions/1065459/numericupdown-not-raising-validated-or-control-validating-events
      foreach (Control ctl in this.Controls)
      {
        foreach (Binding b in ctl.DataBindings)
        {
          b.WriteValue();
        }
      }

      // Now show the dialog.
      this.ShowDialog();
    }

    private void OkButton_Click(object sender, EventArgs e)
    {
      // OK has no DialogResult, so the form stays open until the presenter closes it through
      // IPasswordRulesView.Close. Cancel closes the form through its DialogResult and never
      // reaches the presenter.
      this._presenter.SubmitChanges();
    }
  }
}
