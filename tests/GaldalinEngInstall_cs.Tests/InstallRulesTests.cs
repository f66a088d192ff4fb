using System;
using GaldalinEngInstall_cs;
using GaldalinEngInstall_cs.CustomActionsFolder.DatabasePatches;
using Xunit;

namespace GaldalinEngInstall_cs.Tests
{
    public class InstallRulesTests
    {
        private const string Location = "GaldalinEngInstall_cs.CustomActionsFolder.DatabasePatches.Resources.";

        [Fact]
        public void PasswordManager_decrypts_what_it_encrypted_only_with_the_same_pass_phrase()
        {
            string cipher = PasswordManager.Encrypt("s3cret pw", "phrase-1");

            Assert.Equal("s3cret pw", PasswordManager.Decrypt(cipher, "phrase-1"));
            // Encrypting the same password twice gives different cipher text, so two cipher texts
            // cannot be compared to tell whether they hold the same password.
            Assert.NotEqual(cipher, PasswordManager.Encrypt("s3cret pw", "phrase-1"));
            // Another pass phrase never gives the password back: mostly the padding check throws, and where a wrong
            // key happens to leave valid padding the text that comes out is not the password.
            string other = null;
            try { other = PasswordManager.Decrypt(cipher, "phrase-2"); } catch (Exception) { }
            Assert.NotEqual("s3cret pw", other);
        }

        [Fact]
        public void GetSAPassword_gives_an_empty_password_when_decrypting_fails()
        {
            // With this pass phrase the decryption fails, and the method returns "" instead of
            // throwing.
            Assert.Equal("", PasswordManager.GetSAPassword("phrase-1"));
        }

        [Fact]
        public void Patch_script_lines_after_the_last_GO_still_form_a_batch()
        {
            // GetSqlBatches is private static and reached by name through reflection, so renaming
            // it or changing its signature breaks this test at run time, not at compile time.
            var batches = (System.Collections.Generic.List<string>)typeof(DatabasePatchEngine)
                .GetMethod("GetSqlBatches", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .Invoke(null, new object[] { "CREATE TABLE T (A int)\r\nGO\r\nCREATE INDEX IX ON T (A)\r\n" });

            // The GO line itself is dropped, each batch keeps its trailing CRLF, and text after
            // the last GO still forms a batch.
            Assert.Equal(new[] { "CREATE TABLE T (A int)\r\n", "CREATE INDEX IX ON T (A)\r\n" }, batches);
        }

        /// <summary>
        /// Name rule: major.minor.build.number.DATABASE.text.sql. A database name is upper-cased,
        /// and TB_LOCALBIN or KC_CENTRALADMIN also brings its partner database. MASTER gives no
        /// databases, and a non-numeric or too-short name gives major 0 and no databases.
        /// </summary>
        [Theory]
        [InlineData("7.0.1.001.KC.AddIndex.sql", 7, false, new[] { "KC" })]
        [InlineData("8.1.0.002.TB_LOCALBIN.Fix.sql", 8, true, new[] { "TB_LOCALBIN", "TB_CENTRALBIN" })]
        [InlineData("7.2.0.003.kc_centraladmin.Fix.sql", 7, false, new[] { "KC_CENTRALADMIN", "KC_LOCALADMIN" })]
        [InlineData("7.2.0.004.MASTER.Fix.sql", 7, false, new string[0])]
        [InlineData("X.2.0.005.KC.Fix.sql", 0, false, new string[0])]
        [InlineData("7.2.KC.Fix.sql", 0, false, new string[0])]
        public void Patch_name_gives_its_major_version_and_target_databases(string shortName, int major, bool bin, string[] databases)
        {
            // The full resource name is the location prefix plus the short name.
            DatabasePatch patch = new DatabasePatch(Location + shortName, Location);

            // No script of that name is embedded, so the patch is never applicable here.
            Assert.False(patch.IsValidAndApplicable(null, "7.0"));
            Assert.Equal(major, patch.MajorVersion);
            Assert.Equal(bin, patch.IsBinDatabase);
            Assert.Equal(databases, patch.ApplyToDatabases);
        }
    }
}
