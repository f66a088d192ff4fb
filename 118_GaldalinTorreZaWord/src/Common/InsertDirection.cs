/*
 * Declares InsertDirection, five values numbered 0 to 4, with Nodirection last as the value naming
 * no direction.
 */
using Microsoft.Office.Interop.Word;

using Galdalin.CommonLibrary.Tracing;

using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.UserInterface;

namespace Galdalin.TorreZa.Word.Common
{
  public enum InsertDirection
  {
    Left,
    Right,
    Above,
    Below,
    Nodirection
  }
}
