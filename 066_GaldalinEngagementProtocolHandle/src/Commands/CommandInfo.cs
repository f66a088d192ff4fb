/*
 * Holds the parts of a parsed protocol URL. CommandFactory fills it, and each command reads its
 * Parameters when building a request.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.ProtocolHandler.Commands
{
    public class CommandInfo
    {
        public string Url { get; set; }

        public string SubSystem { get; set; }
        
        public string Command { get; set; }

        public List<string> Parameters { get; set; }

        public Dictionary<string, string> QueryStringParameters { get; set; }
    }
}
