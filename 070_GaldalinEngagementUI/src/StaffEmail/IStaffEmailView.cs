/*
 * Disposable staff email view that holds its presenter and a settable view model.
 */
using System;

namespace Galdalin.Engagement.UI.StaffEmail
{
	public interface IStaffEmailView : IDisposable
	{
		void Attach(IStaffEmailPresenter presenter);

		StaffEmailViewModel ViewModel { get; set;}

	}
}
