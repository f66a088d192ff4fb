using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Hash;
using Galdalin.CommonLibrary.Instrumentation.ErrorFormatter;
using Galdalin.CommonLibrary.Security.Cryptography;
using Galdalin.CommonLibrary.Xml;
using Microsoft.Win32;
using Xunit;

namespace Galdalin.CommonLibrary.Tests
{
    public class ZipTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "gcl-zip-" + Guid.NewGuid().ToString("N"));

        public ZipTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void ZipSingleFileThenUnZipGivesTheFileBack()
        {
            var source = Path.Combine(_dir, "data.txt");
            File.WriteAllText(source, "trial balance");
            var zip = Path.Combine(_dir, "out.zip");
            var target = Path.Combine(_dir, "unzipped");

            Assert.True(ZipUnZipWrapper.ZipSingleFile(zip, source));
            Assert.True(ZipUnZipWrapper.UnZip(zip, target));

            var extracted = Directory.GetFiles(target, "data.txt", SearchOption.AllDirectories);
            Assert.Single(extracted);
            Assert.Equal("trial balance", File.ReadAllText(extracted[0]));
        }

        [Fact]
        public void ZipKeepsEachQuotedNameWholeWhenItHoldsAColon()
        {
            var folder = Path.Combine(_dir, "C:data"); // the colon stands where a drive letter's would
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "a.txt"), "one");
            File.WriteAllText(Path.Combine(_dir, "b.txt"), "two");
            var zip = Path.Combine(_dir, "out.zip");

            Assert.True(ZipUnZipWrapper.Zip(zip, "'" + Path.Combine(folder, "a.txt") + "' '" + Path.Combine(_dir, "b.txt") + "'"));

            using (var z = Ionic.Zip.ZipFile.Read(zip))
            {
                Assert.Equal(2, z.Count);
                Assert.Contains(z.EntryFileNames, n => n.EndsWith("a.txt"));
                Assert.Contains(z.EntryFileNames, n => n.EndsWith("b.txt"));
            }
        }

        [Fact]
        public void UnZipRefusesAnEntryThatLeavesTheTargetFolder()
        {
            var zip = Path.Combine(_dir, "evil.zip");
            using (var z = new Ionic.Zip.ZipFile())
            {
                z.AddEntry("../escaped.txt", "x");
                z.Save(zip);
            }

            Assert.Throws<IOException>(() => ZipUnZipWrapper.UnZip(zip, Path.Combine(_dir, "target")));
            Assert.False(File.Exists(Path.Combine(_dir, "escaped.txt")));
        }
    }

    public class StringRuleTests
    {
        [Theory]
        [InlineData(@"C:\Data", @"C:\Data\")]
        [InlineData(@"C:\Data\", @"C:\Data\")]
        [InlineData("", "")]
        [InlineData(null, "")]
        public void AddTrailingBackslashAddsOnlyWhenMissing(string input, string expected)
        {
            Assert.Equal(expected, input.AddTrailingBackslash());
        }

        [Theory]
        [InlineData("Pässwörd AB")]
        [InlineData("x")]
        public void ToBytesFromBytesRoundTrips(string value)
        {
            var bytes = value.ToBytes();
            Assert.Equal(value.Length * 2, bytes.Length);
            Assert.Equal(value, bytes.FromBytes());
        }

        [Fact]
        public void EmptyStringHasNoBytes()
        {
            Assert.Null("".ToBytes());
            Assert.Equal("", new byte[0].FromBytes());
        }
    }

    // HashAlgorithmProvider shares one HashAlgorithm between all callers, so the tests that hash run one at a time.
    [Collection("HashAlgorithmProvider")]
    public class HashTests
    {
        [Theory]
        [InlineData(255u, HashRenderer.Base.Base16, 4, "00FF")]
        [InlineData(18u, HashRenderer.Base.Base16, 2, "21")]   // digits come least significant first
        [InlineData(14u, HashRenderer.Base.Base16, 1, "G")]    // E is rendered as G
        [InlineData(12345u, HashRenderer.Base.Base10, 3, "345")] // longer renders keep the last digits
        public void FormatRendersPadsAndCuts(uint value, HashRenderer.Base @base, int length, string expected)
        {
            Assert.Equal(expected, HashString.Format(value, @base, length));
        }

        [Fact]
        public void FormatRejectsZeroLength()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => HashString.Format(1u, HashRenderer.Base.Base34, 0));
        }

        [Fact]
        public void ComputeIsStableAndOfTheAskedLength()
        {
            var a = HashString.Compute("System.IO.IOException", HashRenderer.Base.Base34, 4);
            Assert.Equal(4, a.Length);
            Assert.Equal(a, HashString.Compute("System.IO.IOException", HashRenderer.Base.Base34, 4));
            Assert.NotEqual(a, HashString.Compute("System.ArgumentException", HashRenderer.Base.Base34, 4));
        }

        [Fact]
        public void Md5FileHasherComparesContents()
        {
            var a = Path.GetTempFileName();
            var b = Path.GetTempFileName();
            try
            {
                File.WriteAllText(a, "one");
                File.WriteAllText(b, "one");
                var hasher = new MD5FileHasher();
                Assert.False(hasher.IsHashDifferent(a, b));
                File.WriteAllText(b, "two");
                Assert.True(hasher.IsHashDifferent(a, b));
                Assert.True(hasher.IsHashDifferent(a, b + ".missing"));
            }
            finally
            {
                File.Delete(a);
                File.Delete(b);
            }
        }
    }

    public class XmlEncryptionTests
    {
        // Decrypting is not tested: Mono's EncryptedXml.DecryptDocument fails on any EncryptedKey document
        // ("Symmetric algorithm is not specified"), also for the plain framework sample.
        [Fact]
        public void EncryptHidesTheWholeDocumentUnderTheKeysetName()
        {
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                var keyset = new RsaKeyset
                {
                    KeyName = "test-key",
                    PublicXml = rsa.ToXmlString(false),
                    PublicPrivateXml = rsa.ToXmlString(true)
                };
                var plain = new XmlDocument();
                plain.LoadXml("<engagementSupport><value>42</value></engagementSupport>");

                var encrypted = new XmlRsaEncryption(keyset).Encrypt(plain);

                Assert.Equal("EncryptedData", encrypted.DocumentElement.LocalName);
                Assert.DoesNotContain("engagementSupport", encrypted.OuterXml);
                Assert.Equal("test-key", encrypted.GetElementsByTagName("KeyName")[0].InnerText);
                Assert.Equal("engagementSupport", plain.DocumentElement.LocalName); // the caller's document is left as it was
            }
        }
    }

    [Collection("HashAlgorithmProvider")]
    public class ErrorFormatterTests
    {
        [Fact]
        public void SpecResolvesTypeSourceAndLiteralText()
        {
            Exception caught;
            try
            {
                throw new InvalidOperationException("x");
            }
            catch (Exception ex)
            {
                caught = ex;
            }

            var spec = ErrorFormatterParser.Parse("{{ExceptionType}} at {{ExceptionSource}}|{{ExceptionType|34|4}}");
            var text = new ErrorFormatter().Resolve(caught, 0, spec);

            var parts = text.Split('|');
            Assert.Equal("System.InvalidOperationException at " + typeof(ErrorFormatterTests).FullName + "." + nameof(SpecResolvesTypeSourceAndLiteralText), parts[0]);
            Assert.Equal(HashString.Compute("System.InvalidOperationException", HashRenderer.Base.Base34, 4), parts[1]);
        }
    }

    public class RegistryRuleTests : IDisposable
    {
        private const string KeyPath = @"Software\Galdalin.CommonLibrary.Tests";
        private readonly RegistryKey _key = Registry.CurrentUser.CreateSubKey(KeyPath);

        public void Dispose()
        {
            _key.Dispose();
            Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
        }

        [Fact]
        public void SafelyReadersFallBackToTheDefault()
        {
            _key.SetValue("Flag", 2, RegistryValueKind.DWord);
            _key.SetValue("Text", "yes");
            _key.SetValue("Folder", @"C:\Work");

            Assert.True(_key.GetBoolSafely("Flag"));          // any nonzero DWORD is true
            Assert.True(_key.GetBoolSafely("Text", true));    // a string is not a bool: default
            Assert.False(_key.GetBoolSafely("Missing"));
            Assert.Equal("yes", _key.GetStringSafely("Text"));
            Assert.Equal("fallback", _key.GetStringSafely("Missing", "fallback"));
            Assert.Equal(@"C:\Work\", _key.GetPathSafely("Folder"));
            Assert.Equal("", _key.GetPathSafely("Missing"));
        }
    }
}
