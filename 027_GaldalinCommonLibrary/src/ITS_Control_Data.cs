/*
 * Groups two int fields in a value type; both fields are private.
 */
namespace Galdalin.CommonLibrary;

public struct ITS_Control_Data
{
	private int cdwControlData;

	private int adwControlData;
}
