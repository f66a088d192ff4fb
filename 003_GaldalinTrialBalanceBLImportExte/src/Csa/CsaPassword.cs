/*
 * Checks whether a CSA info dataset's first client row is password protected, compares a password
 * against it, and asks the user for one in a modal dialog. PromptForPassword passes the typed text
 * to DoesPasswordMatch, which first requires IsPasswordProtected, so an empty entry or an
 * unprotected dataset gives OkPasswordFails.
 */
using System;

namespace Galdalin.TrialBalance.BL.ImportExternal.Csa
{
	using Galdalin.TrialBalance.BL.ImportExternal.Csa.Data;

	internal class CsaPassword
	{
		internal static bool IsPasswordProtected(CSAInfoDataSet csaInfoDataSet)
		{
			try
			{
				// Only row 0 is read, and a null password column means unprotected even when the
				// Protected flag is set.
				if (csaInfoDataSet == null || csaInfoDataSet.Client == null || csaInfoDataSet.Client.Rows.Count <= 0 || csaInfoDataSet.Client[0].IsPasswordNull())
				{
					return false;
				}
				return csaInfoDataSet.Client[0].Protected;
			}
			catch (Exception)
			{
				throw;
			}
		}

		internal static bool DoesPasswordMatch(string password, CSAInfoDataSet csaInfoDataSet)
		{
			try
			{
				if (string.IsNullOrEmpty(password) || !IsPasswordProtected(csaInfoDataSet))
				{
					return false;
				}
				// The comparison is exact and case-sensitive.
				return csaInfoDataSet.Client[0].Password.Equals(password);
			}
			catch (Exception)
			{
				throw;
			}
		}

		internal static PasswordPromptResult PromptForPassword(CSAInfoDataSet csaInfoDataSet)
		{
			try
			{

				using (var frm = new PasswordForm())
				{
					if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
					{
						return PasswordPromptResult.Cancel;
					}

					return DoesPasswordMatch(frm.Password, csaInfoDataSet) ? PasswordPromptResult.OkPasswordMatches : PasswordPromptResult.OkPasswordFails;
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		internal enum PasswordPromptResult
		{
			Cancel,
			OkPasswordMatches,
			OkPasswordFails
		}
	}
}
