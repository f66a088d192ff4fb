/*
 * Workpaper operations addressed by binder: create, open, list workpaper info and refresh
 * diagnostics. Three older listing overloads carry Obsolete, so the compiler warns at each call
 * and its message points to the Guid-based GetAllWorkpaperInfoWithNoAutoApp.
 */
using System;

namespace Galdalin.CommonLibrary;

public interface IWorkpaperReferenceEngine
{
	string CreateWorkpaper(string binderID, string workpaperDefinitionID, string titleID);

	bool CreateWorkpaperForAssociation(string binderID, string titleID);

	void OpenWorkpaper(string binderID, string workPaperInstanceID);

	[Obsolete("Use string GetAllWorkpaperInfoWithNoAutoApp(string machineName, Guid fileroomGuid, Guid binderGuid)")]
	string GetAllWorkpaperInfo(string binderID);

	[Obsolete("Use string GetAllWorkpaperInfoWithNoAutoApp(string machineName, Guid fileroomGuid, Guid binderGuid)")]
	string GetAllWorkpaperInfo(string binderPath, string currentUserID);

	[Obsolete("Use string GetAllWorkpaperInfoWithNoAutoApp(string machineName, Guid fileroomGuid, Guid binderGuid)")]
	string GetAllWorkpaperInfoWithNoAutoApp(string binderPath, string currentUserID, string machineName);

	string GetAllWorkpaperInfoWithNoAutoApp(string machineName, Guid fileroomGuid, Guid binderGuid);

	/// <summary>
	/// Takes a single binder Guid, where the overload above takes a fileroom Guid and a binder
	/// Guid.
	/// </summary>
	string GetAllWorkpaperInfoWithNoAutoApp(string machineName, Guid kcBinderGuid);

	string GetAllWorkpaperInfoWithNoIndex(string binderID);

	void RefreshDiagnosticsInBinder(string binderID);
}
