using System;

namespace Galdalin.Engagement.Infrastructure.Guids
{
    // Summary:
    //     A strongly typed Guid based type for files within their respective rooms.
    [System.Diagnostics.DebuggerNonUserCode]
    public class FileRoomGuid : Galdalin.CommonLibrary.Infrastructure.EntityGuid, System.IEquatable<FileRoomGuid>
    {
        #region Public Constructors

        // Summary:
        //     Initializes a new instance of the System.Guid structure by using the value
        //     represented by the specified string.
        //
        // Parameters:
        //   guidAsString:
        //     A string that contains a GUID.
        //
        // Exceptions:
        //   System.ArgumentNullException:
        //     guidAsString is null.
        //
        //   System.FormatException:
        //     guidAsString does not contain a GUID in a valid format.
        [System.Diagnostics.DebuggerNonUserCode]
        public FileRoomGuid(System.String guidAsString)
            : base(guidAsString)
        { }

        // Summary:
        //     Initializes a new instance of the System.Guid structure by using the value
        //     represented by the specified System.Guid.
        //
        // Parameters:
        //   guidAsGuid:
        //     A System.Guid.
        [System.Diagnostics.DebuggerNonUserCode]
        public FileRoomGuid(System.Guid guidAsGuid)
            : base(guidAsGuid)
        { }
        #endregion
        #region Equality members
        /// <summary>
        /// Two instances are equal when they wrap the same Guid; a null argument is never equal.
        /// </summary>
        public bool Equals(FileRoomGuid other)
        {
            return null != other && Guid == other.Guid;
        }

        /// <summary>
        /// Throws ArgumentNullException for null text and FormatException for malformed text, at
        /// the point of conversion.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator FileRoomGuid(string guidAsString)
        {
            return new FileRoomGuid(guidAsString);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator FileRoomGuid(Guid guidAsGuid)
        {
            return new FileRoomGuid(guidAsGuid);
        }

        /// <summary>
        /// A boxed System.Guid compares by value, so a FileRoomGuid equals the raw Guid it wraps;
        /// any other type, including another EntityGuid subclass, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is Guid)
            {
                return Guid == (Guid)obj;
            }
            return Equals(obj as FileRoomGuid);
        }
        public override int GetHashCode()
        {
            // The type name is mixed into the hash so that ids of different entity kinds holding
            // the same Guid tend to fall in different buckets; equal instances still always hash
            // alike.
            return typeof(FileRoomGuid).FullName.GetHashCode() ^ Guid.GetHashCode();
        }
        /// <summary>
        /// object.Equals handles nulls first, so two null references compare equal and a single
        /// null compares unequal without throwing.
        /// </summary>
        public static bool operator ==(FileRoomGuid left, FileRoomGuid right)
        {
            return object.Equals(left, right);
        }
        public static bool operator !=(FileRoomGuid left, FileRoomGuid right)
        {
            return !(object.Equals(left, right));
        }
        /// <summary>
        /// The raw Guid is wrapped first so the comparison goes through the same Equals path as two
        /// typed ids.
        /// </summary>
        public static bool operator ==(FileRoomGuid left, System.Guid right)
        {
            return object.Equals(left, new FileRoomGuid(right));
        }
        public static bool operator !=(FileRoomGuid left, System.Guid right)
        {
            return !(object.Equals(left, new FileRoomGuid(right)));
        }
        public static bool operator ==(System.Guid left, FileRoomGuid right)
        {
            return object.Equals(new FileRoomGuid(left), right);
        }
        public static bool operator !=(System.Guid left, FileRoomGuid right)
        {
            return !(object.Equals(new FileRoomGuid(left), right));
        }
        #endregion
    }
}
