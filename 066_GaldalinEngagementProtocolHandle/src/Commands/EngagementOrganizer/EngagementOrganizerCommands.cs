/*
 * Command names the engagement organizer subsystem accepts in the URL's command segment.
 */
using Galdalin.CommonLibrary;

namespace Galdalin.Engagement.ProtocolHandler.Commands.EngagementOrganizer
{
    [FunctionTrace]
    public enum EngagementOrganizerCommands
    {
        HealthCheck,
        SetBinderStructure,
        InsertAttachment
    }
}
