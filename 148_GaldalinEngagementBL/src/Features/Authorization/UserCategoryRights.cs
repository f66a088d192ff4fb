/*
 * Holds one category's list of right/allowed pairs for a staff member and answers questions about
 * single rights. The constructor requires a defined category and a non-empty list. After that, the
 * id and the list reference stay fixed, Rights hands out copies, and IsAllowed finds a right by
 * its numeric id. Through IFormattable, the format "f", "F" or "Full" gives a multi-line dump of
 * every right, while other formats fall back to the type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Galdalin.Engagement.Infrastructure.DataContracts.Authorization;
using Galdalin.Engagement.Infrastructure.Enums;

using PostSharp.Aspects;
using PostSharp.Extensibility;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    /// <summary>
    /// Rights for a category specific to a Staff
    /// </summary>
    public class UserCategoryRights : IFormattable
    {
        /// <summary>
        /// The list passed to the constructor; this class only reads it.
        /// </summary>
        private readonly List<UserRightValue> _rights;
        private FunctionalRightCategory _id;

        public UserCategoryRights(FunctionalRightCategory id, List<UserRightValue> rights)
        {
            try
            {
                // Rejects a category for which IsDefined reports false, such as an int cast to the
                // enum that matches no member.
                if(!id.IsDefined())
                {
                    throw new ArgumentException("value is not defined", "id");
                }

                if(rights == null)
                {
                    throw new ArgumentNullException("rights");
                }

                // An empty list is rejected, so IsAllowed always has entries to search.
                if(rights.Count < 1)
                {
                    throw new ArgumentException("should not be empty", "rights");
                }

                Id = id;
                _rights = rights;
            }
            catch(Exception e)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                throw;
            }
        }

        public FunctionalRightCategory Id
        {
            get
            {
                try
                {
                    return _id;
                }
                catch(Exception e)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                    throw;
                }
            }

            private set
            {
                try
                {
                    _id = value;
                }
                catch(Exception e)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }
        
        /// <summary>
        /// The list is new, but the UserRightValue objects in it are the same instances; their
        /// private setters keep callers from changing them.
        /// </summary>
        public List<UserRightValue> Rights
        {
            get
            {
                try
                {
                    //  a copy so that the invariants are preserved (no adding/removing in this class)
                    return new List<UserRightValue>(_rights);
                }
                catch(Exception e)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes "UserCategoryRights", the Id, and "Rights:", then each right's own multi-line
        /// ToString, and ends with a blank line.
        /// </summary>
        private string FullDiagnosticString()
        {
            try
            {
                var stringBuilder = new StringBuilder(500);
                stringBuilder.AppendLine("UserCategoryRights");
                stringBuilder.AppendLine("Id: " + Id.ToString());
                stringBuilder.AppendLine("Rights:");
                
                foreach(UserRightValue right in _rights)
                {
                    stringBuilder.AppendLine(right.ToString());
                }

                stringBuilder.AppendLine();

                string output = stringBuilder.ToString();
                stringBuilder.Clear();
                stringBuilder.Length = 0;
                return output;
            }
            catch(Exception e)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                throw;
            }
        }

        public override string ToString()
        {
            try
            {
                // Passes a null format, so plain ToString gives base.ToString(), the type name,
                // not the diagnostic dump.
                return ToString(null, System.Globalization.CultureInfo.CurrentCulture);
            }
            catch(Exception e)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// The formatProvider argument is not used.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            try
            {
                if(string.IsNullOrWhiteSpace(format))
                {
                    return base.ToString();
                }

                // Matching is exact and case-sensitive, so "full" or "FULL" fall through to
                // base.ToString().
                var formatFullMatch = new List<string>() { "f", "F", "Full" };

                if(formatFullMatch.Contains(format))
                {
                    return FullDiagnosticString();
                }

                return base.ToString();
            }
            catch(Exception e)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Validates the enum value, then returns the Allowed flag of the first right whose Id
        /// equals that value as an int. A right that is not listed throws instead of returning
        /// false.
        /// </summary>
        public bool IsAllowed(FunctionalRights right)
        {
            try
            {
                if(!right.IsDefined())
                {
                    throw new ArgumentOutOfRangeException("right");
                }

                if(_rights == null)
                {
                    throw new ArgumentNullException("_rights");
                }

                int rightID = (int)right;

                // For example, a right whose enum value is 0x0004 matches the entry with Id 4.
                UserRightValue userRightValue = _rights.FirstOrDefault(r => rightID == r.Id);

                if(userRightValue == null)
                {
                    throw new Exception("right not found");
                }

                return userRightValue.Allowed;
            }
            catch(Exception e)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                throw;
            }
        }

    }
}
