/*
 * Holds a language record: a short id, a name, an alias and a short locale id.
 */
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class LU_Language
    {
        public short LanguageID { get; set; }
        public string Name { get; set; }
        public string Alias { get; set; }
        public short LocaleID { get; set; }
    }
}
