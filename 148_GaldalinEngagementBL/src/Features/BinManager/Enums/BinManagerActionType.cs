/*
 * Bin actions: CreateBin is 0 and DeleteBin is 1.
 */
namespace Galdalin.Engagement.BL.Features.BinManager.Enums
{
    public enum BinManagerActionType
    {
        CreateBin = 0,
        DeleteBin = 1,
    }
}
