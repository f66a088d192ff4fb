/*
 * Gives staff identifiers their own type over a Guid, built from a string or a Guid and compared
 * by the wrapped Guid value. Every operator routes through object.Equals into the Equals(object)
 * override, which accepts either a boxed Guid or another StaffGuid.
 */
using System;
using System.Diagnostics;
using Galdalin.CommonLibrary.Infrastructure;

namespace Galdalin.Engagement.Infrastructure.Guids
{
	/// <summary>
	/// DebuggerNonUserCode makes the debugger step over these members instead of into them.
	/// </summary>
	[DebuggerNonUserCodeAttribute]
	public class StaffGuid : EntityGuid, IEquatable<StaffGuid>
	{

		#region CONSTRUCTORS

		[DebuggerNonUserCodeAttribute]
		public StaffGuid(string guidAsString) : base(guidAsString) { }

		[DebuggerNonUserCodeAttribute]
		public StaffGuid(Guid guidAsGuid) : base(guidAsGuid) { }

		#endregion CONSTRUCTORS


		#region IEquatable<T> Members

		public bool Equals(StaffGuid other)
		{
			return null != (object)other && this.Guid == other.Guid;
		}

		#endregion IEquatable<T> Members


		#region IMPLICIT CONVERSIONS

		[DebuggerNonUserCodeAttribute]
		public static implicit operator StaffGuid(string guidAsString) =>
			new StaffGuid(guidAsString);

		[DebuggerNonUserCodeAttribute]
		public static implicit operator StaffGuid(Guid guidAsGuid) =>
			new StaffGuid(guidAsGuid);

		#endregion IMPLICIT CONVERSIONS


		#region Object Overrides

		public override bool Equals(object obj)
		{
			if (null == obj) return false;
			// The exact Guid type check compares a boxed Guid directly against the wrapped value,
			// without wrapping it first.
			if (typeof(Guid) == obj.GetType())
				return this.Guid == (Guid)obj;
			var tmp = obj as StaffGuid;

			return Equals(tmp);
		}

		/// <summary>
		/// Example: a StaffGuid and a FirmGuid over the same Guid differ in the type-name half of
		/// the XOR, so they usually land in different hash buckets.
		/// </summary>
		public override int GetHashCode() =>
			typeof(StaffGuid).FullName.GetHashCode() ^ this.Guid.GetHashCode();

		#endregion Object Overrides


		#region Override the Equality and Inequality Operators

		public static bool operator ==(StaffGuid left, StaffGuid right) =>
			Equals(left, right);

		public static bool operator !=(StaffGuid left, StaffGuid right) =>
			!Equals(left, right);

		public static bool operator ==(StaffGuid left, Guid right) =>
			Equals(left, new StaffGuid(right));

		public static bool operator !=(StaffGuid left, Guid right) =>
			!Equals(left, new StaffGuid(right));

		public static bool operator ==(Guid left, StaffGuid right) =>
			Equals(new StaffGuid(left), right);

		public static bool operator !=(Guid left, StaffGuid right) =>
			!Equals(new StaffGuid(left), right);

		#endregion Override the Equality and Inequality Operators
	}
}
