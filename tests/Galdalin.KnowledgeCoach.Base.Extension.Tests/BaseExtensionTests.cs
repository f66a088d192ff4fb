using System.IO;
using Galdalin.KnowledgeCoach.Base.Extension;
using Galdalin.KnowledgeCoach.Interface;
using Xunit;

namespace Galdalin.KnowledgeCoach.Base.Extension.Tests
{
    public class BaseExtensionTests
    {
        private class TestExtension : BaseExtension
        {
            public object[] DeleteSpecialistArgs;

            public override void DeleteSpecialist(params object[] arrParameters)
            {
                DeleteSpecialistArgs = arrParameters;
            }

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
        }

        [Fact]
        public void Factory_LoadsTheExtensionDll_AndFindsTheTitleExtension()
        {
            string dll = typeof(BaseExtension).Assembly.Location;
            IKnowledgeCoachTitleExtension extension = Factory.GetExtensionObject(Path.GetFullPath(dll));
            Assert.NotNull(extension);
            Assert.Equal(typeof(BaseExtension).FullName, extension.GetType().FullName);
        }

        [Fact]
        public void ExecuteMethod_RunsRegisteredRule_ByTrimmedCaseInsensitiveName_AndReturnsNull()
        {
            TestExtension extension = new TestExtension();
            object[] args = new object[] { "row" };
            object result = extension.ExecuteMethod("  deleteSpecialist ", args);
            Assert.Null(result);
            Assert.Same(args, extension.DeleteSpecialistArgs);
        }

        [Fact]
        public void ExecuteMethod_InvokesOtherPublicMethodsByReflection_IgnoringCase_AndSwallowsFailures()
        {
            TestExtension extension = new TestExtension();
            Assert.Equal("echo:x", extension.ExecuteMethod("ECHO", new object[] { "x" }));
            Assert.Null(extension.ExecuteMethod("NoSuchMethod", new object[0]));
        }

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
