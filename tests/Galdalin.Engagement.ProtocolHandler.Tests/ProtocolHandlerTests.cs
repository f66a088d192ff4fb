using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Galdalin.Engagement.ProtocolHandler.Commands;
using Galdalin.Engagement.ProtocolHandler.Registration;
using Microsoft.Win32;
using Xunit;

namespace Galdalin.Engagement.ProtocolHandler.Tests
{
    // One class: the registry of this test process is Mono's, in a folder of its own (set before the first
    // registry access).
    public class ProtocolHandlerTests
    {
        /// <summary>
        /// Browser policy key whose whitelist entries are values named by number.
        /// </summary>
        private const string ChromeKey = @"SOFTWARE\Policies\Google\Chrome\URLWhitelist";

        /// <summary>
        /// A static constructor runs before any test touches the registry, which matters because
        /// Mono reads MONO_REGISTRY_PATH at first access. A fresh folder keeps runs from sharing
        /// state.
        /// </summary>
        static ProtocolHandlerTests()
        {
            var dir = Path.Combine(Path.GetTempPath(), "ph-registry-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", dir);
        }

        /// <summary>
        /// Main is not public, so it is looked up by name in the handler's assembly.
        /// </summary>
        private static void RunProgram(params string[] args)
        {
            var main = typeof(ProtocolRegistrator).Assembly.GetType("Galdalin.Engagement.ProtocolHandler.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            main.Invoke(null, new object[] { args });
        }

        private static int ChromeEntries()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(ChromeKey))
            {
                // Counts the values equal to the protocol pattern; a missing key counts as zero.
                return key?.GetValueNames().Count(n => (key.GetValue(n) as string) == "pfxengagement://*") ?? 0;
            }
        }

        [Fact]
        public void RegisteringTwiceLeavesOneRegistrationAndUnregisteringRemovesIt()
        {
            // No arguments registers just as /regserver does, and registering twice must still
            // leave a single whitelist entry.
            RunProgram();
            RunProgram("/regserver");

            using (var command = Registry.ClassesRoot.OpenSubKey(@"pfxengagement\shell\open\command"))
            using (var root = Registry.ClassesRoot.OpenSubKey("pfxengagement"))
            {
                // The command is the quoted exe path followed by %1, which Windows replaces with
                // the link.
                Assert.EndsWith("Galdalin.Engagement.ProtocolHandler.exe\" %1", (string)command.GetValue(""));
                Assert.Equal("pfxengagement:Protocol", root.GetValue(""));
                // An empty "URL Protocol" value is what marks the key as a URL protocol handler.
                Assert.Equal("", root.GetValue("URL Protocol"));
            }
            Assert.Equal(1, ChromeEntries());

            // The switch is matched whatever its case.
            RunProgram("/UNREGSERVER");

            Assert.Null(Registry.ClassesRoot.OpenSubKey("pfxengagement"));
            Assert.Equal(0, ChromeEntries());
        }

        [Fact]
        public void ChromeWhitelistTakesTheFirstFreeNumberAndKeepsOtherEntries()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(ChromeKey))
            {
                // Number 2 is the first free one between 1 and 3, so registration must take it.
                key.SetValue("1", "https://a.example/*");
                key.SetValue("3", "https://b.example/*");
            }
            try
            {
                var chrome = ProtocolRegistratorFactory.All().Single(r => r.GetType().Name == "ChromeBrowserProtocolRegistrator");
                chrome.Register("pfxengagement");
                using (var key = Registry.LocalMachine.OpenSubKey(ChromeKey))
                {
                    Assert.Equal("pfxengagement://*", key.GetValue("2"));
                }
                chrome.Unregister("pfxengagement");
                using (var key = Registry.LocalMachine.OpenSubKey(ChromeKey))
                {
                    // Unregistering removes only its own entry and leaves the others in place.
                    Assert.Null(key.GetValue("2"));
                    Assert.Equal("https://a.example/*", key.GetValue("1"));
                    Assert.Equal("https://b.example/*", key.GetValue("3"));
                }
            }
            finally
            {
                // Passing false means a key that is already gone does not throw.
                Registry.LocalMachine.DeleteSubKeyTree(ChromeKey, false);
            }
        }

        [Theory]
        [InlineData("pfxengagement://engagementorganizer/healthcheck/0f8fad5b-d9cb-469f-a165-70867728950e", "HealthCheckCommand")]
        [InlineData("pfxengagement://EngagementOrganizer/SetBinderStructure/a/b?x='1'&y=2", "SetBinderStructureCommand")]
        [InlineData("pfxengagement://EngagementOrganizer/2/a/b/c", "InsertAttachmentCommand")]
        public void LinksAreMatchedToTheirCommandWhateverTheCase(string url, string commandType)
        {
            // Subsystem and command are matched case-insensitively. A number in place of a command
            // name picks a command by its position, so 2 gives the attachment command.
            Assert.Equal(commandType, CommandFactory.CreateCommand(new[] { url }).GetType().Name);
        }

        [Theory]
        [InlineData("http://EngagementOrganizer/HealthCheck/1", "Invalid url")]
        [InlineData("pfxengagement://Portal/HealthCheck/1", "Invalid subsystem")]
        [InlineData("pfxengagement://EngagementOrganizer/Open/1", "Invalid command")]
        [InlineData("pfxengagement://EngagementOrganizer/HealthCheck/1?a=1&a=2", "same key")]
        public void BadLinksAreRefused(string url, string message)
        {
            // The query string is parsed too: a key given twice is refused.
            var e = Assert.ThrowsAny<ArgumentException>(() => CommandFactory.CreateCommand(new[] { url }));
            Assert.Contains(message, e.Message);
        }

        [Fact]
        public void ACommandNumberOutsideTheListAndAMissingLinkAreRefused()
        {
            // A command number beyond the list is out of range. An empty argument list and a null
            // one are refused with different exception types.
            Assert.Throws<ArgumentOutOfRangeException>(() => CommandFactory.CreateCommand(new[] { "pfxengagement://EngagementOrganizer/7/1" }));
            Assert.Throws<ArgumentException>(() => CommandFactory.CreateCommand(new string[0]));
            Assert.Throws<ArgumentNullException>(() => CommandFactory.CreateCommand(null));
        }

        [Fact]
        public void CommandsCheckTheirGuidsBeforeReachingTheBusinessLayer()
        {
            // Guids are checked when Execute runs, before the business layer. Bad text gives
            // FormatException, and too few path segments give an out-of-range error.
            Assert.Throws<FormatException>(() => CommandFactory.CreateCommand(new[] { "pfxengagement://EngagementOrganizer/HealthCheck/not-a-guid" }).Execute());
            Assert.Throws<ArgumentOutOfRangeException>(() => CommandFactory.CreateCommand(new[] { "pfxengagement://EngagementOrganizer/SetBinderStructure/0f8fad5b-d9cb-469f-a165-70867728950e" }).Execute());
        }
    }
}
