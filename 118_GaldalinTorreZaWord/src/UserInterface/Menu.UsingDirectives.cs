using System.Windows.Forms;

using Microsoft.Win32;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

using Galdalin.CommonLibrary.Cryptography;
using Galdalin.CommonLibrary.Tracing;

using Galdalin.TorreZa.CCW;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.BusinessLogic;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Properties;
#pragma warning disable 1591

namespace Galdalin.TorreZa.Word.UserInterface
{
}
