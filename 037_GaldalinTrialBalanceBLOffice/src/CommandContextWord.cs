/*
 * Builds the command context for a command run from Word, holding the Word application and the
 * target document. The private constructor uses an explicit document or falls back to the active
 * one. It then records Word as the host and the trial-balance location, reads the French-language
 * flag and derives binder and workpaper from the document's full name. The two CreateInstance
 * overloads differ only in whether a document is supplied.
 */
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Office
{
    public class CommandContextWord : CommandContextOffice, ICommandContextWord
    {
        private readonly _Document _document;
        private readonly _Application _wordApp;

        //constructeur
        private CommandContextWord(_Application wordApp, _Document doc, CommandOrigin commandOrigin, CommandId commandId)
            : base(HostProcessType.FromWord, commandOrigin, commandId)
        {
            _wordAppAsDynamic = wordApp;
            _wordApp = wordApp;
            // When doc is null, as from the overload without a document, the active document is
            // used instead.
            _document = doc != null ? doc : wordApp.GetActiveDocumentSafely();
            _tbLocation = TBLocation.FromWord;
            _isOfficeFrenchLanguageId = wordApp.IsFrenchLanguageID();
            // Runs last because it reads _document, which must already be assigned.
            SetBinderAndWorkpaper(_document.GetFullName());
         }

        public _Application OfficeApp
        {
            get
            {
                return _wordApp;
            }
        }

        

        public _Application WordApp
        {
            get
            {
                return _wordApp;
            }
        }

        public _Document Document
        {
            get
            {
                return _document;
            }
        }

        /// <summary>
        /// Création à partir de Word (workpaper ouvert) 
        /// </summary>
        public static ICommandContextWord CreateInstance(_Application wordApp, CommandOrigin commandOrigin, CommandId commandId)
        {
            return new CommandContextWord(wordApp, null, commandOrigin, commandId);
        }


        /// <summary>
        /// Création à partir de Binder (ou Sheet) dans Excel (approche Workpaper)
        /// </summary>
        public static ICommandContextWord CreateInstance(_Application wordApp, _Document doc, CommandOrigin commandOrigin, CommandId commandId)
        {
            return new CommandContextWord(wordApp, doc, commandOrigin, commandId);
        }


        


    }
}
