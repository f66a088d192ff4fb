/*
 * Declares seven enum values, numbered 0 through 6 in the order they are listed.
 */
using Galdalin.CommonLibrary.Cryptography;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
  enum GaldaLinConstants
  {
    PST_CEL_,
    PST_TBL_,
    PST_TIP_,
    PST_TIV_,
    PST_ROW_,
    PST_RQT_,
    PST_WPR_
  }
}
