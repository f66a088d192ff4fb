/*
 * Reads, adds and removes custom document properties of a file through a COM object created for
 * each call from a fixed CLSID. Every method follows the same order: create the object, Open the
 * file, work on its CustomProperties, Save after writing, and Close in a finally block so the file
 * is released even after an exception. Reading methods open with the read-only-if-no-write-access
 * option, while writing methods open for write. Each call builds its own COM object, so no object
 * is shared between calls.
 */
using DSOFile;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Runtime.InteropServices;

namespace Galdalin.CommonLibrary
{
    [Log]
    public partial class DsoFileWrapper
    {
        public DsoFileWrapper()
        {
            // Checked at construction, so every method here, all of them instance methods, can
            // only be reached from a 32-bit process.
            if (Environment.Is64BitProcess)
            {
                throw new NotSupportedException("64-bit processes not supported");
            }
        }

        /// <summary>
        /// Copies every custom property into a new array whose length is the property count, one
        /// entry per index with name, value and type, so an empty property set yields an empty
        /// array.
        /// </summary>
        public void GetAllCustomDocumentProperties(string strFilename, out CustomPropertyValue[] arrCustomDocProps)
        {
            OleDocumentProperties objOle = null;
            try
            {
                objOle = (OleDocumentProperties)Activator.CreateInstance(Marshal.
                    GetTypeFromCLSID(new Guid("58968145-CF05-4341-995F-2EE093F6ABA3")));
                objOle.Open(strFilename, true, dsoFileOpenOptions.dsoOptionOpenReadOnlyIfNoWriteAccess);

                arrCustomDocProps = new CustomPropertyValue[objOle.CustomProperties.Count];

                for (int i = 0; i < objOle.CustomProperties.Count; i++)
                {
                    var p = objOle.CustomProperties[i];
                    // The type is mapped by name: the COM type's ToString text must equal a
                    // CustomDocPropertyType member name, otherwise Enum.Parse throws
                    // ArgumentException and the whole read fails.
                    arrCustomDocProps[i] = new CustomPropertyValue()
                    {
                        PropertyName = p.Name,
                        PropertyValue = p.get_Value(),
                        Type = (CustomDocPropertyType)Enum.Parse(typeof(CustomDocPropertyType), p.Type.ToString()),
                    };
                }
            }
            finally
            {
                // objOle stays null if CreateInstance itself failed, and this guard keeps a
                // NullReferenceException from hiding that original exception.
                if (objOle != null)
                {
                    objOle.Close(false);
                }
            }
        }
        /// <summary>
        /// Returns the named property's value, or null when the lookup raises a COMException with
        /// ErrorCode -2147217143; any other COM error is rethrown to the caller.
        /// </summary>
        public object GetCustomDocumentProperty(string strFilename, string strPropName)
        {
            OleDocumentProperties objOle = null;
            try
            {
                objOle = (OleDocumentProperties)Activator.CreateInstance(Marshal.
                    GetTypeFromCLSID(new Guid("58968145-CF05-4341-995F-2EE093F6ABA3")));
                objOle.Open(strFilename, true, dsoFileOpenOptions.dsoOptionOpenReadOnlyIfNoWriteAccess);

                return objOle.CustomProperties[strPropName].get_Value();
            }
            catch (COMException comEx)
            {
                if (comEx.ErrorCode == -2147217143)
                {
                    return null;
                }
                throw;
            }
            finally
            {
                if (objOle != null)
                {
                    objOle.Close(false);
                }
            }
        }

