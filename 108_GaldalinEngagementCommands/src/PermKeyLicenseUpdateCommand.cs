/*
 * Runs the license update for the named task against the given server and returns the integer from
 * ProcessLicenseUpdate.
 */
using Galdalin.Engagement.BL.Features.License;
using PostSharp.Patterns.Diagnostics;
using System;
using Galdalin.Engagement.Data;

namespace Galdalin.Engagement.Commands
{
	public static class PermKeyLicenseUpdateCommand
	{
		[Log(AttributeExclude = true)]
		public static int Invoke(string taskDescription, String serverName)
		{
			try
			{
				DataContext.SingletonSqlComputerName = serverName;
				return new PermKeyLicenseUpdate(taskDescription).ProcessLicenseUpdate();
			}
			catch (Exception)
			{
				throw;
			}			
		}

	}
}
