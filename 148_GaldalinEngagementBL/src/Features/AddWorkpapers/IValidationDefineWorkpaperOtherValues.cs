using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Models;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    /// <summary>
    /// Validation that needs file access and binder template details, so it runs apart from the
    /// per-field checks.
    /// </summary>
    public interface IValidationDefineWorkpaperOtherValues
    {
        /// <summary>
        /// Validation for anything that could not easily be
        /// validated in the DefineWorkpaperValiation class.
        /// </summary>
        /// <param name="_fileAccessLayer">Necessary to write files</param>
        /// <param name="workpaperProperties">To access information about the current BinderTemplate</param>
        ValidationResult Validate(IFileAccessLayer _fileAccessLayer, WorkpaperProperties workpaperProperties);
    }
}
