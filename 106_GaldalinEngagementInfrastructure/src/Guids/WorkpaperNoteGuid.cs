/*
 * Types a workpaper note's identifier as a Guid wrapper with value equality, so notes are compared
 * by the Guid they hold rather than by reference. Instances come from a string or a Guid. Each
 * equality operator and override ends in Equals(WorkpaperNoteGuid) or a direct Guid comparison.
 */
using System;
using System.Diagnostics;
using Galdalin.CommonLibrary.Infrastructure;

namespace Galdalin.Engagement.Infrastructure.Guids
{
	[DebuggerNonUserCodeAttribute]
	public class WorkpaperNoteGuid : EntityGuid, IEquatable<WorkpaperNoteGuid>
	{

		#region CONSTRUCTORS

		[DebuggerNonUserCodeAttribute]
		public WorkpaperNoteGuid(string guidAsString) : base(guidAsString) { }

		[DebuggerNonUserCodeAttribute]
		public WorkpaperNoteGuid(Guid guidAsGuid) : base(guidAsGuid) { }

		#endregion CONSTRUCTORS


		#region IEquatable<T> Members

		public bool Equals(WorkpaperNoteGuid other)
		{
			return null != (object)other && this.Guid == other.Guid;
		}

		#endregion IEquatable<T> Members


		#region IMPLICIT CONVERSIONS

		/// <summary>
		/// A string assigned where a WorkpaperNoteGuid is expected converts through this operator,
		/// so any error from the base string constructor surfaces at the assignment.
		/// </summary>
		[DebuggerNonUserCodeAttribute]
		public static implicit operator WorkpaperNoteGuid(string guidAsString) =>
			new WorkpaperNoteGuid(guidAsString);

		[DebuggerNonUserCodeAttribute]
		public static implicit operator WorkpaperNoteGuid(Guid guidAsGuid) =>
			new WorkpaperNoteGuid(guidAsGuid);

		#endregion IMPLICIT CONVERSIONS


		#region Object Overrides

		public override bool Equals(object obj)
		{
			if (null == obj) return false;
			if (typeof(Guid) == obj.GetType())
				return this.Guid == (Guid)obj;
			var tmp = obj as WorkpaperNoteGuid;

			return Equals(tmp);
		}

		/// <summary>
		/// The hash combines this type's full name with the Guid hash through XOR, so two equal
		/// instances, which share the same Guid, always hash alike.
		/// </summary>
		public override int GetHashCode() =>
			typeof(WorkpaperNoteGuid).FullName.GetHashCode() ^ this.Guid.GetHashCode();

		#endregion Object Overrides


		#region Override the Equality and Inequality Operators

		/// <summary>
		/// Two null operands are equal here, because object.Equals treats identical references,
		/// including two nulls, as equal.
		/// </summary>
		public static bool operator ==(WorkpaperNoteGuid left, WorkpaperNoteGuid right) =>
			Equals(left, right);

		public static bool operator !=(WorkpaperNoteGuid left, WorkpaperNoteGuid right) =>
			!Equals(left, right);

		public static bool operator ==(WorkpaperNoteGuid left, Guid right) =>
			Equals(left, new WorkpaperNoteGuid(right));

		public static bool operator !=(WorkpaperNoteGuid left, Guid right) =>
			!Equals(left, new WorkpaperNoteGuid(right));

		public static bool operator ==(Guid left, WorkpaperNoteGuid right) =>
			Equals(new WorkpaperNoteGuid(left), right);

		public static bool operator !=(Guid left, WorkpaperNoteGuid right) =>
			!Equals(new WorkpaperNoteGuid(left), right);

		#endregion Override the Equality and Inequality Operators
	}
}
