/*
 * Builds the subset patterns that pick which rows of each table take part in moving a binder into
 * or out of a package. A request for the local file room goes to the inherited move-binder logic
 * unchanged. For any other file room, binder-scoped tables are filtered to the moved binder by its
 * guid in the "bid" column, and every other table falls back to the single-argument
 * CreateSubsetPattern overload. Both constructors keep the package parameters that the base also
 * receives, so the file-room and binder guids can be read here.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.CommonLibrary.Infrastructure;

using Galdalin.Engagement.BL.Features.Sync.Binder.Package;
using Galdalin.Engagement.BL.Features.Sync.Client.Patterns;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.Infrastructure.Guids;

using Galdalin.Engagement.BL.Features.Sync.Binder.Patterns;
using Galdalin.Engagement.BL.Features.Sync.MoveBinder.Patterns;

using PackageParameters = Galdalin.Engagement.BL.Features.Sync.Binder.Package.Parameters;

namespace Galdalin.Engagement.BL.Features.Sync.MoveBinder.Package.Patterns
{
  public class PatternFactory : Sync.MoveBinder.Patterns.PatternFactory, IPatternFactory, Sync.MoveBinder.Patterns.IPatternFactory, Sync.Binder.Patterns.IPatternFactory, Sync.Patterns.IPatternFactory
  {
    /// <summary>
    /// Same object handed to the base constructor, kept here with its package type so
    /// LocalFileRoomGuid and BinderGuid can be read directly.
    /// </summary>
    private readonly PackageParameters _parameters;

    public PatternFactory(
      IWmAdminDataAccessLayer localAdminDataAccessLayer,
      IWmAdminDataAccessLayer remoteAdminDataAccessLayer,
      PackageParameters parameters)
      : base(localAdminDataAccessLayer, remoteAdminDataAccessLayer, parameters)
    {
      this._parameters = parameters;
    }

    public PatternFactory(
      IWmAdminDataAccessLayer localAdminDataAccessLayer,
      IWmAdminDataAccessLayer remoteAdminDataAccessLayer,
      PackageParameters parameters,
      Client.Patterns.IPatternFactory clientPatternFactory)
      : base(localAdminDataAccessLayer, remoteAdminDataAccessLayer, parameters, clientPatternFactory)
    {
      this._parameters = parameters;
    }

    public override ISubsetPattern CreateSubsetPattern(
      string tableName,
      Galdalin.Engagement.Infrastructure.Guids.FileRoomGuid fileRoomGuid)
    {
      // Only an exact match with the local file room takes the inherited path; the remote package
      // side always gets the rules below.
      if (fileRoomGuid == this._parameters.LocalFileRoomGuid)
        return base.CreateSubsetPattern(tableName, fileRoomGuid);
      ISubsetPattern subsetPattern = new SubsetPattern();
      switch (tableName)
      {
        // Each of these tables holds binder-owned rows, so on the non-local side only rows whose
        // "bid" equals the moved binder's guid are selected.
        case "Binder":
        case "NoteTo":
        case "Binder:DCDR":
        case "DocConflict":
        case "Binder:DestCfr":
        case "BinderHist":
        case "DocSignOff":
        case "Doc":
        case "Tab":
        case "DocHist":
        case "DocNote":
        case "TabNote":
        case "Prior":
        case "SyncHist":
        case "TabNoteTo":
          subsetPattern.AddColumnValue("bid", (Guid) (EntityGuid) this._parameters.BinderGuid);
          return subsetPattern;
        default:
          // Tables not listed get no binder filter here and are handled by the one-argument
          // overload instead.
          return this.CreateSubsetPattern(tableName);
      }
    }
  }
}
