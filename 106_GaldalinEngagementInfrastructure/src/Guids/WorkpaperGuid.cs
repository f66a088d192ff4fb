using System;
using Galdalin.CommonLibrary.Infrastructure;

namespace Galdalin.Engagement.Infrastructure.Guids
{
    /// <summary>
    /// A strongly typed Guid based type for workpapers.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    public class WorkpaperGuid : EntityGuid, System.IEquatable<WorkpaperGuid>
    {
        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the System.Guid structure by using the value represented by the specified string.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public WorkpaperGuid(System.String guidAsString)
            : base(guidAsString)
        { }

        /// <summary>
        /// Initializes a new instance of the System.Guid structure by using the value represented by the specified System.Guid.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public WorkpaperGuid(System.Guid guidAsGuid)
            : base(guidAsGuid)
        { }

        /// <summary>
        /// Initializes a new instance of the System.Guid structure by using empty value to support mocking of EngagementEntity objects.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public WorkpaperGuid()
            :base(string.Empty)
        { }
        #endregion
        #region Equality members
        /// <summary>
        /// Equality is by wrapped Guid value only; null is never equal.
        /// </summary>
        public bool Equals(WorkpaperGuid other)
        {
            return null != other && Guid == other.Guid;
        }

        /// <summary>
        /// A null or malformed string throws here, so an invalid id fails at the assignment.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator WorkpaperGuid(string guidAsString)
        {
            return new WorkpaperGuid(guidAsString);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator WorkpaperGuid(Guid guidAsGuid)
        {
            return new WorkpaperGuid(guidAsGuid);
        }

        /// <summary>
        /// A WorkpaperGuid equals a boxed System.Guid of the same value, but never a different
        /// EntityGuid type.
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
            return Equals(obj as WorkpaperGuid);
        }
        public override int GetHashCode()
        {
            // Equal values always give equal hashes; the type name separates workpaper ids from
            // other id types that share a Guid.
            return typeof(WorkpaperGuid).FullName.GetHashCode() ^ Guid.GetHashCode();
        }
        /// <summary>
        /// Through object.Equals, two nulls are equal, one null is unequal, and otherwise the typed
        /// Equals decides.
        /// </summary>
        public static bool operator ==(WorkpaperGuid left, WorkpaperGuid right)
        {
            return object.Equals(left, right);
        }
        public static bool operator !=(WorkpaperGuid left, WorkpaperGuid right)
        {
            return !(object.Equals(left, right));
        }
        public static bool operator ==(WorkpaperGuid left, System.Guid right)
        {
            return object.Equals(left, new WorkpaperGuid(right));
        }
        public static bool operator !=(WorkpaperGuid left, System.Guid right)
        {
            return !(object.Equals(left, new WorkpaperGuid(right)));
        }
        /// <summary>
        /// The left Guid is wrapped first so the result matches right.Equals for a non-null right.
        /// </summary>
        public static bool operator ==(System.Guid left, WorkpaperGuid right)
        {
            return object.Equals(new WorkpaperGuid(left), right);
        }
        public static bool operator !=(System.Guid left, WorkpaperGuid right)
        {
            return !(object.Equals(new WorkpaperGuid(left), right));
        }
        #endregion
    }
}
