/*
 * Builds a set-binder-structure request from two GUID path parameters and sends it through the
 * request sink of Context.Instance. The context is disposed when the using block ends.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.EngagementOrganizer;

namespace Galdalin.Engagement.ProtocolHandler.Commands.EngagementOrganizer
{
    internal class SetBinderStructureCommand : ICommand
    {
        private readonly CommandInfo _commandInfo;

        public SetBinderStructureCommand(CommandInfo commandInfo)
        {
            _commandInfo = commandInfo;
        }

        [FunctionTrace]
        public void Execute()
        {
            // The order is fixed: .../SetBinderStructure/{organizer}/{saga}. A missing segment
            // throws ArgumentOutOfRangeException, and text that is not a GUID throws
            // FormatException.
            var request = new EngagementOrganizerSetBinderStructureRequest
            {
                OrganizerGuid = Guid.Parse(_commandInfo.Parameters[0]),
                SagaGuid = Guid.Parse(_commandInfo.Parameters[1])
            };

            using (var context = Context.Instance)
            {
                context.RequestSink.Handle(request);
            }
        }
    }
}
