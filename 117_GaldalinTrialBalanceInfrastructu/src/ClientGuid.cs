using System;

namespace Galdalin.TrialBalance.Infrastructure
{
    /// <summary>
    /// Represent the globally unique identifier (GUID) for a Client Entity.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    public class ClientGuid : CommonLibrary.Infrastructure.EntityGuid, IEquatable<ClientGuid>
    {
        /// <summary>
        /// Constructor.
        /// This constructor, given a valid identification, lets obtain the corresponding Client Guid.
        /// </summary>
        /// <param name="guidAsString">GUID in string format.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public ClientGuid(string guidAsString) : base(guidAsString) { }


        /// <summary>
        /// Constructor.
        /// This constructor, given a valid identification, lets obtain the corresponding Client Guid.
        /// </summary>
        /// <param name="guidAsGuid">GUID in Guid format.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public ClientGuid(Guid guidAsGuid) : base(guidAsGuid) { }


        /// <summary>
        /// Equals method.
        /// Determines whether the specified Client Guids objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="other">Client Guid to compare with the current Client Guid.</param>
        /// <returns>true if the specified Client Guid objects are equal; otherwise, false.</returns>
        public bool Equals(ClientGuid other)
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
        /// Converts a GUID in string format in a Client Guid.
        /// </summary>
        /// <param name="guidAsString">GUID in string format.</param>
        /// <returns>The corresponding Client GUID.</returns>
        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator ClientGuid(string guidAsString)
        {
            // Lets a GUID string stand wherever a ClientGuid is expected. Parsing and the handling
            // of bad strings are left to the base constructor.
            return new ClientGuid(guidAsString);
        }


        /// <summary>
        /// Implicit operator.
        /// Converts a GUID in Guid format in a Client Guid.
        /// </summary>
        /// <param name="guidAsGuid">GUID in Guid format.</param>
        /// <returns>The corresponding Client Guid.</returns>
        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator ClientGuid(Guid guidAsGuid)
        {
            // Lets a raw Guid convert without a cast.
            return new ClientGuid(guidAsGuid);
        }


        /// <summary>
        /// Equals method.
        /// Determines whether the specified Client Guids objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="obj">Object to compare with the current Client Guid.</param>
        /// <returns>true if the specified Client Guid objects are equal; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Accepts either a raw Guid or a ClientGuid. A boxed Guid with the same value compares
            // equal.
            bool result;
            // A Guid is a struct, so it must be tested with "is" before the "as" conversion below.
            if ((null == obj)) result = false;
            else if (obj is Guid) result = Guid == (Guid)obj;
            else
            {
                // Any other type, including BinderGuid or FirmGuid holding the same value, becomes
                // null here and compares unequal.
                ClientGuid other = obj as ClientGuid;
                result = Equals(other);
            }
            return result;
        }


        /// <summary>
        /// GetHashCode method.
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current Client Guid.</returns>
        public override int GetHashCode()
        {
            // The type name keeps the hash of a ClientGuid apart from other identifier kinds
            // holding the same value.
            return typeof(ClientGuid).FullName.GetHashCode() ^ Guid.GetHashCode();
        }
        
        
        /// <summary>
        /// Equals operator ==.
        /// Determines whether the specified Client Guids objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Client Guid to compare.</param>
        /// <param name="right">Second Client Guid to compare.</param>
        /// <returns>true if the specified Client Guid objects are equal, otherwise, false.</returns>
        public static bool operator ==(ClientGuid left, ClientGuid right)
        {
            // Uses the static object.Equals so null operands are handled without calling this
            // operator again.
            return Equals(left, right);
        }


        /// <summary>
        /// Not equal operator !=.
        /// Determines whether the specified Client Guids objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Client Guid to compare.</param>
        /// <param name="right">Second Client Guid to compare.</param>
        /// <returns>true if the specified Client Guid objects are not equal, otherwise, false.</returns>
        public static bool operator !=(ClientGuid left, ClientGuid right)
        {
            // Defined as the exact negation of ==.
            return !Equals(left, right);
        }


        /// <summary>
        /// Equals operator ==.
        /// Determines whether the specified Guid objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Client Guid to compare.</param>
        /// <param name="right">Second Guid to compare.</param>
        /// <returns>true if the specified Client Guid objects are equal, otherwise, false.</returns>
        public static bool operator ==(ClientGuid left, Guid right)
        {
            // Wraps the Guid so the comparison goes through the same Equals path. A null left
            // operand gives false.
            return Equals(left, new ClientGuid(right));
        }


        /// <summary>
        /// Not equal operator !=.
        /// Determines whether the specified Guid objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Client Guid to compare.</param>
        /// <param name="right">Second Guid to compare.</param>
        /// <returns>true if the specified Client Guid objects are not equal, otherwise, false.</returns>
        public static bool operator !=(ClientGuid left, Guid right)
        {
            // Negation of the matching == overload for a Guid on the right.
            return !Equals(left, new ClientGuid(right));
        }


        /// <summary>
        /// Equals operator ==.
        /// Determines whether the specified Guid objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Guid to compare.</param>
        /// <param name="right">Second Client Guid to compare.</param>
        /// <returns>true if the specified Guid objects are equal, otherwise, false.</returns>
        public static bool operator ==(Guid left, ClientGuid right)
        {
            // Mirror of the overload above, so the result does not depend on operand order.
            return Equals(new ClientGuid(left), right);
        }


        /// <summary>
        /// Not equal operator !=.
        /// Determines whether the specified Guid objects are equal, that is to say they are the same reference or contain the same global unique identifier.
        /// </summary>
        /// <param name="left">First Guid to compare.</param>
        /// <param name="right">Second Client Guid to compare.</param>
        /// <returns>true if the specified Guid objects are not equal, otherwise, false.</returns>
        public static bool operator !=(Guid left, ClientGuid right)
        {
            // Negation of the matching == overload for a Guid on the left.
            return !Equals(new ClientGuid(left), right);
        }
    }
}
