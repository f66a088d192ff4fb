/*
 * Contract for escaping text for SQL and generating a GUID string.
 */
namespace Galdalin.TrialBalance.BL.Models.Integration
{
	public interface IWrapGlobalFunctions
	{
		string EscapeForSql(string text);

		string GenerateGUID();
	}
}
