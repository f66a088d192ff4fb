using System;
using System.Runtime.InteropServices;

namespace WMToKCAPILib
{
	/// <summary>
	/// Holds the values of the GetWPDiagnostic type, description, ID and other-info getters.
	/// </summary>
	[Guid("4CB4DD27-7A66-4980-B9DA-6D3E744316AB")]
	public struct WorkpaperDiagnostic
	{
		//To keep track of real index in the array when we display in tree control
		public string			wpName;
		public int				index;
		public string			type;
		public string			description;
		public string			id;
		public string			otherInfo;
	}

}
