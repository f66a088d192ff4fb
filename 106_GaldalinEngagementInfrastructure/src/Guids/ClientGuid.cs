/*
 * Wraps a Guid as a client identifier, built or implicitly converted from a string or a Guid and
 * stored by the base EntityGuid. Equality is by Guid value, against another ClientGuid or a raw
 * Guid only. Anything else is unequal, such as a BinderGuid holding the same value.
 */
using System;

namespace Galdalin.Engagement.Infrastructure.Guids
{
    public class ClientGuid : CommonLibrary.Infrastructure.EntityGuid, IEquatable<ClientGuid>
    {
        #region Construction and Initiailzation
        public ClientGuid(string guidAsString) : base(guidAsString)
        {
        }
        public ClientGuid(Guid guidAsGuid) : base(guidAsGuid)
        {
        }


        #endregion

        #region Equatable
        public bool Equals(ClientGuid other)
        {
            // A null argument gives false rather than throwing.
            return null != other && this.Guid == other.Guid;
        }

        /// <summary>
        /// The string goes straight to the base constructor, which decides how it is read.
        /// </summary>
        public static implicit operator ClientGuid(string guidAsString)
        {
            return new ClientGuid(guidAsString);
        }

        public static implicit operator ClientGuid(Guid guidAsGuid)
        {
            return new ClientGuid(guidAsGuid);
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

            var other = obj as ClientGuid;
            return Equals(other);
        }

        public override int GetHashCode()
        {
            return this.GetType().FullName.GetHashCode() ^ this.Guid.GetHashCode();
        }
        public static bool operator ==(ClientGuid left, ClientGuid right)
        {
            // object.Equals returns true for two nulls and false for one null. Otherwise it calls
            // the virtual Equals(object), without re-entering this operator.
            return object.Equals(left, right);
        }

        public static bool operator !=(ClientGuid left, ClientGuid right)
        {
            return !object.Equals(left, right);
        }

        public static bool operator ==(ClientGuid left, Guid right)
        {
            return object.Equals(left, new ClientGuid(right));
        }

        public static bool operator !=(ClientGuid left, Guid right)
        {
            return !object.Equals(left, new ClientGuid(right));
        }

        public static bool operator ==(Guid left, ClientGuid right)
        {
            // The left Guid is wrapped first, so a null right side compares as unequal.
            return object.Equals(new ClientGuid(left), right);
        }

        public static bool operator !=(Guid left, ClientGuid right)
        {
            return !object.Equals(new ClientGuid(left), right);
        }
        #endregion

    }
}
