namespace MELRILIX.BackupRestoreUtil
{
	/// <summary>
	/// The wizard's opening page (its class was not in the sources): it only lets the user go on,
	/// there is no page before it.
	/// </summary>
	public class FirstPage : BRWizardPage
	{
		public FirstPage()
		{
			this.Name = "FirstPage";
		}

		protected internal override bool OnSetActive()
		{
			if (!base.OnSetActive())
				return false;
			Wizard.SetWizardButtons(BRWizardButton.Next);
			return true;
		}
	}
}
