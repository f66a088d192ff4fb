/*
 * The single Execute step that the command classes built by the factories implement.
 */
using Galdalin.CommonLibrary;

namespace Galdalin.Engagement.ProtocolHandler.Commands
{
    [FunctionTrace]
    public interface ICommand
    {
        void Execute();
    }
}
