using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Galdalin.KnowledgeCoach.Base.Extension;
using Galdalin.KnowledgeCoach.Interface;
using Xunit;

namespace Galdalin.KnowledgeCoach.Base.Extension.Tests
{
    public class BaseExtensionTests
    {
        /// <summary>
        /// This subclass records DeleteSpecialist's arguments and exposes protected helpers of
        /// BaseExtension.
        /// </summary>
        private class TestExtension : BaseExtension
        {
            public object[] DeleteSpecialistArgs;

            /// <summary>
            /// ExecuteMethod reaches this override, so the rule's dispatch goes through the virtual
            /// method.
            /// </summary>
            public override void DeleteSpecialist(params object[] arrParameters)
            {
                DeleteSpecialistArgs = arrParameters;
            }

            /// <summary>
            /// Echo is not a registered rule and can be reached only through the reflection path.
            /// </summary>
            public string Echo(string value)
            {
                return "echo:" + value;
            }

            public string RecommendRMM(string ir, string cr)
            {
                return GetRecommendRMM(ir, cr);
            }

            public string ScopingRecommended(string sigClassOfTxn, string materialAccount, string sigOfFraud, string riskForSubTest)
            {
                return GetScopingRecommended(sigClassOfTxn, materialAccount, sigOfFraud, riskForSubTest);
            }

            public void SignOff(IDREData dreData)
            {
                UpdateSignOffData(dreData);
            }
        }

        // Plays an interface: each call returns the value stored under its member name (null for any other).
        private class Stand : RealProxy
        {
            private readonly Dictionary<string, object> m_Answers;

            public Stand(Type type, Dictionary<string, object> answers) : base(type)
            {
                m_Answers = answers;
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                object answer;
                m_Answers.TryGetValue(call.MethodName, out answer);
                return new ReturnMessage(answer, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void Factory_LoadsTheExtensionDll_AndFindsTheTitleExtension()
        {
            string dll = typeof(BaseExtension).Assembly.Location;
            IKnowledgeCoachTitleExtension extension = Factory.GetExtensionObject(Path.GetFullPath(dll));
            Assert.NotNull(extension);
            // Comparing by full name holds whether or not the loaded type is the same Type object
            // as typeof(BaseExtension).
            Assert.Equal(typeof(BaseExtension).FullName, extension.GetType().FullName);
        }

        [Fact]
        public void ExecuteMethod_RunsRegisteredRule_ByTrimmedCaseInsensitiveName_AndReturnsNull()
        {
            TestExtension extension = new TestExtension();
            object[] args = new object[] { "row" };
            // Surrounding spaces and mixed case still find the rule. The rule gets the args array
            // itself and returns null.
            object result = extension.ExecuteMethod("  deleteSpecialist ", args);
            Assert.Null(result);
            Assert.Same(args, extension.DeleteSpecialistArgs);
        }

        [Fact]
        public void ExecuteMethod_InvokesOtherPublicMethodsByReflection_IgnoringCase_AndSwallowsFailures()
        {
            TestExtension extension = new TestExtension();
            Assert.Equal("echo:x", extension.ExecuteMethod("ECHO", new object[] { "x" }));
            // An unknown name gives null instead of an exception.
            Assert.Null(extension.ExecuteMethod("NoSuchMethod", new object[0]));
        }

        /// <summary>
        /// Example pairs: Max with Low gives Mod, Max with SBM gives Max, and Low with Mod gives
        /// Low. Inputs are matched trimmed and ignoring case, but when the result is the inherent
        /// risk it comes back as passed, e.g. " mod". Empty, null or unknown inputs give "".
        /// </summary>
        [Theory]
        [InlineData("Max", "Low", "Mod")]
        [InlineData("Max", "SBM", "Max")]
        [InlineData("SBM", "Mod", "SBM")]
        [InlineData("SBM", "Low", "Mod")]
        [InlineData("Mod", "Max", "Mod")]
        [InlineData("Low", "Mod", "Low")]
        [InlineData(" mod", "MOD ", " mod")]
        [InlineData("Max", "", "")]
        [InlineData(null, "Low", "")]
        [InlineData("Max", "Unknown", "")]
        public void GetRecommendRMM_CombinesInherentAndControlRisk(string ir, string cr, string expected)
        {
            Assert.Equal(expected, new TestExtension().RecommendRMM(ir, cr));
        }

        // The sign-off value keeps its ':'-separated entries; only the logged-in user's ID is shown as the user's name.
        [Theory]
        [InlineData("Hdr:jdoe,01/02:asmith,03/04", "Hdr:John Doe,01/02:asmith,03/04")]
        [InlineData("asmith,2005-01-25T16:49:09,M/d/yyyy", "asmith,2005-01-25T16:49:09,M/d/yyyy")]
        [InlineData("jdoe,01/02", "John Doe,01/02")]
        public void UpdateSignOffData_KeepsTheEntrySeparators(string value, string expected)
        {
            // An entry whose user ID matches the logged-in ID, ignoring case, is rewritten with
            // the logged-in user's name. Other entries, the separators and the dates are kept as
            // given.
            IEngagementData engagement = (IEngagementData)new Stand(typeof(IEngagementData), new Dictionary<string, object>
                { { "GetLoggedInUserID", "JDOE" }, { "GetLoggedInUserName", "John Doe" } }).GetTransparentProxy();
            TestExtension extension = new TestExtension();
            extension.BinderDataStore = (IBinderDataStore)new Stand(typeof(IBinderDataStore), new Dictionary<string, object>
                { { "get_EngagementData", engagement }, { "get_ID", "B1" } }).GetTransparentProxy();
            BaseDREData signOff = new BaseDREData { Value = value };

            extension.SignOff(signOff);

            Assert.Equal(expected, signOff.Value);
        }

        /// <summary>
        /// "X" counts in any case and with spaces around it. Four set flags give only three scopes,
        /// joined by ';'. All "-" gives "None", and an empty first flag gives "".
        /// </summary>
        [Theory]
        [InlineData("-", "-", "-", "X", "Understand Controls Directly Related to the Risk")]
        [InlineData("x", " X ", "X", "X", "Understand Controls Directly Related to the Risk;Understand Reconciliation Process and Controls Only;Understand Process and Related Controls (Initiation through Reporting)")]
        [InlineData("-", "X", "-", "-", "Understand Reconciliation Process and Controls Only")]
        [InlineData("-", "-", "-", "-", "None")]
        [InlineData("", "-", "-", "-", "")]
        public void GetScopingRecommended_BuildsScopeFromFlags(string sigClass, string material, string fraud, string subTest, string expected)
        {
            Assert.Equal(expected, new TestExtension().ScopingRecommended(sigClass, material, fraud, subTest));
        }
    }
}
