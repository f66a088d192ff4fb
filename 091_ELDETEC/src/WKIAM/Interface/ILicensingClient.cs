/*
 * Declares the one asynchronous operation that fetches and saves a license and reports the
 * outcome.
 */
using System.Threading.Tasks;
using WKIAM.Model.Partial;

namespace WKIAM.Interface
{
    public interface ILicensingClient
    {
        Task<LicensingResponse> GetLicenseAsync(LicensingRequest request);
    }
}
