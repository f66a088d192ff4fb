/*
 * A typed identifier that wraps a Guid held by the base EntityGuid, with equality defined only by
 * that Guid value. Implicit conversions from string and Guid let raw values be passed where this
 * type is expected. The == and != operators route through Object.Equals, which handles nulls
 * before calling the overridden Equals.
 */
using System;
using System.Diagnostics;
using Galdalin.CommonLibrary.Infrastructure;

namespace Galdalin.TrialBalance.Infrastructure
{
    /// <summary>
    /// At class level this attribute makes the debugger step over every member, not only the
    /// constructors and conversions that also carry it.
    /// </summary>
    [DebuggerNonUserCode]
    public class FileRoomGuid : EntityGuid, IEquatable<FileRoomGuid>
    {
        [DebuggerNonUserCode]
        public FileRoomGuid(string guidAsString)
            : base(guidAsString)
        {
        }

        [DebuggerNonUserCode]
        public FileRoomGuid(Guid guidAsGuid)
            : base(guidAsGuid)
        {
        }

        public bool Equals(FileRoomGuid other)
        {
            // The cast selects this class's operator ==, which is true only when other is also
            // null, so this method is not re-entered.
            if ((FileRoomGuid)null == other)
            {
                return false;
            }

            return Guid == other.Guid;
        }

        [DebuggerNonUserCode]
        public static implicit operator FileRoomGuid(string guidAsString)
        {
            return new FileRoomGuid(guidAsString);
        }

        [DebuggerNonUserCode]
        public static implicit operator FileRoomGuid(Guid guidAsGuid)
        {
            return new FileRoomGuid(guidAsGuid);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // A boxed Guid is compared directly with the wrapped value.
            if (obj is Guid)
            {
                return Guid == ((Guid)obj);
            }

            // Objects of other types, including an AlternateWorkpaperGuid with the same Guid,
            // become null here and compare unequal.
            FileRoomGuid guidAsGuid = obj as FileRoomGuid;
            return Equals(guidAsGuid);
        }

        public override int GetHashCode()
        {
            // The type name is mixed into the hash so it differs from other EntityGuid types
            // holding the same Guid.
            return typeof(FileRoomGuid).FullName.GetHashCode() ^ Guid.GetHashCode();
        }

        public static bool operator == (FileRoomGuid left, FileRoomGuid right)
        {
            return Object.Equals(left, right);
        }

        public static bool operator != (FileRoomGuid left, FileRoomGuid right)
        {
            return !Object.Equals(left, right);
        }

        public static bool operator == (FileRoomGuid left, Guid right)
        {
            // Wrapping the raw Guid reuses the wrapper-to-wrapper path. A null left side gives
            // false.
            return Object.Equals(left, new FileRoomGuid(right));
        }

        public static bool operator != (FileRoomGuid left, Guid right)
        {
            return !Object.Equals(left, new FileRoomGuid(right));
        }

        public static bool operator == (Guid left, FileRoomGuid right)
        {
            return Object.Equals(new FileRoomGuid(left), right);
        }

        public static bool operator != (Guid left, FileRoomGuid right)
        {
            return !Object.Equals(new FileRoomGuid(left), right);
        }
    }
}
