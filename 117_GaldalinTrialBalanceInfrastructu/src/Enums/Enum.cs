/*
 * Reads text attached to enum members through attributes, using the member's own name when no
 * attribute is present, and lists an enum type's values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	public static class Enum<T>
	{
		public static string Description(T value)
		{
			// The value's name selects the field, so a value that matches no single named member
			// makes GetField return null and the lookup throw.
			EnumDescriptionAttribute[] attributes = (EnumDescriptionAttribute[])typeof(T).GetField(value.ToString()).GetCustomAttributes(typeof(EnumDescriptionAttribute), false);
			return attributes.Length > 0 ? attributes[0].Description : value.ToString();
		}

		public static string StringCode(T value)
		{
			EnumStringCodeAttribute[] attributes = (EnumStringCodeAttribute[])typeof(T).GetField(value.ToString()).GetCustomAttributes(typeof(EnumStringCodeAttribute), false);
			return attributes.Length > 0 ? attributes[0].Code : value.ToString();
		}

		/// <summary>
		/// Gets an IEnumerable of all values defined for an enum.
		/// </summary>
		/// <typeparam name="T0">Enum type.</typeparam>
		public static IEnumerable<T0> GetValues<T0>()
		{
			return System.Enum.GetValues(typeof(T0)).Cast<T0>();
		}
	}
}
