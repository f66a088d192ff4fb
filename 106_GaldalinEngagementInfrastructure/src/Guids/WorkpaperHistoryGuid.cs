/*
 * Represents a workpaper history entry's identifier as a typed wrapper over a Guid, so a history
 * id can't be passed where another entity's id is expected. Values arrive through the constructors
 * or the implicit conversions from string and Guid. Comparisons against raw Guids and against
 * other instances all end in a comparison of the Guid property inherited from EntityGuid.
 */
using System;
using System.Diagnostics;
using Galdalin.CommonLibrary.Infrastructure;

namespace Galdalin.Engagement.Infrastructure.Guids
{
	[DebuggerNonUserCodeAttribute]
	public class WorkpaperHistoryGuid : EntityGuid, IEquatable<WorkpaperHistoryGuid>
	{

		#region CONSTRUCTORS

		[DebuggerNonUserCodeAttribute]
		public WorkpaperHistoryGuid(string guidAsString) : base(guidAsString) { }

		[DebuggerNonUserCodeAttribute]
		public WorkpaperHistoryGuid(Guid guidAsGuid) : base(guidAsGuid) { }

		#endregion CONSTRUCTORS


		#region IEquatable<T> Members

		public bool Equals(WorkpaperHistoryGuid other)
		{
			return null != (object)other && this.Guid == other.Guid;
		}

		#endregion IEquatable<T> Members


		#region IMPLICIT CONVERSIONS

		[DebuggerNonUserCodeAttribute]
		public static implicit operator WorkpaperHistoryGuid(string guidAsString) =>
			new WorkpaperHistoryGuid(guidAsString);

		[DebuggerNonUserCodeAttribute]
		public static implicit operator WorkpaperHistoryGuid(Guid guidAsGuid) =>
			new WorkpaperHistoryGuid(guidAsGuid);

		#endregion IMPLICIT CONVERSIONS


		#region Object Overrides

		public override bool Equals(object obj)
		{
			if (null == obj) return false;
			if (typeof(Guid) == obj.GetType())
				return this.Guid == (Guid)obj;
			var tmp = obj as WorkpaperHistoryGuid;

			return Equals(tmp);
		}

		public override int GetHashCode() =>
			typeof(WorkpaperHistoryGuid).FullName.GetHashCode() ^ this.Guid.GetHashCode();

		#endregion Object Overrides


		#region Override the Equality and Inequality Operators

		public static bool operator ==(WorkpaperHistoryGuid left, WorkpaperHistoryGuid right) =>
			Equals(left, right);

		public static bool operator !=(WorkpaperHistoryGuid left, WorkpaperHistoryGuid right) =>
			!Equals(left, right);

		/// <summary>
		/// The raw Guid is wrapped in a new instance, so this comparison takes the same path as
		/// comparing two wrappers; a null left side gives false because object.Equals sees one
		/// null.
		/// </summary>
		public static bool operator ==(WorkpaperHistoryGuid left, Guid right) =>
			Equals(left, new WorkpaperHistoryGuid(right));

		public static bool operator !=(WorkpaperHistoryGuid left, Guid right) =>
			!Equals(left, new WorkpaperHistoryGuid(right));

		public static bool operator ==(Guid left, WorkpaperHistoryGuid right) =>
			Equals(new WorkpaperHistoryGuid(left), right);

		/// <summary>
		/// Defined as the negation of the matching == operator, so the pair can't disagree; a null
		/// right side compares as not equal to any Guid.
		/// </summary>
		public static bool operator !=(Guid left, WorkpaperHistoryGuid right) =>
			!Equals(new WorkpaperHistoryGuid(left), right);

		#endregion Override the Equality and Inequality Operators
	}
}
