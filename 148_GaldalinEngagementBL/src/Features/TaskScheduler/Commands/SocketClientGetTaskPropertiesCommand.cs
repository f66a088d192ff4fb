/*
 * Sends a get-task-properties request over an already authenticated IClient and turns the reply
 * into a GaldalinTaskProperties object. Execute writes a fixed sequence of fields, reads a success
 * flag, and then reads either an error message or a type name followed by XML.
 */
using Galdalin.CommonLibrary.Task_Scheduler;
using Galdalin.CommonLibrary.Xml.Serialization;
using Galdalin.Engagement.BL.Features.TaskScheduler.Models;
using Galdalin.Engagement.Data.Enums;
using Galdalin.Engagement.Services.Client;
using System;

namespace Galdalin.Engagement.BL.Features.TaskScheduler.Commands
{
  public class SocketClientGetTaskPropertiesCommand
  {
    private readonly IClient _client;
    private readonly GetTaskPropertiesCommandModel _model;

    public SocketClientGetTaskPropertiesCommand(IClient client, GetTaskPropertiesCommandModel model)
    {
      _client = client;
      _model = model;
    }

    public GaldalinTaskProperties Execute()
    {
      // The value 2 goes first, then the file room as an int, the server name and the task name;
      // the receiving side must read them in exactly this order.
      _client.WriteInt32( 2 );
      _client.WriteInt32( (int)_model.FileRoom );
      _client.WriteString( _model.ServerName );
      _client.WriteString( _model.TaskName, true );

      if (!_client.ReadBoolean())
      {
        var exceptionMessage = _client.ReadString();
        throw new Exception("Get Task Properties Exception: " + exceptionMessage);
      }

      // On success the reply carries the type name first and the serialized XML second, and the
      // code reads them in that order.
      var type = _client.ReadString();
      var value = _client.ReadString();
      var propertiesType = Type.GetType(type);
      // The type name from the wire must resolve and derive from GaldalinTaskProperties before
      // deserializing.
      if (propertiesType == null || !typeof(GaldalinTaskProperties).IsAssignableFrom(propertiesType))
      {
        throw new Exception("Get Task Properties Exception: unexpected result type " + type);
      }
      return (GaldalinTaskProperties)IXmlSerializableExtensions.Deserialize(value, propertiesType);
    }
  }
}
