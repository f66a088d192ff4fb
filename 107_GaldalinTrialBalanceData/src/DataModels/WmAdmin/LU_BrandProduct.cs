// File: DataModels/WmAdmin/LU_BrandProduct.cs

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    /// <summary>
    /// Pairs a short brand identifier with a short product identifier, plus a name.
    /// </summary>
    public class LU_BrandProduct
    {
        public short BrandID { get; set; }

        /// <summary>
        /// Same short type as LU_Department.ProductID.
        /// </summary>
        public short ProductID { get; set; }

        public string Name { get; set; }
    }
}
