/*
 * Carries the data for creating a client: the client record itself plus its address, a phone entry
 * and a fax entry.
 */
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Extentions;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.Data.Commands.Client
{
    public class CreateClientDataRequest
    {
        public ClientDataModel DataModel { get; set; }
        public ClientAddressDataModel AddressDataModel { get; set; }
        public ClientPhoneDataModel PhoneDataModel { get; set; }
        /// <summary>
        /// The fax uses the same model type as the phone but is held in its own property.
        /// </summary>
        public ClientPhoneDataModel FaxDataModel { get; set; }

        public CreateClientDataRequest()
        {
        }
    }
}
