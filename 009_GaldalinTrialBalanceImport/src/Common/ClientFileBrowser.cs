namespace Galdalin.TrialBalance.Import.Common
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.IO;        
    using System.Linq;
    using System.Windows.Forms;
    using Infrastructure.Enums;

    #endregion // Using Directives    

    /// <summary>
    /// Shows a file browser to prompt the user for a client export file.
    /// </summary>
    internal class ClientFileBrowser
    {
        #region Private Types and Constants

        private const string Caption = "Open";

        private static readonly string TextFileFolderDefault = Environment.GetFolderPath(Environment.SpecialFolder.Personal); // For the text import
        /// <summary>
        /// On a 64-bit OS the 32-bit Program Files folder is used.
        /// </summary>
        private static readonly string SyvofenDataFolderDefault = Environment.Is64BitOperatingSystem ? @"C:\Program Files (x86)\SyvoFen\Data" : @"C:\Program Files\SyvoFen\Data"; // For SyvoFen

        // Used to remember the last folder where a client file export file was found
        private static readonly Dictionary<ImportSourceType, string> RecentFolders = new Dictionary<ImportSourceType, string>()
            {
                { ImportSourceType.SyvoFen,        SyvofenDataFolderDefault },
                { ImportSourceType.WinCsi,          @"C:\WINCSI\CSAData" },
                { ImportSourceType.ProSystemFx,      @"C:\AVISION" },
                { ImportSourceType.Text,              TextFileFolderDefault },
            };

        // Used to show the default SyvoFen or client export file folder
        private static readonly Dictionary<ImportSourceType, string> DefaultFolders = new Dictionary<ImportSourceType, string>()
            {
                { ImportSourceType.SyvoFen,        SyvofenDataFolderDefault },
                { ImportSourceType.WinCsi,          @"C:\WINCSI\CSAData" },
                { ImportSourceType.ProSystemFx,      @"C:\AVISION" },
                { ImportSourceType.Text,              TextFileFolderDefault },
            };

        // Dictionary of supported formats for each client file when imported, shows a filter in the Open dialogue box
        private static readonly Dictionary<ImportSourceType, string> Filters = new Dictionary<ImportSourceType, string>()
            {
                { ImportSourceType.SyvoFen,        "SyvoFen file (*.ac)|*.ac" },
                { ImportSourceType.WinCsi,          "CSA files (*.WSW)|*.wsw|CSA files (*.WSZ)|*.wsz" },
                { ImportSourceType.ProSystemFx,      "ProSystem fx Trial Balance Export file (*.xml)|*.xml" },
                { ImportSourceType.Text,              "Text file (*.txt)| *.txt" }
            };
        #endregion // Private Types and Constants

        #region Private Methods

        /// <summary>
        /// Throws KeyNotFoundException for any ImportSourceType missing from RecentFolders or
        /// DefaultFolders.
        /// </summary>
        private static string GetInitialDirectory(ImportSourceType importSource)
        {
            // Determine the best default to present for the Open dialog box
            return new[] { RecentFolders[importSource], DefaultFolders[importSource] }
                            .Where(Directory.Exists)
                            .DefaultIfEmpty(Environment.GetFolderPath(Environment.SpecialFolder.Personal))
                            .FirstOrDefault();
        }
        #endregion Private Methods

        #region Internal Methods 

        /// <summary>
        /// Browse for a client export file.
        /// </summary>
        /// <returns>A string containing the file path or an empty string if the user cancelled.</returns>
        internal static string SelectClientFile(ImportSourceType importSource)
        {
            // Filters[importSource] also throws for an unlisted source type. The using block
            // disposes the dialog on every path, including the early return.
            using (var dialog = new OpenFileDialog
            {
                Filter = Filters[importSource],
                InitialDirectory = GetInitialDirectory(importSource),
                Title = Caption,
                FilterIndex = 1,
                RestoreDirectory = true,
                CheckPathExists = true,
                CheckFileExists = true
            })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Remember the user's favorite folder for that client program
                    RecentFolders[importSource] = Path.GetDirectoryName(dialog.FileName);                        

                    return dialog.FileName;
                }
            }
            // Callers must treat an empty string as cancellation, not as a path.
            return string.Empty;
        }
        #endregion Internal Methods         
    }
}
