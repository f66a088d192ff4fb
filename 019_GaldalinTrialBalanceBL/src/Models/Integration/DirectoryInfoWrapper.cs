/*
 * Wraps a DirectoryInfo that may be null: with null, FullName returns null and Delete does nothing
 * instead of throwing.
 */
using System.IO;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Interfaces.Integration.Wrappers;

namespace Galdalin.TrialBalance.BL.Models.Integration
{
    [Log(AttributeExclude = true)]
    public class DirectoryInfoWrapper : IWrapDirectoryInfo
    {
        private readonly DirectoryInfo _info;

        public DirectoryInfoWrapper(DirectoryInfo info)
        {
            _info = info;
        }

        public string FullName
        {
            get { return _info == null ? null : _info.FullName; }
        }

        /// <summary>
        /// With recursive true, files and subfolders go too; with false, DirectoryInfo.Delete
        /// throws if the folder is not empty.
        /// </summary>
        public void Delete(bool recursive)
        {
            if (_info != null)
            {
                _info.Delete(recursive);
            }
        }
    }
}
