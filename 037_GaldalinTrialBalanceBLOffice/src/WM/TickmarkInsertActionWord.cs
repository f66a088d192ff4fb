/*
 * Inserts a tickmark from the tickmark database at the Word selection: as a picture when its file
 * name has an extension, otherwise as its name in text. The work runs inside a ScopeWordProtection
 * scope. It stops without inserting when that scope reports the document cannot be unprotected,
 * when the workpaper is read-only, or when no tickmark matches the chosen id.
 */
namespace Galdalin.TrialBalance.BL.Office.WM
{
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using Infrastructure;
    using Microsoft.Office.Interop.Word;
    using Microsoft.VisualBasic;
    using Galdalin.CommonLibrary;
    using Galdalin.TrialBalance.BL.Features.Tickmarks;
    using Galdalin.TrialBalance.BL.Misc;
    using Galdalin.TrialBalance.BL.Office.Word;
    using Galdalin.TrialBalance.BL.Tickmarks;

    /// <summary>
    /// Class TickmarkInsertActionWord.
    /// </summary>
    [Audit]
    public class TickmarkInsertActionWord
    {
        /// <summary>
        /// Inserts the tick mark.
        /// </summary>
        /// <param name="commandContext">The CommandContext.</param>
        /// <param name="index">The index.</param>
        /// <param name="label">The label.</param>
        public static void InsertTickMark(ICommandContextWord commandContext, int index, string label)
        {
            using (new ScopeWordProtection(commandContext.Document, out var protection, false))
            {
                if (protection == ProtectionStatus.ProtectedCannotUnprotect)
                {
                    return;
                }

                if (commandContext.Workpaper.IsReadOnly)
                {
                    return;
                }

                ITickmarkData manager = TickmarkDataFactory.CreateTickmarkData();
                // The database is validated before any tickmark is looked up.
                TickmarkDatabaseValidator.ValidateDatabaseExists(manager);

                // index is used only when it is not -1 and label is not "NoLabel". Otherwise the
                // id is parsed from the clicked control's Parameter, or is -1 when there is no
                // action control. For example, index 4 with label "NoLabel" ignores the 4.
                var tickmarkId = (index != -1) && (label != "NoLabel")
                    ? index
                    : commandContext.WordApp.CommandBars.ActionControl == null ? -1
                    : GaldalinConvert.ToInt32(commandContext.WordApp.CommandBars.ActionControl.Parameter);

                var tickmarkDataModel = manager.AllTickmarks().FirstOrDefault(t => t.Id == tickmarkId);

                if (tickmarkDataModel == null)
                {
                    return;
                }

                // A null file name gives an empty path with no extension, so the tickmark is typed
                // as text.
                string fullPath = tickmarkDataModel.Filename == null
                    ? ""
                    : Path.Combine(manager.TickmarkDatabaseDirectory, tickmarkDataModel.Filename);

                if (string.IsNullOrWhiteSpace(Path.GetExtension(fullPath)) == false)
                {
                    var selection = commandContext.WordApp.Selection;
                    // One picture is added and then removed with a backspace before the picture
                    // that is kept is added.
                    selection.InlineShapes.AddPicture(fullPath, false, true);
                    selection.TypeBackspace();

                    var inlineShape = selection.InlineShapes.AddPicture(
                        fullPath, false, true);

                    inlineShape.PictureFormat.TransparentBackground = Microsoft.Office.Core.MsoTriState.msoTrue;
                    // The transparency colour is taken from the image file and converted to an OLE
                    // colour. The shape's fill is then hidden.
                    inlineShape.PictureFormat.TransparencyColor = ColorTranslator.ToOle(
                        TickmarkTransparency.GetTransparencyColor(fullPath));

                    inlineShape.Fill.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
                }
                else
                {
                    // Text tickmarks replace the current selection with the tickmark's name.
                    commandContext.WordApp.Selection.Text = tickmarkDataModel.Name;
                }
            }
        }
    }
}
