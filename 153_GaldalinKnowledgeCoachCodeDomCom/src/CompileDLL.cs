#region using

using System.IO;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;

using System.Xml;

#endregion

namespace Galdalin.KnowledgeCoach.CodeDomCompilation
{
    public class CompileDLL : IDLLCompiler
    {
        #region Data Members

        /// <summary>
        /// These fields are static, so every call and every instance shares them. Each call resets
        /// and overwrites them, so only one compile at a time can use them.
        /// </summary>
        private static CompilerParameters m_CompilerParameters = null;
        private static XmlNamespaceManager m_XmlNameSpaceForProjects = null;

        private static string m_AppPathForReferences = string.Empty;
        private static XmlDocument m_xProjDoc = new XmlDocument();
        private static string m_FrameworkVersion = string.Empty;
        #endregion

        public bool CompileAssembly(string sourcePath, string appPathForReferences, string assemblyFileName, string frameWorkVersion, string baseExtensionFileName)
        {

            return CompileAssembly1(sourcePath, appPathForReferences, assemblyFileName, frameWorkVersion, baseExtensionFileName);


        }

        #region Methods

        /// <summary>
        /// Creates and builds the dll using the CodeDom.
        /// </summary>
        /// <param name="sourcePath">The extensions project file path</param>
        /// <param name="appPathForReferences">The applicaton path from where the other assemblies can be picked up</param>
        /// <param name="assemblyFileName">The extensions dll name</param>
        /// <param name="frameWorkVersion">Framework to which the extension project has to be compiled</param>
        /// <returns></returns>
        public static bool CompileAssembly1(string sourcePath, string appPathForReferences, string assemblyFileName, string frameWorkVersion, string baseExtensionFileName)
        {
            try
            {
                m_CompilerParameters = null;
                m_XmlNameSpaceForProjects = null;

                m_AppPathForReferences = appPathForReferences;
                m_FrameworkVersion = frameWorkVersion;

                // With no resolver, loading the project file never fetches external DTDs or
                // entities.
                m_xProjDoc.XmlResolver = null;
                m_xProjDoc.Load(sourcePath);
                m_XmlNameSpaceForProjects = new XmlNamespaceManager(m_xProjDoc.NameTable);
                // MSBuild project elements live in this namespace. Without the "x" prefix, none of
                // the XPath queries would match.
                m_XmlNameSpaceForProjects.AddNamespace("x", "http://schemas.microsoft.com/developer/msbuild/2003");

                bool compiled = false;
                //Try two retries on the compilation.
                for (int i = 0; i < 2; i++)
                {
                    //Get the current version of the project compiler to build the dll.
                    Dictionary<string, string> dctionaryForFramework = new Dictionary<string, string>();
                    // This gives a value such as "v4.0". The project file is only read when no
                    // version was passed in, and the fallback is "v3.5".
                    dctionaryForFramework.Add("CompilerVersion", GetFrameworkVersion());
                    CodeDomProvider cProvider = CodeDomProvider.CreateProvider("CSharp", dctionaryForFramework);

                    //Set up the compiler parameters based on what is defined in the extension csproj file.
                    m_CompilerParameters = new CompilerParameters();

                    GaldalinTrace.WriteLine("**** Setting up compiler parameters.");

                    //Set the output assembly to same as that of the name of the extension dll.
                    m_CompilerParameters.OutputAssembly = Path.Combine(Path.GetDirectoryName(sourcePath), assemblyFileName);
                    // The result is a dll written to disk, named after assemblyFileName and placed
                    // next to the project file.
                    m_CompilerParameters.GenerateExecutable = false;
                    m_CompilerParameters.GenerateInMemory = false;
                    m_CompilerParameters.IncludeDebugInformation = false;
                    m_CompilerParameters.TreatWarningsAsErrors = false;

                    GaldalinTrace.WriteLine("**** Setting up compiler parameters.");
                    //Load the csproj file and add the various elements into m_CompilerParameters.
                    string[] sourceFileNames = LoadProjectFile(m_FrameworkVersion, baseExtensionFileName, sourcePath);
                    GaldalinTrace.WriteLine("**** Compiling assembly.");
                    //Compile the assembly.
                    CompilerResults results = cProvider.CompileAssemblyFromFile(m_CompilerParameters, sourceFileNames);
                    //Delete the resource batch file created.
                    File.Delete(Path.Combine(Path.GetTempPath(), "CreateResource.bat"));
                    GaldalinTrace.WriteLine("**** Compiler Output");
                    GaldalinTrace.WriteLine("**** Errors : " + results.Errors.Count.ToString());
                    //Log the compiler errors in case the compile failed
                    if (results.Errors.Count > 0)
                    {
                        // Each error is logged as file, line, error number and text, separated by
                        // spaces.
                        foreach (CompilerError err in results.Errors)
                        {
                            System.Text.StringBuilder errtext = new System.Text.StringBuilder();
                            errtext.Append(err.FileName);
                            errtext.Append(" ");
                            errtext.Append(err.Line.ToString());
                            errtext.Append(" ");
                            errtext.Append(err.ErrorNumber);
                            errtext.Append(" ");
                            errtext.Append(err.ErrorText);
                            GaldalinTrace.WriteLine(errtext.ToString());
                        }
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("**** Compile successful.");
                        compiled = true;
                        // A clean compile stops the loop. Otherwise the same project is compiled
                        // once more with fresh parameters and a rebuilt provider.
                        break;
                    }

                } //End for
                // True is returned only when an attempt compiled without errors.
                return compiled;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteLine(ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Loads the csproj file and extracts info regarding the compiler parameters and source file names.
        /// </summary>
        /// <param name="targetFrameworkversion">Framework to which the extension project has to be compiled</param>
        /// <param name="baseExtensionFileName">The name of the base extension dll on which extension has a project dependency</param>
        /// <param name="sourcePath">The path to the extension csproj file</param>
        /// <returns></returns>
        private static string[] LoadProjectFile(string targetFrameworkversion, string baseExtensionFileName, string sourcePath)
        {
            string[] sourceFileName;

            try
            {
                //Get the referenced assemblies and add them into m_CompilerParameters
                XmlNodeList xRefAssemblies = m_xProjDoc.SelectNodes("/x:Project/x:ItemGroup/x:Reference", m_XmlNameSpaceForProjects);
                // A project with no Reference items adds no references, and compilation still
                // proceeds.
                if (xRefAssemblies != null && xRefAssemblies.Count > 0)
                {
                    AddReferencedAssemblies(xRefAssemblies, targetFrameworkversion, baseExtensionFileName, sourcePath);
                }

                //Get the source files and add them to a string array.
                XmlNodeList xSourceFiles = m_xProjDoc.SelectNodes("/x:Project/x:ItemGroup/x:Compile", m_XmlNameSpaceForProjects);
                sourceFileName = new string[xSourceFiles.Count];
                sourceFileName = AddSourceFiles(xSourceFiles);

                //Get the resource files and add then into m_CompilerParameters
                AddResourceFiles(m_xProjDoc.SelectNodes("/x:Project/x:ItemGroup/x:EmbeddedResource", m_XmlNameSpaceForProjects));

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteLine(ex.Message);
                throw ex;
            }
            return sourceFileName;
        }

        /// <summary>
        /// Gets the version of the framework the project is targetted.
        /// </summary>
        /// <returns>The version as a string.</returns>
        private static string GetFrameworkVersion()
        {
            try
            {
                // A version passed in by the caller takes precedence over the project file. Only
                // the first PropertyGroup that has a TargetFrameworkVersion is used.
                if (string.IsNullOrEmpty(m_FrameworkVersion))
                {
                    XmlNodeList propertyGroups = m_xProjDoc.SelectNodes("/x:Project/x:PropertyGroup", m_XmlNameSpaceForProjects);

                    foreach (XmlElement propertyGroup in propertyGroups)
                    {

                        if (propertyGroup.SelectSingleNode("x:TargetFrameworkVersion", m_XmlNameSpaceForProjects) != null)
                        {
                            m_FrameworkVersion = propertyGroup.SelectSingleNode("x:TargetFrameworkVersion", m_XmlNameSpaceForProjects).InnerText;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while reading the version is only logged, so compilation still goes
                // ahead with the fallback.
                GaldalinTrace.WriteException(ex);
            }
            if (string.IsNullOrEmpty(m_FrameworkVersion))
            {
                m_FrameworkVersion = "v3.5";
            }
            return m_FrameworkVersion;
        }

        /// <summary>
        /// Adds the referenced assemblies into m_CompilerParameters to compile the dll successfully.
        /// </summary>
        /// <param name="xRefAssemblies">The collection of referenced assemblies.</param>
        /// <param name="targetFrameworkVersion">The framework version.</param>
        /// <param name="baseExtensionFileName">The name of the extension dll on which the extension being compiled is dependent on.</param>
        /// <param name="sourcePath">Path to the extension csproj file.</param>
        private static void AddReferencedAssemblies(XmlNodeList xRefAssemblies, string targetFrameworkVersion, string baseExtensionFileName, string sourcePath)
        {
            try
            {
                string assemblyName = string.Empty;
                string assemblyNameWithPath = string.Empty;
                XmlNode xHintPath = null;
                XmlNode xReqTargetFramework = null;
                string regSubKey = string.Empty;
                foreach (XmlNode xRefAssembly in xRefAssemblies)
                {
                    assemblyName = string.Empty;
                    assemblyNameWithPath = string.Empty;
                    xHintPath = null;
                    xReqTargetFramework = null;
                    // The key is rebuilt for every reference because the framework version is
                    // appended to it below.
                    regSubKey = @"Software\Microsoft\.NETFramework\AssemblyFolders\v";
                    xHintPath = xRefAssembly.SelectSingleNode("x:HintPath", m_XmlNameSpaceForProjects);
                    xReqTargetFramework = xRefAssembly.SelectSingleNode("x:RequiredTargetFramework", m_XmlNameSpaceForProjects);
                    if (xHintPath != null)
                    {
                        // An Include attribute is required on every Reference. A missing one
                        // throws and ends the whole compile.
                        assemblyName = xRefAssembly.Attributes["Include"].Value.Split(',')[0]; //strips the version and/or the culture and/or Public key reqs.
                    }
                    else if (xReqTargetFramework != null)
                    {
                        // References with RequiredTargetFramework are split on a space, not a
                        // comma.
                        assemblyName = xRefAssembly.Attributes["Include"].Value.Split(' ')[0];
                        //If executing CodeDom with V4.0 it does not use the get the folder using the 3.5 InstallRoot as would like the file to be in the application folder.
                        if (xReqTargetFramework.InnerText == @"3.5" && targetFrameworkVersion.Trim().ToUpper() == "V4.0")
                        {
                            assemblyNameWithPath = string.Empty;
                        }
                        else
                        {
                            //Add the name of the framework version at the end of the registry key string
                            regSubKey = regSubKey + xReqTargetFramework.InnerText;
                            //Open the registry key to get the install folder to this framework version.
                            object installFolder = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regSubKey)?.GetValue("All Assemblies In");
                            if (installFolder != null)
                                assemblyNameWithPath = installFolder.ToString();
                        }
                    }
                    // This covers references with neither HintPath nor RequiredTargetFramework,
                    // and the 3.5-under-v4.0 case, so that a bare name is always available.
                    if (string.IsNullOrEmpty(assemblyName))
                    {
                        assemblyName = xRefAssembly.Attributes["Include"].Value;
                        assemblyName = assemblyName.Split(',')[0];
                    }
                    assemblyName = assemblyName + ".dll";

                    // The HintPath text itself is never used as a path. Its presence only decides
                    // that the name is looked up in the application folder or the GAC.
                    if (xHintPath != null && !string.IsNullOrEmpty(xHintPath.InnerText))
                    {
                        //If the extension dll has a project dependancy on the base extension dll, then take that dll from the extension folder and use it.
                        if (!string.IsNullOrEmpty(baseExtensionFileName) && assemblyName.Contains(".Base")
                            && assemblyName.Contains("Galdalin.KnowledgeCoach"))
                            assemblyName = GetAbsolutePath(baseExtensionFileName);
                        else //Any other assembly reference is to be taken from the application folder.
                            assemblyName = GetAbsolutePath(assemblyName);
                        GaldalinTrace.WriteLine("**** Reference Assembly : " + assemblyName);
                        m_CompilerParameters.ReferencedAssemblies.Add(assemblyName);
                    }
                    else if (!string.IsNullOrEmpty(assemblyNameWithPath))
                    {
                        assemblyName = Path.Combine(assemblyNameWithPath, assemblyName);
                        GaldalinTrace.WriteLine("**** Reference Assembly : " + assemblyName);
                        m_CompilerParameters.ReferencedAssemblies.Add(assemblyName);
                    }
                    else
                    {
                        assemblyName = GetAbsolutePath(assemblyName);
                        GaldalinTrace.WriteLine("**** Reference Assembly : " + assemblyName);
                        m_CompilerParameters.ReferencedAssemblies.Add(assemblyName);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Adds the names of the source files of the extension to be compiled into a string array.
        /// </summary>
        /// <param name="xSourceFiles">Collection of source file names.</param>
        /// <returns></returns>
        private static string[] AddSourceFiles(XmlNodeList xSourceFiles)
        {
            string[] sourceFileNames;
            try
            {
                sourceFileNames = new string[xSourceFiles.Count];
                int index = 0;
                foreach (XmlNode xSourceFile in xSourceFiles)
                {
                    // Only the part before any comma is used as the file path.
                    string[] sourceFiles = xSourceFile.Attributes["Include"].Value.Split(',');
                    string curDir = xSourceFile.BaseURI;
                    curDir = curDir.Remove(0, 8);
                    curDir = Path.GetDirectoryName(curDir);
                    sourceFileNames[index] = Path.Combine(curDir, sourceFiles[0]);
                    GaldalinTrace.WriteLine("*** Source file : " + sourceFileNames[index]);
                    index++;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteLine(ex.Message);
                throw ex;
            }
            return sourceFileNames;
        }

        /// <summary>
        /// Calls the function to create the resource via a bat file and adds the resultant files to m_CompilerParameters
        /// </summary>
        /// <param name="xResFiles"></param>
        private static void AddResourceFiles(XmlNodeList xResFiles)
        {
            try
            {
                string[] resourceFileNames = GenerateResourceFile(xResFiles);
                // A project with no EmbeddedResource items still runs the bat file, but adds no
                // resources.
                if (resourceFileNames != null && resourceFileNames.Length > 0)
                {
                    for (int i = 0; i < resourceFileNames.Length; i++)
                    {
                        GaldalinTrace.WriteLine("*** Resource file : " + resourceFileNames[i]);
                        m_CompilerParameters.EmbeddedResources.Add(resourceFileNames[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates and runs a bat file that builds the resources with ResGen
        /// and returns the names of the resulting resource files.
        /// </summary>
        /// <param name="xResFiles"></param>
        /// <returns></returns>
        private static string[] GenerateResourceFile(XmlNodeList xResFiles)
        {
            string[] resourceFileNames;
            int i = 0;
            try
            {
                FileInfo fInfo = new FileInfo(Path.Combine(Path.GetTempPath(), "CreateResource.bat"));
                StreamWriter sw = fInfo.CreateText();
                sw.WriteLine("cd\\");
                // The bat file changes to the drive of the application path before changing
                // directory, because "cd" alone does not switch drives. The root "C:\" with
                // everything from index 2 removed leaves "C:", which becomes a line of its own.
                sw.WriteLine(Path.GetPathRoot(m_AppPathForReferences).Remove(2, (Path.GetPathRoot(m_AppPathForReferences).Length - 2)));
                sw.WriteLine("cd " + m_AppPathForReferences);
                resourceFileNames = new string[xResFiles.Count];
                //ResGen.exe must be in the same folder as the bat file to create the resource or else this will not function.
                foreach (XmlNode xResFile in xResFiles)
                {
                    string resFileName = xResFile.Attributes["Include"].Value;
                    // Each .resx is passed to ResGen as a full path. ResGen is run from the
                    // application folder, so relative paths would resolve against the wrong
                    // directory.
                    sw.WriteLine(@"ResGen " + QuoteBatchArgument(Path.Combine(Path.GetDirectoryName(xResFile.BaseURI.Remove(0, 8)), resFileName)));

                    // This is the output name expected from ResGen. For example, "Strings.resx"
                    // becomes "Strings.Resources", and Windows paths ignore case. Every occurrence
                    // of "resx" in the Include value is replaced, not only the extension.
                    resFileName = resFileName.Replace(@"resx", @"Resources");
                    string curDir = xResFile.BaseURI;
                    curDir = curDir.Remove(0, 8);
                    curDir = Path.GetDirectoryName(curDir);
                    resourceFileNames[i] = Path.Combine(curDir, resFileName);
                    i++;
                }
                sw.Close();

                ProcessStartInfo pInfo = new ProcessStartInfo(Path.Combine(Path.GetTempPath(), "CreateResource.bat"));
                pInfo.WindowStyle = ProcessWindowStyle.Hidden;
                Process prcs = Process.Start(pInfo);
                // The compiler reads the generated .resources files, so the build must not
                // continue until the bat file has finished.
                prcs.WaitForExit();
                prcs.Close();
                prcs.Dispose();

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
            return resourceFileNames;
        }

        /// <summary>
        /// Quotes a file path as a single argument on a bat file line.
        /// </summary>
        /// <param name="value">The file path.</param>
        /// <returns>The quoted argument.</returns>
        private static string QuoteBatchArgument(string value)
        {
            // A double quote or a line break cannot be held inside a quoted bat argument, so such
            // a path is rejected instead of being written.
            if (value.IndexOfAny(new char[] { '"', '\r', '\n' }) >= 0)
            {
                throw new ArgumentException("Invalid resource file path: " + value);
            }
            // The bat file would expand "%" as a variable, so it is doubled. The quotes keep a
            // path with spaces as one argument. For example, C:\a b\x%1.resx becomes "C:\a
            // b\x%%1.resx".
            return "\"" + value.Replace("%", "%%") + "\"";
        }

        /// <summary>
        /// Gets an absolute path for an assembly depending on if it was present in the app folder or the GAC.
        /// </summary>
        /// <param name="assemblyName">The asembly name in question.</param>
        /// <returns>The path where the assembly resides.</returns>
        private static string GetAbsolutePath(string assemblyName)
        {
            try
            {
                string path = Path.Combine(m_AppPathForReferences, assemblyName);
                // This loads the assembly into the current process even when the application
                // folder copy ends up being used.
                Assembly assy = Assembly.LoadWithPartialName(Path.GetFileNameWithoutExtension(assemblyName));
                // The application folder copy wins over a loaded or GAC copy. If neither is found,
                // the bare file name is passed to the compiler to resolve.
                if (File.Exists(path))
                {
                    return path;
                }
                else if (assy != null)
                {
                    return assy.Location;
                }
                else
                    return assemblyName;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteLine(ex.Message);
                throw ex;
            }
        }
        #endregion

    }
}
