/*
 * Declares sync operation access layers: a type enum for file, database, lock, file transfer and
 * zip work, a disposable layer that executes an IOperation, a factory that builds one from an info
 * object, and the info, which gives type and maximum thread count.
 */
using System;
using Galdalin.Engagement.BL.Features.Sync.Operations;

namespace Galdalin.Engagement.BL.Features.Sync.Operations
{
    public enum OperationAccessLayerType 
    { 
        File, 
        Database, 
        Lock, 
        FileTransfer, 
        Zip
    };

    public interface IOperationAccessLayer : IDisposable
    {
        void Execute(IOperation operation);
    }

    public interface IOperationAccessLayerFactory
    {
        IOperationAccessLayer CreateOperationAccessLayer(IOperationAccessLayerInfo operationAccessLayerInfo);
    }

    public interface IOperationAccessLayerInfo
    {
        OperationAccessLayerType Type { get; }
        int MaxThreads { get; }
        /// <summary>
        /// This Equals takes the interface type and does not override object.Equals, so a
        /// dictionary or other default-equality collection ignores it unless the implementing type
        /// also overrides object.Equals.
        /// </summary>
        bool Equals(IOperationAccessLayerInfo operationAccessLayerInfo);
    }
}
