// GetNonNullString: the named-column text read that 107's AoConvertDataQueries calls beside 028's named-column reads
// (Galdalin.CommonLibrary.Data); declared nowhere in the tree.
using System.Data;

namespace Galdalin.CommonLibrary.Data
{
    public static class DataReaderTextExtensions
    {
        /// <summary>The column's text, or an empty string where it is null.</summary>
        public static string GetNonNullString(this IDataRecord record, string name)
        {
            var ordinal = record.GetOrdinal(name);
            return record.IsDBNull(ordinal) ? string.Empty : record.GetValue(ordinal).ToString();
        }
    }
}
