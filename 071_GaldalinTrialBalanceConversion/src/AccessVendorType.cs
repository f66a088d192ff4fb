/*
 * Holds a string UID and an integer Year as plain get/set properties, with no validation.
 */
namespace Galdalin.TrialBalance.Conversion
{
    public class AccessVendorType
    {
        private string sUID;
        public string UID 
        { 
            get { return sUID; } 
            set { sUID = value; } 
        }

        private int iYear;
        public int Year 
        {
            get { return iYear; }
            set { iYear = value; }
        }
    }
}
