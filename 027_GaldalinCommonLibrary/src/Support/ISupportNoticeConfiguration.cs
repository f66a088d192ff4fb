/*
 * Declares settable string properties for a support notice: prompts, contact details, two URLs and
 * a support code prefix.
 */
namespace Galdalin.CommonLibrary.Support
{
    public interface ISupportNoticeConfiguration
    {
        string ClipboardCopyPrompt { get; set; }

        string ContactUsDetails { get; set; }

        string ContactUsPrompt { get; set; }

        string ContactUsUrl { get; set; }

        string ReadMorePrompt { get; set; }

        string ReadMoreUrl { get; set; }

        string SupportCodePrefix { get; set; }
    }
}
