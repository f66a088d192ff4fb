/*
 * Collects conditions that select a subset of rows. These are column values stored as ready-made
 * literal text, free-form expression strings, and an optional predicate applied to a row. Typed
 * AddColumnValue overloads each format their literal. The read-only properties expose the same
 * underlying collections, so later additions show through them.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
    //
    // SubsetPattern
    //

    public class SubsetPattern : ISubsetPattern
    {
        /// <summary>
        /// Keyed by column name. Dictionary.Add throws on a duplicate column, so each column can
        /// take only one value.
        /// </summary>
        private readonly Dictionary<string, string> _columnValues;
        private readonly List<string> _expressions;
        /// <summary>
        /// Stays null until set, and can be replaced at any time.
        /// </summary>
        private Func<DataRow, bool> _postExpression;

        public SubsetPattern()
        {
            _columnValues = new Dictionary<string, string>();
            _expressions = new List<string>();
        }

        public IReadOnlyDictionary<string, string> ColumnValues
        {
            get { return _columnValues; }
        }

        public IReadOnlyCollection<string> Expressions
        {
            get { return _expressions; }
        }

        public Func<DataRow, bool> PostExpression
        {
            get { return _postExpression; }
            set { _postExpression = value; }
        }

        public void AddColumnValue(string column, Guid value)
        {
            // The Guid is wrapped in single quotes around its default hyphenated text form.
            _columnValues.Add(column, String.Format("'{0}'", value));
        }

        public void AddColumnValue(string column, string value)
        {
            // Null becomes an empty quoted string ''. Each single quote inside is doubled, so it's
            // becomes 'it''s'.
            _columnValues.Add(column, "'" + (value ?? String.Empty).Replace("'", "''") + "'");
        }

        public void AddColumnValue(string column, long value)
        {
            // Numeric values are stored unquoted, as their ToString text.
            _columnValues.Add(column, value.ToString());
        }

        public void AddColumnValue(string column, int value)
        {
            _columnValues.Add(column, value.ToString());
        }

        public void AddColumnValue(string column, short value)
        {
            _columnValues.Add(column, value.ToString());
        }

        public void AddColumnValue(string column, bool value)
        {
            // Booleans are stored unquoted as 1 or 0; for example, true becomes 1.
            _columnValues.Add(column, (value ? 1 : 0).ToString());
        }

        /// <summary>
        /// The expression is stored exactly as given, with no quoting or checking.
        /// </summary>
        public void AddExpression(string expression)
        {
            _expressions.Add(expression);
        }
    }
}
