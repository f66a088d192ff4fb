/*
 * Reports whether the automatic license update should be skipped, after pointing DataContext at
 * the given server and central mode; the finally block sets the central flag back to false.
 */
using Galdalin.Engagement.BL.Features.License;
using Galdalin.Engagement.Data;
using PostSharp.Patterns.Diagnostics;
using System;

namespace Galdalin.Engagement.Commands
{
	public static class PermKeyBypassVerificationCommand
	{
		[Log(AttributeExclude = true)]
		public static bool Invoke(bool isCentral, String serverName)
		{
			try
			{
				DataContext.SingletonIsCentral = isCentral;
				DataContext.SingletonSqlComputerName = serverName;
				return new PermKeyBypassVerification().ShouldBypassAutoLicenseUpdate();
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				DataContext.SingletonIsCentral = false;
			}
		}
	}
}
