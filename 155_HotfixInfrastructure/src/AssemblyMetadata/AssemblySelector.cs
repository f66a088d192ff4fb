/*
 * Finds assembly files in the GAC by file name and loads them for reflection only.
 * GetGacAssemblyFilePaths searches the .NET 4 GAC folder under the Windows directory recursively.
 * It keeps paths whose file name equals the requested one, ignoring case, and that can be read as
 * an assembly. LoadAssembliesReflectionOnly loads each path through ReflectedAssemblyLoader, drops
 * null results and keeps only architectures whose static Include flag is on; all three flags start
 * true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Hotfix.Infrastructure.Helpers;

namespace Hotfix.Infrastructure.AssemblyMetadata
{
  public class AssemblySelector
  {
    /// <summary>
    /// Folder names relative to the Windows directory that GetAllGacFiles searches.
    /// </summary>
    private static readonly string[] GacFolderNames = {@"Microsoft.NET\Assembly"};

    static AssemblySelector()
    {
      IncludeX86 = true;
      IncludeX64 = true;      
      IncludeAnyCpu = true;
    }

    internal static bool IncludeX86 { get; set; }

    internal static bool IncludeX64 { get; set; }

    internal static bool IncludeAnyCpu { get; set; }

    public static List<Assembly> LoadAssembliesReflectionOnly(IEnumerable<string> assemblyFilePaths)
    {
      return assemblyFilePaths.Select(ReflectedAssemblyLoader.ReflectionOnlyLoadFromSafely).Where(assembly => assembly != null && AssemblySelector.SelectOnProcessorArchitecture(assembly)).ToList();
    }

    public static IEnumerable<string> GetGacAssemblyFilePaths(string fileName)
    {
      // The single "GAC" pattern makes GetCandidateAssemblyFilePaths search the GAC folders
      // instead of FileFinder.
      return new []{"GAC"}.SelectMany(p => GetCandidateAssemblyFilePaths(p, fileName));
    }

    private static bool SelectOnProcessorArchitecture(Assembly assembly)
    {
      switch (assembly.GetName().ProcessorArchitecture)
      {
        case ProcessorArchitecture.X86:
          return IncludeX86;
        case ProcessorArchitecture.Amd64:
          return IncludeX64;
        case ProcessorArchitecture.MSIL:
          return IncludeAnyCpu;
        // Any other architecture, including None, is rejected regardless of the flags.
        default:
          return false;
      }
    }

    private static IEnumerable<string> GetCandidateAssemblyFilePaths(string pattern, string fileName)
    {
      // The leading "*" lets the file search also return names such as "OtherFoo.dll" for
      // "Foo.dll"; IsNameEquals below narrows the list back to exact names.
      var paths = pattern.Equals("GAC", StringComparison.OrdinalIgnoreCase)
        ? GetAllGacFiles("*" + fileName)
        : FileFinder.GetAllMatchingPaths(pattern);

      return paths.Where(path => IsNameEquals(fileName, path)).Where(IsAssembly);
    }

    private static IEnumerable<string> GetAllGacFiles(string searchPattern)
    {
      return GacFolderNames
        .Select(folderName => new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), folderName)))
        .SelectMany(directory => directory.GetFiles(searchPattern, SearchOption.AllDirectories).Select(fileInfo => fileInfo.FullName));
    }

    private static bool IsNameEquals(string fileNameToMatch, string path)
    {
      var fileName = Path.GetFileName(path);
      return fileName != null && fileNameToMatch.ToLower().Equals(fileName.ToLower());
    }

    private static bool IsAssembly(string filePath)
    {
      try
      {
        // GetAssemblyName throws for files that are not managed assemblies; any exception is
        // treated as "not an assembly".
        AssemblyName.GetAssemblyName(filePath);
        return true;
      }
      catch
      {
        return false;
      }
    }
  }
}
