/*
 * Builds a diagnostic saying a source trial balance changed after the last import. It names the
 * trial balance by index and name, gives the import time and traces the result.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.BL.Diagnostics
{
  public class SourceTbChangedDiagnostic : IDiagnostic
  {
    [Log(AttributeExclude = true)]
    public SourceTbChangedDiagnostic(ITrialBalanceEntity sourcetTrialBalanceEntity, DateTime? dateTime)
    {
      // Trim removes the leading space when Index is null or empty, so a null Index with the name
      // "Cash" gives "Cash".
      var tbName = string.Format("{0} {1}", sourcetTrialBalanceEntity.Index, sourcetTrialBalanceEntity.Name).Trim();
      Type = Localizer.GetMessage(MessageId.SrcTrialBalanceDiagnostic);
      // A null dateTime formats as empty text, which leaves "on ." in the sentence.
      Description = $"Changes have been made to {tbName} since the last import on {dateTime:MM/dd/yyyy hh:mm:ss tt}. " +
      "To clear the diagnostic, the current editor of the TB must choose to Import from Engagement TB.";
      GaldalinTrace.WriteLine(string.Format("{0}: {1}", Type, Description));
    }
    [Log(AttributeExclude = true)]public string Type { get; private set; }
    [Log(AttributeExclude = true)]public string Description { get; private set; }
  }
}
