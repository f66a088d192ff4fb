// File: DataModels/WmAdmin/LU_Brand.cs

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    /// <summary>
    /// Plain data holder with a 16-bit brand identifier and a name, with no validation.
    /// </summary>
    public class LU_Brand
    {
        public short BrandID { get; set; }
        public string Name { get; set; }
    }
}
