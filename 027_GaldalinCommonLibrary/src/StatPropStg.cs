/*
 * Describes one property: a name pointer, a property id and a variant type code.
 */
namespace Galdalin.CommonLibrary;

public struct STATPROPSTG
{
	public nint lpwstrName;

	public int propid;

	public short vt;
}
