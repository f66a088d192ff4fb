/*
 * Pairs a client's GUID with its string id and name, displayed as id then name.
 */
using System;

namespace Galdalin.Engagement.API.FileRoom {
    public class FileRoomClient {

        public Guid ClientGuidId { get; set; }
        public String ClientId { get; set; }
        public String Name { get; set; }

        /// <summary>
        /// A null part joins as empty and Trim drops the spare space: ClientId null, Name "Acme"
        /// gives "Acme".
        /// </summary>
        public override string ToString() => (ClientId + " " + Name).Trim();

    }
}
