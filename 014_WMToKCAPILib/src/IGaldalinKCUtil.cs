/*
 * COM-visible interface that writes and reads a named custom data property on a file, with
 * CDPTypes giving the value's type.
 */
using System;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary;

namespace WMToKCAPILib
{
	[Guid("5E3E41D2-EF19-4311-B82D-E27BFFAE629B")]
	[ComVisible(true)] 

	public interface IGaldalinKCUtil
	{
		Boolean		SetCustomDataProperty(string file, string propertyName, object propertyValue, CDPTypes type);
		object		GetCustomDataProperty(string file, string propertyName, CDPTypes type);
	}
}
