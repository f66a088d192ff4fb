/*
 * Carries a binder's ID, name, path, workpaper ID and name lists, and a roll-forward flag.
 */
using System;
using System.Runtime.InteropServices;

namespace WMToKCAPILib
{
	[Guid("E235260F-057D-4BA0-8E77-FA6B19BE8BB8")]
	public struct BinderWPInfo
	{
		public string		BinderID;
		public string		BinderName;
		public string		BinderPath;
		public string		WPIDList;
		public string		WPNameList;
		public Boolean		rollForwardMode;
	}
}
