/*
 * Abstract base that adds a settable computer name to database sync operations.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Operations.Database
{
    internal abstract class DatabaseOperationBase : OperationBase
    {
        public string ComputerName { get; set; }
    }
}
