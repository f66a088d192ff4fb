using System;
using Interop.DSOFile;
using System.IO.Packaging;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// DSOFile component doesn't have support to read/write Custom document properties from/to OOXML file format ( Office Open XML)
    /// This class is a wrapper around Microsoft DSOFile component to get, add, set and delete the custom document properties but for OOXML support (docx/xlsx/pptx)
    /// </summary>
    public class DsoFileWrapperfor2007
    {
        /// <summary>
        /// Method returns all Custom Document properties of the input Office 2007 file
        /// </summary>
        /// <param name="sFileName">file from which to read the custom properties</param>
        /// <param name="arrCustomDocProps">array containing the custom document property names and values from input file</param>
        public void GetAllCustomDocumentProperties(string sFileName, out CustomPropertyValue[] arrCustomDocProps)
        {
            // Each call opens its own reader on the file and closes it with Pack before returning,
            // so no reader or open package is kept between calls.
            try
            {
                Office2007FileReader off2007FileReader = new Office2007FileReader(sFileName);
                off2007FileReader.ReadCustomDocumentPropertyFromXML(out arrCustomDocProps);
                // Pack(false) is passed because nothing was changed, so the package is closed with
                // no write back.
                off2007FileReader.Pack(false); //Readonly operation
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                // The exception is logged and then rethrown, so the caller still sees the failure
                // and arrProps is never handed back as a partial result.
                throw;
            }
        }
        /// <summary>
        /// Method gets the value of a Custom Document Property
        /// </summary>
        /// <param name="sFileName">Office file from which to get the custom property value</param>
        /// <param name="sPropName">Name of the custom property for which to get the value</param>
        /// <returns></returns>
        public object GetCustomDocumentProperty(string sFileName, string sPropName)
        {
            // Stays null when the property is missing or any step fails, so callers cannot tell an
            // absent property from a failed read.
            object objCustomPropValue = null;
            try
            {
                Office2007FileReader off2007FileReader = new Office2007FileReader(sFileName);
                CustomPropertyValue custPropertValue = off2007FileReader.ReadCustomDocumentPropertyFromXML(sPropName);
                if (custPropertValue != null)
                    objCustomPropValue = custPropertValue.PropertyValue;
                // If the read above throws, Pack is never reached, so the reader is not closed on
                // this path.
                off2007FileReader.Pack(false); //Readonly operation
            }
            catch (Exception exc)
            {
                // This is the only method that does not rethrow. Errors are logged and null is
                // returned instead.
                GaldalinTrace.WriteException(exc);
            }
            return objCustomPropValue;
        }

        /// <summary>
        /// Method sets the value of Custom Document Property
        /// </summary>
        /// <param name="sFileName">Office 2007 file whose custom property must be set to given value</param>
        /// <param name="sPropName">Custom Proprty name whose value must be set</param>
        /// <param name="objValue">Value to which to set</param>
        public void SetCustomDocumentProperty(string sFileName, string sPropName, object objValue)
        {
            try
            {
                Office2007FileReader off2007FileReader = new Office2007FileReader(sFileName);
                // No Type is set here, so the entry keeps whatever default CustomPropertyValue
                // gives it.
                CustomPropertyValue custPropValue = new CustomPropertyValue();
                custPropValue.PropertyName = sPropName;
                custPropValue.PropertyValue = objValue;
                off2007FileReader.SetCustomPropertyFromXML(custPropValue);
                // Pack(true) is needed after a change. With false the new value would not be saved
                // to the file.
                off2007FileReader.Pack(true); //Read+write operation, Make sure to use this since we write
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }

        /// <summary>
        /// Method updates the value of a Custom Document Property
        /// </summary>
        /// <param name="sFileName">Office file from which to get the custom property value</param>
        /// <param name="sPropName">Name of the custom property for which to get the value</param>
        /// <param name="docPropType">String/ Int. Necessary for matching with word bindings</param>
        public void SetCustomDocumentProperty(string sFileName, string sPropName, CustomDocPropertyType docPropType, object objValue)
        {
            try
            {
                Office2007FileReader off2007FileReader = new Office2007FileReader(sFileName);
                CustomPropertyValue custPropValue = new CustomPropertyValue();
                custPropValue.PropertyName = sPropName;
                custPropValue.PropertyValue = objValue;
                // The type is set on purpose so the stored property matches what Word bindings
                // expect, as the parameter note says.
                custPropValue.Type = docPropType;
                off2007FileReader.SetCustomPropertyFromXML(custPropValue);
                off2007FileReader.Pack(true); //Read+write operation, Make sure to use this since we write
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }

        /// <summary>
        /// Method adds a new custom Document property to the file
        /// </summary>
        /// <param name="sFileName">Office 2007 file to which to add new custom property</param>
        /// <param name="sPropName">Custom property name to add</param>
        public void AddCustomDocumentProperty(string sFileName, string sPropName, CustomDocPropertyType docPropType, object objValue)
        {
            try
            {
                Office2007FileReader off2007FileReader = new Office2007FileReader(sFileName);
                // This overload passes the type to the constructor, while the overload below
                // leaves the type at its default.
                CustomPropertyValue custPropValue = new CustomPropertyValue(sPropName, docPropType);
                custPropValue.PropertyValue = objValue;
                off2007FileReader.AddCustomPropertyFromXML(custPropValue);
                off2007FileReader.Pack(true); //Read+write operation
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }

        /// <summary>
        /// Method adds a new custom Document property to the file
        /// </summary>
        /// <param name="sFileName">Office 2007 file to which to add new custom property</param>
        /// <param name="sPropName">Custom property name to add</param>
        public void AddCustomDocumentProperty(string sFileName, string sPropName, object objValue)
        {
            try
            {
                Office2007FileReader off2007FileReader = new Office2007FileReader(sFileName);
                CustomPropertyValue custPropValue = new CustomPropertyValue();
                custPropValue.PropertyName = sPropName;
                custPropValue.PropertyValue = objValue;
                off2007FileReader.AddCustomPropertyFromXML(custPropValue);
                off2007FileReader.Pack(true); //Read+write operation
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }

        /// <summary>
        /// Method to delete a custom document property from given yxcel file
        /// </summary>
        /// <param name="sFileName">Office 2007 file from which to delete the custom document property</param>
        /// <param name="sPropName">Custom Document property name to delete</param>
        public void DeleteCustomDocumentProperty(string sFileName, string sPropName)
        {
            try
            {
                Office2007FileReader off2007FileReader = new Office2007FileReader(sFileName);
                // Pack(true) follows, so the file is written even when the reader finds nothing to
                // delete.
                off2007FileReader.DeleteCustomPropertyFromXML(sPropName);
                off2007FileReader.Pack(true); //Read+write operation
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }

        /// <summary>
        /// Method gets the value of list of Custom Document Properties
        /// </summary>
        /// <param name="sFileName">Office file from which to get the custom property value</param>
        /// <param name="arrProps">Array of names of custom properties of which to get the values. Method sets value and data type for the given arrProps array</param>
        public void GetCustomDocumentProperties(string sFileName, ref CustomPropertyValue[] arrProps)
        {
            try
            {
                Office2007FileReader off2007FileReader = new Office2007FileReader(sFileName);
                // One reader serves every name, so the file is opened once for the whole batch.
                for (int i = 0; i < arrProps.Length; i++)
                {
                    CustomPropertyValue custPropertValue = off2007FileReader.ReadCustomDocumentPropertyFromXML(arrProps[i].PropertyName);
                    // Names not found in the file keep the value and type the caller supplied.
                    if (custPropertValue != null)
                    {
                        arrProps[i].PropertyValue = custPropertValue.PropertyValue;
                        arrProps[i].Type = custPropertValue.Type;
                    }
                }
                off2007FileReader.Pack(false); //Readonly operation
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }

        /// <summary>
        /// Method sets the value of list of Custom Document Property
        /// </summary>
        /// <param name="sFileName">Office 2007 file whose custom property must be set to given value</param>
        /// <param name="arrProps">Array of Custom Proprty name and their values whose value must be set</param>
        public void SetCustomDocumentProperties(string sFileName, ref CustomPropertyValue[] arrProps)
        {
            try
            {
                Office2007FileReader off2007FileReader = new Office2007FileReader(sFileName);
                for (int i = 0; i < arrProps.Length; i++)
                {
                    CustomPropertyValue custPropValue = arrProps[i];
                    // Only entries that are dirty and have a non-null value are written. Other
                    // entries are skipped, but the file is still packed with write.
                    if ((custPropValue.PropertyValue != null) && custPropValue.IsDirty)
                    {
                        off2007FileReader.SetCustomPropertyFromXML(custPropValue);
                    }
                }
                off2007FileReader.Pack(true); //Read+write operation, Make sure to use this since we write
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }


        /// <summary>
        /// Method adds new list of custom Document property to the file
        /// </summary>
        /// <param name="sFileName">Office 2007 file to which to add new custom property</param>
        /// <param name="arrProps">Custom property namea and their values to add</param>
        public void AddCustomDocumentProperty(string sFileName, ref CustomPropertyValue[] arrProps)
        {
            try
            {
                Office2007FileReader off2007FileReader = new Office2007FileReader(sFileName);
                // Every entry is added in array order through one reader. If any add throws, Pack
                // is skipped and none of the batch is saved.
                foreach (CustomPropertyValue custPropValue in arrProps)
                {
                    off2007FileReader.AddCustomPropertyFromXML(custPropValue);
                }
                off2007FileReader.Pack(true); //Read+write operation
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }

        /// <summary>
        /// Method to delete a custom document property from given yxcel file
        /// </summary>
        /// <param name="sFileName">Office 2007 file from which to delete the custom document property</param>
        /// <param name="arrPropName">Array of Custom Document property name to delete</param>
        public void DeleteCustomDocumentProperties(string sFileName, ref string[] arrPropName)
        {
            try
            {
                Office2007FileReader off2007FileReader = new Office2007FileReader(sFileName);
                // Deletes run in array order. A failure part way through leaves Pack unreached, so
                // no delete in the batch is written.
                foreach (string sPropName in arrPropName)
                {
                    off2007FileReader.DeleteCustomPropertyFromXML(sPropName);
                }
                off2007FileReader.Pack(true); //Read+write operation
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }
    }
}
