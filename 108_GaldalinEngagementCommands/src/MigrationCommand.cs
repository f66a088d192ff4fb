/*
 * Opens the data migration home screen. Central mode follows a full admin installation but is
 * forced off when a session staff guid is set. The matching registry SQL machine name and the mode
 * go into DataContext and DataMigrationSession, and the DataContext values are cleared afterwards.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.DataMigration;
using Galdalin.Engagement.Common;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.UI.DataMigration;
using PostSharp.Patterns.Diagnostics;
using System;

namespace Galdalin.Engagement.Commands
{
	public static class MigrationCommand
	{
		[Log(AttributeExclude = true)]
		public static void Invoke()
		{
			try
			{
				bool isCentral = AdminRegistryLocalMachine.IsFullAdminInstallation;

				if (CurrentWmSession.StaffGuid != Guid.Empty)
				{
					isCentral = false;
				}

				DataContext.SingletonSqlComputerName = isCentral
                    ? AdminRegistryLocalMachine.SqlMachineName
                    : WmRegistryLocalMachine.SqlMachineName;

				DataContext.SingletonIsCentral = isCentral;
				DataMigrationSession.IsCentral = isCentral;

				new HomeScreenOrchestrator().Run();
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
	}
}
