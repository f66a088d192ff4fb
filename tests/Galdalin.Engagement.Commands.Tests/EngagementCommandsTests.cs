using System;
using System.IO;
using System.Linq;
using Galdalin.Engagement.Commands;
using Xunit;

namespace Galdalin.Engagement.Commands.Tests
{
    public class EngagementCommandsTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder, which
        /// Dispose deletes.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "EngagementCommandsTests_" + Guid.NewGuid().ToString("N"));

        public EngagementCommandsTests() { Directory.CreateDirectory(_dir); }
        public void Dispose() { Directory.Delete(_dir, true); }

        private EngagementOrganizerCommandRequest Request(string urlFile)
        {
            return new EngagementOrganizerCommandRequest
            {
                Locale = "en-US",
                BrandId = "0",
                WebUrlXmlFilePath = urlFile,
                SuppressUserInterface = true
            };
        }

        [Fact]
        public void EngagementOrganizer_WithoutBaseUrl_OffersTheMarketingPageAndChecksNothing()
        {
            var file = Path.Combine(_dir, "weburl.xml");
            // Two entries share the ENU locale, and only BrandID 0 matches the request. An empty
            // BaseUrl means there is nothing to check, so the marketing URL is the one to launch.
            File.WriteAllText(file,
                "<WebUrls><ENU BrandID='0'><EngagementOrganizer><BaseUrl></BaseUrl>" +
                "<MarketingUrl>https://example.invalid/organizer</MarketingUrl></EngagementOrganizer></ENU>" +
                "<ENU BrandID='1'><EngagementOrganizer><MarketingUrl>https://example.invalid/corp</MarketingUrl></EngagementOrganizer></ENU></WebUrls>");

            var result = EngagementOrganizerCommand.Invoke(Request(file));

            Assert.Empty(result.ErrorMessages);
            Assert.Equal("https://example.invalid/organizer", result.UrlToLaunch);
        }

        [Fact]
        public void EngagementOrganizer_MissingUrlFile_ComesBackAsOneErrorMessage()
        {
            var file = Path.Combine(_dir, "missing.xml");

            // A missing URL file comes back as exactly one error message, not as an exception.
            var result = EngagementOrganizerCommand.Invoke(Request(file));

            Assert.Null(result.UrlToLaunch);
            Assert.Equal("File not found: " + file, result.ErrorMessages.Single());
        }

        [Fact]
        public void GenerateRandomPassword_GivesTheLengthAskedAndNothingForNoLength()
        {
            // Twenty draws with at least two different results show that the output is not fixed.
            // Zero or negative lengths give an empty string instead of throwing.
            var passwords = Enumerable.Range(0, 20).Select(i => GenerateRandomPasswordCommand.Invoke(12)).ToList();

            Assert.All(passwords, p => Assert.Equal(12, p.Length));
            Assert.True(passwords.Distinct().Count() > 1);
            Assert.Equal(string.Empty, GenerateRandomPasswordCommand.Invoke(0));
            Assert.Equal(string.Empty, GenerateRandomPasswordCommand.Invoke(-3));
        }
    }
}
