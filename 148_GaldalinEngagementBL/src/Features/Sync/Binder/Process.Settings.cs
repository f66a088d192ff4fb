/*
 * Reads the binder sync switches from the machine registry. Each is read on first access and
 * cached in a nullable field for the rest of the process's life, so later registry edits are not
 * seen. Two switches share the SyncFlags bit mask: one is on when its bit is set, the other when
 * its bit is clear.
 */
using System;
using Galdalin.CommonLibrary;

namespace Galdalin.Engagement.BL.Features.Sync.Binder
{
    public partial class Process : IDisposable
    {
    }

    public static class Settings
    {

        /// <summary>
        /// Null means not read yet; once a getter has run, the registry is not read again.
        /// </summary>
        private static bool? _forceSocketFileAccessLayer;
        private static bool? _testExtractAfterTransfer;
        private static int? _fileCloseTimeoutOverride;

        public static bool ForceSocketFileAccessLayer
        {
            get
            {
                if (!_forceSocketFileAccessLayer.HasValue)
                { 
                    var syncFlags = RegistryHelper.GetIntSafely(@"HKEY_LOCAL_MACHINE\Software\SelvarenEngagement30", "SyncFlags", 0);
                    // Bit 10 (mask 1024) turns this on: SyncFlags 1024 or 1025 gives true, and 0
                    // gives false.
                    _forceSocketFileAccessLayer = (syncFlags & 1 << 10) == 1 << 10;
                }
                return _forceSocketFileAccessLayer.Value;
            }
        }

        public static bool TestExtractAfterTransfer
        {
            get
            {
                if (!_testExtractAfterTransfer.HasValue)
                {
                    var syncFlags = RegistryHelper.GetIntSafely(@"HKEY_LOCAL_MACHINE\Software\SelvarenEngagement30", "SyncFlags", 0);
                    // This is inverted: bit 18 (mask 262144) turns the test off, so SyncFlags 0
                    // leaves it on, while 262144 gives false.
                    _testExtractAfterTransfer = (syncFlags & 1 << 18) == 0;
                }
                return _testExtractAfterTransfer.Value;
            }
        }

        public static bool PackageProductCheckDisabled
        {
            get
            {
                return false;
            }
        }
        
        public static int FileCloseTimeoutOverride
        {
            get
            {
                if(!_fileCloseTimeoutOverride.HasValue)
                {
                    // 60000 is the default passed to the registry read.
                    _fileCloseTimeoutOverride = RegistryHelper.GetIntSafely(@"HKEY_LOCAL_MACHINE\Software\SelvarenEngagement30", "SyncFileCloseTimeoutOverride", 60000);
                }

                return _fileCloseTimeoutOverride.Value;
            }
        }


    }
}
