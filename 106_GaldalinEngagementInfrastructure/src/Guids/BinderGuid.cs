/*
 * Wraps a Guid as a binder identifier, built or implicitly converted from a string or a Guid, with
 * the value kept by the base EntityGuid. Two BinderGuids are equal when their Guid values match,
 * and a raw Guid can match directly. Other types never match.
 */
using System;

namespace Galdalin.Engagement.Infrastructure.Guids
{
    public class BinderGuid : CommonLibrary.Infrastructure.EntityGuid, IEquatable<BinderGuid>
    {
        #region Construction and Initiailzation
        public BinderGuid(string guidAsString) : base(guidAsString)
        {
        }
        public BinderGuid(Guid guidAsGuid) : base(guidAsGuid)
        {
        }


        #endregion

        #region Equatable
        public bool Equals(BinderGuid other)
        {
            return null != other && this.Guid == other.Guid;
        }

        public static implicit operator BinderGuid(string guidAsString)
        {
            return new BinderGuid(guidAsString);
        }

        public static implicit operator BinderGuid(Guid guidAsGuid)
        {
            return new BinderGuid(guidAsGuid);
        }


        public override bool Equals(object obj)
        {
            if (null == obj)
            {
                return false;
            }

            if (obj is Guid)
            {
                return this.Guid == (Guid)obj;
            }

            var other = obj as BinderGuid;
            // The as cast gives null for any object that is not a BinderGuid, and
            // Equals(BinderGuid) turns that null into false.
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // XORs the hash of the type's full name with the Guid hash. For example, a BinderGuid
            // and a ClientGuid over the same value normally get different codes.
            return this.GetType().FullName.GetHashCode() ^ this.Guid.GetHashCode();
        }
        public static bool operator ==(BinderGuid left, BinderGuid right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(BinderGuid left, BinderGuid right)
        {
            return !object.Equals(left, right);
        }

        public static bool operator ==(BinderGuid left, Guid right)
        {
            // The Guid is wrapped in a new BinderGuid, so the comparison takes the same Equals
            // path as two wrappers.
            return object.Equals(left, new BinderGuid(right));
        }

        public static bool operator !=(BinderGuid left, Guid right)
        {
            return !object.Equals(left, new BinderGuid(right));
        }

        public static bool operator ==(Guid left, BinderGuid right)
        {
            return object.Equals(new BinderGuid(left), right);
        }

        public static bool operator !=(Guid left, BinderGuid right)
        {
            return !object.Equals(new BinderGuid(left), right);
        }
        #endregion

    }
}
