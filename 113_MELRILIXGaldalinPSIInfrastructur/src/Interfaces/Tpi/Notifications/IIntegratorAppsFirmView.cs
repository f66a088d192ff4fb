using System.Windows;

// Disabling Documentation warnings
#pragma warning disable 1591

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.Notifications
{
	/// <summary>
	/// Firm-level view for enabling an integrator app's notifications; callers are expected to run
	/// Validate before Save, and Save reports whether anything was sent to the backend.
	/// </summary>
	public interface IIntegratorAppsFirmView
	{
		/// <summary>
		/// Initializes the correct window and view onto the windowmanagerHost
		/// </summary>		
		/// <param name="notiLayoutPresenter"></param>
		void InitWindow(INotificationLayoutPresenter notiLayoutPresenter);

		/// <summary>
		/// Sets the display name of Integrator which needs to be shown on the Registration view.
		/// </summary>
		string DisplayName { set; }

		/// <summary>
		/// Sets the Callback question to prompt to user(Firm) while enabling notifications.
		/// </summary>
		string FirmEnableCallbackQuestion { set; }

		/// <summary>
		/// Title to be assigned to window.
		/// </summary>
		string WindowTitle { set; }

		/// <summary>
		/// Title to be used for Msgbox
		/// </summary>
		string MessageBoxTitle { set; }

		/// <summary>
		/// Sets the data context on UI controls in the data context provided
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="intgRegAppData"></param>
		void SetDataContext<T>(T intgRegAppData);

		/// <summary>
		/// Gets the data context from UI controls 
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		T GetDataContext<T>();

		/// <summary>
		/// To show notification confirmation screen
		/// </summary>
		void ShowWindow();

		/// <summary>
		/// Enables or Disables the controls on window accordingly
		/// </summary>		
		/// <param name="bEnable"></param>
		void EnableComponents(bool bEnable);

		/// <summary>
		/// Enable nofication feature in the view
		/// </summary>
		/// <param name="enable"></param>
		void EnableNotificationFeature(bool enable);

		/// <summary>
		/// To close the window 
		/// </summary>
		void CloseWindow();

		/// <summary>
		/// Gets or Sets the Reference to the parent window that serves as the parent to the view
		/// </summary>
		Window ParentWindow { get; set; }

		/// <summary>
		/// Returns flag to indicate change to backend 
		/// </summary>
		bool Save();
		
		/// <summary>
		/// To display the required fields on view
		/// </summary>
		/// <param name="enable"></param>
		void DisplayRequiredLabel(bool enable);

		/// <summary>
		/// To validate the provided information
		/// </summary>
		/// <returns></returns>
		bool Validate();
	}

    #pragma warning restore 
}
