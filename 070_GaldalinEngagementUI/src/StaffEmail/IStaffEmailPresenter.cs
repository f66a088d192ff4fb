/*
 * Validates an email address, returning an error message through out, and updates the staff email.
 */
namespace Galdalin.Engagement.UI.StaffEmail
{
    public interface IStaffEmailPresenter
	{
		bool ValidateEmailAddress(string emailAddress, out string errorMessage);
		void UpdateStaffEmail(string email);
	}
}
