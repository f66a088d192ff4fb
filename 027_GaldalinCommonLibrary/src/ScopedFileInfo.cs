/*
 * Temporarily clears a file's read-only flag and/or remembers its last-write time, then writes
 * both back on dispose, so code inside a using block can change the file without leaving those
 * attributes changed. The constructor records the original state, and Dispose restores it once,
 * guarded by _disposed. A missing file leaves _fileInfo null, which makes dispose a no-op.
 */
using System;
using System.IO;
using PostSharp.Aspects;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary
{
    public class ScopedFileInfo : IDisposable
    {
        private readonly FileInfo _fileInfo;

        private readonly DateTime _lastWriteTimeUtc;

        private readonly bool _preserveLastWriteTime;

        private readonly bool _temporarilyRemoveReadOnly;

        private readonly bool _wasReadOnly;

        private bool _disposed;

        public ScopedFileInfo(string fileName, bool temporarilyRemoveReadOnly, bool preserveLastWriteTime)
        {
            _temporarilyRemoveReadOnly = temporarilyRemoveReadOnly;
            _preserveLastWriteTime = preserveLastWriteTime;

            // enable the use of a non-existing source file info to simplify client logic
            if (!File.Exists(fileName))
                return;

            _fileInfo = new FileInfo(fileName);

            if (preserveLastWriteTime)
            {
                _lastWriteTimeUtc = _fileInfo.LastWriteTimeUtc;
            }

            if (temporarilyRemoveReadOnly)
            {
                // _wasReadOnly is captured only when the caller asked for the temporary removal;
                // otherwise it stays false, and Dispose checks both flags before setting the file
                // read-only again.
                _wasReadOnly = _fileInfo.IsReadOnly;

                if (_wasReadOnly)
                {
                    _fileInfo.IsReadOnly = false;
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);

            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bIgnored)
        {
            if (_disposed)
                return;

            try
            {
                if (_fileInfo != null)
                {
                    if (_preserveLastWriteTime)
                    {
                        _fileInfo.LastWriteTimeUtc = _lastWriteTimeUtc;
                    }

                    if (_temporarilyRemoveReadOnly && _wasReadOnly)
                    {
                        _fileInfo.IsReadOnly = true;
                    }
                }
            }
            // as recommended for Dispose, don't throw any exceptions
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            // Unlike ScopeAction, the flag is set even when the restore threw and was traced, so a
            // failed restore is not retried on a second Dispose.
            _disposed = true;
        }
        #endregion
    }
}
