/*
 * Stores and reads password rules data as a global option, with a separate fixup save path and an
 * enabled flag.
 */
using Galdalin.Engagement.BL.Entities;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public interface IStrongPasswordGlobalOptionManager
    {
        void SaveOption(PasswordRulesData rulesData);

        void SaveOptionFixup(PasswordRulesData rulesData);
        IGlobalOptionEntity GetGlobalOption();
        PasswordRulesData GetRulesData();
        bool IsEnabled { get; }
    }

}
