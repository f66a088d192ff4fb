using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.IO;
using Galdalin.CommonLibrary.Xml.Serialization;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Entities.Helpers;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.BL.Features.Authentication;
using Galdalin.Engagement.BL.Features.Broker;
using Galdalin.Engagement.BL.Features.DataMigration;
using Galdalin.Engagement.BL.Features.DataMigration.ClientExport;
using Galdalin.Engagement.BL.Features.DataMigration.ImportData;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Hashing;
using Galdalin.Engagement.BL.Features.PasswordRules;
using Galdalin.Engagement.BL.Features.Reports;
using Galdalin.Engagement.BL.Features.StaffEmail;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands;
using Galdalin.Engagement.Services.Cryptography;
using Xunit;

namespace Galdalin.Engagement.BL.Tests
{
    public class PasswordRulesTests
    {
        [Fact]
        public void StrongRulesetChecksAProposedPassword()
        {
            var ruleset = new PasswordRulesetBuilder(new PasswordRulesConfiguration()).GetDefaultStrongRuleset();
            foreach (var rule in ruleset.Rules)
                rule.Enabled = rule.Id == PasswordRuleKeys.MinimumCharactersRequired || rule.Id == PasswordRuleKeys.OneUpperRequired || rule.Id == PasswordRuleKeys.OneDigitRequired;
            ruleset.Rules.Single(r => r.Id == PasswordRuleKeys.MinimumCharactersRequired).Parameters.Add(new PasswordRuleParameterData { Name = "Length", Type = "int", Value = "8" });
            var rules = new PasswordRulesBuilder(new BlPasswordRulesFactory()).BuildPasswordRules(ruleset);
            var validator = new PasswordValidator(null);

            var weak = validator.CheckRules(rules, new PasswordRulesContext("jsmith", "abc1", PasswordRuleApplicableWhen.ChangeValidation, null));
            Assert.Equal(new[] { PasswordRuleKeys.MinimumCharactersRequired, PasswordRuleKeys.OneUpperRequired },
                weak.CheckResults.Where(r => r.Success == PasswordRuleResultValue.Fail).Select(r => r.Id).OrderBy(k => k).ToArray());

            var strong = validator.CheckRules(rules, new PasswordRulesContext("jsmith", "Correct-Horse-9", PasswordRuleApplicableWhen.ChangeValidation, null));
            Assert.Equal(3, strong.CheckResults.Count);
            Assert.All(strong.CheckResults, r => Assert.Equal(PasswordRuleResultValue.Pass, r.Success));
        }

        [Fact]
        public void NoTriggerRunsNoRule()
        {
            var ruleset = new PasswordRulesetBuilder(new PasswordRulesConfiguration()).GetDefaultStrongRuleset();
            var rules = new PasswordRulesBuilder(new BlPasswordRulesFactory()).BuildPasswordRules(ruleset);
            var result = new PasswordValidator(null).CheckRules(rules, new PasswordRulesContext("jsmith", "a", PasswordRuleApplicableWhen.Never, null));
            Assert.Empty(result.CheckResults);
        }
    }

    public class HashingTests
    {
        [Fact]
        public void Sha512HashDependsOnTextAndSalt()
        {
            var hasher = new HasherFactory().Get(HasherKeys.Sha512);
            var salt = new Salt("salt-one");
            var first = hasher.Hash("secret", salt);
            Assert.Equal(HasherKeys.Sha512, first.Algorithm);
            Assert.Equal(64, first.Bytes.Length);
            Assert.Equal(first.Bytes, hasher.Hash("secret", new Salt("salt-one")).Bytes);
            Assert.NotEqual(first.Bytes, hasher.Hash("secret", new Salt("salt-two")).Bytes);
            Assert.NotEqual(first.Bytes, hasher.Hash("Secret", salt).Bytes);
        }
    }

