using Galdalin.TrialBalance.BL.ImportExternal.Csa;
using Galdalin.TrialBalance.BL.ImportExternal.Csa.Data;
using Xunit;

namespace Galdalin.TrialBalance.BL.ImportExternal.Tests
{
    // A CSA client file may carry a password (its Client row's Protected flag and Password); the import asks for it
    // before reading the file, and only the exact password opens it.
    public class CsaPasswordTests
    {
        [Fact]
        public void OnlyTheExactPasswordOfAProtectedClientFileMatches()
        {
            var data = new CSAInfoDataSet();
            Assert.False(CsaPassword.IsPasswordProtected(data));             // no client read

            var client = data.Client.NewClientRow();
            client.Protected = true;
            data.Client.Rows.Add(client);
            Assert.False(CsaPassword.IsPasswordProtected(data));             // flagged, but no password

            client.Password = "Secret";
            Assert.True(CsaPassword.IsPasswordProtected(data));
            Assert.True(CsaPassword.DoesPasswordMatch("Secret", data));
            Assert.False(CsaPassword.DoesPasswordMatch("secret", data));
            Assert.False(CsaPassword.DoesPasswordMatch("", data));

            client.Protected = false;
            Assert.False(CsaPassword.IsPasswordProtected(data));
            Assert.False(CsaPassword.DoesPasswordMatch("Secret", data));     // nothing to match on an open file
        }
    }
}
