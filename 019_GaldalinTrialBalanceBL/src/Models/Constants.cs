/*
 * Holds shared constants: NullYear as zero, and short vendor type codes numbered 0 through 6, with
 * NonTax as 0 and UltraTax as 6.
 */
namespace Galdalin.TrialBalance.BL.Models
{
    public static class Constants
    {
        public const int NullYear = 0;

        public static class VendorType
        {
            public const short NonTax = 0;
            public const short Lacerte = 1;
            public const short MELRILIX = 2;
            public const short GoSystem = 3;
            public const short Canada = 4;
            public const short Australia = 5;
            public const short UltraTax = 6;
        }
    }
}
