using System;

namespace Galdalin.Engagement.BL.Features.ElevationService
{
    /// <summary>
    /// Engagement ElevationFileAccess interface, used to manage the service side of the request lifetime.
    /// </summary>
    public interface IElevationFileAccess : IDisposable
    {
        /// <summary>
        /// Send the request to perform a copy operation on the file.
        /// </summary>
        /// <param name="sourcePath">The full path of the original file.</param>
        /// <param name="destinationPath">The full path to the target file.</param>
        /// <param name="overWrite">Whether or not to overwrite the target file.</param>
        void ElevatedFileAccessCopy(string sourcePath, string destinationPath, bool overWrite);
    }
}
