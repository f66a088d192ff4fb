/*
 * Extends the shared sync event factory for binder moves with settable local and remote bin data
 * access layers.
 */
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;

namespace Galdalin.Engagement.BL.Features.Sync.MoveBinder.Events
{
    public interface IEventFactory : Sync.Events.IEventFactory
    {
        IWmBinDataAccessLayer LocalBinDataAccessLayer { get; set; }
        IWmBinDataAccessLayer RemoteBinDataAccessLayer { get; set; }
    }
}
