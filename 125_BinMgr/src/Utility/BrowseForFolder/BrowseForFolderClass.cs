/*
 * Shows the designer folder browser with a given title and returns the chosen path ending in a
 * backslash.
 */
using System.Windows.Forms.Design;

namespace Utility.BrowseForFolder {
    public class BrowseForFolderClass : FolderNameEditor {
        FolderNameEditor.FolderBrowser myFolderBrowser;

        public string BrowseForFolder(string title) {
            myFolderBrowser = new FolderBrowser();

            myFolderBrowser.Description = title;
            myFolderBrowser.ShowDialog();
            string folder = myFolderBrowser.DirectoryPath;
            // An empty path stays empty; "C:\Data" becomes "C:\Data\", and a path already ending
            // in a backslash is left as it is.
            if(folder.Length > 0 && folder.Substring(folder.Length - 1, 1) != "\\") {
                folder = folder + "\\";
            }

            return folder;
        }

        /// <summary>
        /// Disposes the last dialog created when the object is finalized.
        /// </summary>
        ~BrowseForFolderClass() {
            if(myFolderBrowser != null) {
                myFolderBrowser.Dispose();
            }
        }
    } // end BrowseForFolderClass
} // end namespace
