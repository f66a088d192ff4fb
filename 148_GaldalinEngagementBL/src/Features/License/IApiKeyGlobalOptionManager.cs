/*
 * Saves an API key global option and reads back the stored option entity.
 */
using Galdalin.Engagement.BL.Entities;

namespace Galdalin.Engagement.BL.Features.License
{
    public interface IApiKeyGlobalOptionManager
    {
        void SaveOption(string apiKey);
        IGlobalOptionEntity GetGlobalOption();
    }
}
