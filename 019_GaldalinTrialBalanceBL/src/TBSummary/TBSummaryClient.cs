/*
 * Keeps the guid of one client and gates client-level lookups on it. The guid stays empty until
 * InitClientGUID finds the client, and until then GetBinderList and GetClientInfo return empty
 * results without querying.
 */
using PostSharp.Aspects;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.TBSummary
{
    /// <summary>
    /// Used in TB Summary methods to hold client guid and any other state relevant
    /// only at a client level
    /// </summary>
    public class TBSummaryClient
    {
        /// <summary>
        /// Empty means no client has been accepted yet; IsValidClient tests exactly this.
        /// </summary>
        private string m_sClientGuid = string.Empty;

        public TBSummaryClient()
        {
            m_sClientGuid = string.Empty;
        }

        public string ClientGuid
        {
            get { return m_sClientGuid; }
        }

        /// <summary>
        /// Performs a basic validation that Client exists, sets client guid to give value if so
        /// </summary>
        public bool InitClientGUID(ref string sClientGUID)
        {
            var isValid = false;
            // The client counts as existing when its ID lookup returns a non-empty string.
            // Otherwise the stored guid is left unchanged, so a failed call keeps any earlier
            // valid client.
            if (ClientEntityQueries.GetClientInfo((ClientGuid)sClientGUID, ClientInfoIndex.ClientInfo_ID).Length > 0)
            {
                m_sClientGuid = sClientGUID;
                isValid = true;
            }
            return isValid;
        }

        public string[,] GetBinderList()
        {
            if (!IsValidClient()) return new string[0, 0];
            var binderList = ClientEntityQueries.GetBinderList((ClientGuid)m_sClientGuid);
            // Each binder becomes one row of seven columns, filled in the order the dictionary
            // enumerates its values; every value needs at least seven elements.
            var output = new string[binderList.Count, 7];
            var i = 0;
            foreach (string[] s in binderList.Values)
            {
                output[i, 0] = s[0];
                output[i, 1] = s[1];
                output[i, 2] = s[2];
                output[i, 3] = s[3];
                output[i, 4] = s[4];
                output[i, 5] = s[5];
                output[i, 6] = s[6];
                ++i;
            }
            return output;
        }

        public string GetClientInfo(int eInfoWanted)
        {
            // The int is cast straight to ClientInfoIndex, so callers pass the enum's numeric
            // value.
            return IsValidClient() ? ClientEntityQueries.GetClientInfo((ClientGuid)m_sClientGuid, (ClientInfoIndex)eInfoWanted) : string.Empty;
        }

        private bool IsValidClient()
        {
            return m_sClientGuid.Length > 0;
        }
    }
}
