using System;

namespace Galdalin.TrialBalance.Infrastructure
{
    /// <summary>
    /// Represent the globally unique identifier (GUID) for a Binder Entity.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    public class BinderGuid : CommonLibrary.Infrastructure.EntityGuid, IEquatable<BinderGuid>
    {
        /// <summary>
        /// Constructor.
        /// This constructor, given a valid identification, lets obtain the corresponding Binder Guid.
        /// </summary>
        /// <param name="guidAsString">GUID in string format.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public BinderGuid(string guidAsString) : base(guidAsString) { }


        /// <summary>
        /// Constructor.
        /// This constructor, given a valid identification, lets obtain the corresponding Binder Guid.
        /// </summary>
        /// <param name="guidAsGuid">GUID in Guid format.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public BinderGuid(Guid guidAsGuid) : base(guidAsGuid) { }


        /// <summary>
        /// Equals method.
        /// Determines whether the specified Binder Guid objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="other">Binder Guid to compare with the current Binder Guid.</param>
        /// <returns>true if the specified Binder Guid objects are equal; otherwise, false.</returns>
        public bool Equals(BinderGuid other)
        {
            // Used by both Equals overloads and, through object.Equals, by every == and !=
            // operator.
            bool result;
            // A null argument always compares unequal here. Two nulls are matched as equal by the
            // static object.Equals before this method is reached.
            if ((null == other)) result = false;
            else
                result = Guid == other.Guid;
            return result;
        }


        /// <summary>
        /// Implicit operator.
        /// Converts a GUID in string format in a Binder Guid.
        /// </summary>
        /// <param name="guidAsString">GUID in string format.</param>
        /// <returns>The corresponding Binder GUID.</returns>
        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator BinderGuid(string guidAsString)
        {
            // Lets a GUID string stand wherever a BinderGuid is expected. Parsing and the handling
            // of bad strings are left to the base constructor.
            return new BinderGuid(guidAsString);
        }


        /// <summary>
        /// Implicit operator.
        /// Converts a GUID in Guid format in a Binder Guid.
        /// </summary>
        /// <param name="guidAsGuid">GUID in Guid format.</param>
        /// <returns>The corresponding Binder Guid.</returns>
        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator BinderGuid(Guid guidAsGuid)
        {
            // Lets a raw Guid convert without a cast, which the Guid comparison operators below
            // rely on.
            return new BinderGuid(guidAsGuid);
        }


        /// <summary>
        /// Equals method.
        /// Determines whether the specified Binder Guids objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="obj">Object to compare with the current Binder Guid.</param>
        /// <returns>true if the specified Binder Guid objects are equal; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Accepts either a raw Guid or a BinderGuid. A boxed Guid with the same value compares
            // equal.
            bool result;
            // A Guid is a struct, so it must be tested with "is" before the "as" conversion below,
            // which only works for reference types.
            if ((null == obj)) result = false;
            else if (obj is Guid) result = Guid == (Guid)obj;
            else
            {
                // Any other type, including ClientGuid or FirmGuid holding the same value, becomes
                // null here and compares unequal.
                BinderGuid other = obj as BinderGuid;
                result = Equals(other);
            }
            return result;
        }


        /// <summary>
        /// GetHashCode method.
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current Binder Guid.</returns>
        public override int GetHashCode()
        {
            // Mixing in the type name makes a BinderGuid and a ClientGuid with the same value hash
            // differently. The hash also differs from the hash of the raw Guid alone.
            return typeof(BinderGuid).FullName.GetHashCode() ^ Guid.GetHashCode();
        }
        
        
        /// <summary>
        /// Equals operator ==.
        /// Determines whether the specified Binder Guids objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Binder Guid to compare.</param>
        /// <param name="right">Second Binder Guid to compare.</param>
        /// <returns>true if the specified Binder Guid objects are equal, otherwise, false.</returns>
        public static bool operator ==(BinderGuid left, BinderGuid right)
        {
            // Uses the static object.Equals: true when both are null, false when only one is null,
            // otherwise the virtual Equals. Using == on the operands here would call this operator
            // again.
            return Equals(left, right);
        }


        /// <summary>
        /// Not equal operator !=.
        /// Determines whether the specified Binder Guids objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Binder Guid to compare.</param>
        /// <param name="right">Second Binder Guid to compare.</param>
        /// <returns>true if the specified Binder Guid objects are not equal, otherwise, false.</returns>
        public static bool operator !=(BinderGuid left, BinderGuid right)
        {
            // Defined as the exact negation of ==, so the two operators never disagree.
            return !Equals(left, right);
        }


        /// <summary>
        /// Equals operator ==.
        /// Determines whether the specified Guid objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Binder Guid to compare.</param>
        /// <param name="right">Second Guid to compare.</param>
        /// <returns>true if the specified Binder Guid objects are equal, otherwise, false.</returns>
        public static bool operator ==(BinderGuid left, Guid right)
        {
            // Wraps the Guid so the comparison goes through the same Equals path. A null left
            // operand gives false.
            return Equals(left, new BinderGuid(right));
        }


        /// <summary>
        /// Not equal operator !=.
        /// Determines whether the specified Guid objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Binder Guid to compare.</param>
        /// <param name="right">Second Guid to compare.</param>
        /// <returns>true if the specified Binder Guid objects are not equal, otherwise, false.</returns>
        public static bool operator !=(BinderGuid left, Guid right)
        {
            // Negation of the matching == overload for a Guid on the right.
            return !Equals(left, new BinderGuid(right));
        }


        /// <summary>
        /// Equals operator ==.
        /// Determines whether the specified Guid objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Guid to compare.</param>
        /// <param name="right">Second Binder Guid to compare.</param>
        /// <returns>true if the specified Guid objects are equal, otherwise, false.</returns>
        public static bool operator ==(Guid left, BinderGuid right)
        {
            // Mirror of the overload above, so a comparison gives the same result whichever side
            // the Guid is on.
            return Equals(new BinderGuid(left), right);
        }


        /// <summary>
        /// Not equal operator !=.
        /// Determines whether the specified Guid objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Guid to compare.</param>
        /// <param name="right">Second Binder Guid to compare.</param>
        /// <returns>true if the specified Guid objects are not equal, otherwise, false.</returns>
        public static bool operator !=(Guid left, BinderGuid right)
        {
            // Negation of the matching == overload for a Guid on the left.
            return !Equals(new BinderGuid(left), right);
        }
    }
}
