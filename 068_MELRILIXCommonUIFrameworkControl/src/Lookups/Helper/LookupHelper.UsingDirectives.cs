using MELRILIX.CommonUIFramework.Controls.Lookups.Constants;
using MELRILIX.CommonUIFramework.Controls.Interface;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MELRILIX.CommonUIFramework.Controls.Lookups.Helper
{
}
