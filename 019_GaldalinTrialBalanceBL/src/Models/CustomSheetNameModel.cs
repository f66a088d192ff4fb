/*
 * Holds a sheet name in a plain settable property with no validation; it stays null until
 * something assigns it.
 */
namespace Galdalin.TrialBalance.BL.Models
{
    public class CustomSheetNameModel
    {
        public CustomSheetNameModel()
        {
        }

        private string _sheetName;
        public string SheetName
        {
            get
            {
                return _sheetName;
            }
            set
            {
                _sheetName = value;
            }
        }
    }
}
