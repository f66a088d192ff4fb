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
	/// 0x1F equals Read through Attachassembly combined; Notes (0x20) is not included.
	/// </summary>
	All = 0x1F,
	/// <summary>
	/// Named by 019's Locks and numbered nowhere in the tree: read plus write (update and delete), 0x3, which
	/// collides with no other member.
	/// </summary>
	ReadUpdateDelete = Read | Write,
	/// <summary>
	/// Named by 148 and numbered nowhere in the tree: reading and writing (0x3); editing a binder or its tabs also
	/// changes properties (0x7); an exclusive lock asks for every access (All).
	/// </summary>
	ReadWrite = Read | Write,
	Edit = Read | Write | Property,
	BinderEdit = Read | Write | Property,
	Exclusive = All
}
