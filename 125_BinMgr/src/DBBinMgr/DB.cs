// The results BinDatabase.MoveBinder gives on a failure, named DB.DBMoveErrorCode; their source is not in the
// tree. MoveBinderFrm reads 0 as moved, 2 as moved with the bin count not updated and any other positive number as
// failed, so the failures are positive and none is 2 (nor 10, which its error text tells apart): 1, 3 and 4.
namespace DBBinMgr
{
    internal static class DB
    {
        public enum DBMoveErrorCode
        {
            EDBERROR = 1,
            EOFFICEERROR = 3,
            ETBINTHEPRIMARY = 4
        }
    }
}
