/*
 * Runs the login flow and returns the signed-in staff entity. The shorter overloads first reuse
 * the current session's staff when its guid is set and that staff member is found. Otherwise they
 * pick the admin or workstation SQL machine from the local registry, depending on whether this is
 * a full admin installation. The full overload runs the login orchestrator with
 * AuthenticateUserCommand.Invoke as its authenticator. It records the chosen server and clears the
 * shared DataContext settings afterwards.
 */
using System;
using PostSharp.Patterns.Diagnostics;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Commands.Authentication;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.UI.Login;

namespace Galdalin.Engagement.Commands
{
	public static partial class LoginCommand
	{
		/// <summary>
		/// Keeps its value after Invoke returns and is written only when the orchestrator's Run
		/// completes without throwing.
		/// </summary>
		public static string SelectedServer { get; private set; }

		[Log(AttributeExclude = true)]
		public static IStaffEntity Invoke(string sqlComputerName, bool isCentral,
			string productTitle, string label1, string label2, bool enableServerSelection = false)
		{
			try
			{
				var orchestrator = new LoginOrchestrator(productTitle, label1, label2, 
					enableServerSelection, 
					AuthenticateUserCommand.Invoke);

				var staff = orchestrator.Run();
				SelectedServer = orchestrator.SelectedServer;

				return staff;
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				DataContext.SingletonIsCentral = false;
				DataContext.SingletonSqlComputerName = null;
			}
		}

		[Log(AttributeExclude = true)]
		public static IStaffEntity Invoke(string productTitle, string label1, string label2, bool enableServerSelection = false)
		{
			try
			{
				//-- IF A STAFF OF THE CURRENT SESSION IS AVAILABLE - DON'T BLOCK THE USER

				IStaffEntity staff = null;

				if (CurrentWmSession.StaffGuid != Guid.Empty)
				{
					using (var contextInstance = Context.Instance)
					{
						staff = contextInstance.GetStaff(CurrentWmSession.StaffGuid);
					}
				}

				if(staff == null)
				{
					var isCentral = Common.AdminRegistryLocalMachine.IsFullAdminInstallation;

					staff = Invoke(isCentral
						? Common.AdminRegistryLocalMachine.SqlMachineName
						: Common.WmRegistryLocalMachine.SqlMachineName,
						isCentral, productTitle, label1, label2, enableServerSelection);
				}

				return staff;
			}
			catch (Exception)
			{
				throw;
			}
		}

		[Log(AttributeExclude = true)]
		public static IStaffEntity Invoke()
		{
			try
			{
				return Invoke(string.Empty, string.Empty, string.Empty);
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
