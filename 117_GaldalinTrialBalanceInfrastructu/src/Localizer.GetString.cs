// Localizer.GetString, which 009's import wizard calls with an English text for its error boxes. The product's text
// tables are keyed by number (GetMessage, GetFormText), so a text called for by its English wording is shown as written.
namespace Galdalin.TrialBalance.Infrastructure
{
    public partial class Localizer
    {
        public static string GetString(string text)
        {
            return text;
        }
    }
}
