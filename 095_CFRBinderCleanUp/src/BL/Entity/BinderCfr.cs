/*
 * Represents one binder as held in one CFR, with flags for in-transit state, inconsistent LFR/CFR,
 * duplicates on the same server, and locality. Identity and ordering use only the pair Bid and
 * CfrGuid: Equals, GetHashCode, CompareTo and the operators all look at these two values alone. As
 * a result, the same binder held in two CFRs counts as two distinct entries.
 */
using System;

namespace CFRBinderCleanUp.BL.Entity
{
    public sealed class BinderCfr : IEquatable<BinderCfr>, IComparable<BinderCfr>
    {
        /// <summary>
        /// All problem flags start false.
        /// </summary>
        public BinderCfr()
        {
            InIntransitState = false;
            HasInconsistentLfrCfr = false;
            HasDuplicatesOnSameServer = false;
            IsLocal = false;
        }
        public Guid Bid { get; set; }
        public Guid CfrGuid { get; set; }
        public string Name { get; set; }
        public string BinderIndex { get; set; }
        public bool InIntransitState { get; set; }
        public bool HasInconsistentLfrCfr { get; set; }
        public bool HasDuplicatesOnSameServer { get; set; }
        public Server RecordHostingServer { get; set; }
        public bool IsLocal { get; set; }

        public bool Equals(BinderCfr other)
        {
            if (other is null)
            {
                return false;
            }
            //Check whether the compared object reference is the same.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Name, index and flags are ignored; two instances with the same Bid and CfrGuid are
            // equal.
            return Bid.Equals(other.Bid) && CfrGuid.Equals(other.CfrGuid);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires an exact type match; since the class is sealed, this rejects only objects
            // of other types.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((BinderCfr)obj);
        }

        public override int GetHashCode()
        {
            // Multiplying by the prime 397 before the XOR keeps swapped Bid and CfrGuid values
            // from producing the same hash.
            return (Bid.GetHashCode() * 397) ^ CfrGuid.GetHashCode();
        }

        /// <summary>
        /// Orders by Bid first and then by CfrGuid; a null other sorts before this instance.
        /// </summary>
        public int CompareTo(BinderCfr other)
        {
            if (ReferenceEquals(this, other))
            {
                return 0;
            }

            if (other is null)
            {
                return 1;
            }

            var bidComparison = Bid.CompareTo(other.Bid);
            if (bidComparison != 0)
            {
                return bidComparison;
            }

            return CfrGuid.CompareTo(other.CfrGuid);
        }

        public static bool operator >(BinderCfr left, BinderCfr right)
        {
            return Compare(left, right) > 0;
        }


        public static bool operator <(BinderCfr left, BinderCfr right)
        {
            return Compare(left, right) < 0;
        }

        /// <summary>
        /// Compares the Bid and CfrGuid values rather than references, so for two non-null
        /// instances == agrees with Equals.
        /// </summary>
        public static bool operator ==(BinderCfr left, BinderCfr right)
        {
            return Compare(left, right) == 0;
        }
        public static bool operator !=(BinderCfr left, BinderCfr right)
        {
            return Compare(left, right) != 0;
        }
        private static int Compare(BinderCfr left, BinderCfr right)
        {
            int comparison = left.Bid.CompareTo(right.Bid);

            if (comparison == 0)
            {
                return left.CfrGuid.CompareTo(right.CfrGuid);
            }

            return comparison;
        }
    }
}
