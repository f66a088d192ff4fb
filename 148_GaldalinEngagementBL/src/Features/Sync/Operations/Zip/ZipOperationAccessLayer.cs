/*
 * Executes zip, unzip and test-unzip operations by passing their fields to the file access layer
 * this layer owns. Operation types it does not handle are passed to the base class.
 */
using System;
using Galdalin.Engagement.BL.Features.FileAccess;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.Zip
{
  internal class ZipOperationAccessLayer : OperationAccessLayerBase
  {
    #region Instance Variables -----------------------------------------------

    private IFileAccessLayer _fileAccessLayer;

    #endregion

    #region Constructor ------------------------------------------------------

    public ZipOperationAccessLayer(IFileAccessLayer fileAccessLayer)
    {
      _fileAccessLayer = fileAccessLayer;
    }

    #endregion

    #region Protected Methods ------------------------------------------------

    /// <summary>
    /// Clearing the field makes a second Dispose call do nothing.
    /// </summary>
    public override void Dispose()
    {
      if (_fileAccessLayer != null)
      {
        _fileAccessLayer.Dispose();
        _fileAccessLayer = null;
      }
    }

    protected override void ExecuteInternal(IOperation operation)
    {
      // The cast uses as, so an operation whose Type does not match its class arrives as null and
      // is rejected by the helper with an ArgumentException.
      switch (operation.Type)
      {
        case OperationType.FileZip:
          ExecuteZipFile(operation as ZipFileOperation);
          break;
        case OperationType.FileUnZip:
          ExecuteZipUnZip(operation as ZipUnzipOperation);
          break;
        case OperationType.FileTestUnZip:
          ExecuteZipTestUnZip(operation as ZipTestUnzipOperation);
          break;
        default:
          base.ExecuteInternal(operation);
          break;
      }
    }

    #endregion

    #region Private Methods --------------------------------------------------

    private void ExecuteZipFile(ZipFileOperation operation)
    {
      if (operation == null)
      {
        throw new ArgumentException("operation");
      }

      // The operation's fields go through unchanged, so a null password is handled by the file
      // access layer.
      _fileAccessLayer.FileZip(operation.File,
                               operation.ZipFile,
                               operation.Password);
    }
    
    private void ExecuteZipUnZip(ZipUnzipOperation operation)
    {
      if (operation == null)
      {
        throw new ArgumentException("operation");
      }

      _fileAccessLayer.FileUnZip(operation.ZipFile, 
                                 operation.FileSpec, 
                                 operation.Destination,
                                 operation.Password,
                                 operation.Recursive);
    }
    
    private void ExecuteZipTestUnZip(ZipTestUnzipOperation operation)
    {
      if (operation == null)
      {
        throw new ArgumentException("operation");
      }

      _fileAccessLayer.FileTestUnZip(operation.ZipFile,
                                     operation.FileSpec,
                                     operation.Password);
    }

    #endregion

  }
}
