// The table and column names of the admin database (Bd002) that 028's data models name in [MapFrom]/[MapTo];
// declared nowhere in the tree. Each constant holds the name it is called by.
namespace Galdalin.Engagement.Data.DataModels.WmAdmin.Database
{
    public static class Bd002
    {
        public static class Names
        {
            public const string ClientGroup = "ClientGroup";
            public const string Client_ClientGroup = "Client_ClientGroup";
            public const string ConversionLog = "ConversionLog";
        }

        public static class ColumnName
        {
            public const string Bid = "Bid";
            public const string ClientGroupGuid = "ClientGroupGuid";
            public const string ClientGuid = "ClientGuid";
            public const string ConvertFlag = "ConvertFlag";
            public const string ConvertedDate = "ConvertedDate";
            public const string DBFlag = "DBFlag";
            public const string Description = "Description";
            public const string Extension = "Extension";
            public const string Indx = "Indx";
            public const string LastChangedDate = "LastChangedDate";
            public const string lastchangeddate = "lastchangeddate";
            public const string Name = "Name";
            public const string PhoneGuid = "PhoneGuid";
            public const string PhoneNumber = "PhoneNumber";
            public const string PhoneTypeId = "PhoneTypeId";
            public const string bDefault = "bDefault";
            public const string cfrid = "cfrid";
        }
    }
}

namespace Galdalin.Engagement.Data.DataModels.WmAdmin.Schema
{
    public static class Names
    {
        public const string Bd002 = "Bd002";
    }
}
