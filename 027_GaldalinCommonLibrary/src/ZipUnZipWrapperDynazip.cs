/*
 * Wraps two COM automation controls, one for creating zip archives and one for extracting them,
 * behind four boolean methods. Each Zip call first runs InitializeForZip and each UnZip call runs
 * InitializeForUnZip, which create a fresh control instance and reset its properties to a fixed
 * baseline. The public method then sets the archive path, the items or destination and the
 * encryption options, and assigns the action property last. The control's ErrorCode is then
 * compared with its OK value. The two-argument UnZip simply forwards to the three-argument
 * overload with a null password.
 */
using DUZACTXLib;
using DZACTXLib;
using Galdalin.CommonLibrary.Tracing;
using System;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// Each public call logs any failure through GaldalinTrace and returns false rather than
    /// throwing. Callers see only true or false.
    /// </summary>
    internal class ZipUnZipWrapperDynazip
    {
        #region Constants

        //Constants for Zip class
        private const Int32 NO_ACTION = 0;
        private const Int32 ZIP_FRESHEN = 1;
        private const Int32 ZIP_DELETE = 2;
        private const Int32 ZIP_UPDATE = 3;
        private const Int32 ZIP_ADD = 4;
        private const Int32 ZIP_MEMTOFILE = 5;
        private const Int32 ZIP_MEMTOMEM = 6;
        private const Int32 ZIP_MEMTOFILE_STREAM = 7;

        //Constants for Unzip class
        private const Int32 UNZIP_COUNTALLZIPMEMBERS = 1;
        private const Int32 UNZIP_GETNEXTZIPINFO = 2;
        private const Int32 UNZIP_COUNTALLNAMEDZIPMEMBERS = 3;
        private const Int32 UNZIP_GETNEXTNAMEDZIPINFO = 4;
        private const Int32 UNZIP_GETCOMMENTSIZE = 5;
        private const Int32 UNZIP_GETCOMMENT = 6;
        private const Int32 UNZIP_GETINDEXEDZIPINFO = 7;
        private const Int32 UNZIP_EXTRACT = 8;
        private const Int32 UNZIP_FILETOMEM = 9;
        private const Int32 UNZIP_MEMTOMEM = 10;
        private const Int32 UNZIP_FILETOMEM_STREAM = 11;

        #endregion Constants

        /// <summary>
        /// Holds the zip control from the most recent Zip call; InitializeForZip replaces it each
        /// time, so no settings carry over from one call to the next.
        /// </summary>
        private dzactxctrl m_ZipHandler;
        /// <summary>
        /// Same for the extraction control, which InitializeForUnZip replaces at the start of each
        /// UnZip call.
        /// </summary>
        private duzactxctrl m_UnZipHandler;

        public ZipUnZipWrapperDynazip()
        {
            
        }

        private void InitializeForZip()
        {
            try
            {
                // The control is created by CLSID at run time, so it must be registered on the
                // machine. If lookup or creation throws, the catch below logs it and the field
                // keeps its previous value, null on the first call, which the Zip methods test
                // before use.
                Type t = Type.GetTypeFromCLSID(new Guid("0E9D0E4F-7AB8-11D1-9400-00A0248F2EF0"));
                m_ZipHandler = (dzactxctrl)Activator.CreateInstance(t);

                // Every setting is written explicitly so that a new instance always starts from
                // the same baseline, with no action, level 5 compression, no recursion and
                // encryption switched on with the default code below.
                m_ZipHandler.ActionDZ = DZACTION.ZIP_NOACTION;
                m_ZipHandler.AddCommentFlag = false;
                m_ZipHandler.AfterDateFlag = false;
                m_ZipHandler.BackgroundProcessFlag = false;
                m_ZipHandler.Comment = String.Empty;
                m_ZipHandler.CompressionFactor = CompFactor.COMPFACTOR_5;
                m_ZipHandler.ConvertLFtoCRLFFlag = false;
                m_ZipHandler.Date = String.Empty;
                m_ZipHandler.DeleteOriginalFlag = false;
                m_ZipHandler.DiagnosticFlag = false;
                m_ZipHandler.DontCompressTheseSuffixesFlag = false;
                m_ZipHandler.DosifyFlag = false;
                m_ZipHandler.EncryptCode = "<ENCRYPT_CODE_PLACEHOLDER>";
                // The one-argument-pair Zip overload never changes this, so archives it writes are
                // encrypted with the default EncryptCode above.
                m_ZipHandler.EncryptFlag = true;
                m_ZipHandler.ExcludeFollowing = String.Empty;
                m_ZipHandler.ExcludeFollowingFlag = false;
                m_ZipHandler.FixFlag = false;
                m_ZipHandler.FixHarderFlag = false;
                m_ZipHandler.GrowExistingFlag = false;
                m_ZipHandler.IncludeFollowing = String.Empty;
                m_ZipHandler.IncludeOnlyFollowingFlag = false;
                m_ZipHandler.IncludeSysandHiddenFlag = false;
                m_ZipHandler.IncludeVolumeFlag = false;
                m_ZipHandler.ItemList = String.Empty;
                m_ZipHandler.MajorStatusFlag = false;
                m_ZipHandler.MessageCallbackFlag = false;
                m_ZipHandler.MinorStatusFlag = false;
                m_ZipHandler.MultiVolumeControl = MULTIVOLCONTROL.MV_NONE;
                m_ZipHandler.NoDirectoryEntriesFlag = false;
                m_ZipHandler.NoDirectoryNamesFlag = false;
                m_ZipHandler.OldAsLatestFlag = false;
                m_ZipHandler.PathForTempFlag = false;
                m_ZipHandler.QuietFlag = false;
                m_ZipHandler.RecurseFlag = false;
                m_ZipHandler.StoreSuffixes = String.Empty;
                m_ZipHandler.TempPath = String.Empty;
                m_ZipHandler.ZIPFile = String.Empty;
                m_ZipHandler.ZipSubOptions = ZIPSUBOPTION.ZSO_NONE;
                m_ZipHandler.RenameCallbackFlag = false;
                m_ZipHandler.ExtProgTitle = String.Empty;
                m_ZipHandler.ZIPString = String.Empty;
                m_ZipHandler.MemoryBlockSize = 0;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void InitializeForUnZip()
        {
            try
            {
                // Created by CLSID like the zip control. A failure is logged and leaves
                // m_UnZipHandler as it was, which UnZip checks for null.
                Type t = Type.GetTypeFromCLSID(new Guid("0FB90DCF-97D1-11D1-87C0-444553540000"));
                m_UnZipHandler = (duzactxctrl)Activator.CreateInstance(t);

                // Initialize unzip settings
                m_UnZipHandler.ActionDZ = DUZACTION.UNZIP_NOACTION;
                m_UnZipHandler.BackgroundProcessFlag = false;
                m_UnZipHandler.ConvertLFtoCRLFFlag = false;
                // Decryption starts enabled with the default code; UnZip overrides both from its
                // password argument.
                m_UnZipHandler.DecryptCode = "<ENCRYPT_CODE_PLACEHOLDER>";
                m_UnZipHandler.DecryptFlag = true;
                m_UnZipHandler.Destination = String.Empty;
                m_UnZipHandler.DiagnosticFlag = false;
                m_UnZipHandler.ErrorCode = UNZIPRESPONSE.UE_OK;
                m_UnZipHandler.Filespec = String.Empty;
                m_UnZipHandler.FreshenFlag = false;
                m_UnZipHandler.MajorStatusFlag = false;
                m_UnZipHandler.MessageCallbackFlag = false;
                m_UnZipHandler.MinorStatusFlag = false;
                // Both flags are set to true here as the baseline; the UnZip methods do not change
                // them.
                m_UnZipHandler.NoDirectoryItemsFlag = true;
                m_UnZipHandler.NoDirectoryNamesFlag = true;
                m_UnZipHandler.OverwriteFlag = false;
                m_UnZipHandler.QuietFlag = false;
                m_UnZipHandler.RecurseFlag = true;
                m_UnZipHandler.ReturnCount = 0;
                m_UnZipHandler.ReturnString = String.Empty;
                m_UnZipHandler.TestFlag = false;
                // Output fields such as ErrorCode, ReturnCount and the zi_ values are cleared too,
                // so whatever is read after an action reflects only that action.
                m_UnZipHandler.UnZIPIndex = -1;
                m_UnZipHandler.UnZipSubOptions = UNZIPSUBOPTION.USO_NONE;
                m_UnZipHandler.UpdateFlag = false;
                m_UnZipHandler.zi_attr = ZIATTR.ZIA_NONE;
                m_UnZipHandler.zi_cMethod = 0;
                m_UnZipHandler.zi_cPathType = 0;
                m_UnZipHandler.zi_crc_32 = 0;
                m_UnZipHandler.zi_cSize = 0;
                m_UnZipHandler.zi_DateTime = String.Empty;
                m_UnZipHandler.zi_FileName = String.Empty;
                m_UnZipHandler.zi_index = 0;
                m_UnZipHandler.zi_oSize = 0;
                m_UnZipHandler.ZipFile = String.Empty;
                m_UnZipHandler.RenameCallbackFlag = false;
                m_UnZipHandler.ExtProgTitle = String.Empty;
                m_UnZipHandler.UnZIPStringSize = 0;
                m_UnZipHandler.UnZIPStringOffset = 0;
                m_UnZipHandler.MemoryBlockSize = 0;
                m_UnZipHandler.StartingOffset = 0;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public bool Zip(string pZipFileName, string pSingleQuotedZipFileNames)
        {
            try
            {
                // A fresh instance is built on every call. If creation failed, the null check
                // below skips the work and the method falls through to return false.
                InitializeForZip();
                if (m_ZipHandler != null)
                {
                    // The parameter name indicates that the item list is a set of single-quoted
                    // file names in one string; it is handed to the control as is.
                    m_ZipHandler.ItemList = pSingleQuotedZipFileNames;
                    m_ZipHandler.FixFlag = true;
                    m_ZipHandler.ZIPFile = pZipFileName;
                    // Nothing else in the method starts the work, so assigning ActionDZ is the
                    // step that runs it and must come after every other property; ErrorCode is
                    // read straight afterwards for the result.
                    m_ZipHandler.ActionDZ = DZACTION.ZIP_ADD;
                    return (m_ZipHandler.ErrorCode == ZIPRESPONSE.ZE_OK);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public bool Zip(string sZipFileName, string sSingleQuotedZipFileNames, string sPassword)
        {
            try
            {
                InitializeForZip();
                if (m_ZipHandler != null)
                {
                    m_ZipHandler.ItemList = sSingleQuotedZipFileNames;
                    m_ZipHandler.FixFlag = true;
                    m_ZipHandler.ZIPFile = sZipFileName;
                    // A null password turns encryption off. Any non-null value, even an empty
                    // string, keeps it on and replaces the default code with that value.
                    m_ZipHandler.EncryptFlag = sPassword != null;
                    if (m_ZipHandler.EncryptFlag)
                    {
                        m_ZipHandler.EncryptCode = sPassword;
                    }
                    // As in the other overload, this assignment runs the add operation, so it
                    // comes after the encryption settings.
                    m_ZipHandler.ActionDZ = DZACTION.ZIP_ADD;
                    return (m_ZipHandler.ErrorCode == ZIPRESPONSE.ZE_OK);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }
        public bool UnZip(string pZipFileName, string pTargetDirectory)
        {
            try
            {
                // Passing null makes the three-argument overload switch decryption off. That
                // overload already catches its own exceptions, so this catch is only a second
                // layer.
                return UnZip(pZipFileName, pTargetDirectory, null);
            } catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public bool UnZip(string pZipFileName, string pTargetDirectory, string pPassword)
        {
            try
            {
                InitializeForUnZip();
                if (m_UnZipHandler != null)
                {
                    m_UnZipHandler.ZipFile = pZipFileName;
                    m_UnZipHandler.Destination = pTargetDirectory;
                    // The pattern "*.*" selects every member of the archive for extraction.
                    m_UnZipHandler.Filespec = "*.*";
                    // The rule matches Zip: null disables decryption, and any non-null value,
                    // including an empty string, becomes the decryption code in place of the
                    // default.
                    m_UnZipHandler.DecryptFlag = pPassword != null;
                    if (m_UnZipHandler.DecryptFlag)
                    {
                        m_UnZipHandler.DecryptCode = pPassword;
                    }
                    // Assigning the extract action runs the extraction, so Destination and the
                    // password must already be set. An ErrorCode of UE_OK gives true, and any
                    // other code gives false.
                    m_UnZipHandler.ActionDZ = DUZACTION.UNZIP_EXTRACT;
                    return (m_UnZipHandler.ErrorCode == UNZIPRESPONSE.UE_OK);
                }
            } catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // This line is reached when the control could not be created or when an exception was
            // logged.
            return false;
        }
    }
}
