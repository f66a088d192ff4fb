using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.Serialization;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
	/// <since>2013.1.1</since>
	/// <summary>
	/// This class holding a hierarchy cell mapping items to the value. 
	/// it maintains a lookup table full of coordinate mapped to this cell. 
    /// It is capable of serializing by .net serializer.
	/// </summary>
	/// <note>(1) Because its lookup table is by reference, as such we cannot have 1 instance of this class 
	/// mapped to multiple column, unless that column is same or identical to all cell mapping.
	/// (2) This is meant for create from scratch, and not for appending another column together.
	/// (3) This class managing the internal Index of the cell, do not manipulate it once this class is created. </note>
	/// <publish>Yes</publish>
	[Serializable]
	public class UserCustomizationInterop
	{
		#region Members
		/// <summary>
		/// Index of the column this cell belongs to; it starts at 0.
		/// </summary>
		public int ColumnIndex { [ExceptionTrace] get; [ExceptionTrace] set; }
		/// <summary>
		/// Child cells keyed by hierarchy tag, which lets a tree of cells be nested under one
		/// column.
		/// </summary>
		public Dictionary<string, UserCustomizationInterop> Values { [ExceptionTrace] get; [ExceptionTrace] set; }
        public string CellValue { [ExceptionTrace] get; [ExceptionTrace] set; }

        /// <summary>
        /// The transfer coordinates are excluded from both binary and XML serialization, so they
        /// reset to 0 after a round trip.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        public int TranferRowIndex;
        [NonSerialized]
        [XmlIgnore]
        public int TranferCellIndex;
		#endregion

		[ExceptionTrace]
		public UserCustomizationInterop()
		{
			ColumnIndex = 0;
			Values = new Dictionary<string, UserCustomizationInterop>();
			CellValue = null;

            TranferRowIndex = 0;
            TranferCellIndex = 0;
        }

        /// <summary>
        /// Emits &lt;coordinate x="row" y="cell"/&gt;, where x carries the row index and y carries
        /// the cell index.
        /// </summary>
        [ExceptionTrace]
        public XElement GetTrasnferredXML()
        {
            XElement element = new XElement("coordinate");
            element.Add(new XAttribute("x", TranferRowIndex.ToString()));
            element.Add(new XAttribute("y", TranferCellIndex.ToString()));

            return element;
        }
    }

}
