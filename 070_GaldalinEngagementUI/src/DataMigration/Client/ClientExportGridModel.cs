/*
 * Holds one client record as plain settable properties with no logic, pairing a Guid Id with a
 * separate string ClientId, names, address and classification fields.
 */
namespace Galdalin.Engagement.UI.DataMigration.Client
{
    public class ClientExportGridModel
    {
        /// <summary>
        /// Leaves Id as Guid.Empty and every string property null until a caller sets them.
        /// </summary>
        public ClientExportGridModel()
        {
        }

        public System.Guid Id { get; set; }

        public string ClientId { get; set; }

        public string ClientName1 { get; set; }

        public string ClientName2 { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string ZipCode { get; set; }

        public string Country { get; set; }

        public string IndustryType { get; set; }

        public string EntityType { get; set; }
    }
}
