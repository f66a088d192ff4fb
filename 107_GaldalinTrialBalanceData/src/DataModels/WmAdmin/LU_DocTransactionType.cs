// File: DataModels/WmAdmin/LU_DocTransactionType.cs

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    /// <summary>
    /// Two settable properties with no logic; the identifier is 0 and the name null until assigned.
    /// </summary>
    public class LU_DocTransactionType
    {
        public short DocTransactionTypeid { get; set; }

        public string name { get; set; }
    }
}
