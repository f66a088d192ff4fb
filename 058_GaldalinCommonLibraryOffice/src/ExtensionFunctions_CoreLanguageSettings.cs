// The French-UI test that 058's Excel and Word helpers call on Office's language settings; its source is not in the
// tree.
using Microsoft.Office.Core;

namespace Galdalin.CommonLibrary.Office
{
    public static class ExtensionFunctions_CoreLanguageSettings
    {
        /// <summary>
        /// True when Office's user interface language is a French one (primary language 0x0C of the LCID: French,
        /// Canadian French, Belgian French, Swiss French, ...).
        /// </summary>
        public static bool IsFrenchLanguageID(this LanguageSettings languageSettings)
        {
            return (languageSettings.get_LanguageID(MsoAppLanguageID.msoLanguageIDUI) & 0x3FF) == 0x0C;
        }
    }
}
