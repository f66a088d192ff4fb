/*
 * Picks the file access implementation for a given computer. Any name that differs from the local
 * machine name (compared case-insensitively, with null counting as different), or the
 * ForceSocketFileAccessLayer setting, yields a SocketFileAccessLayer. Otherwise the result is a
 * disk-backed FileAccessLayer with a new zip provider.
 */
using System;
using Galdalin.CommonLibrary.Zip;
using Galdalin.Engagement.BL.Features.Sync.Binder;
using Galdalin.Engagement.Services.Cryptography;
using Galdalin.Engagement.BL.Features.Broker;

namespace Galdalin.Engagement.BL.Features.FileAccess
{
    public class FileAccessLayerFactory : IFileAccessLayerFactory
    {
        private readonly ZipProviderFactory _zipProviderFactory; 

        public FileAccessLayerFactory()
        {
            _zipProviderFactory = new ZipProviderFactory();
        }
         
        public IFileAccessLayer CreateFileAccessLayer(string computerName)
        {
            if (Settings.ForceSocketFileAccessLayer || String.Compare(computerName, Environment.MachineName, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                return new SocketFileAccessLayer(computerName, new BrokerClientFactory(), new CryptographyService());
            }

            return new FileAccessLayer(_zipProviderFactory.CreateZipProvider());
        }
    }
}
