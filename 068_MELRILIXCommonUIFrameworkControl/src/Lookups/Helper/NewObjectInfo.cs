using System.Collections;

namespace MELRILIX.CommonUIFramework.Controls.Lookups.Helper
{
    /// <summary>
    /// A generic entity class to store the information of an object
    /// </summary>
    public class NewObjectInfo
    {
        #region PROPERTIES

        private Hashtable m_ObjectData;

        /// <summary>
        /// gets or sets the object data
        /// </summary>
        public Hashtable ObjectData
        {
            get { return m_ObjectData; }
            set { m_ObjectData = value; }
        }
        
        #endregion
    }
}
