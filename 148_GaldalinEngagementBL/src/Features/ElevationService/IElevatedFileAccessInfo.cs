using Galdalin.Engagement.BL.Features.ElevationService.Enums;

namespace Galdalin.Engagement.BL.Features.ElevationService
{
    /// <summary>
    /// Tells the elevated file access which operation to run.
    /// </summary>
    public interface IElevatedFileAccessInfo
    {
        /// <summary>
        /// The type of the operation that the <see cref="IElevationFileAccess"/> should perform.
        /// </summary>
        ElevationActionType Type { get; }
    }
}
