using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
   public partial class TreeListDropdown
   {
      /// <summary>
      /// Draws the "Select All" check box of the header in the given bounds, checked or not.
      /// </summary>
      private void DrawCheckBox(Graphics graphics, RepositoryItemCheckEdit edit, Rectangle bounds, bool isChecked)
      {
         ControlPaint.DrawCheckBox(graphics, bounds, isChecked ? ButtonState.Checked : ButtonState.Normal);
      }
   }
}
