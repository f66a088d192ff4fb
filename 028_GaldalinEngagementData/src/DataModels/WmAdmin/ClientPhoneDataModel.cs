/*
 * Holds one client phone entry as settable properties, each tagged with MapTo naming its Bd002
 * column constant. Besides its own phoneguid, each entry carries a clientguid Guid value.
 */
using Galdalin.Engagement.Library.Entity.Attributes;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
	public class ClientPhoneDataModel
	{
		[MapTo(WmAdmin.Database.Bd002.ColumnName.PhoneGuid)]
        public System.Guid phoneguid { get; set; }

		[MapTo(WmAdmin.Database.Bd002.ColumnName.PhoneTypeId)]
        public short phonetypeid { get; set; }

		[MapTo(WmAdmin.Database.Bd002.ColumnName.ClientGuid)]
        public System.Guid clientguid { get; set; }

		[MapTo(WmAdmin.Database.Bd002.ColumnName.PhoneNumber)]
        public string phonenumber { get; set; }

		/// <summary>
		/// The extension is kept as a string separate from phonenumber, and neither value is parsed
		/// as a number here.
		/// </summary>
		[MapTo(WmAdmin.Database.Bd002.ColumnName.Extension)]
        public string extension { get; set; }

		/// <summary>
		/// A non-nullable bool reads false until a caller or mapper sets it.
		/// </summary>
		[MapTo(WmAdmin.Database.Bd002.ColumnName.bDefault)]
        public bool bdefault { get; set; }

		[MapTo(WmAdmin.Database.Bd002.ColumnName.DBFlag)]
        public short dbflag { get; set; }

		[MapTo(WmAdmin.Database.Bd002.ColumnName.lastchangeddate)]
        public System.DateTime lastchangeddate { get; set; }

    }
}
