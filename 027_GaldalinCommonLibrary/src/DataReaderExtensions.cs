// DataReaderExtensions: read a column of the current row by its name (reader.GetGuid("BinGuid"), ...); named by
// 028's queries (Galdalin.CommonLibrary.Data.DataReaderExtensions), declared nowhere in the tree.
using System;
using System.Data;

namespace Galdalin.CommonLibrary.Data
{
    /// <summary>Typed reads of a named column; the Nullable forms give null for DBNull.</summary>
    public static class DataReaderExtensions
    {
        /// <summary>
        /// These typed reads do not check for DBNull. Where a column may be null, use the Nullable
        /// forms, GetString or GetBytes.
        /// </summary>
        public static bool GetBool(this IDataRecord record, string name) { return record.GetBoolean(record.GetOrdinal(name)); }
        public static byte GetByte(this IDataRecord record, string name) { return record.GetByte(record.GetOrdinal(name)); }
        public static DateTime GetDateTime(this IDataRecord record, string name) { return record.GetDateTime(record.GetOrdinal(name)); }
        /// <summary>
        /// This only relabels the Kind and does not convert the clock value: a stored 10:00 comes
        /// back as 10:00 UTC.
        /// </summary>
        public static DateTime GetDateTimeUtc(this IDataRecord record, string name) { return DateTime.SpecifyKind(GetDateTime(record, name), DateTimeKind.Utc); }
        public static decimal GetDecimal(this IDataRecord record, string name) { return record.GetDecimal(record.GetOrdinal(name)); }
        public static double GetDouble(this IDataRecord record, string name) { return record.GetDouble(record.GetOrdinal(name)); }
        public static Guid GetGuid(this IDataRecord record, string name) { return record.GetGuid(record.GetOrdinal(name)); }
        public static int GetInt(this IDataRecord record, string name) { return record.GetInt32(record.GetOrdinal(name)); }
        public static long GetLong(this IDataRecord record, string name) { return record.GetInt64(record.GetOrdinal(name)); }
        public static short GetShort(this IDataRecord record, string name) { return record.GetInt16(record.GetOrdinal(name)); }
        public static int GetInt(this IDataRecord record, int i) { return record.GetInt32(i); }
        public static short GetShort(this IDataRecord record, int i) { return record.GetInt16(i); }

        public static string GetString(this IDataRecord record, string name)
        {
            int i = record.GetOrdinal(name);
            return record.IsDBNull(i) ? null : record.GetString(i);
        }

        public static byte[] GetBytes(this IDataRecord record, string name)
        {
            int i = record.GetOrdinal(name);
            // The cast needs the provider to return the value as byte[]. A column of any other
            // type throws InvalidCastException.
            return record.IsDBNull(i) ? null : (byte[])record.GetValue(i);
        }

        public static bool? GetNullableBool(this IDataRecord record, string name) { return GetNullable<bool>(record, name); }
        public static DateTime? GetNullableDateTime(this IDataRecord record, string name) { return GetNullable<DateTime>(record, name); }
        public static decimal? GetNullableDecimal(this IDataRecord record, string name) { return GetNullable<decimal>(record, name); }
        public static double? GetNullableDouble(this IDataRecord record, string name) { return GetNullable<double>(record, name); }
        public static Guid? GetNullableGuid(this IDataRecord record, string name) { return GetNullable<Guid>(record, name); }
        public static int? GetNullableInt(this IDataRecord record, string name) { return GetNullable<int>(record, name); }
        public static short? GetNullableShort(this IDataRecord record, string name) { return GetNullable<short>(record, name); }

        private static T? GetNullable<T>(IDataRecord record, string name) where T : struct
        {
            int i = record.GetOrdinal(name);
            // The cast unboxes, so it needs the exact stored type. A smallint column boxes a
            // short, so GetNullableInt on it throws InvalidCastException instead of widening.
            return record.IsDBNull(i) ? (T?)null : (T)record.GetValue(i);
        }
    }
}
