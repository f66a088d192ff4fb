/*
 * Holds a client's Guid, name and id; all three start as empty strings rather than null.
 */
using System.Xml.Serialization;

namespace CFRBinderCleanUp.BL.Entity
{
    public class Client
    {
        public string Guid { get; set; }
        public string Name { get; set; }
        public string ClientId { get; set; }

        public Client()
        {
            Guid = string.Empty;
            Name = string.Empty;
            ClientId = string.Empty;
        }

    }
}
