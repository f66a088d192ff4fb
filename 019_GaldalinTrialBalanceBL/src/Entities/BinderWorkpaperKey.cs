/*
 * Pairs a binder guid with a workpaper guid as a value-style key. Two keys are equal when both
 * guids are equal, and the hash combines both guids, so equal keys hash alike in dictionaries and
 * sets.
 */
using System;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class BinderWorkpaperKey : IEquatable<BinderWorkpaperKey>
    {
        /// <summary>
        /// Leaves both guids unset, and only code inside this class can call it.
        /// </summary>
        BinderWorkpaperKey()
        {
        }

        public BinderWorkpaperKey(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            BinderGuid = binderGuid;
            WorkpaperGuid = workpaperGuid;
        }

        public BinderGuid BinderGuid { get; private set; }

        public WorkpaperGuid WorkpaperGuid { get; private set; }

        public bool Equals(BinderWorkpaperKey other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return BinderGuid.Equals(other.BinderGuid) && WorkpaperGuid.Equals(other.WorkpaperGuid);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so an instance of a derived type never equals a
            // base instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((BinderWorkpaperKey)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying the first hash before the XOR makes the order of the two hashes
                // matter, and unchecked lets the product wrap on overflow instead of throwing.
                return (BinderGuid.GetHashCode() * 397) ^ WorkpaperGuid.GetHashCode();
            }
        }

        public static bool operator ==(BinderWorkpaperKey left, BinderWorkpaperKey right)
        {
            // The static Equals gives true when both sides are null and false when only one is;
            // otherwise it calls the overridden Equals.
            return Equals(left, right);
        }

        public static bool operator !=(BinderWorkpaperKey left, BinderWorkpaperKey right)
        {
            return !Equals(left, right);
        }
    }
}
