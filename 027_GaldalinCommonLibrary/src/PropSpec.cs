/*
 * Property spec pair, in which ulKind tells whether ID_or_LPWSTR holds a property id or a string
 * pointer.
 */
namespace Galdalin.CommonLibrary;

public struct PROPSPEC
{
	public PRPSPEC ulKind;

	public nint ID_or_LPWSTR;
}
public enum PRPSPEC : uint
{
	PRSPEC_LPWSTR,
	PRSPEC_PROPID,
	PRSPEC_INVALID = uint.MaxValue
}
