/*
 * Implements the zip interface by forwarding every call, unchanged, to a COM object created once
 * per instance from a ProgID. Single-name overloads wrap the name in a one-element array, so both
 * overloads of each operation reach the same COM method.
 */
using System;

namespace Galdalin.CommonLibrary.Zip
{
    public class Xceed64BitZipProvider : IZipProvider
    {
        /// <summary>
        /// Because the field is dynamic, calls on it are bound at runtime, so a missing COM method
        /// or mismatched argument fails only when called.
        /// </summary>
        private readonly dynamic _comZipProviderWrapper;

        public Xceed64BitZipProvider()
        {
            // GetTypeFromProgID returns null for an unregistered ProgID, which makes
            // CreateInstance throw here, during construction.
            _comZipProviderWrapper = Activator.CreateInstance(Type.GetTypeFromProgID("Galdalin.Engagement.ComServer32.ComZipProviderWrapper"));
        }

        public void Zip(string file, string zipFile, string password = "", bool recursive = false, bool preservePaths = false, string basePath = "")
        {
            _comZipProviderWrapper.Zip(new[] { file }, zipFile, password, recursive, preservePaths, basePath);
        }

        public void Zip(string[] files, string zipFile, string password = "", bool recursive = false, bool preservePaths = false, string basePath = "")
        {
            _comZipProviderWrapper.Zip(files, zipFile, password, recursive, preservePaths, basePath);
        }

        /// <summary>
        /// Unlike Zip, recursion defaults to true here.
        /// </summary>
        public void UnZip(string zipFile, string file, string destination, string password = "", bool recursive = true)
        {
            _comZipProviderWrapper.UnZip(zipFile, new[] { file }, destination, password, recursive);
        }

        public void UnZip(string zipFile, string[] files, string destination, string password = "", bool recursive = true)
        {
            _comZipProviderWrapper.UnZip(zipFile, files, destination, password, recursive);
        }

        /// <summary>
        /// Forwards only the array form; any outcome comes from the COM method, since nothing is
        /// returned here.
        /// </summary>
        public void TestUnZip(string zipFile, string file, string password = "")
        {
            _comZipProviderWrapper.TestUnZip(zipFile, new[] { file }, password);
        }

        public void TestUnZip(string zipFile, string[] files, string password = "")
        {
            _comZipProviderWrapper.TestUnZip(zipFile, files, password);
        }
    }
}
