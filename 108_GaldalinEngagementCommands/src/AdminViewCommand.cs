/*
 * Opens the administration view: inside a BL context scope it points the shared DataContext
 * settings at the given SQL computer and central mode, then runs the admin orchestrator for the
 * signed-in staff member.
 */
using System;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.UI.AdminView;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.Commands
{
	public static class AdminViewCommand
	{
		[Log(AttributeExclude = true)]
		public static void Invoke(string sqlComputerName, bool isCentral, 
			StaffGuid loggedInUserStaffGuid)
		{
			try
			{
				using (BL.Context.Instance)
				{
					DataContext.SingletonSqlComputerName = sqlComputerName;
					DataContext.SingletonIsCentral = isCentral;
					new AdminViewOrchestrator(loggedInUserStaffGuid).Run();
				}
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
