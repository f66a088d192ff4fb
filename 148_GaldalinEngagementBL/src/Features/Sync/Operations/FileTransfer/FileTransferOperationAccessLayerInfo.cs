/*
 * Identifies a file-transfer access layer by its source and destination computer names, with a
 * fixed limit of three threads. Equals treats two infos as the same when both names match,
 * ignoring case under the current culture. Any other IOperationAccessLayerInfo implementation, or
 * null, is never equal.
 */
using System;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.Infrastructure.Logging;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.FileTransfer
{
    internal class FileTransferOperationAccessLayerInfo : IOperationAccessLayerInfo
    {
        #region Constructors

        public FileTransferOperationAccessLayerInfo(string sourceComputerName, string destinationComputerName)
        {
            _destinationComputerName = destinationComputerName;
            _sourceComputerName = sourceComputerName;
        }

        #endregion

        #region Public Properties

        public OperationAccessLayerType Type
        {
            get { return OperationAccessLayerType.FileTransfer; }
        }

        public int MaxThreads
        {
            // A constant that does not depend on the computer names.
            get { return 3; }
        }

        public string SourceComputerName
        {
            get { return _sourceComputerName; }
        }

        public string DestinationComputerName
        {
            get { return _destinationComputerName; }
        }

        #endregion

        #region Public Methods

        public bool Equals(IOperationAccessLayerInfo operationAccessLayerInfo)
        {
            FileTransferOperationAccessLayerInfo typeOperationAccessLayerInfo = operationAccessLayerInfo as FileTransferOperationAccessLayerInfo;
            // For example, ("SERVER1", "laptop") equals ("server1", "LAPTOP"), but it does not
            // equal ("SERVER1", "desk"). A null argument or a different implementing class fails
            // the "as" cast and returns false. Two null names compare as equal.
            return typeOperationAccessLayerInfo != null && string.Compare(this.SourceComputerName, typeOperationAccessLayerInfo.SourceComputerName, StringComparison.CurrentCultureIgnoreCase) == 0 && string.Compare(this.DestinationComputerName, typeOperationAccessLayerInfo.DestinationComputerName, StringComparison.CurrentCultureIgnoreCase) == 0;
        }

        #endregion

        #region Private Data Members

        /// <summary>
        /// Both fields are readonly and set only in the constructor, so the identity used by Equals
        /// cannot change after construction.
        /// </summary>
        private readonly string _sourceComputerName;
        private readonly string _destinationComputerName;

        #endregion
    }
}
