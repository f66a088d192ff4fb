/*
 * Perm key result codes: Success is 0 and UnknownError is -1; the others are 101 to 103 or large
 * negative values, four of them consecutive.
 */
namespace Galdalin.Engagement.BL.Features.License
{
    public enum PermKeyReturnCode
    {
        UnknownError = -1,
        Success = 0,
        NotMainOfficeServer = 101,
        BypassUnlocked = 102,
        NoPermKeysFound = 103,
        LicenseDownloadFailed = -2147221247,
        ReadPermInfoFailed = -2147221245,
        ProductIdMismatch = -2147221244,
        BrandIdMismatch = -2147221243,
        AccountNumberMismatch = -2147221242
    }
}
