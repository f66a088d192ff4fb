/*
 * Sends an update-start-time request over an authenticated IClient and throws if the remote side
 * reports failure; nothing is returned on success.
 */
using Galdalin.Engagement.BL.Features.TaskScheduler.Models;
using Galdalin.Engagement.Data.Enums;
using Galdalin.Engagement.Services.Client;
using System;

namespace Galdalin.Engagement.BL.Features.TaskScheduler.Commands
{
  public class SocketClientUpdateStartTimeCommand
  {
    private readonly IClient _client;
    private readonly UpdateStartTimeCommandModel _model;

    public SocketClientUpdateStartTimeCommand(IClient client, UpdateStartTimeCommandModel model)
    {
      _client = client;
      _model = model;
    }

    public void Execute()
    {
      _client.WriteInt32( 0 );
      _client.WriteInt32( (int)_model.FileRoom );
      _client.WriteString( _model.ServerName);
      _client.WriteString( _model.TaskName);
      // The "s" format gives yyyy-MM-ddTHH:mm:ss with no offset and no fractional seconds, so the
      // time zone is not sent.
      _client.WriteString( _model.NewStartTime.ToString("s"), true );

      if (!_client.ReadBoolean())
      {
        var exceptionMessage = _client.ReadString();
        throw new Exception("Update Start Time Exception: " + exceptionMessage);
      }
    }
  }
}
