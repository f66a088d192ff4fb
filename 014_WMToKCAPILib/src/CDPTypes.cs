using System;
using System.Windows.Forms;

namespace WMToKCAPILib
{
	/// <summary>
	/// Tells IGaldalinKCUtil which value type a custom data property holds.
	/// </summary>
	public enum CDPTypes
	{
		YesNo,
		Text,
		DateTime,
		NumberInteger,
		NumberDouble
	}
}
