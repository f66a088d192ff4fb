// Decimal reads of a named column (reader.GetDecimal("AdjustedBalance"), reader.GetNullableDecimal(...)), named by
// 107's queries beside 028's DataReaderExtensions (which is not partial, so these stand in a class of their own).
using System.Data;

namespace Galdalin.CommonLibrary.Data
{
    public static class DecimalDataReaderExtensions
    {
        public static decimal GetDecimal(this IDataRecord record, string name) { return record.GetDecimal(record.GetOrdinal(name)); }

        public static decimal? GetNullableDecimal(this IDataRecord record, string name)
        {
            int i = record.GetOrdinal(name);
            return record.IsDBNull(i) ? (decimal?)null : record.GetDecimal(i);
        }
    }
}
