/*
 * Reads the action code that opens each elevation request and builds the matching server command,
 * giving each a newly created service. The returned command then reads the remaining fields of
 * that same request, so the factory must be called first on every request.
 */
using Galdalin.Engagement.BL.Features.ElevationService.Enums;
using Galdalin.Engagement.Services.Client;
using System;

namespace Galdalin.Engagement.BL.Features.ElevationService.Commands
{
    public class SocketServerElevationCommandFactory : ISocketServerElevationCommandFactory
    {
        public ISocketServerElevationCommand CreateSocketServerElevationAccessCommand(IClient client)
        {
            ElevationActionType elevationActionType;

            // The integer read is cast to ElevationActionType without a range check, so any value
            // not listed below falls through to the default branch.
            elevationActionType = (ElevationActionType)client.ReadInt32(-1);

            switch (elevationActionType)
            {
                case ElevationActionType.Copy:
                    {
                        return new SocketServerElevateFileCopyCommand(client, new ElevatedFileAccessService());
                    }
                case ElevationActionType.StartService:
                    {
                        return new SocketServerElevateServiceStartCommand(client, new ElevatedServiceStartService());
                    }
                case ElevationActionType.RegistrySetValue:
                    {
                        return new SocketServerElevateRegistrySetValueCommand(client, new ElevatedRegistryAccessService());
                    }
                // Nothing more is read from the connection here; for example, code 99 has no enum
                // name and throws "Unsupported Elevation Action Type: 99".
                default:
                    {
                        throw new NotSupportedException("Unsupported Elevation Action Type: " + elevationActionType.ToString());
                    }
            }
        }
    }
}
