// AutoAppProxy members that 019 (the trial balance business layer) calls: binder, client, sign-off, period date,
// licence and workpaper state lookups of the running engagement program; added in the partial class 117's
// Gaps/AutoAppProxy.cs opens, each passing the call on to the program's AutoApp automation object.
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Infrastructure
{
    public static partial class AutoAppProxy
    {
        /// <summary>
        /// Every typed guid crosses to AutoApp as its ToString() text, never as the wrapper itself.
        /// </summary>
        public static bool IsLiveEditor(BinderGuid binderGuid, WorkpaperGuid workpaperGuid) { return AutoApp.IsLiveEditor(binderGuid.ToString(), workpaperGuid.ToString()); }
        public static bool SetLiveEditor(BinderGuid binderGuid, WorkpaperGuid workpaperGuid) { return AutoApp.SetLiveEditor(binderGuid.ToString(), workpaperGuid.ToString()); }
        public static bool ReleaseLiveEditor(BinderGuid binderGuid, WorkpaperGuid workpaperGuid) { return AutoApp.ReleaseLiveEditor(binderGuid.ToString(), workpaperGuid.ToString()); }
        public static string GetCurrentUser() { return AutoApp.GetCurrentUser(); }
        public static string GetLogonLFR() { return AutoApp.GetLogonLFR(); }
        public static string GetLogonSqlComputerName() { return AutoApp.GetLogonSqlComputerName(); }
        public static bool IsFileRoomShared() { return AutoApp.IsFileRoomShared(); }
        /// <summary>
        /// infoWanted is a plain int, unlike the enum index taken by GetClientInfo.
        /// </summary>
        public static object GetClientInfoByClientGUID(ClientGuid clientGuid, int infoWanted) { return AutoApp.GetClientInfoByClientGUID(clientGuid.ToString(), infoWanted); }
        /// <summary>
        /// Casting a null result gives null. A result of any other shape throws
        /// InvalidCastException here.
        /// </summary>
        public static string[,] GetBinderCollection(ClientGuid clientGuid) { return (string[,])AutoApp.GetBinderCollection(clientGuid.ToString()); }
        public static string[,] GetClientCollection(ClientSortOption sortOption) { return (string[,])AutoApp.GetClientCollection((int)sortOption); }
        /// <summary>
        /// Enum arguments cross as their underlying int values. Renumbering one of these enums
        /// changes what AutoApp is asked.
        /// </summary>
        public static bool GetRight(BinderGuid binderGuid, UserRightCategory category, UserRightWorkpaper right) { return AutoApp.GetRight(binderGuid.ToString(), (int)category, (int)right); }
        public static bool HasBinderAccessRights(BinderGuid binderGuid) { return AutoApp.HasBinderAccessRights(binderGuid.ToString()); }
        public static string GetBinderLastSync(BinderGuid binderGuid) { return AutoApp.GetBinderLastSync(binderGuid.ToString()); }
        public static string GetBinderInfo(BinderGuid binderGuid, BinderInfoIndex binderInfoIndex) { return AutoApp.GetBinderInfo(binderGuid.ToString(), (int)binderInfoIndex); }
        public static string[,] GetSignOffCollection(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, SignOffPerson signOffPerson) { return (string[,])AutoApp.GetSignOffCollection(binderGuid.ToString(), workpaperGuid.ToString(), (int)signOffPerson); }
        public static string GetUniqueName(BinderGuid binderGuid, string name) { return AutoApp.GetUniqueName(binderGuid.ToString(), name); }
        public static bool IsWorkpaperFrozen(BinderGuid binderGuid, WorkpaperGuid workpaperGuid) { return AutoApp.IsWorkpaperFrozen(binderGuid.ToString(), workpaperGuid.ToString()); }
        /// <summary>
        /// The result is cast to a one-dimensional array, unlike the two-dimensional collections
        /// above.
        /// </summary>
        public static string[] WPRefGUIDToTBsCollection(BinderGuid binderGuid) { return (string[])AutoApp.WPRefGUIDToTBsCollection(binderGuid.ToString()); }
        /// <summary>Whether the engagement program holds the product licence (refused where it cannot be asked).</summary>
        public static bool GetFensaTiaLicense(BinderGuid binderGuid, string productLicenseGuid) { return AutoApp.GetFensaTiaLicense(binderGuid.ToString(), productLicenseGuid); }
        public static string CYBDATE(BinderGuid binderGuid) { return AutoApp.CYBDATE(binderGuid.ToString()); }
        /// <summary>
        /// period passes through unchecked, so any range rule is AutoApp's.
        /// </summary>
        public static string PPBDATE(BinderGuid binderGuid, int period) { return AutoApp.PPBDATE(binderGuid.ToString(), period); }
        public static string PPEDATE(BinderGuid binderGuid, int period) { return AutoApp.PPEDATE(binderGuid.ToString(), period); }
        public static string PYEDATE(BinderGuid binderGuid, int period) { return AutoApp.PYEDATE(binderGuid.ToString(), period); }
        /// <summary>
        /// AutoApp's int result is returned as is; nothing here interprets it.
        /// </summary>
        public static int SetDynaLinkStatus(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, bool status) { return AutoApp.SetDynaLinkStatus(binderGuid.ToString(), workpaperGuid.ToString(), status); }
        public static int SetQuickLinkStatus(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, bool status) { return AutoApp.SetQuickLinkStatus(binderGuid.ToString(), workpaperGuid.ToString(), status); }
        public static bool SetFreezeUnfreezeWorkpaper(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, bool freeze) { return AutoApp.SetFreezeUnfreezeWorkpaper(binderGuid.ToString(), workpaperGuid.ToString(), freeze); }
        public static void OpenBinder(BinderGuid binderGuid) { AutoApp.OpenBinder(binderGuid.ToString()); }
        /// <summary>
        /// The result stays uncast as object, so callers choose its type.
        /// </summary>
        public static object GetAllTBCollection(BinderGuid binderGuid) { return AutoApp.GetAllTBCollection(binderGuid.ToString()); }
        public static string GetClientInfo(BinderGuid binderGuid, ClientInfoIndex clientInfoIndex) { return AutoApp.GetClientInfo(binderGuid.ToString(), (int)clientInfoIndex); }
        public static string GetFirmInfo(BinderGuid binderGuid, FirmInfoIndex firmInfoIndex) { return AutoApp.GetFirmInfo(binderGuid.ToString(), (int)firmInfoIndex); }
        /// <summary>
        /// Only PYBDATE takes a period sequence type as well as the period.
        /// </summary>
        public static string PYBDATE(BinderGuid binderGuid, int period, PeriodType periodSequenceType) { return AutoApp.PYBDATE(binderGuid.ToString(), period, (int)periodSequenceType); }
        /// <summary>
        /// tabGuid is a plain string, passed on unchanged, while the binder is a typed guid.
        /// </summary>
        public static string InsertWorkpaper(string filePath, BinderGuid binderGuid, string tabGuid, string name, string index, int workpaperType) { return AutoApp.InsertWorkpaper(filePath, binderGuid.ToString(), tabGuid, name, index, workpaperType); }
    }
}
