/*
 * Read-only content of a support notice: summary and details, contact and read-more prompts with
 * their URLs, submit button text and tooltip, support code parts and an icon.
 */
namespace Galdalin.CommonLibrary.Support;

public interface ISupportNotice
{
	string Key { get; }

	string Summary { get; }

	string Details { get; }

	string ContactUsDetails { get; }

	string ContactUsPrompt { get; }

	string ContactUsUrl { get; }

	string ReadMorePrompt { get; }

	string ReadMoreUrl { get; }

	string ReadMoreParams { get; }

	string SubmitButtonText { get; }

	string SubmitButtonToolTip { get; }

	string SupportCodePrefix { get; }

	string SupportCode { get; }

	SupportNoticeIcon Icon { get; }
}
