/*
 * Contract returning the logon SQL computer name as a string.
 */
namespace Galdalin.TrialBalance.BL.Models.Integration
{
	public interface IWrapAutoAppProxy
	{
		string GetLogonSqlComputerName();
	}
}
