/*
 * Reads a task properties query from a socket client, asks the task scheduler service for the
 * properties and writes the result back. On success the reply is a true flag, the properties'
 * assembly-qualified type name and the XML-serialized properties. If the service call or the
 * serialization throws, the reply is a false flag followed by the exception message.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Galdalin.CommonLibrary.Task_Scheduler;
using Galdalin.Engagement.BL.Features.TaskScheduler.Models;
using Galdalin.Engagement.Data.Enums;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.TaskScheduler.Commands
{
    public class SocketServerGetTaskPropertiesCommand : ISocketServerTaskSchedulerCommand
    {
        private readonly IClient _client;
        private readonly ITaskSchedulerService _service;

        public SocketServerGetTaskPropertiesCommand(IClient client, ITaskSchedulerService service)
        {
            _client = client;
            _service = service;
        }

        public void Execute()
        {
            // Fields are read in this order: the file room as an int, then the server name, then
            // the task name. The reads sit outside the try, so a read failure is not sent back to
            // the client.
            var model = new GetTaskPropertiesCommandModel
            {
                FileRoom = (FileRoom)_client.ReadInt32(),
                ServerName = _client.ReadString(),
                TaskName = _client.ReadString()
            };
            try
            {
                var properties = _service.GetTaskProperties(model);
                string serializedProperties;
                using (StringWriter textWriter = new StringWriter()) {
                    // The serializer uses the runtime type, which is the same type whose name is
                    // written to the client next.
                    var xsSubmit = new XmlSerializer(properties.GetType());
                    xsSubmit.Serialize(textWriter, properties);
                    serializedProperties = textWriter.ToString();
                }
                // Only the last write of each reply passes true as its second argument.
                _client.WriteBoolean(true, false);
                _client.WriteString(properties.GetType().AssemblyQualifiedName, false);
                _client.WriteString(serializedProperties, true);
            }
            catch (Exception ex)
            {
                _client.WriteBoolean(false, false);
                _client.WriteString(ex.Message, true);
            }
        }
    }
}
