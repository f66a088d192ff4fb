/*
 * Declares disposable version lookups that return strings, either current or minimum supported,
 * overloaded by application type and database type.
 */
using System;

namespace Galdalin.Engagement.Services.Version
{
  public interface IVersion : IDisposable
  {
    string GetVersionOf(VersionApplicationType versionOf);
    string GetVersionOf(VersionDatabaseType versionOf);
    string GetMinimumSupportedVersionOf(VersionApplicationType minimumSupportedVersionOf);
    string GetMinimumSupportedVersionOf(VersionDatabaseType minimumSupportedVersionOf);
  }
}
