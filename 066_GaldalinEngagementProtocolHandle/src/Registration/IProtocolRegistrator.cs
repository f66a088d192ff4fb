/*
 * Declares a pair of operations that register and unregister a protocol given by name.
 */
using Galdalin.CommonLibrary;

namespace Galdalin.Engagement.ProtocolHandler.Registration
{
    [FunctionTrace]
    public interface IProtocolRegistrator
    {
        void Register(string protocol);
        void Unregister(string protocol);
    }
}
