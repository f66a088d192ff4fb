using System;

using Galdalin.KnowledgeCoach.Composite.CommonLibrary.UIControlLib;
using Galdalin.KnowledgeCoach.Composite.CommonLibrary.WorkpaperComponent;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// The class that has the needed information in an object to understand the Workpaper params
    /// </summary>
    public class QueryIdentifier : IWorkpaperInfo, IDisposable
    {
        #region Constructor

        /// <summary>
        /// Default Constructor for QueryIdentifier.
        /// </summary>
        public QueryIdentifier()
        {
            this.ContainerListKey = "COMMON";
            this.TitleID = string.Empty;
            this.DataBindingInfo = new DataBindingInfo();
        }
        #endregion

        #region IWorkpaperInfo Members

        /// <summary>
        /// Gets or sets the TitleID.
        /// </summary>
        /// <value>The title ID.</value>
        public string TitleID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the DataBindingInfo.
        /// </summary>
        /// <value>The data binding info.</value>
        public IDataBindingInfo DataBindingInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ContainerListKey.
        /// </summary>
        /// <value>The container list key.</value>
        public string ContainerListKey
        {
            get;
            set;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the content key.
        /// </summary>
        /// <value>The content key.</value>
        public string ContentKey
        {
            get;
            set;
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose all resources
        /// </summary>
        public void Dispose()
        {
            this.DataBindingInfo = null;
        }
        #endregion
    }
}
