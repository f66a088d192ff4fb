/*
 * Copy starts at 1, so RegistrySetValue is 2 and StartService is 3.
 */
namespace Galdalin.Engagement.BL.Features.ElevationService.Enums
{
    public enum ElevationActionType
    {
        Copy = 1,
        RegistrySetValue,
        StartService
    }
}
