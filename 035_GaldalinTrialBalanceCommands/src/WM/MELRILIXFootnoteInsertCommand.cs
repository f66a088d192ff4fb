/*
 * Shows an open-file dialog filtered to .doc files, starting in the given folder, and returns the
 * chosen path.
 */
using System.Windows.Forms;

namespace Galdalin.TrialBalance.Commands.WM
{
   public static class MELRILIXFootnoteInsertCommand
   {
      public static string ShowInsertFileDialog(string sFilePath)
      {
         var sFile = string.Empty;

         var dlg = new OpenFileDialog
                      {
                         Filter = "Word Documents (*.doc)|*.doc|All Files (*.*)|*.*"
                      , Title = "Insert MELRILIX Footnote"
                      , ShowReadOnly = false
                      , FilterIndex = 1
                      , InitialDirectory = sFilePath
                      };

         // The DialogResult is ignored, so on cancel the caller gets FileName's default, an empty
         // string.
         dlg.ShowDialog();

         sFile = dlg.FileName;

         return sFile;
      }
   }
}
