/*
 * Commit flags for a storage; STGC_DEFAULT is zero and the other values combine bitwise.
 */
using System;

namespace Galdalin.CommonLibrary;

[Flags]
public enum STGC
{
	STGC_DEFAULT = 0x0,
	STGC_OVERWRITE = 0x1,
	STGC_ONLYIFCURRENT = 0x2,
	STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE = 0x4,
	STGC_CONSOLIDATE = 0x8
}
