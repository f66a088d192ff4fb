/*
 * Shows the message for a double-clicked binder and returns the RemoteBinderAction the
 * orchestrator ends up with. The binder context is built the same way as for the binder content
 * view: DataContext settings, then the file room workpaper path, then a SelectedBinder.
 */
using System;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.UI.DoubleClickCFRBinderMessage;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.Commands
{
	public static class DoubleClickCfrBinderMessageCommand
	{
		[Log(AttributeExclude = true)]
		public static RemoteBinderAction Invoke(string sqlComputerName, string fileRoomId, string binderId,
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

					var orchestrator = new DoubleClickCfrBinderMessageOrchestrator(selectedBinder);
					orchestrator.Run();
					// The action is read only after Run returns, so it reflects the state Run left
					// in the orchestrator.
					return orchestrator.GetRemoteBinderAction();
				}
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				// This reset runs whether the action was returned or an exception propagated.
				DataContext.SingletonIsCentral = false;
				DataContext.SingletonSqlComputerName = null;
			}
		}
	}
}
