using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using ELDETEC.LORDETRA.Web.API.Business.Collections.SRM;
using Xunit;

namespace WKIAM24.Tests
{
    public class ClientConfigResponseTests
    {
        // The configuration service may answer with server defaults only; a token is then read from the defaults.
        [Fact]
        public void ATokenIsFoundAmongTheDefaultsWhenTheAnswerHasNoOwnItems()
        {
            const string answer = "{\"DefaultConfigurationItems\":[{\"Name\":\"GenCommToken\",\"Value\":\"1\",\"ValueType\":\"bool\",\"Default\":true}]}";
            var serializer = new DataContractJsonSerializer(typeof(ClientConfigResponseEntity));
            var config = (ClientConfigResponseEntity)serializer.ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(answer)));

            Assert.Equal("1", config.GetItem("gencommtoken").Value);
        }
    }
}
