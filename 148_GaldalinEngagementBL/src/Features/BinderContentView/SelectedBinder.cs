/*
 * Holds the identifiers for one chosen binder: file room, binder, staff, machine, whether it is
 * central, and its workpapers path. The values are set once in the constructor, and ToString
 * renders them as a labelled multi-line dump for tracing.
 */
using System;
using System.Text;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.BinderContentView
{
  public class SelectedBinder
  {
    /// <summary>
    /// The constructor takes machineName first, which differs from the property order. It stores
    /// each argument as given, without null checks.
    /// </summary>
    public SelectedBinder(string machineName, FileRoomGuid fileRoomId, BinderGuid binderId, StaffGuid staffId,
      bool isCentral, string workpapersPath)
    {
      FileRoomId = fileRoomId;
      BinderId = binderId;
      StaffId = staffId;
      IsCentral = isCentral;
      WorkpapersPath = workpapersPath;
      MachineName = machineName;
    }

    public FileRoomGuid FileRoomId { get; private set; }
    public string WorkpapersPath { get; private set; }
    public BinderGuid BinderId { get; private set; }
    public StaffGuid StaffId { get; private set; }
    public bool IsCentral { get; private set; }
    public string MachineName { get; private set; }

    public override string ToString()
    {
      // Writes a heading line, then one "Label: value" line per value. WorkpapersPath is not
      // included in the output.
      var stringBuilder = new StringBuilder(500);
      stringBuilder.AppendLine("*Selected Binder*");
      stringBuilder.AppendLine($"MachineName: {MachineName}");
      stringBuilder.AppendLine($"FileRoomId: {FileRoomId.Guid}");
      stringBuilder.AppendLine($"BinderId: {BinderId.Guid}");
      stringBuilder.AppendLine($"StaffId: {StaffId.Guid}");
      stringBuilder.AppendLine($"IsCentral: {IsCentral}");
      var result = stringBuilder.ToString();
      stringBuilder.Clear();
      stringBuilder.Length = 0;
      return result;
    }
  }
}
