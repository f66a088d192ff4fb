/*
 * Holds one title's identifier, name, year and item XML as empty-defaulted strings.
 */
namespace KCContentUpdate
{
    public class TitleDetail
    {
        public string ID = string.Empty;
        public string Name = string.Empty;
        public string Year = string.Empty;
        public string ItemXML = string.Empty;
    }
}
