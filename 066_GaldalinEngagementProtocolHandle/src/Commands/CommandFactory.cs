using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.ProtocolHandler.Commands.EngagementOrganizer;

namespace Galdalin.Engagement.ProtocolHandler.Commands
{
    public static class CommandFactory
    {
        [ExceptionTrace]
        public static ICommand CreateCommand(string[] args)
        {
            if (args == null)
                throw new ArgumentNullException(nameof(args));

            if (args.Length == 0)
                throw new ArgumentException("No url provided", nameof(args));

            Match urlMatch = Regex.Match(args[0], @"^pfxengagement://(?<subsystem>.[^/]*)/(?<command>.[^/\?]*)(/(?<parameters>.[^\?]*))?(\?(?<queryStringParameters>.*))?");

            if (!urlMatch.Success)
                throw new ArgumentException("Invalid url", nameof(args));

            Dictionary<string, string> queryStringParameters = ExtractQueryStringParameters(urlMatch);

            CommandInfo commandInfo = new CommandInfo
            {
                Url = args[0],
                SubSystem = urlMatch.Groups["subsystem"].Value,
                Command = urlMatch.Groups["command"].Value,
                Parameters = urlMatch.Groups["parameters"].Value.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList(),
                QueryStringParameters = queryStringParameters
            };
            return CreateCommand(commandInfo);
        }

        private static ICommand CreateCommand(CommandInfo commandInfo)
        {
            if (!Enum.TryParse<CommandSubsystem>(commandInfo.SubSystem, true, out CommandSubsystem commandSubsystem))
                throw new ArgumentException("Invalid subsystem");

            switch (commandSubsystem)
            {
                case CommandSubsystem.EngagementOrganizer:
                    return EngagementOrganizerCommandFactory.CreateCommand(commandInfo);

                default:
                    // Reached only when the parsed value is not a listed member, for example from
                    // numeric text that Enum.TryParse accepts.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static Dictionary<string, string> ExtractQueryStringParameters(Match urlMatch)
        {
            // With no query string the group is empty, so Split yields one empty entry.
            // DecodeParameter fails on it, and the Where filter drops it. ToDictionary throws if
            // the same name appears twice.
            string[] queryStringParameters = urlMatch.Groups["queryStringParameters"].Value.Split('&');

            return queryStringParameters
                .Select(DecodeParameter)
                .Where(nvp => !string.IsNullOrEmpty(nvp.Name))
                .ToDictionary(nvp => nvp.Name, nvp => nvp.Value);
        }

        private static (string Name, string Value) DecodeParameter(string parameter)
        {
            // The greedy name takes everything up to the last '=' that still leaves at least one
            // value character, so "a=b=c" gives ("a=b", "c"). "x='hi'" gives ("x", "hi"), and "x="
            // fails, leaving an empty name.
            Match nameValuePair = Regex.Match(parameter, @"^(?<name>.*)='?(?<value>.[^']*)");
            return nameValuePair.Success ? (nameValuePair.Groups["name"].Value, nameValuePair.Groups["value"].Value) : (string.Empty, string.Empty);
        }
    }
}
