/*
 * Declares one call that builds an assembly from a source path and reports the outcome only as a
 * boolean, so a failed build's details do not come back through it.
 */
using System.CodeDom.Compiler;

namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IDLLCompiler
    {
        bool CompileAssembly(string sourcePath, string appPathForReferences, string assemblyFileName, string frameworkVersion, string baseExtensionFileName);
    }
}
