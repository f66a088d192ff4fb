using System;
using System.IO;
using System.Reflection;
using Galdalin.KnowledgeCoach.CodeDomCompilation;
using Xunit;

namespace Galdalin.KnowledgeCoach.CodeDomCompilation.Tests
{
    public class CompileDLLTests : IDisposable
    {
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "kcext-" + Guid.NewGuid().ToString("N"));

        public CompileDLLTests()
        {
            Directory.CreateDirectory(m_Folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_Folder, true);
        }

        /// <summary>
        /// The job: a title extension project (csproj) is compiled with CodeDom into a DLL beside it. On Windows the
        /// DLL is built and loads. Under Mono the part's resource step (a ResGen batch file that first switches to the
        /// drive of the application folder) cannot run, so the compile reports false and writes no DLL.
        /// </summary>
        [Fact]
        public void CompileAssembly_BuildsTheExtensionProjectBesideIt()
        {
            File.WriteAllText(Path.Combine(m_Folder, "Calc.cs"), "namespace Ext { public class Calc { public int Twice(int x) { return 2 * x; } } }");
            File.WriteAllText(Path.Combine(m_Folder, "Ext.csproj"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<Project ToolsVersion=\"4.0\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">" +
                "<PropertyGroup><TargetFrameworkVersion>v4.0</TargetFrameworkVersion></PropertyGroup>" +
                "<ItemGroup><Reference Include=\"System\" /></ItemGroup>" +
                "<ItemGroup><Compile Include=\"Calc.cs\" /></ItemGroup>" +
                "</Project>");
            string dll = Path.Combine(m_Folder, "Ext.dll");

            bool result = new CompileDLL().CompileAssembly(Path.Combine(m_Folder, "Ext.csproj"), AppDomain.CurrentDomain.BaseDirectory, "Ext.dll", "", "");

            if (Path.DirectorySeparatorChar == '\\')
            {
                Assert.True(result);
                object calc = Assembly.Load(File.ReadAllBytes(dll)).CreateInstance("Ext.Calc");
                Assert.Equal(42, calc.GetType().GetMethod("Twice").Invoke(calc, new object[] { 21 }));
            }
            else
            {
                Assert.False(result);
                Assert.False(File.Exists(dll));
            }
        }

        [Fact]
        public void CompileAssembly_MissingProjectFile_ReturnsFalse()
        {
            Assert.False(new CompileDLL().CompileAssembly(Path.Combine(m_Folder, "None.csproj"), m_Folder, "None.dll", "v4.0", ""));
        }
    }
}
