/*
 * Wraps a zip library object created at construction and forwards unzip requests to it, reporting
 * failures through an error-text out parameter.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Galdalin.KnowledgeCoach.TitleInstall
{
    public class ZipOperation
    {
        #region Declaration

        private ZipUnZipObjLib.EpZipUnZip _zipProcess;

        #endregion

        #region Constructors

        public ZipOperation()
        {
            _zipProcess = GetZipObject();
        }

        #endregion

        #region Methods

        public void UnZip(string zipFileName, string zipFileSpec, string destination, bool recurse, bool preservePath, string password, out string errorMsg)
        {
            errorMsg = string.Empty;

            // errorMsg is set to empty first, then overwritten by whatever the library returns.
            _zipProcess.UnZip(zipFileName, zipFileSpec, destination, recurse, preservePath, password, out errorMsg);
        }

        public ZipUnZipObjLib.EpZipUnZip GetZipObject()
        {
            // Mono has no COM activation: there the zip library's class is created directly.
            if (Type.GetType("Mono.Runtime") != null) return new ZipUnZipObjLib.EpZipUnZipClass();
            Guid guid = new Guid("6F6A17E7-033E-4AB6-8869-83C04926847E");
            // On other runtimes the object is created through COM from its class id; if that class
            // is not registered, creation throws.
            Type type = System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(guid);
            return (ZipUnZipObjLib.EpZipUnZip)Activator.CreateInstance(type);
        }

        #endregion
    }
}
