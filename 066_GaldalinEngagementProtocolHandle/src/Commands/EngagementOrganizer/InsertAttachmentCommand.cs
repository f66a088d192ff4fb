/*
 * Builds an insert-attachment request from three GUID path parameters and sends it through the
 * request sink of Context.Instance. The context is disposed once Handle returns or throws.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.EngagementOrganizer;

namespace Galdalin.Engagement.ProtocolHandler.Commands.EngagementOrganizer
{
    internal class InsertAttachmentCommand : ICommand
    {
        private readonly CommandInfo _commandInfo;

        public InsertAttachmentCommand(CommandInfo commandInfo)
        {
            _commandInfo = commandInfo;
        }

        [FunctionTrace]
        public void Execute()
        {
            // The position of each parameter sets its meaning, for example
            // .../InsertAttachment/{organizer}/{saga}/{attachment}. Fewer than three segments
            // throws ArgumentOutOfRangeException, and any segment beyond the third is ignored.
            var request = new EngagementOrganizerInsertAttachmentRequest
            {
                OrganizerGuid = Guid.Parse(_commandInfo.Parameters[0]),
                SagaGuid = Guid.Parse(_commandInfo.Parameters[1]),
                AttachmentGuid = Guid.Parse(_commandInfo.Parameters[2])
            };

            using (var context = Context.Instance)
            {
                context.RequestSink.Handle(request);
            }
        }
    }
}
