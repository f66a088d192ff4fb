namespace Galdalin.Engagement.Infrastructure.Guids
{
    #region Using Directives

    using System.Diagnostics;
    using Galdalin.CommonLibrary.Infrastructure;

    #endregion

    /// <summary>
    /// GUID wrapper class for OfficeServerGuid
    /// </summary>
    [DebuggerNonUserCode]
    public class OfficeServerGuid : EntityGuid, System.IEquatable<OfficeServerGuid>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new Instance of the OfficeServerGuid class.
        /// </summary>
        /// <param name="guidAsString">The string representation for a Guid</param>
        [DebuggerNonUserCode]
        public OfficeServerGuid(string guidAsString)
            : base(guidAsString)
        {
        }

        /// <summary>
        /// Initializes a new Instance of the OfficeServerGuid class.
        /// </summary>
        /// <param name="guidAsGuid">A Guid</param>
        [DebuggerNonUserCode]
        public OfficeServerGuid(System.Guid guidAsGuid)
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
        public bool Equals(OfficeServerGuid other)
        {
            // A null argument is unequal. Otherwise the comparison is by wrapped value only.
            return ((null != other) && (Guid == other.Guid));
        }
        #endregion

        #region operator overloads

        /// <summary>
        /// implicit conversion from a string
        /// </summary>
        /// <param name="guidAsString">The string representation for a Guid</param>
        [DebuggerNonUserCode]
        public static implicit operator OfficeServerGuid(string guidAsString)
        {
            // Implicit string conversion. Malformed input fails in the base constructor at the
            // point of conversion.
            return new OfficeServerGuid(guidAsString);
        }

        /// <summary>
        /// implicit conversion from a Guid
        /// </summary>
        /// <param name="guidAsGuid">A Guid</param>
        [DebuggerNonUserCode]
        public static implicit operator OfficeServerGuid(System.Guid guidAsGuid)
        {
            // Implicit conversion allowing a raw Guid wherever an OfficeServerGuid is required.
            return new OfficeServerGuid(guidAsGuid);
        }
        #endregion

        #region overrides

        public override bool Equals(object obj)
        {
            if (null == obj)
            {
                return false;
            }

            // A boxed Guid holding the same value is treated as equal to this wrapper.
            if (obj is System.Guid)
            {
                return Guid == ((System.Guid)obj);
            }

            // A non-matching type, such as another wrapper with the same value, becomes null and
            // compares unequal.
            var other = obj as OfficeServerGuid;
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // Mixing in the type name usually separates the hashes of different wrapper types that
            // share a value.
            return typeof(OfficeServerGuid).FullName.GetHashCode() ^ Guid.GetHashCode();
        }

        /// <summary>
        /// operator == overload
        /// </summary>
        /// <param name="left">A OfficeServerGuid</param>
        /// <param name="right">A OfficeServerGuid</param>
        public static bool operator ==(OfficeServerGuid left, OfficeServerGuid right)
        {
            // This is the static object.Equals, covering nulls before calling the override. Using
            // == instead would recurse into this operator.
            return Equals(left, right);
        }

        /// <summary>
        /// operator != overload
        /// </summary>
        /// <param name="left">A OfficeServerGuid</param>
        /// <param name="right">A OfficeServerGuid</param>
        public static bool operator !=(OfficeServerGuid left, OfficeServerGuid right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// operator == overload
        /// </summary>
        /// <param name="left">A OfficeServerGuid</param>
        /// <param name="right">Another Guid</param>
        public static bool operator ==(OfficeServerGuid left, System.Guid right)
        {
            // The Guid side is wrapped and therefore never null. Only a null left operand or a
            // different value gives false.
            return Equals(left, new OfficeServerGuid(right));
        }

        /// <summary>
        /// operator != overload
        /// </summary>
        /// <param name="left">A OfficeServerGuid</param>
        /// <param name="right">Another Guid</param>
        public static bool operator !=(OfficeServerGuid left, System.Guid right)
        {
            return !Equals(left, new OfficeServerGuid(right));
        }

        /// <summary>
        /// operator == overload
        /// </summary>
        /// <param name="left">Another Guid</param>
        /// <param name="right">A OfficeServerGuid</param>
        public static bool operator ==(System.Guid left, OfficeServerGuid right)
        {
            // Same as above with the operands reversed. A null right operand never equals a Guid.
            return Equals(new OfficeServerGuid(left), right);
        }

        /// <summary>
        /// operator != overload
        /// </summary>
        /// <param name="left">Another Guid</param>
        /// <param name="right">A OfficeServerGuid</param>
        public static bool operator !=(System.Guid left, OfficeServerGuid right)
        {
            return !Equals(new OfficeServerGuid(left), right);
        }
        #endregion
    }
}
