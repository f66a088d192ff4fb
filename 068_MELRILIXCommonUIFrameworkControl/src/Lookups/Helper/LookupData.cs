using System.Windows.Forms;
using MELRILIX.CommonUIFramework.Controls.Lookups;
using MELRILIX.CommonUIFramework.Controls.MultiSelection;

namespace MELRILIX.CommonUIFramework.Controls.Lookups.Helper
{
}
