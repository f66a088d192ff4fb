/*
 * Collects criteria for a subset of rows: column values added through typed overloads, free-form
 * expressions and a settable row predicate, with the values and expressions read back as read-only
 * views.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
    public interface ISubsetPattern
    {
        void AddColumnValue(string column, System.Guid value);
        void AddColumnValue(string column, string value);
        void AddColumnValue(string column, long value);
        void AddColumnValue(string column, int value);
        void AddColumnValue(string column, short value);
        void AddColumnValue(string column, bool value);
        void AddExpression(string expression);

        /// <summary>
        /// Values are read back as strings keyed by column name, whichever typed overload supplied
        /// them.
        /// </summary>
        IReadOnlyDictionary<string, string> ColumnValues { get; }
        IReadOnlyCollection<string> Expressions { get; }
        Func<DataRow, bool> PostExpression { get; set; }
    }
}
