/*
 * Reads, applies and clears the read-only and hidden attributes of the file at FilePath. Both
 * flags start false, and each method returns without doing anything when the file does not exist.
 * Exceptions are traced and then rethrown. ChangeFileAttributeToNormal discards both flags on the
 * file, so ReadFileAttributes must run before it if SetFileAttributes is to restore them.
 */
using System;
using System.IO;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class WorkpaperAttributes
    {
        public WorkpaperAttributes(string filePath)
        {
            FilePath = filePath;
            ReadOnly = false;
            Hidden = false;
        }


        #region Public Properties
        
        /// <summary>
        /// File Path
        /// </summary>        
        public string FilePath { get; set; }

        /// <summary>
        /// Readonly Attribute
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Hidden Attribute
        /// </summary>
        public bool Hidden { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Read the file attributes
        /// </summary>
        public void ReadFileAttributes()
        {
            try
            {
                if (File.Exists(FilePath) == false)
                    return;

                // The flags are only ever set to true here, so a second read on a file that has
                // since lost an attribute keeps the old true value.
                if((File.GetAttributes(FilePath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    ReadOnly = true;

                if ((File.GetAttributes(FilePath) & FileAttributes.Hidden) == FileAttributes.Hidden)
                    Hidden = true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Set the file attributes
        /// </summary>
        public void SetFileAttributes()
        {
            try
            {
                if (File.Exists(FilePath) == false)
                    return;

                // Setting ReadOnly alone replaces all other attributes on the file. Hidden is then
                // added to whatever attributes remain. With both flags false, the file's
                // attributes are not changed at all.
                if (ReadOnly == true)
                    File.SetAttributes(FilePath, FileAttributes.ReadOnly);

                if (Hidden == true)
                    File.SetAttributes(FilePath, File.GetAttributes(FilePath) | FileAttributes.Hidden);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Remove Hidden/Readonly Support
        /// </summary>
        public void ChangeFileAttributeToNormal()
        {
            try
            {
                if (File.Exists(FilePath) == false)
                    return;

                // Normal replaces every attribute, removing read-only and hidden together with any
                // others.
                File.SetAttributes(FilePath, FileAttributes.Normal);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #endregion
    }
}
