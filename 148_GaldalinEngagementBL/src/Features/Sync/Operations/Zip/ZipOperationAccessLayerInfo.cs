/*
 * Identifies the zip access layer for one computer, allowing three threads per queue, with
 * equality decided by computer name.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.Zip
{
  internal class ZipOperationAccessLayerInfo : IOperationAccessLayerInfo
  {
    private readonly string _computerName;

    public OperationAccessLayerType Type
    {
      get
      {
        return OperationAccessLayerType.Zip;
      }
    }

    public int MaxThreads
    {
      // Caps each zip queue at three worker threads.
      get { return 3; }
    }

    public string ComputerName
    {
      get { return _computerName; }
    }

    public ZipOperationAccessLayerInfo(string computerName)
    {
      _computerName = computerName;
    }

    public bool Equals(IOperationAccessLayerInfo operationAccessLayerInfo)
    {
      var other = operationAccessLayerInfo as ZipOperationAccessLayerInfo;
      // The comparison ignores case under the current culture, so two infos whose names differ
      // only in letter case share one queue. A non-zip info never matches.
      return other != null && string.Compare(ComputerName, other.ComputerName, StringComparison.CurrentCultureIgnoreCase) == 0;
    }
  }
}
