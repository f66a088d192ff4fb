// LocaleSetting of Galdalin.TrialBalance.Reports.CommonLibrary: the report locale that RegionalSetting derives from
// the WM "Locale" registry tag and the Windows culture, and that CommonFunctions switches number formats on.
// Named by 114 (and 018/092) but declared nowhere in the tree; written with the members 114 uses. EnglishUS comes
// first, so a tag that matches no locale leaves RegionalSetting on EnglishUS.
namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    public enum LocaleSetting
    {
        EnglishUS,
        EnglishAUS,
        EngilshCanada,
        CanadaFrench,
        Portugese,

        // The names 018 and 092 test the French (Canada) locale by.
        French = CanadaFrench,
        France = CanadaFrench
    }
}
