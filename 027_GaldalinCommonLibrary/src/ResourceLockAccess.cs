using System;

namespace Galdalin.CommonLibrary;

[Flags]
public enum ResourceLockAccess
{
	None = 0x0,
	Read = 0x1,
	Write = 0x2,
	Property = 0x4,
	Sync = 0x8,
	Attachassembly = 0x10,
	Notes = 0x20,
	/// <summary>
	/// 0x6 equals Write | Property combined.
	/// </summary>
	Bitcount = 0x6,
	/// <summary>
	/// 0x1F equals Read through Notes combined.
	/// </summary>
	All = 0x1F
}
