/*
 * Describes one conversion log row as settable properties bound by MapTo to Bd002 column
 * constants. Several fields are nullable value types, so a row can lack cfrid or either date,
 * while Bid and ConvertFlag always hold a value.
 */
using Galdalin.Engagement.Library.Entity.Attributes;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    [MapFrom(WmAdmin.Database.Bd002.Names.ConversionLog, WmAdmin.Database.Bd002.Names.ConversionLog, WmAdmin.Schema.Names.Bd002)]
    public class ConversionLogDataModel
    {

        [MapTo(WmAdmin.Database.Bd002.ColumnName.Bid)]
        public System.Guid Bid { get; set; }

        /// <summary>
        /// Guid? may be null, so check HasValue before reading Value, which throws
        /// InvalidOperationException when it is empty.
        /// </summary>
        [MapTo(WmAdmin.Database.Bd002.ColumnName.cfrid)]
        public System.Guid? cfrid { get; set; }

        [MapTo(WmAdmin.Database.Bd002.ColumnName.Name)]
        public string Name { get; set; }

        [MapTo(WmAdmin.Database.Bd002.ColumnName.Indx)]
        public string Indx { get; set; }

        [MapTo(WmAdmin.Database.Bd002.ColumnName.ConvertedDate)]
        public System.DateTime? ConvertedDate { get; set; }

        /// <summary>
        /// This MapTo names ColumnName.LastChangedDate, a different constant from the
        /// lastchangeddate used by the other models.
        /// </summary>
        [MapTo(WmAdmin.Database.Bd002.ColumnName.LastChangedDate)]
        public System.DateTime? LastChangedDate { get; set; }

        /// <summary>
        /// A byte, so values range from 0 to 255 and default to 0 when unset.
        /// </summary>
        [MapTo(WmAdmin.Database.Bd002.ColumnName.ConvertFlag)]
        public System.Byte ConvertFlag { get; set; }

    }
}
