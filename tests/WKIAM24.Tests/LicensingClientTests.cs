using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ELDETEC.LORDETRA.Web.SRM.Client.Util;
using WKIAM.Impl;
using WKIAM.Model.Partial;
using Xunit;

namespace WKIAM24.Tests
{
    public class LicensingClientTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "wkiam-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dir))
                Directory.Delete(_dir, true);
        }

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// A licensing service on this machine that answers one request with the given status and body: it
        /// never grants a licence.
        /// </summary>
        private static async Task<(LicensingResponse Response, string Path, string Auth)> CallRefusingService(LicensingRequest request, HttpStatusCode status, string body)
        {
            // HttpListener prefixes must end with a slash.
            string baseUrl = $"http://127.0.0.1:{FreePort()}/";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(baseUrl);
                listener.Start();
                request.WSAddress = baseUrl;
                // The call starts before the listener waits, so the request is already in flight
                // when GetContextAsync runs.
                Task<LicensingResponse> call = new LicensingClient().GetLicenseAsync(request);

                HttpListenerContext ctx = await listener.GetContextAsync();
                // Path and header are read before Close ends the exchange.
                string path = ctx.Request.Url.AbsolutePath, auth = ctx.Request.Headers["Authorization"];
                ctx.Response.StatusCode = (int)status;
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
                // The call can only finish once the response is closed, so it is awaited last.
                return (await call, path, auth);
            }
        }

        private LicensingRequest Request(string file = "perm.key")
        {
            // AllowOverwrite is set so that an existing file cannot be the reason for a refusal.
            // The file sits under _dir, which Dispose removes.
            return new LicensingRequest
            {
                ProgramName = "Engagement",
                AccountId = "0001234",
                ApiKey = "key-1",
                FileNameWithPath = Path.Combine(_dir, file),
                AllowOverwrite = true,
            };
        }

        [Fact]
        public async Task RefusedLicenceStaysRefusedAndNothingIsSaved()
        {
            LicensingRequest request = Request();
            var result = await CallRefusingService(request, HttpStatusCode.Unauthorized, "{\"code\":\"API_Key_Is_Expired\",\"message\":\"expired\"}");

            // The URL is built as api/Licensing/program/{ProgramName}/account/{AccountId}. The API
            // key goes in as a Bearer token.
            Assert.Equal("/api/Licensing/program/Engagement/account/0001234", result.Path);
            Assert.Equal("Bearer key-1", result.Auth);
            Assert.False(result.Response.IsSuccess);
            // On refusal, Response holds the "code" field of the JSON body.
            Assert.Equal("API_Key_Is_Expired", result.Response.Response);
            Assert.False(File.Exists(request.FileNameWithPath));
        }

        [Theory]
        [InlineData("<html>Server error</html>", Constants.ERROR_FETCHING_LICENSE_FILE)]
        [InlineData("{ not json }", Constants.ERROR_PARSING_RESPONSE)]
        public async Task UnreadableRefusalIsReportedAsItsOwnCode(string body, string expected)
        {
            var result = await CallRefusingService(Request(), HttpStatusCode.InternalServerError, body);

            Assert.False(result.Response.IsSuccess);
            Assert.Equal(expected, result.Response.Response);
        }

        [Fact]
        public async Task UnreachableServiceIsAFetchFailure()
        {
            LicensingRequest request = Request();
            // This port is free but nothing listens on it, so the connection is refused.
            request.WSAddress = $"http://127.0.0.1:{FreePort()}/";

            LicensingResponse response = await new LicensingClient().GetLicenseAsync(request);

            Assert.False(response.IsSuccess);
            Assert.Equal(Constants.ERROR_FETCHING_LICENSE_FILE, response.Response);
        }

        [Theory]
        [InlineData("", "0001", "k", "x\\perm.key", Constants.ERROR_PROGRAM_NAME_NOT_SUPPLIED)]
        [InlineData("P", " ", "k", "x\\perm.key", Constants.ERROR_ACCOUNT_ID_NOT_SUPPLIED)]
        [InlineData("P", "0001", null, "x\\perm.key", Constants.ERROR_API_KEY_NOT_SUPPLIED)]
        [InlineData("P", "0001", "k", null, Constants.ERROR_LICENSE_FILE_LOCATION_IS_NOT_SUPPLIED)]
        [InlineData("P", "0001", "k", "perm.key", Constants.ERROR_INVALID_DIRECTORY_SUPPLIED)]
        [InlineData("P", "0001", "k", "x/perm", Constants.ERROR_INVALID_FILE_EXTENSION_SUPPLIED)]
        public async Task RequestIsCheckedBeforeAnyCall(string program, string account, string apiKey, string file, string expected)
        {
            // Each row breaks one field and keeps the rest valid. Blank-only text counts as not
            // supplied, the path needs a directory and an extension, and each failure has its own
            // code.
            var request = new LicensingRequest { ProgramName = program, AccountId = account, ApiKey = apiKey, FileNameWithPath = file, WSAddress = "http://127.0.0.1:9/" };

            LicensingResponse response = await new LicensingClient().GetLicenseAsync(request);

            Assert.False(response.IsSuccess);
            Assert.Equal(expected, response.Response);
        }

        [Fact]
        public async Task NullRequestIsRefused()
        {
            LicensingResponse response = await new LicensingClient().GetLicenseAsync(null);

            Assert.False(response.IsSuccess);
            Assert.Equal(Constants.ERROR_REQUEST_IS_NULL, response.Response);
        }
    }
}
