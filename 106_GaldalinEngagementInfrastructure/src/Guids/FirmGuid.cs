/*
 * Wraps a Guid as a firm identifier, so firm ids are a type of their own while still comparing by
 * value. Strings and Guids convert into it implicitly. Every equality path ends in either the
 * Equals(object) override or Equals(FirmGuid), and the hash mixes the type name with the Guid's
 * hash.
 */
using System;
using System.Diagnostics;
using Galdalin.CommonLibrary.Infrastructure;

namespace Galdalin.Engagement.Infrastructure.Guids
{
	[DebuggerNonUserCodeAttribute]
	public class FirmGuid : EntityGuid, IEquatable<FirmGuid>
	{

		#region CONSTRUCTORS

		[DebuggerNonUserCodeAttribute]
		public FirmGuid(string guidAsString) : base(guidAsString) { }

		[DebuggerNonUserCodeAttribute]
		public FirmGuid(Guid guidAsGuid) : base(guidAsGuid) { }

		#endregion CONSTRUCTORS


		#region IEquatable<T> Members

		public bool Equals(FirmGuid other)
		{
			// Casting to object makes this a plain reference null test instead of a call to the
			// overloaded != operator below.
			return null != (object)other && this.Guid == other.Guid;
		}

		#endregion IEquatable<T> Members


		#region IMPLICIT CONVERSIONS

		[DebuggerNonUserCodeAttribute]
		public static implicit operator FirmGuid(string guidAsString) =>
			new FirmGuid(guidAsString);

		[DebuggerNonUserCodeAttribute]
		public static implicit operator FirmGuid(Guid guidAsGuid) =>
			new FirmGuid(guidAsGuid);

		#endregion IMPLICIT CONVERSIONS


		#region Object Overrides

		public override bool Equals(object obj)
		{
			if (null == obj) return false;
			if (typeof(Guid) == obj.GetType())
				return this.Guid == (Guid)obj;
			// Any other type, including a different EntityGuid wrapper that holds the same value,
			// becomes null here and so compares unequal.
			var tmp = obj as FirmGuid;

			return Equals(tmp);
		}

		public override int GetHashCode() =>
			typeof(FirmGuid).FullName.GetHashCode() ^ this.Guid.GetHashCode();

		#endregion Object Overrides


		#region Override the Equality and Inequality Operators

		/// <summary>
		/// The two-argument Equals is object.Equals, which returns true for two nulls and false for
		/// one null, and otherwise calls the Equals(object) override.
		/// </summary>
		public static bool operator ==(FirmGuid left, FirmGuid right) =>
			Equals(left, right);

		public static bool operator !=(FirmGuid left, FirmGuid right) =>
			!Equals(left, right);

		public static bool operator ==(FirmGuid left, Guid right) =>
			Equals(left, new FirmGuid(right));

		public static bool operator !=(FirmGuid left, Guid right) =>
			!Equals(left, new FirmGuid(right));

		public static bool operator ==(Guid left, FirmGuid right) =>
			Equals(new FirmGuid(left), right);

		public static bool operator !=(Guid left, FirmGuid right) =>
			!Equals(new FirmGuid(left), right);

		#endregion Override the Equality and Inequality Operators
	}
}