    public class WorkpaperRulesTests
    {
        [Fact]
        public void TrialBalanceAndReportTypesAreTold()
        {
            Assert.True(WorkpaperType.StandardTrialBalance.IsTrialBalance());
            Assert.True(WorkpaperType.FundTrialBalancePre60.IsTrialBalance());
            Assert.False(WorkpaperType.TrialBalanceReport.IsTrialBalance());
            Assert.True(WorkpaperType.TrialBalanceReport.IsReport());
            Assert.False(WorkpaperType.KnowledgeCoach.IsReport());
            Assert.True(WorkpaperTypeHelper.IsTrialBalancePre60Format(WorkpaperType.WritupTrialBalaancePre60));
            Assert.False(WorkpaperTypeHelper.IsTrialBalancePost60Format(WorkpaperType.WritupTrialBalaancePre60));
        }

        [Fact]
        public void RollForwardValidatorRejectsMissingAndUndefinedValues()
        {
            var validator = new DefineWorkpaperRollForwardValidator();
            Assert.True(validator.Validate(Request(RollForward.ReplaceInRollForwardWithFile)).IsValid);
            Assert.False(validator.Validate(Request(null)).IsValid);
            Assert.False(validator.Validate(Request((RollForward)99)).IsValid);
            Assert.False(validator.Validate(Request("Include")).IsValid);
        }

        private static ValidateDefineWorkpaperFieldRequest Request(object proposed)
        {
            return new ValidateDefineWorkpaperFieldRequest(null, new List<WorkpaperProperties>(), null, "RollForward", proposed);
        }
    }

    public class BrokerTokenTests
    {
        [Fact]
        public void TokenRoundTripsThroughItsXml()
        {
            var issuer = new TestBrokerInfo { Name = "server-1" };
            var original = new Token(issuer, new DateTime(2026, 1, 2, 3, 4, 5));
            var token = new Token(issuer, original, new DateTime(2026, 2, 3, 4, 5, 6));

            var xml = token.ToXmlString();
            var read = (Token)IXmlSerializableExtensions.Deserialize(xml, typeof(Token));

            Assert.Equal(token.Id, read.Id);
            Assert.Equal(token.ExpirationDate, read.ExpirationDate);
            Assert.Equal(original.Id, read.OriginalToken.Id);
            Assert.Equal(original.ExpirationDate, read.OriginalToken.ExpirationDate);
            Assert.Equal("server-1", ((TestBrokerInfo)read.Issuer).Name);
        }

        /// <summary>A broker info as the engagement broker's: it writes and reads its name.</summary>
        public class TestBrokerInfo : IBrokerInfo
        {
            public string Name { get; set; }
            public BrokerType Type => BrokerType.Engagement;
            public bool Equals(IBrokerInfo brokerInfo) => (brokerInfo as TestBrokerInfo)?.Name == Name;
            public System.Xml.Schema.XmlSchema GetSchema() => null;
            public void ReadXml(System.Xml.XmlReader reader) { Name = reader["Name"]; reader.Read(); }
            public void WriteXml(System.Xml.XmlWriter writer) => writer.WriteAttributeString("Name", Name);
        }
    }

