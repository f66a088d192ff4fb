/*
 * Puts a client Guid and a client group Guid side by side in one row, with a change date and a
 * flag. MapFrom and MapTo tie the class and its properties to Bd002 name constants.
 */
using Galdalin.Engagement.Library.Entity.Attributes;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
	[MapFrom(WmAdmin.Database.Bd002.Names.Client_ClientGroup, WmAdmin.Database.Bd002.Names.Client_ClientGroup, WmAdmin.Schema.Names.Bd002)]
	public class Client_ClientGroupDataModel
	{
		[MapTo(WmAdmin.Database.Bd002.ColumnName.ClientGuid)]
        public System.Guid ClientGuid { get; set; }

		[MapTo(WmAdmin.Database.Bd002.ColumnName.ClientGroupGuid)]
        public System.Guid ClientGroupGuid { get; set; }

		/// <summary>
		/// DateTime is a value type, so an unset value reads as DateTime.MinValue, not null.
		/// </summary>
		[MapTo(WmAdmin.Database.Bd002.ColumnName.lastchangeddate)]
        public System.DateTime lastchangeddate { get; set; }

		[MapTo(WmAdmin.Database.Bd002.ColumnName.DBFlag)]
        public short dbflag { get; set; }

    }
}
