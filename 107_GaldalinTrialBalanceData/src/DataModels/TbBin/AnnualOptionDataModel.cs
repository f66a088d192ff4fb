/*
 * Holds a year and a setting, both kept as unparsed strings; nothing here checks that Year is
 * numeric.
 */
namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class AnnualOptionDataModel
    {
        private string _year;
        
        public string Year
        {
            get => _year;
            set => _year = value;
        }

        private string _useTransactionGlf;

        public string UseTransactionGlf
        {
            get => _useTransactionGlf;
            set => _useTransactionGlf = value;
        }
    }
}
