/*
 * Handles the perm key download that the request describes.
 */
namespace Galdalin.Engagement.BL.Features.License
{
    public interface IDownloadPermKeyRequestHandler
    {
        void DownloadPermKey(DownloadPermKeyRequest request);
    }
}
