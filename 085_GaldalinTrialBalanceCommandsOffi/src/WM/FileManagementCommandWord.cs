// FileManagementCommandWord: what WordApplicationEvents.DocumentOpen runs on a workpaper's open, declared nowhere in the
// tree; written from that caller and from the commands beside it that do this work. A binder's workpapers lie in the
// binder's own folder (096's OuterCCW finds a binder's documents by that folder), so a LINK field to another workpaper
// is pointed back into the document's folder by 058's ModifyOleLinks, as the workpaper manager has it done after a
// copy or a format conversion: a linked file found there keeps its name, a .doc/.xls whose .docx/.xlsx is found there
// takes the new extension. The TB references are brought up to date by the refresh the workpaper manager runs on open
// (WorkpaperRefreshCommandWord.InvokeFromWm, not printing, with no message, as its own checks have it on open).
using System.IO;
using System.Linq;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Word;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Commands.Office.WM
{
    public static class FileManagementCommandWord
    {
        public static void UpdateWorkpaperLinks(ICommandContextWord commandContext)
        {
            // A frozen or read-only workpaper is not changed, as the refresh leaves it.
            if (commandContext.Workpaper.IsFrozen || commandContext.Document.ReadOnly)
                return;

            string fileName = commandContext.Document.FullName;
            string[] files = Directory.GetFiles(Path.GetDirectoryName(fileName)).Select(Path.GetFileName).ToArray();
            string withOldExtensions = string.Join("|", files);
            // The old names of the converted files; ModifyOleLinks looks in the first list first, so the names already
            // there change nothing in the second, which it needs non-empty.
            string withNewExtensions = string.Join("|", files.Where(f => f.EndsWith("x", System.StringComparison.OrdinalIgnoreCase))
                .Select(f => f.Substring(0, f.Length - 1)).Concat(files));

            object document = commandContext.Document;
            string error = string.Empty;
            using (new ScopeWordProtection(commandContext.Document))
            {
                if (!new ModifyOleLinks().UpdateOleLinksForBinaryFormatWord(fileName, withNewExtensions, withOldExtensions, ref document, ref error))
                    GaldalinTrace.WriteLineWithContext("UpdateWorkpaperLinks: " + error, 0);
            }
        }

        public static void UpdateTBReferences(ICommandContextWord commandContext)
        {
            WorkpaperRefreshCommandWord.InvokeFromWm(commandContext, false, false);
        }
    }
}
