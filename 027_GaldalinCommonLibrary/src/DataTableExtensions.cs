// DataTableExtensions of Galdalin.CommonLibrary.Data: named by 084 (RecordsetXmlDataAccessLayer, SqlDataAccessLayer),
// 028 ("using static Galdalin.CommonLibrary.Data.DataTableExtensions") and 148; declared nowhere in the tree.
// Written by the 084/106/117 helper with the members those parts call: the sync's ".srs" files are record sets
// persisted as XML the ADO way (schema "RowsetSchema", rows z:row in rs:data, a null value is a missing attribute),
// and the sync's temporary key tables are created from a DataTable's columns.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Galdalin.CommonLibrary.Data
{
    public static class DataTableExtensions
    {
        /// <summary>
        /// Elements and attributes are matched by namespace as well as by local name, so these
        /// strings must equal the ones in the files exactly. Z is the namespace of the row
        /// elements.
        /// </summary>
        private static readonly XNamespace S = "uuid:BDC6E3F0-6DA3-11d1-A2A3-00AA00C14882";
        private static readonly XNamespace Dt = "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882";
        private static readonly XNamespace Rs = "urn:schemas-microsoft-com:rowset";
        private static readonly XNamespace Z = "#RowsetSchema";

        /// <summary>
        /// "CREATE TABLE [#tableName] (...)": a session temporary table with one column per DataTable column, of the
        /// matching SQL type, NULL where the column allows DBNull.
        /// </summary>
        public static string BuildSqlCreateTableStatement(this DataTable table, string tableName)
        {
            // Take an Id column (Guid, not nullable) and a Name column (string, MaxLength 50,
            // nullable) with tableName "Keys". The result is "CREATE TABLE [#Keys] ([Id]
            // uniqueidentifier NOT NULL, [Name] nvarchar(50) NULL)".
            var columns = table.Columns.Cast<DataColumn>()
                .Select(c => "[" + c.ColumnName + "] " + GetSqlType(c) + (c.AllowDBNull ? " NULL" : " NOT NULL"));
            // In SQL Server the '#' makes this a local temporary table. Only the creating
            // connection can see it, and it is dropped when that connection closes.
            return "CREATE TABLE [#" + tableName + "] (" + string.Join(", ", columns) + ")";
        }

        /// <summary>Adds to the table the columns of the record set file's schema.</summary>
        public static void ReadRecordsetXmlSchema(this DataTable table, string filePath)
        {
            ReadSchema(table, XDocument.Load(filePath));
        }

        /// <summary>
        /// Loads the rows of the record set file. With useExistingSchema the table already has its columns (and the
        /// constraints the caller set); otherwise the columns are first read from the file. Loaded rows are
        /// unchanged.
        /// </summary>
        public static void ReadRecordsetXml(this DataTable table, string filePath, bool useExistingSchema)
        {
            var document = XDocument.Load(filePath);
            if (!useExistingSchema)
                ReadSchema(table, document);

            // This maps each schema attribute name to its column name, so rows can find columns
            // whose names were encoded.
            var columnsByAttribute = GetAttributeNames(document);
            var data = document.Root.Element(Rs + "data");
            if (data != null)
            {
                table.BeginLoadData();
                // Rows nested in rs:insert or rs:update are loaded too. Rows under rs:original and
                // rs:delete are skipped.
                foreach (var rowElement in data.Descendants(Z + "row")
                    .Where(r => r.Parent.Name != Rs + "original" && r.Parent.Name != Rs + "delete"))
                {
                    var row = table.NewRow();
                    foreach (var attribute in rowElement.Attributes().Where(a => !a.IsNamespaceDeclaration))
                    {
                        string columnName;
                        // An attribute that the schema does not list is treated as an XML-encoded
                        // column name.
                        if (!columnsByAttribute.TryGetValue(attribute.Name.LocalName, out columnName))
                            columnName = XmlConvert.DecodeName(attribute.Name.LocalName);
                        var column = table.Columns[columnName];
                        // An attribute with no matching table column is ignored. A column that has
                        // no attribute in the row keeps its default, which is DBNull unless the
                        // column sets a DefaultValue.
                        if (column != null)
                            row[column] = ParseValue(attribute.Value, column.DataType);
                    }
                    table.Rows.Add(row);
                }
                // EndLoadData turns constraints back on and throws if the loaded rows break one,
                // for example with a duplicate key.
                table.EndLoadData();
            }
            // Every row is marked Unchanged instead of Added. This also commits any pending
            // changes on rows that were already in the table.
            table.AcceptChanges();
        }

        /// <summary>Writes the table's schema and its current rows (deleted rows left out) to the file.</summary>
        public static void WriteRecordsetXml(this DataTable table, string filePath)
        {
            var elementType = new XElement(S + "ElementType",
                new XAttribute("name", "row"),
                new XAttribute("content", "eltOnly"),
                new XAttribute(Rs + "updatable", "true"));
            // rs:number is the column's position, counting from 1.
            int number = 1;
            foreach (DataColumn column in table.Columns)
            {
                var attributeType = new XElement(S + "AttributeType",
                    new XAttribute("name", XmlConvert.EncodeLocalName(column.ColumnName)),
                    new XAttribute(Rs + "number", number++));
                // rs:name is written only when encoding changed the name. For example, "Bin Guid"
                // is written as "Bin_x0020_Guid" with rs:name "Bin Guid".
                if (XmlConvert.EncodeLocalName(column.ColumnName) != column.ColumnName)
                    attributeType.Add(new XAttribute(Rs + "name", column.ColumnName));
                if (column.AllowDBNull)
                    attributeType.Add(new XAttribute(Rs + "nullable", "true"));
                attributeType.Add(new XAttribute(Rs + "write", "true"));

                string dbType;
                var datatype = new XElement(S + "datatype", new XAttribute(Dt + "type", GetXmlType(column.DataType, out dbType)));
                if (dbType != null)
                    datatype.Add(new XAttribute(Rs + "dbtype", dbType));
                // MaxLength is -1 when unset, so only string columns with a limit get
                // dt:maxLength.
                if (column.DataType == typeof(string) && column.MaxLength > 0)
                    datatype.Add(new XAttribute(Dt + "maxLength", column.MaxLength));
                // ReadSchema turns this attribute, not rs:nullable, back into AllowDBNull false.
                if (!column.AllowDBNull)
                    datatype.Add(new XAttribute(Rs + "maybenull", "false"));
                attributeType.Add(datatype);
                elementType.Add(attributeType);
            }
            elementType.Add(new XElement(S + "extends", new XAttribute("type", "rs:rowbase")));

            var data = new XElement(Rs + "data");
            foreach (DataRow row in table.Rows)
            {
                // A deleted row's current values cannot be read; row[column] would throw.
                if (row.RowState == DataRowState.Deleted)
                    continue;
                var rowElement = new XElement(Z + "row");
                foreach (DataColumn column in table.Columns)
                {
                    // A null is written as a missing attribute, which ReadRecordsetXml reads back
                    // as DBNull.
                    if (!row.IsNull(column))
                        rowElement.Add(new XAttribute(XmlConvert.EncodeLocalName(column.ColumnName), FormatValue(row[column])));
                }
                data.Add(rowElement);
            }

            var document = new XDocument(new XElement("xml",
                new XAttribute(XNamespace.Xmlns + "s", S.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "dt", Dt.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "rs", Rs.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "z", Z.NamespaceName),
                new XElement(S + "Schema", new XAttribute("id", "RowsetSchema"), elementType),
                data));
            document.Save(filePath);
        }

        private static void ReadSchema(DataTable table, XDocument document)
        {
            foreach (var attributeType in GetAttributeTypes(document))
            {
                var datatype = attributeType.Element(S + "datatype");
                string xmlType = datatype == null ? null : (string)datatype.Attribute(Dt + "type");
                string dbType = datatype == null ? null : (string)datatype.Attribute(Rs + "dbtype");
                string maybeNull = datatype == null ? null : (string)datatype.Attribute(Rs + "maybenull");
                string nullable = (string)attributeType.Attribute(Rs + "nullable");

                var column = new DataColumn(GetColumnName(attributeType), GetDataType(xmlType, dbType));
                // AllowDBNull is false when maybenull is "false", or when maybenull is absent and
                // rs:nullable is "false". Every other combination gives true, including neither
                // attribute being present.
                column.AllowDBNull = !(string.Equals(maybeNull, "false", StringComparison.OrdinalIgnoreCase)
                                       || (maybeNull == null && string.Equals(nullable, "false", StringComparison.OrdinalIgnoreCase)));
                table.Columns.Add(column);
            }
        }

        private static IEnumerable<XElement> GetAttributeTypes(XDocument document)
        {
            var schema = document.Root.Element(S + "Schema");
            if (schema == null)
                return Enumerable.Empty<XElement>();
            return schema.Elements(S + "ElementType").Elements(S + "AttributeType");
        }

        private static Dictionary<string, string> GetAttributeNames(XDocument document)
        {
            var result = new Dictionary<string, string>();
            foreach (var attributeType in GetAttributeTypes(document))
                result[(string)attributeType.Attribute("name")] = GetColumnName(attributeType);
            return result;
        }

        private static string GetColumnName(XElement attributeType)
        {
            return (string)attributeType.Attribute(Rs + "name") ?? XmlConvert.DecodeName((string)attributeType.Attribute("name"));
        }

        /// <summary>
        /// An absent or unknown dt:type gives string, and dbType is not consulted. Types still
        /// round-trip with GetXmlType: a double is written as "float" and read back as double.
        /// </summary>
        private static Type GetDataType(string xmlType, string dbType)
        {
            switch (xmlType)
            {
                case "uuid": return typeof(Guid);
                case "boolean": return typeof(bool);
                case "i1": return typeof(sbyte);
                case "ui1": return typeof(byte);
                case "i2": return typeof(short);
                case "ui2": return typeof(ushort);
                case "int":
                case "i4": return typeof(int);
                case "ui4": return typeof(uint);
                case "i8": return typeof(long);
                case "ui8": return typeof(ulong);
                case "r4": return typeof(float);
                case "float":
                case "r8": return typeof(double);
                case "number":
                case "fixed.14.4": return typeof(decimal);
                case "dateTime":
                case "dateTime.tz":
                case "date": return typeof(DateTime);
                case "bin.hex":
                case "bin.base64": return typeof(byte[]);
                default: return typeof(string);
            }
        }

        /// <summary>
        /// dbType is set only for decimal and DateTime. Every other type leaves it null, so no
        /// rs:dbtype is written. Unlisted types such as char are written as "string" and read back
        /// as string.
        /// </summary>
        private static string GetXmlType(Type type, out string dbType)
        {
            dbType = null;
            if (type == typeof(Guid)) return "uuid";
            if (type == typeof(bool)) return "boolean";
            if (type == typeof(sbyte)) return "i1";
            if (type == typeof(byte)) return "ui1";
            if (type == typeof(short)) return "i2";
            if (type == typeof(ushort)) return "ui2";
            if (type == typeof(int)) return "int";
            if (type == typeof(uint)) return "ui4";
            if (type == typeof(long)) return "i8";
            if (type == typeof(ulong)) return "ui8";
            if (type == typeof(float)) return "r4";
            if (type == typeof(double)) return "float";
            if (type == typeof(decimal)) { dbType = "numeric"; return "number"; }
            if (type == typeof(DateTime)) { dbType = "timestamp"; return "dateTime"; }
            if (type == typeof(byte[])) return "bin.hex";
            return "string";
        }

        private static object ParseValue(string text, Type type)
        {
            if (type == typeof(string)) return text;
            if (type == typeof(Guid)) return new Guid(text);
            // Only "1" or "true" (in any case) reads as true. Any other text, including "0", reads
            // as false.
            if (type == typeof(bool)) return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
            // RoundtripKind keeps a "Z" or an offset if the text has one. FormatValue writes
            // neither, so values read back from files this class wrote have Kind Unspecified.
            if (type == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (type == typeof(byte[]))
            {
                // Each byte takes two hex digits, so "0aff" gives { 0x0A, 0xFF }. A trailing odd
                // character is ignored.
                var bytes = new byte[text.Length / 2];
                for (int i = 0; i < bytes.Length; i++)
                    bytes[i] = byte.Parse(text.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                return bytes;
            }
            // Numbers are parsed with the invariant culture, so "1.5" means one and a half on any
            // machine. Text that does not fit throws FormatException or OverflowException.
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static string FormatValue(object value)
        {
            // GUIDs are written braced and upper case, a form the Guid constructor in ParseValue
            // accepts.
            if (value is Guid) return ((Guid)value).ToString("B").ToUpperInvariant();
            if (value is bool) return (bool)value ? "1" : "0";
            // The F specifiers drop trailing zeros, and they drop the point too when the fraction
            // is zero. So 12:30:05.5 is written with ".5", and a whole second is written with no
            // fraction. No zone suffix is written.
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
            if (value is byte[])
            {
                var text = new StringBuilder();
                foreach (var b in (byte[])value)
                    text.Append(b.ToString("x2", CultureInfo.InvariantCulture));
                return text.ToString();
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static string GetSqlType(DataColumn column)
        {
            var type = column.DataType;
            if (type == typeof(Guid)) return "uniqueidentifier";
            // nvarchar(n) allows at most 4000 characters. A MaxLength that is unset (-1) or larger
            // gives nvarchar(max); for example, 5000 becomes nvarchar(max).
            if (type == typeof(string)) return column.MaxLength > 0 && column.MaxLength <= 4000 ? "nvarchar(" + column.MaxLength + ")" : "nvarchar(max)";
            if (type == typeof(bool)) return "bit";
            if (type == typeof(byte)) return "tinyint";
            if (type == typeof(short)) return "smallint";
            if (type == typeof(int)) return "int";
            if (type == typeof(long)) return "bigint";
            if (type == typeof(float)) return "real";
            if (type == typeof(double)) return "float";
            // This is 38 digits in all, with 10 after the point, leaving 28 before it.
            if (type == typeof(decimal)) return "decimal(38, 10)";
            if (type == typeof(DateTime)) return "datetime";
            if (type == typeof(byte[])) return "varbinary(max)";
            // Types with no case here, such as sbyte, ushort, uint and ulong, become sql_variant.
            return "sql_variant";
        }
    }
}
