/*
 * Numbers the image icons, active ones 0 to 3 and disabled ones at the active value plus 4, so
 * ImageCount is 8.
 */
namespace Galdalin.TrialBalance.BL.Enums
{
    public class ImageNames
    {
        public enum TbImageIcons
        {
            TbActive = 0,
            CtbActive = 1,
            WtbActive = 2,
            FtbActive = 3,
            TbDisabled = 4,
            CtbDisabled = 5,
            WtbDisabled = 6,
            FtbDisabled = 7,
            ImageCount
        }
    }
}
