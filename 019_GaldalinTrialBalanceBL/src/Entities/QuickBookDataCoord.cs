/*
 * Holds four Int16 positions, one row and three columns, each zero until set.
 */
using System;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class QuickBookDataCoord
    {
        public Int16 iDataStartRow = 0;
        public Int16 iAccDescCol = 0;
        public Int16 iDebitCol = 0;
        public Int16 iCreditCol = 0;
    }
}
