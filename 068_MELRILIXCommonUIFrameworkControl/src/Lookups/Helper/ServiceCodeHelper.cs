using MELRILIX.CommonUIFramework.Controls.Lookups.Constants;
using MELRILIX.CommonUIFramework.Controls.Interface;
using System.Windows;
using System.Windows.Forms;
using MELRILIX.CommonUIFramework.Controls.MultiSelection;

namespace MELRILIX.CommonUIFramework.Controls.Lookups.Helper
{
}
