/*
 * Disposable password rules dialog with a settable view model; it attaches a presenter, binds,
 * shows and closes.
 */
using System;

namespace Galdalin.Engagement.UI.PasswordRules
{
	public interface IPasswordRulesView : IDisposable
	{
		void Attach(IPasswordRulesPresenter presenter);
		void DataBind();
		void ShowDialog();
		void Close();
		PasswordRulesViewModel ViewModel { get; set; }
	}
}
