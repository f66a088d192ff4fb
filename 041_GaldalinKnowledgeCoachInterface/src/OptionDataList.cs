using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// A Class which inherits Observable collection and maintains the collection for Option data of a combo.
    /// </summary>
    public class OptionDataList : ObservableCollection<OptionData>, IDisposable
    {
        #region Fields

        /// <summary>
        /// A Variable to store the object value.
        /// </summary>
        private IObjectProperty m_ObjectProperty;
        #endregion

        #region Constructor

        /// <summary>
        /// A overloaded constructor which would not take any parameter.
        /// </summary>
        public OptionDataList()
        {
        }        

        /// <summary>
        /// A overloaded constructor which takes a Object property.
        /// </summary>
        /// <param name="objectProperty">The object property.</param>
        public OptionDataList(IObjectProperty objectProperty)
        {
            m_ObjectProperty = objectProperty;
            //Register teh event handler
            this.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.CellAnswerList_CollectionChanged);
        }
        #endregion

        #region Methods
        /// <summary>
        /// return the option data based on text
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        public OptionData this[string text]
        {
            get
            {
                if (!string.IsNullOrEmpty(text))
                {
                    foreach (OptionData optionData in this)
                    {
                        if (optionData.Text.IsStringEqual(text))
                        {
                            return optionData;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Events fired when a change has taken place in the collection
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void CellAnswerList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                //Handle the update
                if (m_ObjectProperty != null
                    &&m_ObjectProperty.MainObjectCollection != null
                    && m_ObjectProperty.MainObjectCollection.ChangeList != null
                    && m_ObjectProperty.MainObjectCollection.Container != null
                    && m_ObjectProperty.MainObjectCollection.Container.BinderDataStore != null)
                {
                    m_ObjectProperty.MainObjectCollection.ChangeList.UpdateCell(m_ObjectProperty);
                }
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
        }

        /// <summary>
        /// Serializes the custom list.
        /// </summary>
        /// <returns></returns>
        public XElement SerializeCustomList()
        {
            XElement customList = new XElement("customlst");
            foreach (OptionData option in this)
            {
                customList.Add(option.SerializeCustomOption());
            }
            return customList;
        }

        /// <summary>
        /// Deserializes the custom list.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        public void DeserializeCustomList(XElement xElement)
        {
            #region Initialize

            this.Clear();
            OptionData optionCell = null;
            #endregion
            var xElemCellData = from element in xElement.Elements("celldata")
                                select element;
            if (xElemCellData != null && xElemCellData.Count() > 0)
            {
                foreach (XElement option in xElemCellData)
                {
                    optionCell = new OptionData();
                    optionCell.DeserializeCustomOption(option);
                    this.Add(optionCell);
                }
            }            
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose all resources
        /// </summary>
        public void Dispose()
        {
            try
            {
                //Dispose all members
                foreach (var item in this)
                {
                    item.Dispose();
                }
                //Clear the member
                this.Clear();
                m_ObjectProperty = null;
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
        }

        #endregion
    }
}
