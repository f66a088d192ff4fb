namespace Galdalin.KnowledgeCoach.Interface
{
    using System;
    using System.Xml;
    using Galdalin.CommonLibrary.Tracing;
    using System.Collections.Generic;

    /// <summary>
    /// This class represents a list of DataBindingInfoForUI
    /// </summary>
    public class WorkpaperDataBindingInfoList : List<DataBindingInfoForUI>, IDisposable
    {
        #region Public Methods

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>Serialized workpaper data binding info</returns>
        public string Serialize()
        {
            // An empty string means either an empty document or a failure that was written to the
            // trace.
            try
            {
                XmlDocument tempDocument = new XmlDocument();
                return this.Serialize(tempDocument).OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Serializes the specified XML doc.
        /// </summary>
        /// <param name="xDoc">The x doc.</param>
        /// <returns>XmlNode having serialized data</returns>
        public XmlNode Serialize(XmlDocument xDoc)
        {
            try
            {
                // Elements are written under "wpdbndlst" but read back from "wpbindinginfo"
                // children. The child element name comes from DataBindingInfoForUI.Serialize.
                XmlElement serializedWorkpaperBindngInfoList = xDoc.CreateElement("wpdbndlst");
                
                foreach (DataBindingInfoForUI dataBindingInfoForUI in this)
                {
                    serializedWorkpaperBindngInfoList.AppendChild(dataBindingInfoForUI.Serialize(xDoc));
                }

                return serializedWorkpaperBindngInfoList;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }
        
        /// <summary>
        /// Deserializes the specified serialized data.
        /// </summary>
        /// <param name="xElement">The serialized data.</param>
        public void Deserialize(XmlElement xElement)
        {
            try
            {
                // Only direct children named "wpbindinginfo" are read. Entries are appended to
                // what the list already holds, with no clearing and no check for duplicates.
                XmlNodeList workpaperBindngInfoNodeList = xElement.SelectNodes("wpbindinginfo");
                DataBindingInfoForUI tempDataBindingInfoForUI = null;

                foreach (XmlNode dataBindngInfo in workpaperBindngInfoNodeList)
                {
                    tempDataBindingInfoForUI = new DataBindingInfoForUI();
                    
                    tempDataBindingInfoForUI.Deserialize(dataBindngInfo as XmlElement);
                    
                    this.Add(tempDataBindingInfoForUI);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Deserializes the specified serialized data.
        /// </summary>
        /// <param name="serializedData">The serialized data.</param>
        public void Deserialize(string serializedData)
        {
            try
            {
                XmlDocument tempDocument = new XmlDocument();
                // Text that is not valid XML is written to the trace and leaves the list
                // unchanged.
                tempDocument.LoadXml(serializedData);
                this.Deserialize(tempDocument.DocumentElement);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Determines whether [is all binding used].
        /// </summary>
        /// <returns>
        /// <c>true</c> if [is all binding used]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsAllBindingUsed()
        {
            try
            {
                // An empty list returns true. A failure also returns true, so an error reads as
                // all bindings being used.
                return this.TrueForAll(delegate(DataBindingInfoForUI dataBindingInfo) { return dataBindingInfo.IsBindingUsed; });
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return true;
        }

        /// <summary>
        /// Gets the binding info by id.
        /// </summary>
        /// <param name="bindingKey">The binding Key.</param>
        /// <returns>returns the binding info</returns>
        public DataBindingInfoForUI GetBindingInfoById(string bindingKey)
        {
            try
            {
                // The key is compared with IsStringEqual, and the first match wins. A null
                // DataBindingKey on any entry may throw, which ends in a null return.
                DataBindingInfoForUI bindingInfo = this.Find(delegate(DataBindingInfoForUI dataBindingInfo) { return dataBindingInfo.DataBindingKey.IsStringEqual(bindingKey); });

                if (bindingInfo != null)
                {
                    return bindingInfo;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Gets the Binding Info using the Collection Name
        /// </summary>
        /// <param name="majorContainerListKey">Collection Name.</param>
        /// <returns>Binding info</returns>
        public DataBindingInfoForUI GetBindingInfoByMajorContainerList(string majorContainerListKey)
        {
            try
            {
                DataBindingInfoForUI bindingInfo = this.Find(delegate(DataBindingInfoForUI dataBindingInfo) { return dataBindingInfo.MajorContainerList.IsStringEqual(majorContainerListKey); });

                if (bindingInfo != null)
                {
                    return bindingInfo;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }
}
