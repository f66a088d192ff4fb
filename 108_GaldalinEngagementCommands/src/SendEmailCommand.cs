/*
 * Sends an SMTP email and returns whether it was sent. When SmtpEmail reports failure, it shows an
 * error box before returning false; exceptions propagate to the caller.
 */
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL.Features.Email;
using PostSharp.Patterns.Diagnostics;
using System;

namespace Galdalin.Engagement.Commands
{
	public static class SendEmailCommand
	{
		public static bool Invoke(string subject, string body, string recipients)
		{
			try
			{
				if (!new SmtpEmail().SendEmail(subject, body, recipients))
				{
					AppMessageBox.ShowError("An error occurred while sending the request. Please, check your network connection and try again.");
					return false;
				}
				return true;
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
