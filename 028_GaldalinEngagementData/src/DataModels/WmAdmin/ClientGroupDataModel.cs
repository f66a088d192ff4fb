/*
 * Holds one client group row as plain settable properties. The class-level MapFrom attribute names
 * the ClientGroup constants from the Bd002 schema, and each property's MapTo names its column
 * constant, so renaming a column means changing both places.
 */
using Galdalin.Engagement.Library.Entity.Attributes;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
	[MapFrom(WmAdmin.Database.Bd002.Names.ClientGroup, WmAdmin.Database.Bd002.Names.ClientGroup, WmAdmin.Schema.Names.Bd002)]
	public class ClientGroupDataModel
	{
		[MapTo(WmAdmin.Database.Bd002.ColumnName.ClientGroupGuid)]
        public System.Guid ClientGroupGuid { get; set; }

		[MapTo(WmAdmin.Database.Bd002.ColumnName.Name)]
        public string Name { get; set; }

		[MapTo(WmAdmin.Database.Bd002.ColumnName.Description)]
        public string Description { get; set; }

		[MapTo(WmAdmin.Database.Bd002.ColumnName.lastchangeddate)]
        public System.DateTime lastchangeddate { get; set; }

		/// <summary>
		/// A 16-bit short, so any value set here must fit in -32768 to 32767.
		/// </summary>
		[MapTo(WmAdmin.Database.Bd002.ColumnName.DBFlag)]
        public short DBFlag { get; set; }

    }
}
