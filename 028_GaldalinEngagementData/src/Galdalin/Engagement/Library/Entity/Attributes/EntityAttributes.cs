// [MapFrom(table, view, schema)] and [MapTo(column)]: put by 028's data models on their types and properties to
// name the table and columns they hold; declared nowhere in the tree.
using System;

namespace Galdalin.Engagement.Library.Entity.Attributes
{
    /// <summary>Names the table (and view) in a schema that a data model is read from.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class MapFromAttribute : Attribute
    {
        public MapFromAttribute(string tableName, string viewName, string schemaName)
        {
            TableName = tableName;
            ViewName = viewName;
            SchemaName = schemaName;
        }

        public string TableName { get; private set; }
        public string ViewName { get; private set; }
        public string SchemaName { get; private set; }
    }

    /// <summary>Names the column a data model property holds.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class MapToAttribute : Attribute
    {
        public MapToAttribute(string columnName) { ColumnName = columnName; }

        public string ColumnName { get; private set; }
    }
}
