using Galdalin.CommonLibrary;

namespace Galdalin.Engagement.ProtocolHandler.Commands
{
    /// <summary>
    /// Names are matched case-insensitively against the link's subsystem segment.
    /// </summary>
    [FunctionTrace]
    public enum CommandSubsystem
    {
        EngagementOrganizer
    }
}
