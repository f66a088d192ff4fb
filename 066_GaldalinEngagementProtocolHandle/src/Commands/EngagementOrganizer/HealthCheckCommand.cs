/*
 * Parses the first path parameter as a GUID and sends a health-check request through the request
 * sink of Context.Instance. A missing parameter throws ArgumentOutOfRangeException, and text that
 * is not a GUID throws FormatException.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.EngagementOrganizer;

namespace Galdalin.Engagement.ProtocolHandler.Commands.EngagementOrganizer
{
    internal class HealthCheckCommand : ICommand
    {
        private readonly CommandInfo _commandInfo;

        public HealthCheckCommand(CommandInfo commandInfo)
        {
            _commandInfo = commandInfo;
        }

        [FunctionTrace]
        public void Execute()
        {
            var request = new EngagementOrganizerHealthCheckRequest
            {
                Id = Guid.Parse(_commandInfo.Parameters[0])
            };

            // The context is disposed when the using block ends, even if Handle throws.
            using (var context = Context.Instance)
            {
                context.RequestSink.Handle(request);
            }
        }
    }
}
