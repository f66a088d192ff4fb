using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace UserRights
{
    /// <summary>
    /// One category of a group's rights: its id plus a non-empty list of right/value pairs, checked
    /// in the constructor.
    /// </summary>
    public class UserCategoryRights : IFormattable
    {
        /// <summary>
        /// Set once in the constructor and never replaced. Callers only receive copies through
        /// Rights.
        /// </summary>
        private readonly List<UserRightValue> _rights;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="UserCategoryRights"/> class.
        /// </summary>
        /// <param name="id">enumerated value of type FunctionalRightCategory; represents a functional category</param>
        /// <param name="rights">list of right definitions; each pair associates a right and its value</param>
        public UserCategoryRights(FunctionalRightCategory id, List<UserRightValue> rights)
        {
            // An undefined category would not match any typed wrapper or builder entry, so it is
            // refused up front.
            if (id.IsDefined() == false)
            {
                throw new ArgumentException("value is not defined", "id");
            }
            if (rights == null)
            {
                throw new ArgumentNullException("rights");
            }
            // An empty list is refused, so IsAllowed always has at least one entry to search.
            if (rights.Count < 1)
            {
                throw new ArgumentException("should not be empty", "rights");
            }
            Id = id;
            // The caller's list is stored by reference, not copied. Changes the caller makes to
            // that list later show up here.
            _rights = rights;            
        }

        /// <summary>
        /// Category Id
        /// </summary>
        public FunctionalRightCategory Id { get; private set; }

        /// <summary>
        /// List of functional right and its value.
        /// </summary>
        public List<UserRightValue> Rights
        {
            get
            {
                // Returns a new list on each call, so callers can't add or remove entries. Each
                // call allocates, so repeated Count checks each build a copy.
                return new List<UserRightValue>(_rights);
            }
            
        }

        /// <summary>
        /// Multiple-line description of class members
        /// </summary>
        /// <returns>string represesentaion of class members</returns>
        private string FullDiagnosticString()
        {
            StringBuilder toStringBuilder = new StringBuilder(500);

            toStringBuilder.AppendLine("UserCategoryRights");
            toStringBuilder.AppendLine("Id: " + Id);

            toStringBuilder.AppendLine("Rights:");
            foreach (var userRightValue in _rights)
            {
                toStringBuilder.AppendLine(userRightValue.ToString());
            }
            toStringBuilder.AppendLine();

            string returnValue = toStringBuilder.ToString();

            toStringBuilder.Clear();
            toStringBuilder.Length = 0;

            return returnValue;
        }

        /// <summary>
        /// Without a format this returns the plain type name. Pass "F" for the full listing.
        /// </summary>
        public override string ToString()
        {
            return ToString(null, CultureInfo.CurrentCulture);
        }
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Null, empty or blank formats fall back to the object default, the same as any
            // unknown format.
            if (string.IsNullOrWhiteSpace(format))
            {
                return base.ToString();
            }

            // Only "f", "F" and "Full" produce the diagnostic text, and the match is
            // case-sensitive. The format provider is ignored.
            var fullFormatList = new List<string> { "f", "F", "Full" };
            if (fullFormatList.Contains(format))
            {
                return FullDiagnosticString();
            }
            return base.ToString();
        }

        /// <summary>
        /// Retrieves the allowed value a functional right.
        /// </summary>
        /// <param name="right">right to retrieve</param>
        /// <returns>value for the right</returns>
        /// <exception cref="ArgumentException">if right not found</exception>
        public bool IsAllowed(FunctionalRights right)
        {
            // Values that match no named member throw here, before the list is searched.
            if (right.IsDefined() == false)
            {
                throw new ArgumentOutOfRangeException("right");
            }
            if (_rights == null)
            {
                throw new ArgumentNullException("_rights");
            }
            // Matching compares numbers, so members with equal values are interchangeable. For
            // example, asking for WPAssign finds an entry stored as BinderPDF, since both are
            // 0x8000, and the first matching entry wins.
            UserRightValue functionalRightValue = _rights.FirstOrDefault(r => right == r.Id);
            if (functionalRightValue == null)
            {
                // A right that is defined but not stored in this category throws rather than
                // returning false.
                throw new Exception("right not found");
            }

            return functionalRightValue.Allowed;
        }
    }
}
