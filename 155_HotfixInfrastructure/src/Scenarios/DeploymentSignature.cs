/*
 * Base for deployment signatures. Its protected constructor creates ProductVersions and
 * DeploymentFlags and logs each at once. Its static helpers read one file's version or find the
 * newest GAC copy of an assembly, and log what they detect. Derived types reach the constructor
 * only through inheritance, and the two properties can later be replaced, as the mock types allow.
 */
using Hotfix.Infrastructure.AssemblyMetadata;
using Hotfix.Infrastructure.Helpers;
using Hotfix.Infrastructure.Messages;
using System;

namespace Hotfix.Infrastructure.Scenarios
{
  public class DeploymentSignature : IDeploymentSignature
  {    
    protected DeploymentSignature()
    {
      ProductVersions = new ProductVersions();
      ProductVersions.Log();

      Flags = new DeploymentFlags();
      Flags.Log();      
    }

    public ProductVersions ProductVersions { get; set; }

    public DeploymentFlags Flags { get; set; }

    public static Version DetectFileVersion(string path)
    {
      var version = VersionHelper.GetFileVersionSafely(path);
      if (version != new Version("0.0.0.0"))
      {
        Logger.WriteLine($"Detected {path} {version}");
      }      
      return version;
    }

    public static AssemblyProperties DetectGacAssembly(string assemblyFileName)
    {
      var assemblyProperties = AssemblyProperties.GetGacAssemblyPropertiesForNewestVersion(assemblyFileName);

      // Null when no GAC copy was found; it is passed on to the caller unlogged.
      if (assemblyProperties != null)
      {
        Logger.WriteLine($"Detected in GAC: {assemblyFileName} {assemblyProperties.AssemblyVersion} ({assemblyProperties.AssemblyFileVersionString})");
      }
      return assemblyProperties;
    }
  }
}
