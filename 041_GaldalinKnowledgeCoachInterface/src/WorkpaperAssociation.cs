/*
 * Holds one workpaper association and converts it to and from a pipe-delimited string. Deserialize
 * reads the fields by position and uses defaults for missing trailing fields. Serialize writes
 * nine fields in the same order.
 */
using Galdalin.CommonLibrary.Tracing;
using System;



namespace Galdalin.KnowledgeCoach.Interface
{
    public class WorkpaperAssociation
    {
        #region Member Variables

        public Boolean          IsCustomized = false;
        public Boolean          IsUsed = false;
        /// <summary>
        /// Each instance gets its own binding info, which Deserialize fills with the data binding
        /// key and the major container list.
        /// </summary>
        public IDataBindingInfo BindingInfo = new DataBindingInfo();
        public String           BindingName = string.Empty;
        public WorkpaperRenderType RenderType = WorkpaperRenderType.NotIdentified;

        public String           Level2AssociationKey = string.Empty;

        public String           OldTitleID = string.Empty;

        #endregion       

        #region Constructor

        public WorkpaperAssociation()
        { 
        }

        public WorkpaperAssociation(String associationName)
        {
            Deserialize(associationName);
        }

        #endregion

        #region Methods
        public void Deserialize(String associationName)
        {
            // Field 0 is never read. For example, "K|K|True|False|Doc|2|LIST|T1|L2" gives key K,
            // customized true, used false, render type 2 and major list LIST. A null string
            // throws, and a value other than "True" or "False" in fields 2–3 makes
            // Convert.ToBoolean throw.
            String[] associationItems = associationName.Split('|');
            BindingInfo.DataBindingKey  = associationItems.Length > 1 ? associationItems[1] : String.Empty;
            IsCustomized = associationItems.Length > 2 ? System.Convert.ToBoolean(associationItems[2]) : false;
            IsUsed      = associationItems.Length > 3 ? System.Convert.ToBoolean(associationItems[3])     : false;
            BindingName = associationItems.Length > 4 ? associationItems[4]                               : String.Empty;
            RenderType = associationItems.Length > 5  ? (WorkpaperRenderType)System.Convert.ToInt16(associationItems[5]) : default(WorkpaperRenderType);
            // A string with fewer than seven fields gets "PRIMARYMAJORCONTAINERLIST" as its major
            // container list.
            BindingInfo.MajorContainerList = associationItems.Length > 6 ? associationItems[6] : "PRIMARYMAJORCONTAINERLIST";
            OldTitleID = associationItems.Length > 7 ? associationItems[7] : String.Empty;
            Level2AssociationKey = associationItems.Length > 8 ? associationItems[8] : String.Empty;
        }
        /// <summary>
        /// The data binding key is written into both field 0 and field 1. A value containing '|'
        /// would split into extra fields when read back, so the fields after it would shift.
        /// </summary>
        public String Serialize()
        {
            // The render type is written as its numeric value, which Deserialize reads back
            // as the same type.
            return BindingInfo.DataBindingKey + "|" +
                    BindingInfo.DataBindingKey + "|" +
                    IsCustomized.ToString() + "|" +
                    IsUsed.ToString() + "|" +
                    BindingName + "|" +
                    ((int)RenderType).ToString() + "|" +
                    BindingInfo.MajorContainerList + "|" +
                    OldTitleID + "|" +
                    Level2AssociationKey;
        }
        #endregion
    }
}
