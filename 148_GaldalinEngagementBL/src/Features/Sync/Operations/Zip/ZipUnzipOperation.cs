/*
 * Holds the settings for an unzip step: the ZIP file to read, the extraction destination, a
 * password, a file spec and a recursive flag. The class only stores these values through plain
 * properties and runs no logic of its own.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.Zip
{
    internal class ZipUnzipOperation : OperationBase
    {
        private string zipFile;
        private string destination;
        private string password;
        private string fileSpec;
        private bool recursive;

        #region IOperation Implementation

        /// <summary>
        /// Ip type of operator.
        /// </summary>
        public override OperationType Type
        {
            // The reported type is FileUnZip rather than a Zip-named value, so code that
            // dispatches on Type sees this operation as FileUnZip.
            get { return OperationType.FileUnZip; }
        }

        #endregion

        /// <summary>
        /// Path to the ZIP File.
        /// </summary>
        public string ZipFile
        {
            get { return this.zipFile; }
            set { this.zipFile = value; }
        }

        /// <summary>
        /// Path to extract to.
        /// </summary>
        public string Destination
        {
            get { return this.destination; }
            set { this.destination = value; }
        }

        /// <summary>
        /// Password to unzip.
        /// </summary>
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        /// <summary>
        /// Neither FileSpec nor Recursive is checked here, so any value, including null, is stored
        /// as given.
        /// </summary>
        public string FileSpec
        {
            get { return this.fileSpec; }
            set { this.fileSpec = value; }
        }

        public bool Recursive
        {
            get { return this.recursive; }
            set { this.recursive = value; }
        }

    }

}
