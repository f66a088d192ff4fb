/*
 * A typed identifier that wraps a Guid held by the base EntityGuid, with equality defined only by
 * that Guid value. Implicit conversions from string, Guid and nullable Guid let raw values be
 * passed where this type is expected. Every == and != operator routes through Object.Equals, which
 * handles nulls and then calls the overridden Equals below, so all comparisons share one path.
 */
using System;
using System.Diagnostics;
using Galdalin.CommonLibrary.Infrastructure;

namespace Galdalin.TrialBalance.Infrastructure
{
    public class AlternateWorkpaperGuid : EntityGuid, IEquatable<AlternateWorkpaperGuid>
    {
        [DebuggerNonUserCode]
        public AlternateWorkpaperGuid() : base(string.Empty)
        {
        }

        [DebuggerNonUserCode]
        public AlternateWorkpaperGuid(string guidAsString)
            : base(guidAsString)
        {
        }

        [DebuggerNonUserCode]
        public AlternateWorkpaperGuid(Guid guidAsGuid)
            : base(guidAsGuid)
        {
        }

        public bool Equals(AlternateWorkpaperGuid other)
        {
            // The cast selects this class's operator ==, which calls Object.Equals(null, other).
            // That is true only when other is also null, so it does not call back into this
            // method.
            if ((AlternateWorkpaperGuid)null == other)
            {
                return false;
            }

            return Guid == other.Guid;
        }

        [DebuggerNonUserCode]
        public static implicit operator AlternateWorkpaperGuid(string guidAsString)
        {
            return new AlternateWorkpaperGuid(guidAsString);
        }

        [DebuggerNonUserCode]
        public static implicit operator AlternateWorkpaperGuid(Guid guidAsGuid)
        {
            return new AlternateWorkpaperGuid(guidAsGuid);
        }

        [DebuggerNonUserCode]
        public static implicit operator AlternateWorkpaperGuid(Guid? guidAsGuid)
        {
            if (null == guidAsGuid)
            {
                return new AlternateWorkpaperGuid();
            }

            return new AlternateWorkpaperGuid(guidAsGuid.Value);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // A boxed Guid is compared directly with the wrapped value, so Equals(object) accepts
            // a raw Guid as well as a wrapper.
            if (obj is Guid)
            {
                return Guid == ((Guid)obj);
            }

            // Any other type, such as a FileRoomGuid with the same value, becomes null here and
            // Equals then returns false.
            AlternateWorkpaperGuid guidAsGuid = obj as AlternateWorkpaperGuid;
            return Equals(guidAsGuid);
        }

        public override int GetHashCode()
        {
            // Mixing in the type name gives a different hash from a FileRoomGuid with the same
            // Guid.
            return typeof(AlternateWorkpaperGuid).FullName.GetHashCode() ^ Guid.GetHashCode();
        }

        public static bool operator == (AlternateWorkpaperGuid left, AlternateWorkpaperGuid right)
        {
            // Object.Equals returns true when both sides are null, false when only one is, and
            // otherwise calls the overridden Equals.
            return Object.Equals(left, right);
        }

        public static bool operator != (AlternateWorkpaperGuid left, AlternateWorkpaperGuid right)
        {
            return !Object.Equals(left, right);
        }

        public static bool operator == (AlternateWorkpaperGuid left, Guid right)
        {
            // Wrapping the raw Guid lets this comparison reuse the wrapper-to-wrapper path. A null
            // left side gives false.
            return Object.Equals(left, new AlternateWorkpaperGuid(right));
        }

        public static bool operator != (AlternateWorkpaperGuid left, Guid right)
        {
            return !Object.Equals(left, new AlternateWorkpaperGuid(right));
        }

        public static bool operator == (Guid left, AlternateWorkpaperGuid right)
        {
            return Object.Equals(new AlternateWorkpaperGuid(left), right);
        }

        public static bool operator != (Guid left, AlternateWorkpaperGuid right)
        {
            return !Object.Equals(new AlternateWorkpaperGuid(left), right);
        }
    }
}
