// Test double: the host program (the engagement program, KCConfig.xml key HostAppInterface) as a binder sees it on
// open: it lists no workpapers of its own for the binder; every other member throws.
using System;
using Galdalin.CommonLibrary;

namespace Galdalin.KnowledgeCoach.SharedServices.Tests
{
    /// <summary>
    /// Every member but one throws NotImplementedException. If the code under test reaches any
    /// other member, the test fails, which shows the open took a path it should not.
    /// </summary>
    public class HostApp : IBinderFunctionsForKC
    {
        /// <summary>
        /// The interface needs every overload present, so each one is declared even though it only
        /// throws.
        /// </summary>
        public bool GetCurrentEditorRights(string binderID, string workPaperInstanceID) { throw new NotImplementedException(); }
        public bool GetCurrentEditorRights(string currentUserID, string workPaperInstanceID, string kcBinderID, string binderPath) { throw new NotImplementedException(); }
        public bool GetCurrentEditorRights(string currentUserID, string workPaperInstanceID, string kcBinderID, string binderPath, string machineName) { throw new NotImplementedException(); }
        public bool GetCurrentEditorRights(string machineName, Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid) { throw new NotImplementedException(); }
        public bool GetCurrentEditorRights(string machineName, Guid kcBinderGuid, Guid workpaperGuid) { throw new NotImplementedException(); }
        public void UpdateWorkpaperRollForwardSettings(string machineName, Guid staffGuid, Guid fileRoomGuid, Guid binderGuid, Guid workpaperGuid, int rollforward) { throw new NotImplementedException(); }
        public void UpdateWorkpaperModifiedDate(string machineName, Guid staffGuid, Guid fileRoomGuid, Guid binderGuid, Guid workpaperGuid, DateTime modifiedDate) { throw new NotImplementedException(); }
        public void SendWorkpaperToIncompatibleFolder(string binderID, string workPaperInstanceID) { throw new NotImplementedException(); }
        public string GetLocalDBServer() { throw new NotImplementedException(); }
        public bool IsBinderFinalized(string kcBinderGuid) { throw new NotImplementedException(); }
        public bool GetUserAppOptions(string keyUserAppOptions) { throw new NotImplementedException(); }
        public bool IsWorkpaperExist(string currentUserID, string workPaperInstanceID, string kcBinderID, string binderPath) { throw new NotImplementedException(); }
        public bool IsWorkpaperExist(string currentUserID, string workPaperInstanceID, string kcBinderID, string binderPath, string machineName) { throw new NotImplementedException(); }
        public bool IsWorkpaperExist(string machineName, Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid) { throw new NotImplementedException(); }
        public bool IsWorkpaperExist(string machineName, Guid kcBinderGuid, Guid workpaperGuid) { throw new NotImplementedException(); }
        public bool DeleteWorkpaper(string binderID, string workpaperID) { throw new NotImplementedException(); }
        /// <summary>
        /// Opening or closing the binder through the host also throws, so a binder open under test
        /// must not call these.
        /// </summary>
        public bool OpenWMBinder(string binderId) { throw new NotImplementedException(); }
        public bool CloseWMBinder(string binderId) { throw new NotImplementedException(); }
        public string CreateWorkpaper(string binderID, string workpaperDefinitionID, string titleID) { throw new NotImplementedException(); }
        public bool CreateWorkpaperForAssociation(string binderID, string titleID) { throw new NotImplementedException(); }
        public void OpenWorkpaper(string binderID, string workPaperInstanceID) { throw new NotImplementedException(); }
        public string GetAllWorkpaperInfo(string binderID) { throw new NotImplementedException(); }
        public string GetAllWorkpaperInfo(string binderPath, string currentUserID) { throw new NotImplementedException(); }
        public string GetAllWorkpaperInfoWithNoAutoApp(string binderPath, string currentUserID, string machineName) { throw new NotImplementedException(); }
        public string GetAllWorkpaperInfoWithNoAutoApp(string machineName, Guid fileroomGuid, Guid binderGuid) { throw new NotImplementedException(); }
        /// <summary>
        /// The one answering member. The empty string means the host lists no workpapers of its own
        /// for this binder.
        /// </summary>
        public string GetAllWorkpaperInfoWithNoAutoApp(string machineName, Guid kcBinderGuid) { return string.Empty; }
        public string GetAllWorkpaperInfoWithNoIndex(string binderID) { throw new NotImplementedException(); }
        public void RefreshDiagnosticsInBinder(string binderID) { throw new NotImplementedException(); }
    }
}
