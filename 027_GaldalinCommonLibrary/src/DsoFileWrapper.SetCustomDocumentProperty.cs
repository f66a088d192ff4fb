// DsoFileWrapper.SetCustomDocumentProperty: called by 024's ComDsoFileWrapper (and 022); missing from
// src/DSOFileWrapper.cs. Written like its siblings there: open for writing, set the value, save. Added for 024.
using System;
using System.Runtime.InteropServices;
using DSOFile;

namespace Galdalin.CommonLibrary
{
    public partial class DsoFileWrapper
    {
        public void SetCustomDocumentProperty(string strFilename, string strPropName, object objValue)
        {
            OleDocumentProperties objOle = null;
            try
            {
                objOle = (OleDocumentProperties)Activator.CreateInstance(Marshal.
                    GetTypeFromCLSID(new Guid("58968145-CF05-4341-995F-2EE093F6ABA3")));
                objOle.Open(strFilename, false);
                objOle.CustomProperties[strPropName].set_Value(ref objValue);
                objOle.Save();
            }
            finally
            {
                if (objOle != null)
                {
                    objOle.Close(false);
                }
            }
        }
    }
}
