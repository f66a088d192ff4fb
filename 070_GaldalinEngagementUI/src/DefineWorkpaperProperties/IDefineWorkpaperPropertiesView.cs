using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
	/// <summary>
	/// Interface to expose necessary operations to run the Define Workpaper Properties form
	/// </summary>
	public interface IDefineWorkpaperPropertiesView : IDisposable
	{
		void Attach(IDefineWorkpaperPropertiesPresenter presenter);
		void ShowDialog();

		/// <summary>
		/// Setting the view model applies it to the form.
		/// </summary>
		DefineWorkpaperPropertiesFormViewModel ViewModel { get; set; }

		void DataBind();
		/// <summary>
		/// Gives an owner window for the dialogs opened from this form.
		/// </summary>
		IWin32Window GetWin32Window();
		nint GetHandle();
		void Shutdown();

		/// <summary>
		/// Returns the view models of the selected grid rows.
		/// </summary>
		List<DefineWorkpaperViewModel>GetSelectedViewModels();
	}
}
