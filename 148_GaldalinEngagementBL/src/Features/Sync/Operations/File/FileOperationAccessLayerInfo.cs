/*
 * Describes a file access layer bound to one computer name, with a fixed limit of three threads.
 * Two descriptions are equal when both are this class and their computer names match, ignoring
 * case.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.File
{
    internal class FileOperationAccessLayerInfo : IOperationAccessLayerInfo
    {
        private readonly string _computerName;

        public OperationAccessLayerType Type
        {
            get { return OperationAccessLayerType.File; }
        }

        public int MaxThreads
        {
            get { return 3; }
        }

        public string ComputerName
        {
            get { return _computerName; }
        }

        public FileOperationAccessLayerInfo(string computerName)
        {
            _computerName = computerName;
        }

        public bool Equals(IOperationAccessLayerInfo operationAccessLayerInfo)
        {
            var info = operationAccessLayerInfo as FileOperationAccessLayerInfo;
            if (info == null)
            {
                return false;
            }
            // Uses the invariant culture and ignores case, so "HOST1" and "host1" compare equal,
            // and two null names also compare equal.
            return String.Compare(ComputerName, info.ComputerName,StringComparison.InvariantCultureIgnoreCase) == 0;
        }
    }
}
