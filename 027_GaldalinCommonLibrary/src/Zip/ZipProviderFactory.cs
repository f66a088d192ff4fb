/*
 * Chooses a zip provider by process bitness: Xceed64BitZipProvider for 64-bit processes, otherwise
 * XceedZipProvider, whose constructor rejects 64-bit; creation errors are logged and rethrown.
 */
using System;
using Galdalin.CommonLibrary.Exceptions;
using Galdalin.CommonLibrary.Logging.Aspects;

namespace Galdalin.CommonLibrary.Zip
{
    public class ZipProviderFactory
    {
        public IZipProvider CreateZipProvider()
        {
            try
            {
                return Environment.Is64BitProcess ? (IZipProvider)new Xceed64BitZipProvider() : new XceedZipProvider();
            }
            catch (Exception e)
            {
                e.WriteToLog("CommonLibrary.ZipLib.Providers.ZipProviderFactory",
                    "Error occurred in CreateZipProvider().");
                throw;
            }
        }
    }
}
