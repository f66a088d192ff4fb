/*
 * Wraps a loaded Assembly and exposes its name, full name, directory, version, file version and
 * processor architecture, each computed again on every read. Instances are made only through the
 * Create overloads. GetGacAssemblyPropertiesForNewestVersion takes the GAC copies of one file name
 * from GacHelper, wraps each through Create, and picks the one with the highest file version.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Hotfix.Infrastructure.Helpers;

namespace Hotfix.Infrastructure.AssemblyMetadata
{
  public class AssemblyProperties
  {
    private AssemblyProperties(Assembly assembly)
    {
      Assembly = assembly;      
    }

    public Assembly Assembly { get; }

    public string AssemblyName => Assembly.GetName().Name;

    public string AssemblyFullName => Assembly.GetName().FullName;

    public string AssemblyDirectory => Path.GetDirectoryName(Assembly.Location);

    public Version AssemblyVersion => Assembly.GetName().Version;

    /// <summary>
    /// The file's version resource is read from disk on every access, so callers that need it
    /// repeatedly should keep the result; with no Location the result is null.
    /// </summary>
    public FileVersionInfo AssemblyFileVersionInfo => Assembly.Location == null ? null : FileVersionInfo.GetVersionInfo(Assembly.Location);

    /// <summary>
    /// Falls back to an empty string when there is no version info or it has no file version, which
    /// the newest-version sort then treats as 0.0.
    /// </summary>
    public string AssemblyFileVersionString => AssemblyFileVersionInfo?.FileVersion ?? string.Empty;

    public string AssemblyArchitecture => Assembly.GetName().ProcessorArchitecture.ToString();

    public static AssemblyProperties Create(Assembly assembly)
    {
      return new AssemblyProperties(assembly);
    }

    public static List<AssemblyProperties> Create(List<Assembly> assemblies)
    {
      return assemblies.Select(Create).ToList();
    }

    public static AssemblyProperties GetGacAssemblyPropertiesForNewestVersion(string assemblyFileName)
    {
      var assemblyProperties = Create(GacHelper.GetAllGacAssembliesByName(assemblyFileName));
      // A file version string that is empty or not of the form x.y[.z[.w]] sorts as 0.0.
      // Returns null when nothing is found.
      return assemblyProperties.OrderByDescending(ap => VersionHelper.MakeVersionFromStringOrNull(ap.AssemblyFileVersionString) ?? new Version(0, 0)).FirstOrDefault();
    }
  }
}
