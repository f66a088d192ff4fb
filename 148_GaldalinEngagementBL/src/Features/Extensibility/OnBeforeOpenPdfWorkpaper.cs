/*
 * Writes a display title into a workpaper's PDF metadata. Only paths with a .pdf extension are
 * handled, and only while the workpaper lock is held. The title is built from the workpaper's
 * index and name plus a binder description of name, id, optional CPE date and status. Every
 * exception is swallowed, so failures never reach the caller.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Pdf;
using Galdalin.Engagement.BL.Entities;
using System;
using System.IO;

namespace Galdalin.Engagement.BL.Features.Extensibility
{
    public class OnBeforeOpenPdfWorkpaper
    {
        public static void SetDisplayTitle(IWorkpaperEntity workpaper)
        {
            try
            {
                var workpaperFilepath = workpaper.FilePath;
                if (string.IsNullOrEmpty(workpaperFilepath)) return;
                if (Path.GetExtension(workpaperFilepath).EndsWith(".pdf", StringComparison.CurrentCultureIgnoreCase))
                {
                    using (var workpaperLock = WorkpaperLockFactory.CreateWorkpaperLock(workpaper))
                    {
                        // If the lock is not obtained, the metadata is left unchanged.
                        if (workpaperLock.Locked)
                        {
                            //set pdf displayTitle
                            var displayTitle = GetWorkpaperDisplayTitle(workpaper);
                            using (new ScopedFileInfo(workpaperFilepath, true, true))
                            {
                                var pdfMetaDataAccessor = new PdfMetaDataAccessor();
                                pdfMetaDataAccessor.SetDisplayTitle(workpaperFilepath, displayTitle);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private static string GetWorkpaperDisplayTitle(IWorkpaperEntity workpaper)
        {
            // For example, index A1, name Cash and binder text Audit 12 (Open) give "A1 - Cash
            // (Audit 12 (Open))".
            var title = workpaper.Index + " - " + workpaper.Name + " (" + GetBinderDisplayTitle(workpaper.Binder) + ")";
            return title;
        }

        private static string GetBinderDisplayTitle(IBinderEntity binder)
        {
            // Without a CPE date, the bracketed date part is left out.
            if (binder.CpeDate==null)
            {
                return binder.BinderName + " " + binder.BinderId + " (" + binder.Status.Name + ")";
            }
            // The "d" format uses the current culture's short date pattern.
            return binder.BinderName + " " + binder.BinderId + " [" + binder.CpeDate?.ToString("d") + "] (" + binder.Status.Name + ")";
        }
    }
}
