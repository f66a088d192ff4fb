namespace Galdalin.TrialBalance.Data.DataModels.WmBin {
    /// <summary>
    /// The type of file room security.
    /// </summary>
    public class LU_FileRoomType {
        /// <summary>
        /// Short code keying this lookup, paired with its Description.
        /// </summary>
        public short FileRoomType { get; set; }
        public string Description { get; set; }
    }
}