    public class ClientExportTests
    {
        [Fact]
        public void ExportWritesTheMappedColumnsInOrder()
        {
            var path = Path.Combine(Path.GetTempPath(), "clients-" + Guid.NewGuid() + ".csv");
            try
            {
                var id = Guid.NewGuid();
                var request = new ExportClientRequest
                {
                    FilePath = path,
                    Models = new List<ExportClientCsvModel>
                    {
                        new ExportClientCsvModel { Id = id, ClientId = "C-1", ClientName1 = "Acme, Inc.", City = "Springfield", RowNumber = 7 }
                    }
                };
                new ExportClientRequestHandler().Handle(request);

                var lines = File.ReadAllLines(path);
                Assert.Equal("Client ID,Client name1,Client name2,Address1,Address2,City,State,Zip code,Country,Industry type,Entity type,Id", lines[0]);
                Assert.Equal("C-1,\"Acme, Inc.\",,,,Springfield,,,,,," + id, lines[1]);
                Assert.Equal(2, lines.Length);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void NothingToExportWritesNoFile()
        {
            var path = Path.Combine(Path.GetTempPath(), "clients-" + Guid.NewGuid() + ".csv");
            var request = new ExportClientRequest { FilePath = path, Models = new List<ExportClientCsvModel>() };
            new ExportClientRequestHandler().Handle(request);
            Assert.False(File.Exists(path));
            Assert.Contains("Nothing to export", request.ResultMessages);
        }
    }

    public class AuthenticationRequestHandlerTests
    {
        [Fact]
        public void ResultFollowsTheAuthenticationOutcome()
        {
            Assert.Equal(RequestResult.Success, Handle(PasswordRuleResultValue.Pass));
            Assert.Equal(RequestResult.Success, Handle(PasswordRuleResultValue.PassRequestChangeExpired));
            Assert.Equal(RequestResult.Unauthorized, Handle(PasswordRuleResultValue.Fail));
            Assert.Equal(RequestResult.Unauthorized, Handle(PasswordRuleResultValue.FailIncorrectCaseOnly));
        }

        private static RequestResult Handle(PasswordRuleResultValue value)
        {
            var authenticator = Fakes.Make<IAuthenticator>(m => new AuthenticationResult { Value = value });
            var request = new AuthenticationRequest { UserId = "jsmith", Password = "Correct-Horse-9" };
            var result = new AuthenticationRequestHandler(authenticator).Handle(request);
            Assert.Equal(value, request.Results.Value);
            return result;
        }
    }

    public class ImportStaffDataTests
    {
        [Fact]
        public void ImportOfValidRowsSucceeds()
        {
            var path = Path.Combine(Path.GetTempPath(), "staff-" + Guid.NewGuid() + ".csv");
            var staff = DataMigrationSession.LoggedInStaff;
            try
            {
                File.WriteAllLines(path, new[]
                {
                    "Active,Deleted,Login,Work Email,Last Name,First Name,Middle Name,Initials,Department,Position,Staff Group,Internal Id",
                    "Yes,No,jsmith,jsmith@example.com,Smith,John,,JS,Audit,Manager,Staff," + Guid.NewGuid()
                });
                DataMigrationSession.LoggedInStaff = Fakes.Make<IStaffEntity>();
                var dataSink = Fakes.Make<IRequestSink>(m =>
                {
                    var bulk = (BulkUpdateStaffEmailDataRequest)m.InArgs[0];
                    bulk.UpdatedCount = bulk.Requests.Count;
                    bulk.FailedRowNumbers = new List<int>();
                    return RequestResult.Success;
                });
                var dataContext = Fakes.Make<IDataContext>(m => m.MethodName == "get_RequestSink" ? dataSink : null);
                var sink = Fakes.Make<IRequestSink>(m => new StaffEmailValidateRequestHandler().Handle(m.InArgs[0]));
                var context = Fakes.Make<IContext>(m => m.MethodName == "get_DataContext" ? dataContext
                    : m.MethodName == "get_RequestSink" ? (object)sink : null);

                var request = new ImportStaffDataRequest { Path = path };
                Assert.Equal(RequestResult.Success, new ImportStaffDataRequestHandler(context, null).Handle(request));
                Assert.Equal(1, request.RecordCountFromCsv);
                Assert.Equal(1, request.UpdatedCount);
            }
            finally
            {
                DataMigrationSession.LoggedInStaff = staff;
                File.Delete(path);
            }
        }
    }

    /// <summary>The socket file access layer against a file server on port 6735 that reads each command's arguments.</summary>
    public class SocketFileAccessLayerTests
    {
        [Fact]
        public void FileCopySendsItsOverwriteFlag()
        {
            var listener = new TcpListener(IPAddress.Loopback, 6735);
            listener.Start();
            try
            {
                var server = Task.Run(() =>
                {
                    var received = new List<string>();
                    using (var tcp = listener.AcceptTcpClient())
                    using (var stream = tcp.GetStream())
                    {
                        stream.ReadTimeout = 5000;
                        var header = new byte[268];
                        stream.ReadBytes(ref header);
                        stream.WriteStringToCpp("public key");
                        for (var i = 0; i < 3; i++) stream.ReadStringFromCpp();
                        for (var call = 0; call < 2; call++)
                        {
                            Assert.Equal(12, stream.ReadInt32());
                            received.Add(stream.ReadStringFromCpp() + ">" + stream.ReadStringFromCpp() + ":" + stream.ReadBoolean());
                            stream.WriteBoolean(true);
                        }
                    }
                    return received;
                });
                var issuer = new EngagementBrokerInfo("127.0.0.1");
                var broker = Fakes.Make<IBrokerClient>(m => new Token(issuer, DateTime.Now.AddHours(1)));
                var crypto = Fakes.Make<ICryptographyService>(m =>
                {
                    if (m.MethodName == "GenerateEncryptedRijndaelKeyIV")
                        return new ReturnMessage(new byte[] { 1 }, new object[] { null, new byte[16], new byte[16] }, 3, m.LogicalCallContext, m);
                    return m.MethodName == "Encrypt" ? m.InArgs[0] : null;
                });
                using (var layer = new SocketFileAccessLayer("127.0.0.1", Fakes.Make<IBrokerClientFactory>(m => broker), crypto))
                {
                    layer.FileCopy(@"C:\Bins\a.doc", @"C:\Bins\b.doc", true);
                    layer.FileCopy(@"C:\Bins\a.doc", @"C:\Bins\c.doc", false);
                }
                Assert.True(server.Wait(TimeSpan.FromSeconds(30)));
                Assert.Equal(new[] { @"C:\Bins\a.doc>C:\Bins\b.doc:True", @"C:\Bins\a.doc>C:\Bins\c.doc:False" }, server.Result);
            }
            finally
            {
                listener.Stop();
            }
        }
    }

    /// <summary>Answers an interface's calls through a function; value types default when it answers null.</summary>
    internal static class Fakes
    {
        public static T Make<T>(Func<IMethodCallMessage, object> answer = null)
        {
            return (T)new Fake(typeof(T), answer ?? (m => null)).GetTransparentProxy();
        }

        private class Fake : RealProxy
        {
            private readonly Func<IMethodCallMessage, object> _answer;

            public Fake(Type type, Func<IMethodCallMessage, object> answer) : base(type) { _answer = answer; }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var answer = _answer(call);
                if (answer is IMessage message) return message;
                var type = ((MethodInfo)call.MethodBase).ReturnType;
                var value = answer ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }
    }

    public class ReportDefinitionTests
    {
        [Fact]
        public void SqlReportDefinitionLoadsAndSavesItsParts()
        {
            var path = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid() + ".xml");
            try
            {
                new XElement("ReportDefinition",
                    new XElement("Category", "Staff"),
                    new XElement("Name", "Staff List"),
                    new XElement("Content", new XAttribute("executionType", "SQL"), "select * from Staff where deleted = @deleted"),
                    new XElement("Parameter", new XAttribute("name", "@deleted"), new XAttribute("preFilter", "Deleted")),
                    new XElement("Table", "Staff"),
                    new XElement("Relation", new XAttribute("name", "r1"), new XAttribute("parentTable", "Staff"), new XAttribute("parentColumn", "staffguid"),
                        new XAttribute("childTable", "StaffPhone"), new XAttribute("childColumn", "staffguid")),
                    new XElement("PreFilter", "Deleted")).Save(path);

                var definition = new XmlReportDefinition(path);
                definition.Save();
                var reloaded = new XmlReportDefinition(path);

                var sql = Assert.IsType<SqlReportContentDefinition>(reloaded.Content);
                Assert.Equal("Staff", reloaded.Category);
                Assert.Equal("Staff List", reloaded.Name);
                Assert.Equal("select * from Staff where deleted = @deleted", sql.Definition);
                Assert.Equal("Deleted", sql.Parameters.Single().PreFilterName);
                Assert.Equal("Staff", sql.Tables.Single().Name);
                Assert.Equal("StaffPhone", sql.Relations.Single().ChildTable);
                Assert.Equal(new[] { "Deleted" }, sql.PreFilters.TextBoxes);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
