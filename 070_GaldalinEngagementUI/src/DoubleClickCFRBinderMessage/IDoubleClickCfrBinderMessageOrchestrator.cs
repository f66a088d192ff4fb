/*
 * Runs the binder message flow and stores a remote binder action through a setter and getter pair.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities.Enums;

namespace Galdalin.Engagement.UI.DoubleClickCFRBinderMessage
{
    public interface IDoubleClickCfrBinderMessageOrchestrator
    {
        void Run();

		void SetRemoteBinderAction(RemoteBinderAction value);

		RemoteBinderAction GetRemoteBinderAction();
    }
}
