/*
 * Opens the content view of one binder. It stores the SQL computer name and central flag in the
 * shared DataContext and looks up the file room's workpaper path through the BL context. It then
 * packs those values into a SelectedBinder and runs the view's orchestrator.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.UI.BinderContentView;
using PostSharp.Patterns.Diagnostics;
using System;

namespace Galdalin.Engagement.Commands
{
	public static class BinderContentViewCommand
	{
		[Log(AttributeExclude = true)]
		public static void Invoke(string sqlComputerName, string fileRoomId, string binderId,
			string staffId, bool isCentral)
		{
			try
			{
				DataContext.SingletonSqlComputerName = sqlComputerName;
				DataContext.SingletonIsCentral = isCentral;
				using (var contextInstance = Context.Instance)
				{
					FileRoomGuid fileRoomGuid = new FileRoomGuid(fileRoomId);

					//-- RETRIEVE THE PATH
					var fileRoomPath = contextInstance.GetFileRoomWorkpaperPath(fileRoomGuid);
					var selectedBinder = new SelectedBinder(
						machineName: sqlComputerName,
						fileRoomId: new FileRoomGuid(fileRoomId),
						binderId: new BinderGuid(binderId),
						staffId: new StaffGuid(staffId),
						isCentral: isCentral,
						workpapersPath: fileRoomPath);

					new BinderContentViewOrchestrator(selectedBinder).Run();
				}
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				// Both settings are cleared whether the view closes normally or throws, so the
				// next command starts from the default state.
				DataContext.SingletonIsCentral = false;
				DataContext.SingletonSqlComputerName = null;
			}
		}
	}
}
