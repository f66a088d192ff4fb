/*
 * Unpacks an archive into a fresh GUID-named folder under the current user's document path and
 * prepares its contents for import. ProcessImportFile runs the steps in order: create the folder,
 * unzip, require filelist.lst, read the imported ID from it, convert an optional GPTemp.mdb
 * template, and pad Account.tbk rows that have 17 fields. Each failed step returns null, usually
 * after a message box, but an unreadable ID throws instead. The result carries the folder and the
 * imported ID.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Zip;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.Infrastructure;
using Convert = System.Convert;
using Environment = System.Environment;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
    public class ImportFile : IImportFile
    {
        public const char FieldSeparator = '^';
        const string AccountFileName = "Account.tbk";
        const string FieldPadding = "\t";
        readonly IWrapAutoAppProxy _autoAppProxy;
        readonly IWrapCurrentUserEntity _currentUserEntity;
        readonly IWrapErrorHandler _errorHandler;
        readonly IWrapFileSystem _fileSystem;
        readonly IWrapGlobalFunctions _globalFunctions;
        readonly IWrapTBServicesAPIForImport _tbServiceLib;
        readonly IZipProvider _zipProvider;

        public ImportFile(IWrapTBServicesAPIForImport tbServiceLib, IWrapFileSystem fileSystem,
            IWrapErrorHandler errorHandler, IZipProvider zipProvider,
            IWrapGlobalFunctions globalFunctions,
            IWrapCurrentUserEntity currentUserEntity,
            IWrapAutoAppProxy autoAppProxy)
        {
            _tbServiceLib = tbServiceLib;
            _fileSystem = fileSystem;
            _errorHandler = errorHandler;
            _zipProvider = zipProvider;
            _globalFunctions = globalFunctions;
            _currentUserEntity = currentUserEntity;
            _autoAppProxy = autoAppProxy;
        }

        /// <summary>
        /// A blank name returns null before any folder is created.
        /// </summary>
        public ImportFileResults ProcessImportFile(string importFileName)
        {
            if (string.IsNullOrWhiteSpace(importFileName)) return null;

            var shareDirectory = GetSharePath();
            if (shareDirectory == null) return null;

            var sharePath = shareDirectory.FullName;

            if (!EnsureUnzipDirectoryExists(sharePath)) return null;

            _zipProvider.UnZip(importFileName, "*", sharePath, "ZIP_PASSWORD_PLACEHOLDER", true);

            if (!EnsureImportFileListExists(sharePath)) return null;

            var importedId = GetUIdFromImportFile(sharePath);
            var cpuName = GetCpuName();

            if (!ConvertAccountGroupingTemplateFromAccessDatabase(sharePath, cpuName, importedId)) return null;

            UpgradeExportForFundIntId(sharePath);

            return new ImportFileResults(shareDirectory) {ImportedId = importedId};
        }

        /// <summary>
        /// Only the first line decides. If it splits on '^' into exactly 17 fields, every line gets
        /// a tab and a '^' appended, adding an 18th field that holds a tab; otherwise the file is
        /// left unchanged. For example, a line ending in 'q' then ends in 'q', tab, '^'. Line
        /// breaks are kept between lines, but none is added after the last.
        /// </summary>
        void UpgradeExportForFundIntId(string sharePath)
        {
            var sourceFile = sharePath + @"\" + AccountFileName;

            var builder = new StringBuilder();
            using (var reader = _fileSystem.GetTextReader(sourceFile))
            {
                var line = reader.ReadLine();
                if (line == null || line.Split(FieldSeparator).GetUpperBound(0) != 16) return;

                while (line != null)
                {
                    builder.AppendFormat("{0}{1}{2}", line, FieldPadding, FieldSeparator);
                    line = reader.ReadLine();
                    if (line != null)
                        builder.Append(Environment.NewLine);
                }
            }
            if (builder.Length <= 0) return;

            using (TextWriter writer = _fileSystem.GetTextWriter(sourceFile))
            {
                writer.Write(builder.ToString());
            }
        }

        string GetCpuName()
        {
            return _autoAppProxy.GetLogonSqlComputerName();
        }

        /// <summary>
        /// The existence check is repeated after CreateDirectory, so a folder that is still missing
        /// is reported as an unzip failure.
        /// </summary>
        bool EnsureUnzipDirectoryExists(string sharePath)
        {
            if (!_fileSystem.DirectoryExists(sharePath))
                _fileSystem.CreateDirectory(sharePath);

            if (!_fileSystem.DirectoryExists(sharePath))
            {
                _errorHandler.DisplayMessageBox(MessageId.UnzipFileFailed, MsgBoxStyle.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A missing GPTemp.mdb is not an error and returns true. A call result that converts to
        /// true is treated as failure and shows a message. Otherwise success still needs an empty
        /// or whitespace error string, and a non-empty one returns false without a message.
        /// </summary>
        bool ConvertAccountGroupingTemplateFromAccessDatabase(string sharePath, string cpuName, int importId)
        {
            string errorString;
            var filenName = sharePath + @"\GPTemp.mdb";
            if (!_fileSystem.Exists(filenName)) return true;
            if (Convert.ToBoolean(_tbServiceLib.ConvertAccountGroupingTemplateMDB("GPTemp.mdb", sharePath,sharePath + @"\", cpuName, importId, out errorString)))
            {
                _errorHandler.DisplayMessageBox(MessageId.UnzipFileFailed, MsgBoxStyle.Information);
                return false;
            }
            return string.IsNullOrWhiteSpace(errorString);
        }

        /// <summary>
        /// The parameter is the unzip folder, not the archive; filelist.lst must appear there after
        /// unzipping.
        /// </summary>
        bool EnsureImportFileListExists(string importFileName)
        {
            var importfilelistName = importFileName + @"\filelist.lst";
            if (_fileSystem.Exists(importfilelistName)) return true;
            _errorHandler.DisplayMessageBox(MessageId.UnzipFileFailed, MsgBoxStyle.Information);
            return false;
        }

        /// <summary>
        /// A new GUID is generated on every call, so each import unpacks into its own folder.
        /// </summary>
        IWrapDirectoryInfo GetSharePath()
        {
            var guid = _globalFunctions.GenerateGUID();
            var fileName = string.Format(@"{0}\{1}", _currentUserEntity.DocPath, guid);
            return _fileSystem.GetDirectory(fileName);
        }

        /// <summary>
        /// The first line is skipped; the second is trimmed, split on tab, and its first token
        /// parsed. For example, '42', tab, 'x' gives 42. A blank or non-numeric value throws rather
        /// than returning null.
        /// </summary>
        int GetUIdFromImportFile(string sharePath)
        {
            var importfilelistName = sharePath + @"\filelist.lst";
            using (var reader = _fileSystem.GetTextReader(importfilelistName))
            {
                reader.ReadLine();
                var importedIdString = reader.ReadLine();
                if (string.IsNullOrWhiteSpace(importedIdString))
                    throw new Exception("couldn't read the UID from the import file");

                var conversionResult = 0;
                if (!int.TryParse(importedIdString.Trim().Split(FieldPadding.ToCharArray()).ToList()[0],
                    out conversionResult))
                {
                    throw new Exception("couldn't read the UID from the import file");
                }
                return conversionResult;
            }
        }
    }
}
