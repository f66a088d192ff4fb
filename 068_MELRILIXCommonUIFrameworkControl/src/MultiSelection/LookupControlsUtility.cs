using Melrilix.CommonUIFramework.Controls.Interface;
using MELRILIX.CommonUIFramework.Controls.Lookups;
using MELRILIX.CommonUIFramework.Controls.MultiSelection;
namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
}
