// Stands in for Melrilix.Galdalin.ResourceLibrary.CommonUIStrings, a strongly typed resource class of the product's resource
// library (not in the tree; its resources are missing, so each lookup fails as for an absent resource set):
// the members the common WPF controls (068) call.
using System.Globalization;
using System.Resources;

namespace Melrilix.Galdalin.ResourceLibrary
{
    public partial class CommonUIStrings
    {
        private static ResourceManager resourceMan;

        internal CommonUIStrings()
        {
        }

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // This base name is looked up in the stub's own assembly, which embeds no such
                    // resources, so every GetString throws MissingManifestResourceException, where
                    // the product's library returns the localized text.
                    resourceMan = new ResourceManager("Melrilix.Galdalin.ResourceLibrary.CommonUIStrings", typeof(CommonUIStrings).Assembly);
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string AND
        {
            get { return ResourceManager.GetString("AND", Culture); }
        }

        public static string ActiveReferences
        {
            get { return ResourceManager.GetString("ActiveReferences", Culture); }
        }

        public static string AddHeader
        {
            get { return ResourceManager.GetString("AddHeader", Culture); }
        }

        public static string AllCommands
        {
            get { return ResourceManager.GetString("AllCommands", Culture); }
        }

        public static string AllHeader
        {
            get { return ResourceManager.GetString("AllHeader", Culture); }
        }

        public static string Cancel
        {
            get { return ResourceManager.GetString("Cancel", Culture); }
        }

        public static string CancelAltC
        {
            get { return ResourceManager.GetString("CancelAltC", Culture); }
        }

        public static string Close
        {
            get { return ResourceManager.GetString("Close", Culture); }
        }

        public static string CommandsNotInRibbon
        {
            get { return ResourceManager.GetString("CommandsNotInRibbon", Culture); }
        }

        public static string Contains
        {
            get { return ResourceManager.GetString("Contains", Culture); }
        }

        public static string Copy
        {
            get { return ResourceManager.GetString("Copy", Culture); }
        }

        public static string Cut
        {
            get { return ResourceManager.GetString("Cut", Culture); }
        }

        public static string DateShortToday
        {
            get { return ResourceManager.GetString("DateShortToday", Culture); }
        }

        public static string Delete
        {
            get { return ResourceManager.GetString("Delete", Culture); }
        }

        public static string DeleteTitle
        {
            get { return ResourceManager.GetString("DeleteTitle", Culture); }
        }

        public static string DoesntContain
        {
            get { return ResourceManager.GetString("DoesntContain", Culture); }
        }

        public static string DoesntEndWith
        {
            get { return ResourceManager.GetString("DoesntEndWith", Culture); }
        }

        public static string DoesntStartWith
        {
            get { return ResourceManager.GetString("DoesntStartWith", Culture); }
        }

        public static string DontDelete
        {
            get { return ResourceManager.GetString("DontDelete", Culture); }
        }

        public static string DontDeleteAltD
        {
            get { return ResourceManager.GetString("DontDeleteAltD", Culture); }
        }

        public static string DontRemove
        {
            get { return ResourceManager.GetString("DontRemove", Culture); }
        }

        public static string DontRemoveAltD
        {
            get { return ResourceManager.GetString("DontRemoveAltD", Culture); }
        }

        public static string DontSave
        {
            get { return ResourceManager.GetString("DontSave", Culture); }
        }

        public static string DontSaveAltD
        {
            get { return ResourceManager.GetString("DontSaveAltD", Culture); }
        }

        public static string DontSkipAltD
        {
            get { return ResourceManager.GetString("DontSkipAltD", Culture); }
        }

        public static string EditHeader
        {
            get { return ResourceManager.GetString("EditHeader", Culture); }
        }

        public static string EmailAltE
        {
            get { return ResourceManager.GetString("EmailAltE", Culture); }
        }

        public static string EmailAltM
        {
            get { return ResourceManager.GetString("EmailAltM", Culture); }
        }

        public static string EndsWith
        {
            get { return ResourceManager.GetString("EndsWith", Culture); }
        }

        public static string Equalsto
        {
            get { return ResourceManager.GetString("Equalsto", Culture); }
        }

        public static string ErrorCaption
        {
            get { return ResourceManager.GetString("ErrorCaption", Culture); }
        }

        public static string Exit
        {
            get { return ResourceManager.GetString("Exit", Culture); }
        }

        public static string Export
        {
            get { return ResourceManager.GetString("Export", Culture); }
        }

        public static string ExportFileCaption
        {
            get { return ResourceManager.GetString("ExportFileCaption", Culture); }
        }

        public static string ExportGridCaption
        {
            get { return ResourceManager.GetString("ExportGridCaption", Culture); }
        }

        public static string Folder
        {
            get { return ResourceManager.GetString("Folder", Culture); }
        }

        public static string GreaterThan
        {
            get { return ResourceManager.GetString("GreaterThan", Culture); }
        }

        public static string GreaterThanOrEqualTo
        {
            get { return ResourceManager.GetString("GreaterThanOrEqualTo", Culture); }
        }

        public static string HistoricalReferences
        {
            get { return ResourceManager.GetString("HistoricalReferences", Culture); }
        }

        public static string Include
        {
            get { return ResourceManager.GetString("Include", Culture); }
        }

        public static string Insertkeyword
        {
            get { return ResourceManager.GetString("Insertkeyword", Culture); }
        }

        public static string IsBlank
        {
            get { return ResourceManager.GetString("IsBlank", Culture); }
        }

