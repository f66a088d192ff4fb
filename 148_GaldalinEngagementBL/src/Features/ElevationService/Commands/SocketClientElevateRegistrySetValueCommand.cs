/*
 * Sends one registry set-value request over an already connected IClient and waits for the reply.
 * The constructor only stores the arguments. Execute writes the command code, key name, value
 * name, value text and value kind in that order, then reads a success flag; on failure it also
 * reads an error text and raises it as an exception.
 */
using System;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.ElevationService.Commands
{
    public class SocketClientElevateRegistrySetValueCommand
    {
        //
        // Private Members
        //
        private readonly IClient _client;
        private readonly string _keyName;
        private readonly string _valueName;
        private readonly object _value;
        private readonly int _valueKind;

        //
        // Constructor and Destructor
        //
        public SocketClientElevateRegistrySetValueCommand(IClient client, string keyName, string valueName, object value, int valueKind)
        {
            try
            {
                _client = client;
                _keyName = keyName;
                _valueName = valueName;
                _value = value;
                _valueKind = valueKind;
            }
            catch (Exception)
            {
                throw;
            }
        }

        //
        // Command Implementation
        //
        public void Execute()
        {
            try
            {
                _client.WriteInt32((int)eElevationClientCommands.eElevateRegistrySetValue, false);
                _client.WriteString(_keyName, false);
                _client.WriteString(_valueName, false);
                // The value is sent as its ToString() text, so its runtime type is lost: an int 5
                // arrives as "5", and only the kind integer tells the server how to treat it. A
                // null value throws here, after the command code and both names have already been
                // written.
                _client.WriteString(_value.ToString(), false);
                _client.WriteInt32(_valueKind, true);

                // The reply must be read in the order the server writes it: a boolean first, then
                // the message string only when that boolean is false.
                if (_client.ReadBoolean() == false)
                {
                    var exceptionMessage = _client.ReadString();
                    throw new Exception("Configure Authorization Exception: " + exceptionMessage);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
