/*
 * Holds the listing information for one workpaper instance, such as name, index, dates created and
 * modified, checkout, editor and assignment, and fills it from the attributes of a "wpdetail"
 * element. WorkpaperInformationList parses a whole XML string of such elements into entries and
 * finds them by instance ID. Parsing errors are traced together with the offending XML and then
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    using Galdalin.CommonLibrary.Tracing;

    /// <summary>
    /// Contains all the workpaper related information
    /// </summary>
    public partial class WorkpaperInformation : Interface.IWorkpaperInformation
    {
        // Constructor
        public WorkpaperInformation() 
        {
            // Strings default to empty. The two DateTime properties keep default(DateTime), which
            // equals DateTime.MinValue, the same fallback that DeSerialize passes for dates.
            WorkpaperName = string.Empty;
            WorkpaperIndex = string.Empty;
            WorkpaperInstanceID = string.Empty;
            IsCurrentEditor = false;
        }

        #region IWorkpaper Members

        public string WorkpaperName
        {
            get;
            set;
        }


        public string WorkpaperIndex
        {
            get;
            set;
        }


        public string WorkpaperInstanceID
        {
            get;
            set;
        }

        public DateTime DateCreated
        {
            get;
            set;
        }

        public string CheckoutBy
        {
            get;
            set;
        }

        public string ModifiedBy
        {
            get;
            set;
        }

        public string AssignedTo
        {
            get;
            set;
        }

        public DateTime ModifiedTime
        {
            get;
            set;
        }

        public bool IsCurrentEditor
        {
            get;
            set;
        }

        #endregion

        public void DeSerialize(XmlElement element)
        {
            try
            {
                WorkpaperName = element.GetAttribute("wpname");
                WorkpaperIndex = element.GetAttribute("wpindex");
                WorkpaperInstanceID = element.GetAttribute("wpinstanceid");

                // DateTime.MinValue and false are passed as fallback values to the CommonFunctions
                // helpers for the date and flag attributes.
                DateCreated = CommonFunctions.GetDateTimeSafely(element.GetAttribute("dtcreated"), DateTime.MinValue);
                CheckoutBy = element.GetAttribute("chkoutby");
                ModifiedBy = element.GetAttribute("modifiedby");
                AssignedTo = element.GetAttribute("assignedto");
                ModifiedTime = CommonFunctions.GetDateTimeSafely(element.GetAttribute("modifiedtime"), DateTime.MinValue);                
                IsCurrentEditor = CommonFunctions.GetBoolSafely(element.GetAttribute("iscurrenteditor"), false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine(element.OuterXml);
                throw;
            }
        }
    }

    /// <summary>
    /// A collection class for Workpaper Status
    /// </summary>
    public class WorkpaperInformationList : List<WorkpaperInformation>
    {
        public WorkpaperInformation GetWorkpaperByInstanceID(string workpaperInstanceID)
        {
            try
            {
                // Returns the first entry with a matching instance ID, or null.
                return this.Find(pred => pred.WorkpaperInstanceID.IsStringEqual(workpaperInstanceID));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Reads only the direct "wpdetail" children of the root and appends them without clearing
        /// the list first, so calling it twice duplicates entries. A string that fails to parse
        /// throws after being traced.
        /// </summary>
        public void DeSerialize(string strXML)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(strXML);

                foreach (XmlElement element in xmlDoc.DocumentElement.SelectNodes("wpdetail"))
                {
                    WorkpaperInformation wsInfo = new WorkpaperInformation();
                    wsInfo.DeSerialize(element);                    
                    this.Add(wsInfo);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine(strXML);
                throw ex;
            }
        }
    }
}
