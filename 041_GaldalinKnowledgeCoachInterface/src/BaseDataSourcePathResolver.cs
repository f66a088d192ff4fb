/*
 * Stores seven string keys and a key-value pair list that, by their names, describe a path to a
 * data source; the class only holds these values.
 */
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.KnowledgeCoach.Interface
{
    public class BaseDataSourcePathResolver
    {
        #region Properties

        public string MajorContainerList
        {
            get;
            set;
        }

        public string ContainerListKey
        {
            get;
            set;
        }

        public string ContainerKey
        {
            get;
            set;
        }

        public string ObjectCollectionKey
        {
            get;
            set;
        }

        public string BindingDataKey
        {
            get;
            set;
        }

        public string PropertyKey
        {
            get;
            set;
        }

        public string MethodName
        {
            get;
            set;
        }

        public BaseKeyValuePairList CollectionPath
        {
            get;
            set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Every string starts empty rather than null, and CollectionPath starts as a new list, so
        /// a fresh instance has no null members.
        /// </summary>
        public BaseDataSourcePathResolver()
        {
            this.CollectionPath = new BaseKeyValuePairList();
            this.MajorContainerList = string.Empty;
            this.ContainerListKey = string.Empty;
            this.ContainerKey = string.Empty;
            this.ObjectCollectionKey = string.Empty;
            this.BindingDataKey = string.Empty;
            this.PropertyKey = string.Empty;
            this.MethodName = string.Empty;
        }

        #endregion
    }
}
