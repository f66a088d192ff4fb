/*
 * Carries one client's new id, names, entity type name and changer for a bulk update, starting the
 * name fields as empty strings rather than null.
 */
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands
{
    public class BulkUpdateClientIdNameData
    {
        public ClientGuid ClientGuid { get; set; }
        public string ClientId { get; set; }
        public string ClientName { get; set; }
        public string ClientName2 { get; set; }
        public string EntityTypeName { get; set; }
        public StaffGuid LastChangedBy { get; set; }
        public BulkUpdateClientIdNameData()
        {
            ClientName = string.Empty;
            ClientName2 = string.Empty;
            EntityTypeName = string.Empty;
        }
    }
}
