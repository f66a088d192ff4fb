/*
 * Turns an open Word workpaper into its published form. Unless the workpaper is frozen, it is
 * first refreshed inside a protection scope. Then, with screen updating suspended, linked OLE
 * objects and fields are replaced by their current values, custom document properties other than
 * the version are removed, and a publish log entry is written. Each of these three steps has its
 * own catch, and a shared handler decides whether a failure stops the publish after reporting it,
 * or is passed over when it is Word error 3010. ErrorMessageException reaches the caller; other
 * exceptions are traced and reported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office.Word;
using Galdalin.TrialBalance.BL.Office.WM.AddIn;
using Galdalin.TrialBalance.Infrastructure;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.ExceptionHandling;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Office.Word;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.BL.Office.WM
{
    public static class WorkpaperPublishActionWord
    {
        #region Constants
        /// <summary>
        /// Appended to the workpaper guid to build the original file's name, giving "&lt;workpaper
        /// guid&gt;.doc" inside the binder folder.
        /// </summary>
        public const string WordBinarySuffix = ".doc";
        /// <summary>
        /// Field-code prefix handed to the header and footer unlink helper.
        /// </summary>
        public const string LinkPropertyPrefix = "DOCPROPERTY";
        #endregion

        public static void SavePublishedWorkpaperWord(ICommandContextWord commandContext)
        {
            try
            {
                // Frozen workpapers skip the refresh and are published with the contents they
                // already hold.
                if (commandContext.Workpaper.IsFrozen == false)
                {
                    // オリジナルファイルに変更がないか調べる
                    using (ScopeWordProtection protection = new ScopeWordProtection(commandContext.Document, false))
                    {
                        // The refresh runs inside the protection scope, and that scope is disposed
                        // before any publishing step begins.
                        WordRefresh.Refresh(commandContext, false);
                    }
                }

                WorkpaperGuid guidWorkpaper = commandContext.WorkpaperGuid;
                Microsoft.Office.Interop.Word._Application application = commandContext.WordApp;

                using (ScopeWordScreenUpdating screenUpdating = new ScopeWordScreenUpdating(application))
                {
                    BinderGuid guidBinder = commandContext.BinderGuid;
                    // The binder's folder under the user's document path; the log writer receives
                    // it together with the original file path built next.
                    string docPath = Path.Combine(CurrentUserEntity.DocPath, (string)(EntityGuid)guidBinder);
                    string workpaperOrgLink = Path.Combine(docPath, (string)(EntityGuid)guidWorkpaper + WordBinarySuffix);

                    try
                    {
                        PublishWord(commandContext);
                    }
                    catch (Exception ex)
                    {
                        // A true result means the error was shown, so property removal and logging
                        // are skipped; false lets publishing go on.
                        if (SavePubishedWorkpaper_ErrorHandler(ex))
                            return;
                    }

                    try
                    {
                        // This runs after the fields are unlinked, so DOCPROPERTY results are
                        // already fixed text when the properties they read are removed.
                        InteropCDPHelper.RemoveAllCustomPropertiesExceptVersion(commandContext.Document);
                    }
                    catch (Exception ex)
                    {
                        if (SavePubishedWorkpaper_ErrorHandler(ex))
                            return;
                    }

                    try
                    {
                        // The handler's result is ignored here because logging is the last step
                        // and nothing follows it.
                        WorkpaperPublisherLog.WriteLogFile(workpaperOrgLink, docPath, application.UserName);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        // エラーが発生してもここでは処理しない。
                        SavePubishedWorkpaper_ErrorHandler(ex);
                    }
                }
            }
            catch (ErrorMessageException)
            {
                // Rethrown unchanged so the caller handles it instead of the generic handler
                // below.
                throw;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                SavePubishedWorkpaper_ErrorHandler(ex);
            }
        }

        /// <summary>
        /// トレイルバランスより作成された添付ファイルである表（JV等）をハイパーリンクから静的オブジェクト
        /// へ変更し、INTEROPのコントロールプロパティーを削除する。
        /// </summary>
        private static void PublishWord(ICommandContextWord commandContext)
        {
            try
            {
                // The query is evaluated lazily, one COM shape at a time, as the foreach walks
                // Shapes.
                IEnumerable<Microsoft.Office.Interop.Word.Shape> shapes = 
                    from Microsoft.Office.Interop.Word.Shape shape in 
                        commandContext.Document.Shapes
                    where shape.Type == MsoShapeType.msoLinkedOLEObject
                    select shape;

                foreach (Microsoft.Office.Interop.Word.Shape shape in shapes)
                {
                    // Updating before breaking the link leaves the static copy holding the
                    // source's latest data.
                    shape.LinkFormat.Update();
                    shape.LinkFormat.BreakLink();
                }

                // WholeStory selects only the main text story, and Unlink replaces each field
                // there with its current result. Headers and footers are separate stories, so the
                // loop below handles them.
                commandContext.WordApp.Selection.WholeStory();
                commandContext.WordApp.Selection.Fields.Unlink();

                foreach (Microsoft.Office.Interop.Word.Section section in commandContext.Document.Sections)
                {
                    foreach (HeaderFooter headerFooter in section.Headers)
                    {
                        // Header or footer types that a section does not define report Exists as
                        // false and are skipped.
                        if (headerFooter.Exists)
                        {
                            WordFieldsHelper.UnlinkDocPropertyFieldCodes(headerFooter.Range.Fields, LinkPropertyPrefix);
                        }
                    }
                    foreach (HeaderFooter headerFooter in section.Footers)
                    {
                        if (headerFooter.Exists)
                        {
                            WordFieldsHelper.UnlinkDocPropertyFieldCodes(headerFooter.Range.Fields, LinkPropertyPrefix);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while publishing is traced here and passed on to the caller's
                // handler for this step.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

#pragma warning disable IDE0060
        /// <summary>
        /// Returns true when the error was shown to the user and the calling step should end the
        /// publish.
        /// </summary>
        private static bool SavePubishedWorkpaper_ErrorHandler(Exception ex)
#pragma warning restore IDE0060
        {
            bool retValue;
            try
            {
                COMException comEx = ex as COMException;
                if (comEx != null)
                {
                    // Compares the low 16 bits of the COM error code against 3010.
                    if (comEx.GetLowerWordOfErrorCode() == 3010)
                    {
                        // ハイパーリンクの処理にてこの例外が起こるが無視。
                        retValue = false;
                    }
                    else
                    {
                        AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                        retValue = true;
                    }
                }
                else
                {
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                    retValue = true;
                }
            }
            catch (Exception)
            {
                // If showing the message itself fails, false is returned, so the caller carries
                // on.
                retValue = false;
            }
            return retValue;
        }
    }
}
