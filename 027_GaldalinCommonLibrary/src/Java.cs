/*
 * Office version and application enums; Unknown and Undefined are set to -1, outside the counted
 * range.
 */
namespace Galdalin.CommonLibrary;

public enum OfficeVersion
{
	Office2003,
	Office2007,
	Office2010,
	Office2013,
	Office2015,
	Office2016,
	Unknown = -1
}
public enum OfficeApplicationType
{
	Word,
	Excel,
	PowerPoint,
	Undefined = -1
}
