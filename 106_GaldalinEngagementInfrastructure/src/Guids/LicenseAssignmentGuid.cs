namespace Galdalin.Engagement.Infrastructure.Guids
{
    #region Using Directives

    using System.Diagnostics;
    using Galdalin.CommonLibrary.Infrastructure;

    #endregion

    /// <summary>
    /// GUID wrapper class for LicenseAssignmentGuid
    /// </summary>
    [DebuggerNonUserCode]
    public class LicenseAssignmentGuid : EntityGuid, System.IEquatable<LicenseAssignmentGuid>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new Instance of the LicenseAssignmentGuid class.
        /// </summary>
        /// <param name="guidAsString">The string representation for a Guid</param>
        [DebuggerNonUserCode]
        public LicenseAssignmentGuid(string guidAsString)
            : base(guidAsString)
        {
        }

        /// <summary>
        /// Initializes a new Instance of the LicenseAssignmentGuid class.
        /// </summary>
        /// <param name="guidAsGuid">A Guid</param>
        [DebuggerNonUserCode]
        public LicenseAssignmentGuid(System.Guid guidAsGuid)
            : base(guidAsGuid)
        {
        }
        #endregion

        #region IEquatable Members

        /// <summary>
        ///  Indicates whether the current Guid is equal to another Guid .
        /// </summary>
        /// <param name="other">A Guid to compare with this Guid.</param>
        /// <returns>true if the current Guid is equal to the other parameter; 
        /// otherwise, false.</returns>
        public bool Equals(LicenseAssignmentGuid other)
        {
            // Null gives false. Equality depends only on the wrapped value, not on instance
            // identity.
            return ((null != other) && (Guid == other.Guid));
        }
        #endregion

        #region operator overloads

        /// <summary>
        /// implicit conversion from a string
        /// </summary>
        /// <param name="guidAsString">The string representation for a Guid</param>
        [DebuggerNonUserCode]
        public static implicit operator LicenseAssignmentGuid(string guidAsString)
        {
            // Implicit conversion from text. Any parse failure surfaces from the base constructor
            // at the point of conversion.
            return new LicenseAssignmentGuid(guidAsString);
        }

        /// <summary>
        /// implicit conversion from a Guid
        /// </summary>
        /// <param name="guidAsGuid">A Guid</param>
        [DebuggerNonUserCode]
        public static implicit operator LicenseAssignmentGuid(System.Guid guidAsGuid)
        {
            // Implicit conversion so that a raw Guid can be used where a LicenseAssignmentGuid is
            // expected.
            return new LicenseAssignmentGuid(guidAsGuid);
        }
        #endregion

        #region overrides

        public override bool Equals(object obj)
        {
            if (null == obj)
            {
                return false;
            }

            // A boxed Guid with the same value counts as equal, so comparing against a plain Guid
            // works through object.Equals.
            if (obj is System.Guid)
            {
                return Guid == ((System.Guid)obj);
            }

            // Objects of other types, including sibling wrappers with an identical value, become
            // null here and compare unequal.
            var other = obj as LicenseAssignmentGuid;
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // Including the type name makes equal values in different wrapper types produce
            // different hashes in most cases.
            return typeof(LicenseAssignmentGuid).FullName.GetHashCode() ^ Guid.GetHashCode();
        }

        /// <summary>
        /// operator == overload
        /// </summary>
        /// <param name="left">A LicenseAssignmentGuid</param>
        /// <param name="right">A LicenseAssignmentGuid</param>
        public static bool operator ==(LicenseAssignmentGuid left, LicenseAssignmentGuid right)
        {
            // This calls the static object.Equals, which handles null on either side before
            // deferring to the override. Writing == here would call this operator again.
            return Equals(left, right);
        }

        /// <summary>
        /// operator != overload
        /// </summary>
        /// <param name="left">A LicenseAssignmentGuid</param>
        /// <param name="right">A LicenseAssignmentGuid</param>
        public static bool operator !=(LicenseAssignmentGuid left, LicenseAssignmentGuid right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// operator == overload
        /// </summary>
        /// <param name="left">A LicenseAssignmentGuid</param>
        /// <param name="right">Another Guid</param>
        public static bool operator ==(LicenseAssignmentGuid left, System.Guid right)
        {
            // Wrapping the Guid means only a null left side can make this false without a value
            // comparison.
            return Equals(left, new LicenseAssignmentGuid(right));
        }

        /// <summary>
        /// operator != overload
        /// </summary>
        /// <param name="left">A LicenseAssignmentGuid</param>
        /// <param name="right">Another Guid</param>
        public static bool operator !=(LicenseAssignmentGuid left, System.Guid right)
        {
            return !Equals(left, new LicenseAssignmentGuid(right));
        }

        /// <summary>
        /// operator == overload
        /// </summary>
        /// <param name="left">Another Guid</param>
        /// <param name="right">A LicenseAssignmentGuid</param>
        public static bool operator ==(System.Guid left, LicenseAssignmentGuid right)
        {
            // The left Guid is wrapped, so the result is false only for a null right side or a
            // differing value.
            return Equals(new LicenseAssignmentGuid(left), right);
        }

        /// <summary>
        /// operator != overload
        /// </summary>
        /// <param name="left">Another Guid</param>
        /// <param name="right">A LicenseAssignmentGuid</param>
        public static bool operator !=(System.Guid left, LicenseAssignmentGuid right)
        {
            return !Equals(new LicenseAssignmentGuid(left), right);
        }
        #endregion
    }
}
