/*
 * Storage element types start at 1, so default(StgType), which is zero, matches no member.
 */
namespace Galdalin.CommonLibrary;

public enum StgType
{
	STGTY_STORAGE = 1,
	STGTY_STREAM,
	STGTY_LOCKBYTES,
	STGTY_PROPERTY
}
