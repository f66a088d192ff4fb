/*
 * Holds a string code for an enum member, read by Enum<T>.StringCode; it is set only through the
 * constructor.
 */
using System;

namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	public class EnumStringCodeAttribute : Attribute
	{
		private string _code;

		public EnumStringCodeAttribute(string code)
		{
			Code = code;
		}

		public string Code
		{
			get { return _code; }
			private set { _code = value; }
		}
	}
}
