namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
    /// <summary>
    /// Specifies the product name for TPI
    /// </summary>
    public enum ProductNames
    {
        /// <summary>
        /// TPI Common.
        /// </summary>
        Common = 0,
        
        /// <summary>
        /// Practice.
        /// </summary>
        Practice = 1,

        /// <summary>
        /// Document Nextgen.
        /// </summary>
        Document = 2
    }
}
