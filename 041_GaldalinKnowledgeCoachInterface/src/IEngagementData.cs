/*
 * Stores engagement data from one XML string and binder data per binder ID. It answers per-binder
 * queries for user ID and name, several display flags, the binder path and two GUID strings.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
   public  interface IEngagementData
    {
        void SetEngagementData(string engagementInfoXMK);
        void SetBinderData(string binderID, string strXML);
        string GetLoggedInUserID(string binderID);
        string GetLoggedInUserName(string binderID);
        /// <summary>
        /// Each display flag query takes a binder ID, so the answers can differ from one binder to
        /// another.
        /// </summary>
        bool GetDisplaySignOffDate(string binderID);
        bool GetDisplayNAInitial(string binderID);
        bool GetDisplayNADate(string binderID);
        bool GetDisplayDataChangeNotification(string binderID);
        string GetBinderPath(string binderID);
        string GetLFRGuid(string binderID);
        string GetWMBinderGuid(string binderID);

    }
}
