/*
 * Property set statistics: format and class ids, flags, three times held as long values, and an OS
 * version.
 */
using System;

namespace Galdalin.CommonLibrary;

public struct STATPROPSETSTG
{
	public Guid fmtid;

	public Guid clsid;

	public int grfFlags;

	public long mtime;

	public long ctime;

	public long atime;

	public int dwOSVersion;
}
