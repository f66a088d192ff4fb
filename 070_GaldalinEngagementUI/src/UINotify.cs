/*
 * Implements IUINotify without declaring any members here.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galdalin.Engagement.BL;

namespace Galdalin.Engagement.UI
{
  public class UINotify : IUINotify
  {
  }
}
