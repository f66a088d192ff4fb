/*
 * Inserts a tickmark picture over the active Excel cell. InsertTickMark works inside a sheet
 * protection scope: it may first write a label into the cell, then resolves a tickmark id from the
 * index, the label or the clicked command bar control. It looks that id up in the tickmark
 * database and places the tickmark's stored image as a small shape. When the stored image file is
 * missing, it uses a bitmap of the tickmark name instead, drawn once and cached in the tickmark
 * directory.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL.Features.Tickmarks;
using Galdalin.TrialBalance.BL.Misc;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Tickmarks;
using static Galdalin.TrialBalance.BL.Tickmarks.Constants;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Office.WM
{
    public class TickmarkInsertActionExcel
    {
        /// <summary>
        /// The static constructor builds this once from the configured tickmark path; it is used
        /// only to find the folder for generated text images.
        /// </summary>
        private static readonly ITickmarkFilsystem TickmarkFileSystem;

        static TickmarkInsertActionExcel()
        {
            TickmarkFileSystem = new Galdalin.TrialBalance.BL.Tickmarks.TickmarkFileSystem(new FileSystemWrapper(), TBSettings.GetTickmarkPath());
        }

        public static void InsertTickMark(ICommandContextExcel commandContext, int index, string label)
        {
            ProtectionStatus protectionStatus;

            using (new ScopeExcelSheetProtection(commandContext.Sheet, commandContext.IsEnhancedReport, false,
                    out protectionStatus))
            {
                #region Preconditions

                // Nothing is written to the sheet when the scope reports that the sheet cannot be
                // unprotected.
                if (protectionStatus == ProtectionStatus.ProtectedCannotUnprotect)
                {
                    throw new ErrorMessageException(MessageId.ReleaseTextProtection);
                }

                #endregion
                
                SetActiveCellToLabel(commandContext, index, label);

                var tickmarkId = GetTickmarkId(index, label, commandContext);

                // An id of -1 means there is nothing to insert: either index 0 was passed, or the
                // command bar control has no parameter.
                if (tickmarkId != -1)
                {
                    AddTickmarkToExcel(tickmarkId, commandContext);
                }
            }
        }

        private static void SetActiveCellToLabel(ICommandContextExcel commandContext, int index, string label)
        {
            string currentCellValue = Convert.ToString(commandContext.Cell.Value);

            var excelApplication = commandContext.ExcelApp;

            // Index -1 or the label "NoLabel" marks a call from a command bar control. Only a
            // control without a Parameter counts as a text label, and its Caption goes into the
            // active cell unless the context cell already holds it.
            if ((index == -1) || (label == "NoLabel"))
            {
                if (excelApplication.CommandBars.ActionControl == null ||
                    !string.IsNullOrEmpty(excelApplication.CommandBars.ActionControl.Parameter)) return;
                
                if (currentCellValue == excelApplication.CommandBars.ActionControl.Caption) return;
                
                excelApplication.ActiveCell.Value = excelApplication.CommandBars.ActionControl.Caption;
            }
            else if (index == 0)
            {
                // With index 0 the label argument itself becomes the cell value; other indexes
                // leave the cell unchanged.
                if (currentCellValue != label)
                    commandContext.Cell.Value = label;
            }
        }

        private static int GetTickmarkId(int index, string label, ICommandContextExcel commandContext)
        {
            var id = 0;

            // This mirrors SetActiveCellToLabel: the control's Parameter is parsed as the id, so
            // Parameter "7" gives 7, and any other index, such as 5, is used directly as the id.
            if ((index == -1) || (label == "NoLabel"))
            {
                if ((commandContext.ExcelApp.CommandBars.ActionControl != null) &&
                    (!String.IsNullOrEmpty(commandContext.ExcelApp.CommandBars.ActionControl.Parameter)))
                {
                    id = GaldalinConvert.ToInt32(commandContext.ExcelApp.CommandBars.ActionControl.Parameter);
                }
                else
                    id = -1;
            }
            else if (index == 0)
            {
                id = -1;
            }
            else
            {
                id = index;
            }

            return id;
        }

        private static void AddTickmarkToExcel(int tickmarkId, ICommandContextExcel commandContext)
        {
            try
            {
                var tickmarkData = TickmarkDataFactory.CreateTickmarkData();

                TickmarkDatabaseValidator.ValidateDatabaseExists(tickmarkData);

                // Takes the first tickmark with a matching id; an unknown id inserts nothing.
                var tickmark = (from t in tickmarkData.AllTickmarks() where t.Id == tickmarkId select t).FirstOrDefault();
                var folder = tickmarkData.TickmarkDatabaseDirectory;

                if (tickmark != null)
                {
                    // A tickmark with no file name, or whose file is absent from the database
                    // directory, falls back to a generated text image of its name.
                    var picFilePath = tickmark.Filename != null ? Path.Combine(folder, tickmark.Filename) : "";
                    if (!File.Exists(picFilePath))
                        picFilePath = FindOrCreateTextImage(tickmark.Name);

                    AddTickmarkPicToExcel(commandContext, picFilePath);
                }
            }
            catch (Exception exception)
            {
                // Any failure, including failed database validation, is written to the console and
                // not rethrown, so the command ends with no picture and no message.
                Console.WriteLine(exception);
            }
        }

        private static string FindOrCreateTextImage(string text)
        {
            var filteredName = FilterOutInvalidCharacters(text);
            // The cache name comes from the filtered text, so "A/B" maps to TextTickmark_A_B.bmp,
            // and an existing file is reused without being redrawn.
            var tickmarkName = string.Format("TextTickmark_{0}.bmp", filteredName);
            var filePath = Path.Combine(TickmarkFileSystem.TickmarkDatabaseDirectory, tickmarkName);

            if (File.Exists(filePath))
                return filePath;

            CreateTextImageFile(text, filePath);

            return filePath;
        }

        private static string FilterOutInvalidCharacters(string filename)
        {
            // These nine characters are not allowed in Windows file names, and each one is
            // replaced with an underscore.
            const string invalidCharacters = "\\/:*?\"<>|";

            for (var i = 0; i < invalidCharacters.Length; i++)
            {
                var c = invalidCharacters[i];
                filename = filename.Replace(c, '_');
            }

            return filename;
        }

        private static void CreateTextImageFile(string text, string imageFilePath)
        {
            using (var font = new System.Drawing.Font("Arial", 10f))
            {
                SizeF sizeF;
                // A throwaway 1x1 bitmap supplies a Graphics object only for measuring the text in
                // 10 point Arial.
                using (Image image = new Bitmap(1, 1))
                using (var graphics = Graphics.FromImage(image))
                    sizeF = graphics.MeasureString(text, font);

                // The measured size is truncated to whole pixels, so 23.7 by 15.3 becomes a 23 by
                // 15 bitmap, which is cleared to the text tickmark back color before drawing.
                using (Image image = new Bitmap((int) sizeF.Width, (int) sizeF.Height))
                {
                    using (var graphics = Graphics.FromImage(image))
                    {
                        var backColor = TextTickmark.BackColor;
                        graphics.Clear(backColor);
                        using (var brush = new SolidBrush(TextTickmark.TextColor))
                        {
                            graphics.DrawString(text, font, brush, 0, 0);
                            graphics.Save();
                        }
                    }

                    image.Save(imageFilePath, TextTickmark.Format);
                }
            }
        }

        private static void AddTickmarkPicToExcel(ICommandContextExcel commandContext, string picFilePath)
        {
            var excelApplication = commandContext.ExcelApp;
            Range cellToInsert = excelApplication.ActiveCell;

            // The picture is embedded rather than linked, offset one point from the cell's top
            // left corner and sized 12 by 12 points.
            Shape shape = excelApplication.ActiveSheet.Shapes.AddPicture(
                picFilePath,
                Microsoft.Office.Core.MsoTriState.msoFalse,
                Microsoft.Office.Core.MsoTriState.msoCTrue,
                cellToInsert.Left + 1,
                cellToInsert.Top + 1,
                12,
                12);

            //	We want to resize the image when a cell is resized
            shape.Placement = XlPlacement.xlMoveAndSize;

            //	We want the tickmark image to have transparent background
            shape.PictureFormat.TransparentBackground = Microsoft.Office.Core.MsoTriState.msoCTrue;
            // The color made transparent is read from the image file itself.
            shape.PictureFormat.TransparencyColor = TickmarkTransparency.GetTransparencyColor(picFilePath).ToArgb();
            shape.Fill.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
        }
    }
}
