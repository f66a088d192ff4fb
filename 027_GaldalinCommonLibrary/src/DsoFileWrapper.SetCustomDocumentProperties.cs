// DsoFileWrapper.SetCustomDocumentProperties: called by 061's WorkpaperMetaData.SaveMetaData (and 022); missing
// from src/DSOFileWrapper.cs. Written like its siblings there: open for writing, set each entry that is dirty and
// has a value (as DsoFileWrapperfor2007.SetCustomDocumentProperties does), adding the ones the file lacks, save.
// Added for 061.
using System;
using System.Runtime.InteropServices;
using DSOFile;

namespace Galdalin.CommonLibrary
{
    public partial class DsoFileWrapper
    {
        public void SetCustomDocumentProperties(string strFilename, ref CustomPropertyValue[] arrProps)
        {
            OleDocumentProperties objOle = null;
            try
            {
                objOle = (OleDocumentProperties)Activator.CreateInstance(Marshal.
                    GetTypeFromCLSID(new Guid("58968145-CF05-4341-995F-2EE093F6ABA3")));
                objOle.Open(strFilename, false);
                foreach (var prop in arrProps)
                {
                    if (prop.PropertyValue == null || !prop.IsDirty)
                        continue;
                    object value = prop.PropertyValue;
                    CustomProperty customProp = null;
                    try
                    {
                        customProp = objOle.CustomProperties[prop.PropertyName];
                    }
                    catch (COMException comEx)
                    {
                        if (comEx.ErrorCode != -2147217143)
                        {
                            throw;
                        }
                    }
                    if (customProp != null)
                        customProp.set_Value(ref value);
                    else
                        objOle.CustomProperties.Add(prop.PropertyName, ref value);
                }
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
