/*
 * Moves the whole tickmark set in and out of the application as a zip archive. Import unpacks an
 * archive into a tmp folder under the tickmark database directory and checks that the database
 * file it holds has a valid schema. It then copies every unpacked file, database and images alike,
 * into the database directory, overwriting files already there. Export gathers the image paths of
 * all tickmarks plus the database path and zips them to the chosen file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Zip;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Tickmarks
{
    public class TickmarkImportAndExport : IImportAndExportTickmarks
    {
        private readonly ITickmarkData _dal;
        private readonly IWrapFileSystem _fileSystem;
        private readonly ITickmarkFilsystem _tickmarkFileSystem;


        public TickmarkImportAndExport(ITickmarkData dal,
            IWrapFileSystem fileSystem,
            ITickmarkFilsystem tickmarkFileSystem)
        {
            _dal = dal;
            _fileSystem = fileSystem;
            _tickmarkFileSystem = tickmarkFileSystem;
        }

        //Import
        /// <summary>
        /// Imports a Tickmarks File into the master tickmarks database
        /// </summary>
        public void ImportTickmarks(string importFilePath)
        {
            const string azgExtention = ".azg";
            // The temp folder is rebuilt on every import and removed in the finally block, so
            // leftovers from an earlier run never mix with the new archive's contents.
            var tempFolderPath = Path.Combine(_tickmarkFileSystem.TickmarkDatabaseDirectory, "tmp");
            try
            {
                importFilePath = importFilePath?.Trim();
                var extension = Path.GetExtension(importFilePath);
                // A blank path or any extension other than exactly .azg returns without a message;
                // the comparison is case-sensitive, so a path ending in .AZG is also ignored.
                if (string.IsNullOrWhiteSpace(importFilePath)
                    || extension != azgExtention)
                {
                    return;
                }
                if (!_fileSystem.Exists(importFilePath))
                {
                    ErrorHandler.DisplayMessageBox(MessageId.TickmarkImportFileDoesntExist,
                        MsgBoxStyle.Critical);
                    return;
                }

                if (_fileSystem.DirectoryExists(tempFolderPath))
                {
                    _fileSystem.DeleteDirectory(tempFolderPath);
                }
                _fileSystem.CreateDirectory(tempFolderPath);

                IZipProvider zipProvider = new ZipProviderFactory().CreateZipProvider();
                zipProvider.UnZip(importFilePath, "*", tempFolderPath, "ZIP_PASSWORD_PLACEHOLDER", true);

                var mdbPath = Path.Combine(tempFolderPath, Constants.TickmarkMdbFileName);
                if (!_fileSystem.Exists(mdbPath))
                {
                    ErrorHandler.DisplayMessageBox(MessageId.ImportingMDBFileNotPresentInTMZFile,
                        MsgBoxStyle.Critical);
                }

                // An invalid schema stops the import before any file is copied, so the existing
                // database and images are left untouched.
                if (!_dal.SchemaIsValid(mdbPath))
                {
                    ErrorHandler.DisplayMessageBox(MessageId.TickmarkSchemaIsInvalid,
                        MsgBoxStyle.Information, "", "");
                    return;
                }

                //Checked AIMS PRD Document,Chapter 7 Tickmarks,Last revised:16-Feb-2012, If Tickmark Id is already exists it should be overwritten.
                foreach (var filePath in _fileSystem.AllFileNamesIn(tempFolderPath))
                {
                    // Each file is copied on its own, and a failed copy is only traced, so the
                    // loop carries on and the import can finish with some files replaced and
                    // others not.
                    try
                    {
                        var filename = _fileSystem.FileName(filePath);
                        var destFilePath = _fileSystem.CombinePath(_dal.TickmarkDatabaseDirectory, filename);
                        _fileSystem.CopyOverwrite(filePath, destFilePath);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                }

            }
            finally
            {
                if (_fileSystem.DirectoryExists(tempFolderPath))
                {
                    _fileSystem.DeleteDirectory(tempFolderPath);
                }
            }
        }

        //Export
        ///<summary>
        ///Exports the whole Tickmark Config to a .AZG File.
        ///It creates a zip file holding the tickmark database and the image files of all tickmarks.
        ///</summary>
        public void ExportTickmarks(string exportFilePath)
        {
            // Exceptions are traced and then rethrown so the caller still sees the failure; a
            // blank export path skips zipping without any error.
            try
            {
                var filesToZip = BuildExportFilelist();

                var zipFileName = exportFilePath;
                if (!string.IsNullOrWhiteSpace(zipFileName))
                {
                    IZipProvider zipProvider = new ZipProviderFactory().CreateZipProvider();
                    zipProvider.Zip(filesToZip, zipFileName, "ZIP_PASSWORD_PLACEHOLDER", false, false, "");
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the full path of every tickmark image that has a filename, followed by the
        /// database file path last; for example a tickmark with Filename check.bmp and database
        /// directory D yields D combined with check.bmp. Tickmarks with blank filenames are left
        /// out.
        /// </summary>
        public string[] BuildExportFilelist()
        {
            try
            {
                return _dal.AllTickmarks()
                    .Where(dm => !string.IsNullOrWhiteSpace(dm.Filename))
                    .Select(dm => Path.Combine(_dal.TickmarkDatabaseDirectory, dm.Filename))
                    .Concat(new[] { _dal.TickmarkMdbPath})
                    .ToArray();
            }
            catch (Exception ex)
            {
                // Any failure while reading tickmarks is traced and yields an empty array instead
                // of an exception.
                GaldalinTrace.WriteException(ex);
                return new string[]{};
            }

        }
    }
}
