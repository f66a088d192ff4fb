/*
 * Serializes the rows of an IDataReader as JSON text appended to the caller's StringBuilder: an
 * object whose Rows array holds one object per row, keyed by column name. WriteTableToJson
 * advances the reader to its end and calls ToJsonValue for each cell, which decides whether the
 * value is written bare or as a quoted, escaped literal.
 */
using System;
using System.Data;
using System.Text;

namespace Galdalin.TrialBalance.Data.Helpers
{
    public class JsonTableWriter
    {
        public static void WriteTableToJson(IDataReader reader, StringBuilder sb)
        {
            // A null reader or one with no columns yields the bare literal null, not an object
            // with an empty Rows array.
            if (reader == null || reader.FieldCount == 0)
            {
                sb.Append("null");
            }
            else
            {
                // Counts the rows written so far, so a comma goes before every row after the
                // first.
                var odd = 0;
                sb.Append("{");
                sb.AppendFormat("\"Rows\":[{0}", Environment.NewLine);

                while (reader.Read())
                {
                    if (odd > 0) sb.AppendFormat(",{0}", Environment.NewLine);
                    sb.Append("{");

                    for (var c = 0; c < reader.FieldCount; c++)
                    {
                        if (c > 0) sb.AppendFormat("{0},", Environment.NewLine);

                        // Values are written by their default ToString; strings and dates are
                        // quoted and escaped so they come out as JSON literals.
                        sb.AppendFormat("\"{0}\":{1}", reader.GetName(c), ToJsonValue(reader.GetValue(c)));
                    }

                    sb.Append("}");

                    odd += 1;
                }

                sb.Append("]}");
            }
        }

        private static string ToJsonValue(object value)
        {
            if (value == null || value is DBNull) return "null";
            // Only these five types are quoted; any other value, such as the int 42, goes out
            // unquoted as 42.
            if (!(value is string || value is char || value is DateTime || value is DateTimeOffset || value is Guid))
                return value.ToString();
            var sb = new StringBuilder("\"");
            foreach (var ch in value.ToString())
            {
                if (ch == '"' || ch == '\\') sb.Append('\\').Append(ch);
                else if (ch < ' ') sb.AppendFormat("\\u{0:x4}", (int)ch);
                else sb.Append(ch);
            }
            return sb.Append('"').ToString();
        }
    }
}
