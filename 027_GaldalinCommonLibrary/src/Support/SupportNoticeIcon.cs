/*
 * Notice icon kinds; Error is zero and so is the default value.
 */
namespace Galdalin.CommonLibrary.Support;

public enum SupportNoticeIcon
{
	Error,
	Warning,
	Information
}
