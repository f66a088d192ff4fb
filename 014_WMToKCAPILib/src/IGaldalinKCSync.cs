/*
 * Declares a COM-visible contract for syncing between a local and a remote store. Its members fall
 * into three groups: creating a local, remote or XML-described data access layer and connecting to
 * it; beginning, committing, rolling back and checking a transaction; and syncing, deleting or
 * querying binders, workpapers, title versions and the content library.
 */
using System;
using System.Runtime.InteropServices;

namespace WMToKCAPILib
{
	[Guid("D130991D-19A9-4e47-85A0-20FBE7C623C8")]
	[ComVisible(true)] 

	public interface IGaldalinKCSync
	{
		void CreateLocalDataAccessLayer(string computerName, bool isLocalOrCentral);
		void CreateRemoteDataAccessLayer(string computerName, bool isLocalOrCentral);
		void CreateRemoteDataAccessLayerXml(string xmlPath);
		/// <summary>
		/// Success comes back as the return value, and any error text comes through the out
		/// parameter.
		/// </summary>
		bool Connect(out string error);
		void BeginTransaction();
		void CommitTransaction();
		void RollbackTransaction();
		bool InTransaction();
		void SyncTitleVersion(string localbinder, string remotebinder);
		void DeleteBinder(string binder, bool isLocal);
		void DeleteWorkpaper(string workpaper, string binder, bool isLocal);
		bool UpdateSyncVersion(string binder, string workpaper, bool isLocal);
		bool DoesNewContentExist();
		bool SyncContentLibrary(out string error);
		bool SyncContentLibraryForBinder(string localBinder, string remoteBinder, out string error);
		void GetWorkpaperTitleInformation(string binder, string workpaper, bool isLocal, out string titleName, out string titleVersion);
		/// <summary>
		/// Returns whether a matching workpaper exists and gives its identifier through
		/// targetWorkpaper.
		/// </summary>
		bool DoesWorkpaperInstanceExist(string sourceWorkpaper, string sourceBinder, string targetBinder, bool isLocal, out string targetWorkpaper);
		bool SyncSingleWorkpaper(string workpaper, string localbinder, string remotebinder, int direction, out string error);
		void Dispose();
	}
}
