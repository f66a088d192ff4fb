/*
 * A Guid-backed identifier base class that normalizes its input and keeps both a Guid and a braced
 * string form. Unparseable text becomes Guid.Empty instead of failing. Implicit conversions, the
 * equality operators, Equals and GetHashCode all compare only the Guid value, so a null reference
 * is handled without throwing.
 */
using System;

namespace Galdalin.CommonLibrary.Infrastructure
{
    public abstract class EntityGuid
    {
        protected readonly Guid GuidAsGuid;
        protected readonly string GuidAsString;
        /// <summary>
        /// TryParse fails on null or malformed text, and the value then falls back to Guid.Empty,
        /// which IsValid reports as false.
        /// </summary>
        protected EntityGuid(string guidAsString)
        {
            try
            {
                if (!Guid.TryParse(guidAsString, out GuidAsGuid))
                {
                    GuidAsGuid = Guid.Empty;
                }
                // The "B" format wraps lowercase hex in braces, so input "AABB…" with or without
                // braces is stored as "{aabb…}" and matches values built from a Guid.
                GuidAsString = GuidAsGuid.ToString("B");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        protected EntityGuid(Guid guidAsGuid)
        {
            try
            {
                GuidAsGuid = guidAsGuid;
                GuidAsString = GuidAsGuid.ToString("B");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Valid means only non-empty; the format was already settled in the constructor.
        /// </summary>
        public bool IsValid { get { try { return !IsEmptyGuid; } catch (Exception ex) { throw; } } }

        public bool IsEmptyGuid { get { try { return GuidAsGuid == Guid.Empty; } catch (Exception ex) { throw; } } }
        public Guid Guid { [System.Diagnostics.DebuggerNonUserCode]get { try { return GuidAsGuid; } catch (Exception ex) { throw; } } }

        /// <summary>
        /// A null reference converts to the empty Guid's braced text rather than to null.
        /// </summary>
        public static implicit operator string(EntityGuid entityGuid)
        {
            try
            {
                if (null == entityGuid)
                    return Guid.Empty.ToString("B");
                return entityGuid.GuidAsString;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static implicit operator Guid(EntityGuid entityGuid)
        {
            try
            {
                if (null == entityGuid)
                    return Guid.Empty;
                return entityGuid.GuidAsGuid;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static bool operator ==(EntityGuid x, EntityGuid y)
        {
            try
            {
                // The object casts avoid calling this operator recursively. Two nulls are equal,
                // and one null against a non-null is unequal.
                var xNull = (object)x == null;
                var yNull = (object)y == null;

                if (xNull || yNull)
                    return xNull && yNull;
                // Only the Guid is compared, so instances of different subclasses with the same
                // value are equal.
                return x.Guid == y.Guid;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static bool operator !=(EntityGuid x, EntityGuid y)
        {
            try
            {
                return !(x == y);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bool Equals(EntityGuid other)
        {
            try
            {
                // This goes through the overloaded operator, which handles the null case without
                // dereferencing.
                if (other == null)
                    return false;

                return other.Guid == Guid;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public override bool Equals(Object obj)
        {
            try
            {
                if (obj == null)
                    return false;

                // A boxed Guid is compared by value, so entity.Equals(someGuid) can be true.
                if (obj is Guid)
                    return (Guid == (Guid)obj);

                // Any other type becomes null here and ends up as false.
                var other = obj as EntityGuid;
                return Equals(other);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public override int GetHashCode()
        {
            try
            {
                // Hashing the same Guid used for equality keeps equal instances in the same hash
                // bucket.
                return Guid.GetHashCode();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public override string ToString()
        {
            try
            {
                return GuidAsString;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static bool IsNullOrEmtpy(EntityGuid guid)
        {
            try
            {
                // This is true for a null reference and for an instance holding Guid.Empty.
                return null == guid || guid.IsEmptyGuid;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
