/*
 * Runs a caller's command against a file access layer opened for one machine, then disposes that
 * layer. The default constructor uses FileAccessLayerFactory, and the other uses the factory the
 * caller supplies.
 */
namespace Galdalin.Engagement.BL.Socket.FileAccess
{
    using System;
    using Features.FileAccess;

    /// <summary>
    /// Gives clients the ability to access files on remote machines.
    /// </summary>
    public class FileAccessClient : IFileAccessClient
    {
        private readonly IFileAccessLayerFactory _fileAccessLayerFactory;

        public FileAccessClient()
        {
            this._fileAccessLayerFactory = new FileAccessLayerFactory();
        }

        public FileAccessClient(IFileAccessLayerFactory fileAccessLayerFactory)
        {
            this._fileAccessLayerFactory = fileAccessLayerFactory;
        }

        public void Do(string machineName, Action<IFileAccessLayer> command)
        {
            // A new layer is created for each call and disposed when the block ends, even if the
            // command throws; it is still created when command is null.
            using (var fileAccessLayer = this._fileAccessLayerFactory.CreateFileAccessLayer(machineName))
            {
                command?.Invoke(fileAccessLayer);
            }
        }
    }
}
