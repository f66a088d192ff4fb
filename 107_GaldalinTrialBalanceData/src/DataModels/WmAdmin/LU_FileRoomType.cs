/*
 * Pairs a short file room type code with its description text.
 */
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class LU_FileRoomType
    {
        public short FileRoomType { get; set; }
        public string Description { get; set; }
    }
}
