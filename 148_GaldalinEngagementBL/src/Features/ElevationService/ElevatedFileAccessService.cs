/*
 * Performs file copies directly with File.Copy in the current process, as the implementation of
 * IElevationFileAccess. Its constructor and Dispose do no work.
 */
using System;
using Microsoft.Win32;
using System.IO;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.ElevationService
{
    public class ElevatedFileAccessService : IElevationFileAccess
    {
        //
        // IDisposable : Supported
        //

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool ignored)
        {
            try
            {
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void ElevatedFileAccessCopy(string sourcePath, string destinationPath, bool overWrite)
        {
            try
            {
                // With overWrite false, an existing destination makes File.Copy throw IOException;
                // with true, the destination is replaced. Any exception passes through the catch
                // unchanged, because throw; keeps the original stack trace.
                File.Copy(sourcePath, destinationPath, overWrite);
            }
            catch (Exception)
            {
                throw;
            }
        }

        //
        // Constructor
        //
        public ElevatedFileAccessService()
        {
            try
            {
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
