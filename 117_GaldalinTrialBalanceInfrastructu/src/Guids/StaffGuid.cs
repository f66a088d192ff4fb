/*
 * Wraps an entity Guid as a staff identifier that is compared by value. Two instances are equal
 * when their Guid values match, and an instance also equals a boxed Guid of that value. Strings
 * and Guids convert implicitly, and the operators go through object.Equals, which handles nulls
 * first.
 */
using System;
using System.Diagnostics;

namespace Galdalin.TrialBalance.Infrastructure.Guids
{
    [DebuggerNonUserCode]
    public class StaffGuid : CommonLibrary.Infrastructure.EntityGuid, IEquatable<StaffGuid>
    {
        [DebuggerNonUserCode]
        public StaffGuid(string guidAsString)
            : base(guidAsString)
        {
        }

        [DebuggerNonUserCode]
        public StaffGuid(Guid guidAsGuid)
            : base(guidAsGuid)
        {
        }

        public bool Equals(StaffGuid other)
        {
            return (null != other) && (Guid == other.Guid);
        }

        [DebuggerNonUserCode]
        public static implicit operator StaffGuid(string guidAsString)
        {
            return new StaffGuid(guidAsString);
        }

        [DebuggerNonUserCode]
        public static implicit operator StaffGuid(Guid guidAsGuid)
        {
            return new StaffGuid(guidAsGuid);
        }

        public override bool Equals(object obj)
        {
            if (null == obj)
                return false;

            // A boxed Guid is compared directly with the wrapped value instead of being wrapped
            // first.
            if (obj is Guid)
                return Guid == (Guid)obj;

            var other = obj as StaffGuid;
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // XORs the type name's hash with the Guid's hash. Equal StaffGuids share a Guid, so
            // their hashes match.
            return typeof(StaffGuid).FullName.GetHashCode() ^ Guid.GetHashCode();
        }

        public static bool operator ==(StaffGuid left, StaffGuid right)
        {
            // object.Equals returns true for two nulls or the same reference and false when only
            // one side is null. Otherwise it calls the Equals override above.
            return Equals(left, right);
        }

        public static bool operator !=(StaffGuid left, StaffGuid right)
        {
            return !Equals(left, right);
        }

        public static bool operator ==(StaffGuid left, Guid right)
        {
            return Equals(left, new StaffGuid(right));
        }

        public static bool operator !=(StaffGuid left, Guid right)
        {
            return !Equals(left, new StaffGuid(right));
        }

        public static bool operator ==(Guid left, StaffGuid right)
        {
            return Equals(new StaffGuid(left), right);
        }

        public static bool operator !=(Guid left, StaffGuid right)
        {
            return !Equals(new StaffGuid(left), right);
        }
    }
}
