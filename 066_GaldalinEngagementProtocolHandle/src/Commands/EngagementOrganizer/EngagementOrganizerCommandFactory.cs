/*
 * Matches the command segment, ignoring case, against EngagementOrganizerCommands and returns a
 * new command object that keeps the CommandInfo. An unknown name throws ArgumentException. The
 * path parameters are not checked here, so a missing or malformed GUID shows up only when Execute
 * runs.
 */
using System;

namespace Galdalin.Engagement.ProtocolHandler.Commands.EngagementOrganizer
{
    public static class EngagementOrganizerCommandFactory
    {
        public static ICommand CreateCommand(CommandInfo commandInfo)
        {
            if (!Enum.TryParse<EngagementOrganizerCommands>(commandInfo.Command, true, out var command))
                throw new ArgumentException("Invalid command");

            switch (command)
            {
                case EngagementOrganizerCommands.HealthCheck:
                    return new HealthCheckCommand(commandInfo);

                case EngagementOrganizerCommands.SetBinderStructure:
                    return new SetBinderStructureCommand(commandInfo);

                case EngagementOrganizerCommands.InsertAttachment:
                    return new InsertAttachmentCommand(commandInfo);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
