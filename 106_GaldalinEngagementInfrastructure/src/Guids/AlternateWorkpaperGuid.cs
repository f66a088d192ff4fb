/*
 * Wraps a Guid as its own identifier type for alternate workpapers. It can be built from a string,
 * a Guid or a nullable Guid, and the base EntityGuid holds the value, which is read back through
 * its Guid property. Equality compares only that Guid value. Another instance of this type or a
 * raw Guid can match. Any other type is unequal, even a different identifier wrapper over the same
 * value. Every operator routes through object.Equals into Equals(object).
 */
using System;

namespace Galdalin.Engagement.Infrastructure.Guids
{
    public class AlternateWorkpaperGuid : CommonLibrary.Infrastructure.EntityGuid, IEquatable<AlternateWorkpaperGuid>
    {
        #region Construction and Initiailzation
        /// <summary>
        /// Passes String.Empty to the base constructor; the Guid? conversion below uses this
        /// constructor when the nullable has no value.
        /// </summary>
        public AlternateWorkpaperGuid()
            : base(String.Empty)
        {

        }
        
        public AlternateWorkpaperGuid(string guidAsString) : base(guidAsString)
        {
        }
        public AlternateWorkpaperGuid(Guid guidAsGuid) : base(guidAsGuid)
        {
        }


        #endregion

        #region Equatable
        public bool Equals(AlternateWorkpaperGuid other)
        {
            return null != other && this.Guid == other.Guid;
        }

        public static implicit operator AlternateWorkpaperGuid(string guidAsString)
        {
            return new AlternateWorkpaperGuid(guidAsString);
        }

        public static implicit operator AlternateWorkpaperGuid(Guid guidAsGuid)
        {
            return new AlternateWorkpaperGuid(guidAsGuid);
        }

        /// <summary>
        /// A Guid? with no value still yields an instance, built by the parameterless constructor,
        /// rather than a null reference.
        /// </summary>
        public static implicit operator AlternateWorkpaperGuid(Guid? guidAsGuid)
        {
            return guidAsGuid.HasValue
                ? new AlternateWorkpaperGuid(guidAsGuid.Value)
                : new AlternateWorkpaperGuid();
        }


        public override bool Equals(object obj)
        {
            if (null == obj)
            {
                return false;
            }

            // A boxed raw Guid is compared directly, so wrapper.Equals(someGuid) is true when the
            // values match.
            if (obj is Guid)
            {
                return this.Guid == (Guid)obj;
            }

            var other = obj as AlternateWorkpaperGuid;
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // Mixing in the type's full name means equal values in different identifier types
            // usually hash differently.
            return this.GetType().FullName.GetHashCode() ^ this.Guid.GetHashCode();
        }
        public static bool operator ==(AlternateWorkpaperGuid left, AlternateWorkpaperGuid right)
        {
            // object.Equals returns true for two nulls and false for one null, and it does not
            // re-enter this overloaded operator.
            return object.Equals(left, right);
        }

        public static bool operator !=(AlternateWorkpaperGuid left, AlternateWorkpaperGuid right)
        {
            return !object.Equals(left, right);
        }

        public static bool operator ==(AlternateWorkpaperGuid left, Guid right)
        {
            return object.Equals(left, new AlternateWorkpaperGuid(right));
        }

        public static bool operator !=(AlternateWorkpaperGuid left, Guid right)
        {
            return !object.Equals(left, new AlternateWorkpaperGuid(right));
        }

        public static bool operator ==(Guid left, AlternateWorkpaperGuid right)
        {
            return object.Equals(new AlternateWorkpaperGuid(left), right);
        }

        public static bool operator !=(Guid left, AlternateWorkpaperGuid right)
        {
            return !object.Equals(new AlternateWorkpaperGuid(left), right);
        }
        #endregion

    }
}
