/*
 * Carries one client's Guid, home office Guid, tab text, id, sub id and name as plain public
 * fields, with no checks on any value.
 */
using System;

namespace MELRILIX.CommonUIFramework.Common
{
    public class ClientEventArgs
    {
        public Guid GUID;
        public Guid ClientHomeOfficeGUID;
        public string TabInfo;
        public string ClientID;
        public string ClientSubID;
        public string ClientName;
        public string ClientType;

        public ClientEventArgs()
        {
        }

        /// <summary>
        /// Fills every field except ClientType, which only direct assignment sets.
        /// </summary>
        public ClientEventArgs(Guid clientGUID, string tabInfo, Guid HomeOfficeGUID, string clientID, string clientSubID, string clientName)
        {
            GUID = clientGUID;
            TabInfo = tabInfo;
            ClientHomeOfficeGUID = HomeOfficeGUID;
            ClientID = clientID;
            ClientSubID = clientSubID;
            ClientName = clientName;
        }
    }
}
