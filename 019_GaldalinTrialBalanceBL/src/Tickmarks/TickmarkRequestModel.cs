/*
 * Carries a tickmark's id, name, description and filename along with per-field error messages,
 * which callers read through IDataErrorInfo by property name. Errors live in a dictionary keyed by
 * field name. SetFieldError adds, replaces or clears entries, and HasErrors reports whether any
 * remain. Reads and writes both check the field name against FieldNames.AllFieldNames, so a null
 * or unlisted name throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Galdalin.TrialBalance.BL.Tickmarks
{
    public class TickmarkRequestModel : IDataErrorInfo
    {
        private readonly Dictionary<string, string> _fieldErrors;

        public TickmarkRequestModel()
        {
            _fieldErrors = new Dictionary<string, string>();
        }

        public class FieldNames
        {
            public const string Id = "Id";
            public const string Name = "Name";
            public const string Description = "Description";
            public const string Filename = "Filename";
            public static List<string> AllFieldNames = new List<string>
            {
                Id,
                Name,
                Description,
                Filename
            };
        }

        public int? Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Filename { get; set; }

        public bool HasErrors
        {
            get { return _fieldErrors.Count > 0; }
        }

        /// <summary>
        /// A known field with no error returns null, not an empty string.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                ValidateFieldName(columnName);

                if (_fieldErrors.ContainsKey(columnName))
                {
                    return _fieldErrors[columnName];
                }

                return null;
            }
        }

        public void SetFieldError(string fieldName, string errorMessage)
        {
            ValidateFieldName(fieldName);
            // A blank message removes the field's entry instead of being stored. Passing null or
            // "" after a correction resets that field and can turn HasErrors false.
            if (string.IsNullOrWhiteSpace(errorMessage))
            {
                if (_fieldErrors.ContainsKey(fieldName))
                {
                    _fieldErrors.Remove(fieldName);
                }
            }
            else
            {
                _fieldErrors[fieldName] = errorMessage;
            }
        }

        private string Error { get; set; }

        string IDataErrorInfo.Error
        {
            get { return Error; }
        }

        private void ValidateFieldName(string fieldName)
        {
            if (fieldName == null)
            {
                throw new ArgumentNullException("fieldName");
            }

            // List.Contains compares case-sensitively, so "name" throws even though "Name" is
            // accepted.
            if (!FieldNames.AllFieldNames.Contains(fieldName))
            {
                throw new ArgumentOutOfRangeException("fieldName");
            }
        }
    }
}
