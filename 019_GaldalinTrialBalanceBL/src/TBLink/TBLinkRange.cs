using System;
using System.Xml;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.TBLink
{
    /// <summary>
    /// Defines a range of Trial Balance Links that represent a block of financial values in a column of Trial Balance.
    /// </summary>
    public class TBLinkRange : ITBLinkRange
    {
        #region Private Variables

        private List<ITBLink> _tbLinks = new List<ITBLink>();
        private IBinderEntity _binder = null;
        private ITBLinksSum _tbLinksSum = null;

        #endregion

        #region Public Properties

        /// <summary>
        /// Defines the row index for the first TBLink in the range.
        /// </summary>
        public int RowStart
        {
            get;
            set;
        }

        /// <summary>
        /// Defines the column index at which the TBLink's are being placed.
        /// </summary>
        public int Column
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the number format with which the TBLink values are displayed.
        /// </summary>
        public string NumberFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether the range of TBLinks are placed in contiguous rows or not.
        /// </summary>
        public bool Contiguous
        {
            get;
            set;
        }

        /// <summary>
        /// Should use range for the Sum of the TbLinks
        /// </summary>
        public bool UseRange
        {
            private get;
            set;
        }

        /// <summary>
        /// Says if non Wp reference link exists
        /// </summary>
        public bool NonWpRefLinkExists
        {
            get; private set;
        }
        /// <summary>
        /// Says if Wp reference link exists
        /// </summary>
        public bool WpRefLinkExists
        {
            get; private set;
        }

        /// <summary>
        /// Gets a Sum of the ITBLink objects that belong to the range
        /// </summary>
        public ITBLinksSum TbLinksSum
        {
            get
            {
                // The sum is built once, on first access, from the settings at that moment; later
                // changes to UseRange, Contiguous or a replaced TBLinkList are not seen by it.
                return _tbLinksSum ?? (_tbLinksSum = new TBLinksSum(TBLinkList, UseRange, Contiguous));
            }
        }
        /// <summary>
        /// Gets/Sets the list of TBLinks
        /// </summary>
        public List<ITBLink> TBLinkList
        {
            get
            {
                return _tbLinks;
            }
            set
            {
                _tbLinks = value;
            }
        }

        public IBinderEntity Binder
        {
            set
            {
                _binder = value;
            }
        }
        public bool FormatableColumn 
        {
            get 
            {
                // Only the first link decides; an empty range counts as formatable.
                if(TBLinkList.Count>0)
                {
                    // The result is false when the first link's mapping id is -1 or -2, or its
                    // abbreviation is empty.
                    return TBLinkList[0].BalanceTypePeriodMappingIntID != -1 &&
                      TBLinkList[0].BalanceTypePeriodMappingIntID != -2 &&
                           TBLinkList[0].BalanceTypePeriodMappingAbbreviation != string.Empty;
                }
                return true;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the TBLinkRange class.
        /// </summary>
        public TBLinkRange()
        {
            NonWpRefLinkExists = false;
            WpRefLinkExists = false;
            Contiguous = true;
            UseRange = true;
        }
        /// <summary>
        /// Initializes a new instance of the TBLinkRange class, that corresponds
        /// to the specified xml node representing TBLinkRange.
        /// </summary>
        /// <param name="element">Xml node from which the TBLinkRange has to be initialized</param>
        public TBLinkRange(XmlElement element, IBinderEntity binder)
        {
            if (binder == null)
            {
                throw new ArgumentNullException("binder");
            }
            NonWpRefLinkExists = false;
            WpRefLinkExists = false;
            Contiguous = true;
            UseRange = true;
            // The binder has to be set before ReadXml, since each link is created with it.
            _binder = binder;
            ReadXml(element);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the TBLinkRange from the xml.
        /// </summary>
        /// <param name="element">Xml node from which the TBLinkRange has to be initialized</param>
        public void ReadXml(XmlElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            // int.Parse throws when the attribute is missing (GetAttribute returns an empty
            // string) or not a number.
            RowStart = int.Parse(element.GetAttribute("RowStart"));
            Column = int.Parse(element.GetAttribute("Column"));
            NumberFormat = element.GetAttribute("NumberFormat");

            // Links are appended to the existing list, so reading twice into the same range
            // duplicates them.
            foreach (XmlNode node in element.ChildNodes)
            {
                // Child nodes that are not elements, such as comments or text, reach the factory
                // as null.
                _tbLinks.Add(TBLinkFactory.CreateTBLink(node as XmlElement, _binder));
            }
        }

        /// <summary>
        /// Converts the TBLinkRange to an xml node.
        /// </summary>
        public XmlElement ToXml()
        {
            XmlDocument xmlDoc = new XmlDocument();
            // The temporary document only provides an owner for the new element; the element is
            // returned without being attached to it.
            xmlDoc.LoadXml("<Temp/>");

            XmlElement rangeNode = xmlDoc.CreateElement("LinkRange");
            rangeNode.SetAttribute("RowStart", RowStart.ToString(CultureInfo.InvariantCulture));
            rangeNode.SetAttribute("Column", Column.ToString(CultureInfo.InvariantCulture));
            rangeNode.SetAttribute("NumberFormat", NumberFormat);
            // The loop walks a copy because workpaper-reference links are removed from _tbLinks
            // inside it; enumerating _tbLinks itself would throw on the first removal.
            var tbLinkList = new List<ITBLink>();
            tbLinkList.AddRange(_tbLinks);   
            // InvalidTBLink entries are skipped entirely, so they are neither written nor counted
            // towards either flag.
            foreach (var tbLink in tbLinkList.Where(tbLink => !(tbLink is InvalidTBLink)))
            {
                if (tbLink.ColumnType != Enums.BalanceTypeCategory.WorkpaperReference)
                {
                    // The two flags are only ever set to true here, never reset, so they reflect
                    // every save since construction and stay false until ToXml has run.
                    NonWpRefLinkExists = true;
                    rangeNode.AppendChild(xmlDoc.ImportNode(tbLink.ToXml(), true));
                }
                else
                {
                    WpRefLinkExists = true;
                    // Saving is not read-only: workpaper-reference links are dropped from the live
                    // list, so after the first call they are neither written nor counted in a
                    // later sum or save.
                    _tbLinks.Remove(tbLink);
                }
            }
            tbLinkList.Clear();
            return rangeNode;
        }
        #endregion
    }
}
