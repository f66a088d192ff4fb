namespace Galdalin.Engagement.Infrastructure.Guids
{
	using System;
	using System.Diagnostics;
    using Galdalin.CommonLibrary.Infrastructure;

	/// <summary>
	/// Unique identifier for ClientContact. This class allows casting to and from a Guid as well as to and from a string.
	/// </summary>
	[DebuggerNonUserCode]
	public class ClientContactGuid : EntityGuid, IEquatable<ClientContactGuid>
	{
		/// <summary>Initializes a new instance of the <see cref="ClientContactGuid" /> class.</summary>
		/// <param name="guidAsString">The GUID value as a string.</param>
		[DebuggerNonUserCode]
		public ClientContactGuid(string guidAsString) :
			base(guidAsString)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="ClientContactGuid" /> class.</summary>
		/// <param name="guidAsGuid">The GUID value as a global unique identifier.</param>
		[DebuggerNonUserCode]
		public ClientContactGuid(Guid guidAsGuid) :
			base(guidAsGuid)
		{
		}

		/// <summary>Indicates whether this instance and the GUID passed to this method are equal.</summary>
		/// <param name="other">The GUID value to compare to.</param>
		/// <returns>
		///		<see langword="true" /> If the GUIDs are equal; otherwise, <see langword="false" />.
		/// </returns>
		public bool Equals(ClientContactGuid other)
		{
			// The cast sends this through operator ==, then object.Equals, which checks references
			// and null before any virtual call. So a null other returns false without recursing
			// back into this method.
			if ((ClientContactGuid) null == other)
				return false;

			// Identity depends only on the wrapped Guid, never on the instance.
			return this.Guid == other.Guid;
		}

		/// <summary>Implicit cast operator to cast GUIDs defined as strings to <see cref="ClientContactGuid" /></summary>
		/// <param name="guidAsString">String representation of GUID.</param>
		/// <returns>Guid instance.</returns>
		[DebuggerNonUserCode]
		public static implicit operator ClientContactGuid(string guidAsString)
		{
			// A string that EntityGuid cannot parse fails here, at the implicit conversion.
			return new ClientContactGuid(guidAsString);
		}

		/// <summary>Implicit cast operator to cast GUIDs defined as Guids to <see cref="ClientContactGuid" /></summary>
		/// <param name="guidAsGuid">The unique Global Unique Identifier value.</param>
		/// <returns>Guid instance.</returns>
		[DebuggerNonUserCode]
		public static implicit operator ClientContactGuid(Guid guidAsGuid)
		{
			return new ClientContactGuid(guidAsGuid);
		}

		/// <summary>Indicates whether this instance and the GUID passed to this method are equal.</summary>
		/// <param name="obj">The GUID value to compare to.</param>
		/// <returns>
		///		<see langword="true" /> If the GUIDs are equal; otherwise, <see langword="false" />.
		/// </returns>
		public override bool Equals(object obj)
		{
			// A null argument is never equal, even though operator == treats two nulls as equal.
			if (null == obj)
				return false;

			// A bare Guid with the same value counts as equal, so this id can be matched directly
			// against raw Guid values.
			if (obj is Guid)
				return this.Guid == (Guid) obj;

			// Any other type yields null through as, and the typed Equals returns false for it.
			ClientContactGuid other = obj as ClientContactGuid;

			return Equals(other);
		}

		/// <summary>Returns a hash code for the GUID.</summary>
		/// <returns>Hash code of the GUID.</returns>
		public override int GetHashCode()
		{
			// The type name is mixed in, so a ClientContactGuid and a ClientGroupGuid wrapping the
			// same Guid usually hash differently. Example: the same Guid value gives different
			// hashes for the two types.
			return typeof (ClientContactGuid).FullName.GetHashCode() ^ this.Guid.GetHashCode();
		}

		/// <summary>Indicates whether each of the two <see cref="ClientContactGuid" /> objects are equal.</summary>
		/// <param name="left">First GUID to compare.</param>
		/// <param name="right">Second GUID to compare.</param>
		/// <returns>
        ///		<see langword="true" /> If the GUIDs are equal; otherwise, <see langword="false" />.
        /// </returns>
		public static bool operator ==(ClientContactGuid left, ClientContactGuid right)
		{
			// object.Equals returns true for two nulls and false when only one side is null,
			// before it calls the virtual Equals.
			return Equals(left, right);
		}

		/// <summary>Indicates whether two GUIDs are not equal.</summary>
		/// <param name="left">First GUID to compare.</param>
		/// <param name="right">Second GUID to compare.</param>
		/// <returns>
		///		<see langword="true" /> If the GUIDs are equal; otherwise, <see langword="false" />.
		/// </returns>
		public static bool operator !=(ClientContactGuid left, ClientContactGuid right)
		{
			// Defined as the exact negation of ==, so the two operators cannot disagree.
			return !Equals(left, right);
		}

		/// <summary>Indicates whether the specified GUIDs are equal.</summary>
		/// <param name="left">First GUID to compare.</param>
		/// <param name="right">Second GUID to compare.</param>
		/// <returns>
		///		<see langword="true" /> If the GUIDs are equal; otherwise, <see langword="false" />.
		/// </returns>
		public static bool operator ==(ClientContactGuid left, Guid right)
		{
			// Wraps the Guid so the comparison runs through the same Equals path; a null left is
			// never equal.
			return Equals(left, new ClientContactGuid(right));
		}

		/// <summary>Indicates whether the specified GUIDs are not equal.</summary>
		/// <param name="left">First GUID to compare.</param>
		/// <param name="right">Second GUID to compare.</param>
		/// <returns>
		///		<see langword="true" /> If the GUIDs are equal; otherwise, <see langword="false" />.
		/// </returns>
		public static bool operator !=(ClientContactGuid left, Guid right)
		{
			// Kept as the negation of the matching == overload.
			return !Equals(left, new ClientContactGuid(right));
		}

		/// <summary>Indicates whether the two GUIDs passed in are equal.</summary>
		/// <param name="left">First Global Unique Identifier to compare.</param>
		/// <param name="right">Second Global Unique Identifier to compare.</param>
		/// <returns>
		///		<see langword="true" /> If the GUIDs are equal; otherwise, <see langword="false" />.
		/// </returns>
		public static bool operator ==(Guid left, ClientContactGuid right)
		{
			// Mirror of the overload above, so operand order does not change the result.
			return Equals(new ClientContactGuid(left), right);
		}

		/// <summary>Indicates whether the two GUIDs passed in are not equal.</summary>
		/// <param name="left">First Global Unique Identifier to compare.</param>
		/// <param name="right">Second Global Unique Identifier to compare.</param>
		/// <returns>
		///		<see langword="true" /> If the GUIDs are equal; otherwise, <see langword="false" />.
		/// </returns>
		public static bool operator !=(Guid left, ClientContactGuid right)
		{
			// Kept as the negation of the matching == overload.
			return !Equals(new ClientContactGuid(left), right);
		}
	}
}
