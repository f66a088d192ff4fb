/*
 * Wraps GUIDs in two separate typed identifiers, TrialBalanceGuid and WorkpaperGuid, plus list
 * types that build them from string arrays. Both classes work the same way: values of one class
 * compare by their Guid, a raw System.Guid also compares by value, and an instance of one class
 * never equals an instance of the other even when both hold the same Guid. Every == and !=
 * overload routes through object.Equals, which keeps null handling and the virtual Equals in one
 * place. Implicit conversions let a string or Guid be used wherever an identifier is expected.
 */
using System;

using System.Diagnostics;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Infrastructure
{
    /// <summary>
    /// Passes each string in the array to the factory lambda, giving one TrialBalanceGuid per
    /// entry.
    /// </summary>
    public class TrialBalanceGuidList : EntityGuidList<TrialBalanceGuid>
    {
        public TrialBalanceGuidList(string[] array) 
            : base(array, guid => new TrialBalanceGuid(guid))
        {
            // Intentionally left blank.
        }
    }

    [DebuggerNonUserCode]
    public class TrialBalanceGuid : EntityGuid, IEquatable<TrialBalanceGuid>
    {
        [DebuggerNonUserCode]
        public TrialBalanceGuid(string guidAsString)
            : base(guidAsString)
        {
			// Intentionally left blank.
        }

        [DebuggerNonUserCode]
        public TrialBalanceGuid(Guid guidAsGuid)
            : base(guidAsGuid)
        {
			// Intentionally left blank.
        }

		#region Conversion Operators

        #region Equality operators
        public bool Equals(TrialBalanceGuid other)
		{
            // Here other == null binds to the overloaded operator below; object.Equals checks
            // reference identity and nulls before calling Equals, so this does not recurse.
            return other == null ? false : Guid == other.Guid;
		}

        /// <summary>
        /// Implicit conversion of a string to the class
        /// </summary>
        /// <param name="guidAsString">Guid as string</param>
        /// <returns>TrialBalanceGuid object</returns>
        [DebuggerNonUserCode]
        public static implicit operator TrialBalanceGuid(string guidAsString)
        {
            // Parsing of the text is left to the EntityGuid string constructor.
            return new TrialBalanceGuid(guidAsString);
        }

        [DebuggerNonUserCode]
        public static implicit operator TrialBalanceGuid(Guid guidAsGuid)
        {
            return new TrialBalanceGuid(guidAsGuid);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // A bare System.Guid is accepted, so a TrialBalanceGuid equals a plain Guid that holds
            // the same value.
            if (obj is System.Guid)
            {
                return Guid == (System.Guid)obj;
            }

            // Any other type, including a WorkpaperGuid with the same value, becomes null here,
            // and Equals then returns false.
            var other = obj as TrialBalanceGuid;
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // Mixing in the type name makes a TrialBalanceGuid and a WorkpaperGuid with the same
            // Guid hash differently in general, which matches their inequality.
            return typeof(TrialBalanceGuid).FullName.GetHashCode() ^ Guid.GetHashCode();
        }

        /// <summary>
        /// object.Equals gives true for two nulls, false when only one side is null, and otherwise
        /// calls the overridden Equals.
        /// </summary>
        public static bool operator ==(TrialBalanceGuid left, TrialBalanceGuid right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(TrialBalanceGuid left, TrialBalanceGuid right)
        {
            return !object.Equals(left, right);
        }

        /// <summary>
        /// The Guid side is wrapped in a new TrialBalanceGuid so the comparison takes the same
        /// typed Equals path; a null left operand gives false.
        /// </summary>
        public static bool operator ==(TrialBalanceGuid left, Guid right)
        {
            return object.Equals(left, new TrialBalanceGuid(right));
        }

        public static bool operator !=(TrialBalanceGuid left, Guid right)
        {
            return !object.Equals(left, new TrialBalanceGuid(right));
        }

        public static bool operator ==(Guid left, TrialBalanceGuid right)
        {
            return object.Equals(new TrialBalanceGuid(left), right);
        }

        public static bool operator !=(Guid left, TrialBalanceGuid right)
        {
            return !object.Equals(new TrialBalanceGuid(left), right);
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// Built the same way as TrialBalanceGuidList, producing WorkpaperGuid entries.
    /// </summary>
    public class WorkpaperGuidList : EntityGuidList<WorkpaperGuid>
    {
        public WorkpaperGuidList(string[] array)
            : base(array, guid => new WorkpaperGuid(guid))
        {
            // Intentionally left blank.
        }
    }

    [DebuggerNonUserCode]
    public class WorkpaperGuid : EntityGuid, IEquatable<WorkpaperGuid>
    {
        [DebuggerNonUserCode]
        public WorkpaperGuid(string guidAsString)
            : base(guidAsString)
        {
            // Intentionally left blank.
        }

        [DebuggerNonUserCode]
        public WorkpaperGuid(Guid guidAsGuid)
            : base(guidAsGuid)
        {
            // Intentionally left blank.
        }

        [DebuggerNonUserCode]
        public WorkpaperGuid()
            : base(String.Empty)
        {
        }

        #region Conversion Operators

        #region Equality operators
        public bool Equals(WorkpaperGuid other)
        {
            return other == null ? false : Guid == other.Guid;
        }

        /// <summary>
        /// Implicit conversion of a string to the class
        /// </summary>
        /// <param name="guidAsString">Guid as string</param>
        /// <returns>WorkpaperGuid object</returns>
        [DebuggerNonUserCode]
        public static implicit operator WorkpaperGuid(string guidAsString)
        {
            return new WorkpaperGuid(guidAsString);
        }

        [DebuggerNonUserCode]
        public static implicit operator WorkpaperGuid(Guid guidAsGuid)
        {
            return new WorkpaperGuid(guidAsGuid);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj is System.Guid)
            {
                return Guid == (System.Guid)obj;
            }

            // As in TrialBalanceGuid, a TrialBalanceGuid argument becomes null here, so the two
            // identifier kinds never compare equal.
            var other = obj as WorkpaperGuid;
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // Same hashing scheme as TrialBalanceGuid, keyed on this class's full name.
            return typeof(WorkpaperGuid).FullName.GetHashCode() ^ Guid.GetHashCode();
        }

        public static bool operator ==(WorkpaperGuid left, WorkpaperGuid right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(WorkpaperGuid left, WorkpaperGuid right)
        {
            return !object.Equals(left, right);
        }

        public static bool operator ==(WorkpaperGuid left, Guid right)
        {
            return object.Equals(left, new WorkpaperGuid(right));
        }

        public static bool operator !=(WorkpaperGuid left, Guid right)
        {
            return !object.Equals(left, new WorkpaperGuid(right));
        }

        /// <summary>
        /// Lets a raw Guid sit on the left; it is wrapped before comparing, and a null right
        /// operand gives false.
        /// </summary>
        public static bool operator ==(Guid left, WorkpaperGuid right)
        {
            return object.Equals(new WorkpaperGuid(left), right);
        }

        public static bool operator !=(Guid left, WorkpaperGuid right)
        {
            return !object.Equals(new WorkpaperGuid(left), right);
        }
        #endregion

        #endregion
    }
}
