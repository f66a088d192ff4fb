/*
 * Holds a description for an enum member, read by Enum<T>.Description; it is set only through the
 * constructor.
 */
using System;

namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	public class EnumDescriptionAttribute : Attribute
	{
		private string _description;

		public EnumDescriptionAttribute(string desc)
		{
			Description = desc;
		}

		public string Description
		{ 
			get { return _description; }
			private set { _description = value; }
		}
	}
}
