/*
 * Declares two enums. RestoreTrackRevisions has four values numbered 0 to 3, and TempSetting has
 * three values whose names pair a setting applied now with restoring it on dispose.
 */
using Office = Microsoft.Office.Core;
using Forms = System.Windows.Forms;

using Galdalin.CommonLibrary.Tracing;

using Galdalin.TorreZa.Word.BusinessLogic;
using Galdalin.TorreZa.Word.Properties;

namespace Galdalin.TorreZa.Word.Common
{
	using Word = Microsoft.Office.Interop.Word;
  public enum RestoreTrackRevisions
  {
    Yes,
    No,
    On,
      Off
  }

  public enum TempSetting
  {
    OnNow_RestoreWhenDisposed,
    OffNow_RestoreWhenDisposed,
    UnchangedNow_RestoreWhenDisposed
  }
}