        public static string IsExactly
        {
            get { return ResourceManager.GetString("IsExactly", Culture); }
        }

        public static string IsNotBlank
        {
            get { return ResourceManager.GetString("IsNotBlank", Culture); }
        }

        public static string LessThan
        {
            get { return ResourceManager.GetString("LessThan", Culture); }
        }

        public static string LessThanOrEqualTo
        {
            get { return ResourceManager.GetString("LessThanOrEqualTo", Culture); }
        }

        public static string Like
        {
            get { return ResourceManager.GetString("Like", Culture); }
        }

        public static string New
        {
            get { return ResourceManager.GetString("New", Culture); }
        }

        public static string NewFolder
        {
            get { return ResourceManager.GetString("NewFolder", Culture); }
        }

        public static string No
        {
            get { return ResourceManager.GetString("No", Culture); }
        }

        public static string NoAltN
        {
            get { return ResourceManager.GetString("NoAltN", Culture); }
        }

        public static string Noerror
        {
            get { return ResourceManager.GetString("Noerror", Culture); }
        }

        public static string NotEqualTo
        {
            get { return ResourceManager.GetString("NotEqualTo", Culture); }
        }

        public static string OKInCaps
        {
            get { return ResourceManager.GetString("OKInCaps", Culture); }
        }

        public static string OR
        {
            get { return ResourceManager.GetString("OR", Culture); }
        }

        public static string OfficeFilterHeader
        {
            get { return ResourceManager.GetString("OfficeFilterHeader", Culture); }
        }

        public static string OkAltO
        {
            get { return ResourceManager.GetString("OkAltO", Culture); }
        }

        public static string Paste
        {
            get { return ResourceManager.GetString("Paste", Culture); }
        }

        public static string Print
        {
            get { return ResourceManager.GetString("Print", Culture); }
        }

        public static string PrintAltT
        {
            get { return ResourceManager.GetString("PrintAltT", Culture); }
        }

        public static string PrinterErrorTitle
        {
            get { return ResourceManager.GetString("PrinterErrorTitle", Culture); }
        }

        public static string Remove
        {
            get { return ResourceManager.GetString("Remove", Culture); }
        }

        public static string Rename
        {
            get { return ResourceManager.GetString("Rename", Culture); }
        }

        public static string Save
        {
            get { return ResourceManager.GetString("Save", Culture); }
        }

        public static string SaveAsAltS
        {
            get { return ResourceManager.GetString("SaveAsAltS", Culture); }
        }

        public static string SaveAsAltV
        {
            get { return ResourceManager.GetString("SaveAsAltV", Culture); }
        }

        public static string SelectAllAltC
        {
            get { return ResourceManager.GetString("SelectAllAltC", Culture); }
        }

        public static string Select_All
        {
            get { return ResourceManager.GetString("Select_All", Culture); }
        }

        public static string SetAsFindColumn
        {
            get { return ResourceManager.GetString("SetAsFindColumn", Culture); }
        }

        public static string SharedView
        {
            get { return ResourceManager.GetString("SharedView", Culture); }
        }

        public static string ShowRowsHeading
        {
            get { return ResourceManager.GetString("ShowRowsHeading", Culture); }
        }

        public static string SkipAltS
        {
            get { return ResourceManager.GetString("SkipAltS", Culture); }
        }

        public static string SortAltO
        {
            get { return ResourceManager.GetString("SortAltO", Culture); }
        }

        public static string SortAltR
        {
            get { return ResourceManager.GetString("SortAltR", Culture); }
        }

        public static string SortAltS
        {
            get { return ResourceManager.GetString("SortAltS", Culture); }
        }

        public static string Sort_Ascending
        {
            get { return ResourceManager.GetString("Sort_Ascending", Culture); }
        }

        public static string Sort_Descending
        {
            get { return ResourceManager.GetString("Sort_Descending", Culture); }
        }

        public static string StartsWith
        {
            get { return ResourceManager.GetString("StartsWith", Culture); }
        }

        public static string StatusFilterHeader
        {
            get { return ResourceManager.GetString("StatusFilterHeader", Culture); }
        }

        public static string Stop
        {
            get { return ResourceManager.GetString("Stop", Culture); }
        }

        public static string TryAgain
        {
            get { return ResourceManager.GetString("TryAgain", Culture); }
        }

        public static string UnassignTitle
        {
            get { return ResourceManager.GetString("UnassignTitle", Culture); }
        }

        public static string View
        {
            get { return ResourceManager.GetString("View", Culture); }
        }

        public static string Yes
        {
            get { return ResourceManager.GetString("Yes", Culture); }
        }

        public static string YesAltY
        {
            get { return ResourceManager.GetString("YesAltY", Culture); }
        }

        public static string _Close
        {
            get { return ResourceManager.GetString("_Close", Culture); }
        }

        public static string _Delete
        {
            get { return ResourceManager.GetString("_Delete", Culture); }
        }

        public static string _New
        {
            get { return ResourceManager.GetString("_New", Culture); }
        }

        public static string _Open
        {
            get { return ResourceManager.GetString("_Open", Culture); }
        }

        public static string _Print
        {
            get { return ResourceManager.GetString("_Print", Culture); }
        }

        public static string _Remove
        {
            get { return ResourceManager.GetString("_Remove", Culture); }
        }

        public static string _Save
        {
            get { return ResourceManager.GetString("_Save", Culture); }
        }
    }
}