        public void AddCustomDocumentProperty(string strFilename, string strPropName, object objValue)
        {
            OleDocumentProperties objOle = null;
            try
            {
                objOle = (OleDocumentProperties)Activator.CreateInstance(Marshal.
                    GetTypeFromCLSID(new Guid("58968145-CF05-4341-995F-2EE093F6ABA3")));
                // Opened without the read-only flag because the property is written and then
                // saved.
                objOle.Open(strFilename, false);
                objOle.CustomProperties.Add(strPropName, ref objValue);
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

        /// <summary>
        /// Removes one property and saves only if the lookup returned a non-null property; a
        /// COMException from the lookup is not caught here and reaches the caller, unlike in the
        /// batch delete.
        /// </summary>
        public void DeleteCustomDocumentProperty(string strFilename, string strPropName)
        {
            OleDocumentProperties objOle = null;
            try
            {
                objOle = (OleDocumentProperties)Activator.CreateInstance(Marshal.
                    GetTypeFromCLSID(new Guid("58968145-CF05-4341-995F-2EE093F6ABA3")));
                objOle.Open(strFilename, false);
                CustomProperty customProp = objOle.CustomProperties[strPropName];
                if (customProp != null)
                {
                    customProp.Remove();
                    objOle.Save();
                }
            }
            finally
            {
                if (objOle != null)
                {
                    objOle.Close(false);
                }
            }
        }

        /// <summary>
        /// Fills in the value and type of each entry already in arrProps, matched by PropertyName,
        /// updating the entries in place. For names A, B, C where only B fails with ErrorCode
        /// -2147217143, A and C are refreshed and B keeps its previous values.
        /// </summary>
        public void GetCustomDocumentProperties(string strFilename, ref CustomPropertyValue[] arrProps)
        {
            OleDocumentProperties objOle = null;
            try
            {
                objOle = (OleDocumentProperties)Activator.CreateInstance(Marshal.
                    GetTypeFromCLSID(new Guid("58968145-CF05-4341-995F-2EE093F6ABA3")));
                objOle.Open(strFilename, true, dsoFileOpenOptions.dsoOptionOpenReadOnlyIfNoWriteAccess);
                foreach (var prop in arrProps)
                {
                    try
                    {
                        CustomProperty customProp = objOle.CustomProperties[prop.PropertyName];
                        if (customProp != null)
                        {
                            prop.PropertyValue = customProp.get_Value();
                            prop.Type = (CustomDocPropertyType)Enum.Parse(typeof(CustomDocPropertyType), customProp.Type.ToString());
                        }
                    }
                    catch (COMException comEx)
                    {
                        if (comEx.ErrorCode != -2147217143)
                        {
                            throw;
                        }
                    }
                }
            }
            finally
            {
                if (objOle != null)
                {
                    objOle.Close(false);
                }
            }
        }

        /// <summary>
        /// Adds each entry in arrProps under its name and saves once after the loop, even when
        /// every entry was skipped as already existing.
        /// </summary>
        public void AddCustomDocumentProperty(string strFilename, ref CustomPropertyValue[] arrProps)
        {
            OleDocumentProperties objOle = null;
            try
            {
                objOle = (OleDocumentProperties)Activator.CreateInstance(Marshal.
                    GetTypeFromCLSID(new Guid("58968145-CF05-4341-995F-2EE093F6ABA3")));
                objOle.Open(strFilename, false);

                foreach (var prop in arrProps)
                {
                    // Copied into a local so Add receives a ref variable without writing back into
                    // the entry.
                    object value = prop.PropertyValue;
                    try
                    {
                        objOle.CustomProperties.Add(prop.PropertyName, ref value);
                    }
                    catch (Exception x)
                    {
                        //if the property already exists, we are not allowed to set the existing object...
                        //so just skip it if it already exists, otherwise, throw what we got.
                        if (!x.Message.Contains("exists"))
                        {
                            throw;
                        }
                    }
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

        /// <summary>
        /// Removes each named property that exists and saves only if at least one was removed. For
        /// names A, B with only B present, B is removed and Save runs once; with neither present,
        /// the file is opened and closed with no Save.
        /// </summary>
        public void DeleteCustomDocumentProperties(string strFilename, ref string[] arrPropName)
        {
            OleDocumentProperties objOle = null;
            try
            {
                objOle = (OleDocumentProperties)Activator.CreateInstance(Marshal.
                    GetTypeFromCLSID(new Guid("58968145-CF05-4341-995F-2EE093F6ABA3")));
                bool shouldSave = false;
                objOle.Open(strFilename, false);
                foreach (var prop in arrPropName)
                {
                    try
                    {
                        CustomProperty customProp = objOle.CustomProperties[prop];
                        if (customProp != null)
                        {
                            customProp.Remove();
                            shouldSave = true;
                        }
                    }
                    catch (COMException comEx)
                    {
                        // Only this COM error code is swallowed, so unknown names are skipped,
                        // while any other COM failure aborts the batch before Save runs.
                        if (comEx.ErrorCode != -2147217143)
                        {
                            throw;
                        }
                    }
                }
                if (shouldSave)
                {
                    objOle.Save();
                }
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
