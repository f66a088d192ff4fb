/*
 * Holds one CSV row of client details. A CsvHelper class map ties each property to its header
 * text, so columns are matched by name rather than by position.
 */
using CsvHelper.Configuration;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.Operations.CsvModels
{
    public class ClientIdAndName
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Name2 { get; set; }
        
        public string EntityTypeName { get; set; }
        
        public string ClientGuid { get; set; }
    }
    
    public sealed class ClientIdAndNameObjectMap : CsvClassMap<ClientIdAndName>
    {
        public ClientIdAndNameObjectMap()
        {
            // Header names must match the CSV exactly, including spaces such as "Client Id".
            Map(m => m.Id).Name("Client Id");
            Map(m => m.Name).Name("Name");
            Map(m => m.Name2).Name("Name2");
            Map(m => m.EntityTypeName).Name("Entity Type");
            Map(m => m.ClientGuid).Name("Client Guid");
        }
    }
}
