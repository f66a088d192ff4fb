/*
 * Two icon sizes; Small is zero, so default(IconSize) gives Small.
 */
namespace Galdalin.CommonLibrary.Enums;

public enum IconSize
{
	Small,
	Large
}
