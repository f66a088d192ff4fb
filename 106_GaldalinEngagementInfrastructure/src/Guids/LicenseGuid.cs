namespace Galdalin.Engagement.Infrastructure.Guids
{
    #region Using Directives

    using System.Diagnostics;
    using Galdalin.CommonLibrary.Infrastructure;

    #endregion

    /// <summary>
    /// GUID wrapper class for LicenseGuid
    /// </summary>
    [DebuggerNonUserCode]
    public class LicenseGuid : EntityGuid, System.IEquatable<LicenseGuid>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new Instance of the LicenseGuid class.
        /// </summary>
        /// <param name="guidAsString">The string representation for a Guid</param>
        [DebuggerNonUserCode]
        public LicenseGuid(string guidAsString)
            : base(guidAsString)
        {
        }

        /// <summary>
        /// Initializes a new Instance of the LicenseGuid class.
        /// </summary>
        /// <param name="guidAsGuid">A Guid</param>
        [DebuggerNonUserCode]
        public LicenseGuid(System.Guid guidAsGuid)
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
        public bool Equals(LicenseGuid other)
        {
            // Value equality: false for null, otherwise true exactly when both hold the same Guid.
            return ((null != other) && (Guid == other.Guid));
        }
        #endregion

        #region operator overloads

        /// <summary>
        /// implicit conversion from a string
        /// </summary>
        /// <param name="guidAsString">The string representation for a Guid</param>
        [DebuggerNonUserCode]
        public static implicit operator LicenseGuid(string guidAsString)
        {
            // Implicit conversion from a string. Invalid text fails inside the base constructor
            // when the conversion happens.
            return new LicenseGuid(guidAsString);
        }

        /// <summary>
        /// implicit conversion from a Guid
        /// </summary>
        /// <param name="guidAsGuid">A Guid</param>
        [DebuggerNonUserCode]
        public static implicit operator LicenseGuid(System.Guid guidAsGuid)
        {
            // Implicit conversion that lets raw Guid values flow into LicenseGuid parameters.
            return new LicenseGuid(guidAsGuid);
        }
        #endregion

        #region overrides

        public override bool Equals(object obj)
        {
            if (null == obj)
            {
                return false;
            }

            // A boxed plain Guid is compared by value, so the wrapper can equal an unwrapped Guid.
            if (obj is System.Guid)
            {
                return Guid == ((System.Guid)obj);
            }

            // Other types, including different wrappers with the same value, yield null and
            // therefore false.
            var other = obj as LicenseGuid;
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // The type name is XORed in so that distinct wrapper types with one value do not
            // normally share a hash.
            return typeof(LicenseGuid).FullName.GetHashCode() ^ Guid.GetHashCode();
        }

        /// <summary>
        /// operator == overload
        /// </summary>
        /// <param name="left">A LicenseGuid</param>
        /// <param name="right">A LicenseGuid</param>
        public static bool operator ==(LicenseGuid left, LicenseGuid right)
        {
            // This is the static object.Equals: both null gives true, one null gives false,
            // otherwise the override decides. Avoid == here, since it would recurse.
            return Equals(left, right);
        }

        /// <summary>
        /// operator != overload
        /// </summary>
        /// <param name="left">A LicenseGuid</param>
        /// <param name="right">A LicenseGuid</param>
        public static bool operator !=(LicenseGuid left, LicenseGuid right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// operator == overload
        /// </summary>
        /// <param name="left">A LicenseGuid</param>
        /// <param name="right">Another Guid</param>
        public static bool operator ==(LicenseGuid left, System.Guid right)
        {
            // The raw Guid is wrapped before comparing. A null LicenseGuid is never equal to a
            // Guid.
            return Equals(left, new LicenseGuid(right));
        }

        /// <summary>
        /// operator != overload
        /// </summary>
        /// <param name="left">A LicenseGuid</param>
        /// <param name="right">Another Guid</param>
        public static bool operator !=(LicenseGuid left, System.Guid right)
        {
            return !Equals(left, new LicenseGuid(right));
        }

        /// <summary>
        /// operator == overload
        /// </summary>
        /// <param name="left">Another Guid</param>
        /// <param name="right">A LicenseGuid</param>
        public static bool operator ==(System.Guid left, LicenseGuid right)
        {
            // Mirror of the overload above, with the operands swapped. A null right side gives
            // false.
            return Equals(new LicenseGuid(left), right);
        }

        /// <summary>
        /// operator != overload
        /// </summary>
        /// <param name="left">Another Guid</param>
        /// <param name="right">A LicenseGuid</param>
        public static bool operator !=(System.Guid left, LicenseGuid right)
        {
            return !Equals(new LicenseGuid(left), right);
        }
        #endregion
    }
}
