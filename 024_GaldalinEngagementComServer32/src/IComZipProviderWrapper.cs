using System;
using System.Runtime.InteropServices;

namespace Galdalin.Engagement.ComServer32
{
    /// <summary>
    /// External COM compatibility interface for zip packaging.<br/><br/><b>Please do not alter the order and/or the amount of the 
    /// class methods!</b>
    /// </summary>  
    [ComVisible(true), Guid("0F203808-0B8E-408B-9CFF-ABF75C52AAD9"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IComZipProviderWrapper
    {
        /// <summary>
        /// Package files into a Zip file
        /// </summary>
        /// <param name="files">Files to package</param>
        /// <param name="zipFile">Zip container to create</param>  
        /// <param name="password">The password. "" for null.</param>    
        /// <param name="recursive">true to recursive.</param>   
        /// <param name="preservePaths">true to preserve paths.</param>   
        /// <param name="basePath">The base path.</param> 
        void Zip(String[] files, String zipFile, String password = "", bool recursive = false,bool preservePaths = false,String basePath = "");

        /// <summary>
        /// Unpackage from a Zip file
        /// </summary>
        /// <param name="zipFile">The zip file.</param>
        /// <param name="files">Files to unpackage</param>
        /// <param name="destination">Full path destination to store files</param>    
        /// <param name="password">The password. "" for null.</param>      
        /// <param name="recursive">true to recursive.</param>   
        void UnZip(String zipFile, String[] files, String destination, String password = "",bool recursive = true);

        /// <summary>
        /// Test given file names exist ofr being unpackaged from Zip file
        /// </summary>
        /// <param name="zipFile">The zip file.</param>
        /// <param name="files">Files to unpackage</param>
        /// <param name="password">The password. "" for null.</param>   
        void TestUnZip(String zipFile, String[] files, String password = "");

    }
}
