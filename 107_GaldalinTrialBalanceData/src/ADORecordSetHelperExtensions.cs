/*
 * Typed readers over an ADORecordSetHelper row: each public overload fetches the field by column
 * name or index through the recordset indexer and passes the raw object to the private converter
 * of the matching type. The converters turn DBNull into the caller's default and convert other
 * values with System.Convert. Any conversion failure is written to the trace and replaced by the
 * same default, so callers never see an exception from conversion.
 */
using System;
using PostSharp.Aspects;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.Data
{
    public static class ADORecordSetHelperExtensions
    {
        public static string GetString(this ADORecordSetHelper rs, string columnName, string defaultValue = "")
        {
            return GetString(rs[columnName], defaultValue);
        }
        public static string GetString(this ADORecordSetHelper rs, int columnIndex, string defaultValue = "")
        {
            return GetString(rs[columnIndex], defaultValue);
        }

        public static int GetInt(this ADORecordSetHelper rs, string columnName, int defaultValue = 0)
        {
            return GetInt(rs[columnName], defaultValue);
        }
        public static int GetInt(this ADORecordSetHelper rs, int columnIndex, int defaultValue = 0)
        {
            return GetInt(rs[columnIndex], defaultValue);
        }

        public static double GetDouble(this ADORecordSetHelper rs, string columnName, double defaultValue = 0)
        {
            return GetDouble(rs[columnName], defaultValue);
        }
        public static double GetDouble(this ADORecordSetHelper rs, int columnIndex, double defaultValue = 0)
        {
            return GetDouble(rs[columnIndex], defaultValue);
        }

        /// <summary>
        /// Shared by both GetString overloads: a DBNull field returns defaultValue, which is an
        /// empty string unless the caller passes another value.
        /// </summary>
        private static string GetString(object value, string defaultValue = "")
        {
            try
            {
                return Convert.IsDBNull(value) ? defaultValue : Convert.ToString(value);
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return defaultValue;
        }
        private static int GetInt(object value, int defaultValue = 0)
        {
            try
            {
                // Convert.ToInt32 rounds fractional numbers to the nearest even integer, so 2.5
                // becomes 2 and 3.5 becomes 4. A text value such as "12.7" throws FormatException
                // and ends in defaultValue after tracing.
                return Convert.IsDBNull(value) ? defaultValue : Convert.ToInt32(value);
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return defaultValue;
        }
        private static double GetDouble(object value, double defaultValue = 0)
        {
            try
            {
                return Convert.IsDBNull(value) ? defaultValue : Convert.ToDouble(value);
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return defaultValue;
        }
    }
}
