using System;

namespace Galdalin.TrialBalance.Infrastructure
{
    /// <summary>
    /// Represent the globally unique identifier (GUID) for a Firm Entity.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    public class FirmGuid : CommonLibrary.Infrastructure.EntityGuid, IEquatable<FirmGuid>
    {
        /// <summary>
        /// Constructor.
        /// This constructor, given a valid identification, lets obtain the corresponding Firm Guid.
        /// </summary>
        /// <param name="guidAsString">GUID in string format.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public FirmGuid(string guidAsString) : base(guidAsString) { }


        /// <summary>
        /// Constructor.
        /// This constructor, given a valid identification, lets obtain the corresponding Firm Guid.
        /// </summary>
        /// <param name="guidAsGuid">GUID in Guid format.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public FirmGuid(Guid guidAsGuid) : base(guidAsGuid) { }


        /// <summary>
        /// Equals method.
        /// Determines whether the specified Firm Guids objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="other">Firm Guid to compare with the current Firm Guid.</param>
        /// <returns>true if the specified Firm Guid objects are equal; otherwise, false.</returns>
        public bool Equals(FirmGuid other)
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
        /// Converts a GUID in string format in a Firm Guid.
        /// </summary>
        /// <param name="guidAsString">GUID in string format.</param>
        /// <returns>The corresponding Firm GUID.</returns>
        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator FirmGuid(string guidAsString)
        {
            // Lets a GUID string stand wherever a FirmGuid is expected. Parsing is left to the
            // base constructor.
            return new FirmGuid(guidAsString);
        }


        /// <summary>
        /// Implicit operator.
        /// Converts a GUID in Guid format in a Firm Guid.
        /// </summary>
        /// <param name="guidAsGuid">GUID in Guid format.</param>
        /// <returns>The corresponding Firm Guid.</returns>
        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator FirmGuid(Guid guidAsGuid)
        {
            // Lets a raw Guid convert without a cast.
            return new FirmGuid(guidAsGuid);
        }


        /// <summary>
        /// Equals method.
        /// Determines whether the specified Firm Guids objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="obj">Object to compare with the current Firm Guid.</param>
        /// <returns>true if the specified Firm Guid objects are equal; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Accepts either a raw Guid or a FirmGuid. A boxed Guid with the same value compares
            // equal.
            bool result;
            // A Guid is a struct, so it must be tested with "is" before the "as" conversion below.
            if ((null == obj)) result = false;
            else if (obj is Guid) result = Guid == (Guid)obj;
            else
            {
                // Any other type, including BinderGuid or ClientGuid holding the same value,
                // becomes null here and compares unequal.
                FirmGuid other = obj as FirmGuid;
                result = Equals(other);
            }
            return result;
        }


        /// <summary>
        /// GetHashCode method.
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current Firm Guid.</returns>
        public override int GetHashCode()
        {
            // The type name keeps the hash of a FirmGuid apart from other identifier kinds holding
            // the same value.
            return typeof(FirmGuid).FullName.GetHashCode() ^ Guid.GetHashCode();
        }
        
        
        /// <summary>
        /// Equals operator ==.
        /// Determines whether the specified Firm Guids objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Firm Guid to compare.</param>
        /// <param name="right">Second Firm Guid to compare.</param>
        /// <returns>true if the specified Firm Guid objects are equal, otherwise, false.</returns>
        public static bool operator ==(FirmGuid left, FirmGuid right)
        {
            // Uses the static object.Equals so null operands are handled without calling this
            // operator again.
            return Equals(left, right);
        }


        /// <summary>
        /// Not equal operator !=.
        /// Determines whether the specified Firm Guids objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Firm Guid to compare.</param>
        /// <param name="right">Second Firm Guid to compare.</param>
        /// <returns>true if the specified Firm Guid objects are not equal, otherwise, false.</returns>
        public static bool operator !=(FirmGuid left, FirmGuid right)
        {
            // Defined as the exact negation of ==.
            return !Equals(left, right);
        }


        /// <summary>
        /// Equals operator ==.
        /// Determines whether the specified Guid objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Firm Guid to compare.</param>
        /// <param name="right">Second Guid to compare.</param>
        /// <returns>true if the specified Firm Guid objects are equal, otherwise, false.</returns>
        public static bool operator ==(FirmGuid left, Guid right)
        {
            // Wraps the Guid so the comparison goes through the same Equals path. A null left
            // operand gives false.
            return Equals(left, new FirmGuid(right));
        }


        /// <summary>
        /// Not equal operator !=.
        /// Determines whether the specified Guid objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Firm Guid to compare.</param>
        /// <param name="right">Second Guid to compare.</param>
        /// <returns>true if the specified Firm Guid objects are not equal, otherwise, false.</returns>
        public static bool operator !=(FirmGuid left, Guid right)
        {
            // Negation of the matching == overload for a Guid on the right.
            return !Equals(left, new FirmGuid(right));
        }


        /// <summary>
        /// Equals operator ==.
        /// Determines whether the specified Guid objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Guid to compare.</param>
        /// <param name="right">Second Firm Guid to compare.</param>
        /// <returns>true if the specified Guid objects are equal, otherwise, false.</returns>
        public static bool operator ==(Guid left, FirmGuid right)
        {
            // Mirror of the overload above, so the result does not depend on operand order.
            return Equals(new FirmGuid(left), right);
        }


        /// <summary>
        /// Not equal operator !=.
        /// Determines whether the specified Guid objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Guid to compare.</param>
        /// <param name="right">Second Firm Guid to compare.</param>
        /// <returns>true if the specified Guid objects are not equal, otherwise, false.</returns>
        public static bool operator !=(Guid left, FirmGuid right)
        {
            // Negation of the matching == overload for a Guid on the left.
            return !Equals(new FirmGuid(left), right);
        }
    }
}
