using System.Xml;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;

namespace Galdalin.TorreZa.Compare
{
	/// <summary>
	/// Represents an element in a table.
	/// </summary>
	public class RowIdentifier
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RowIdentifier"/> class.
		/// </summary>
		public RowIdentifier()
		{
			// The defaults mark an identifier that names no row: FindAllAddedRows leaves a
			// neighbour in this state when an inserted row has no previous or next row.
			this.GUID = string.Empty;
			this.ID = string.Empty;
			this.RowType = RowType.Undefined;
			// -1 is the "no position" value, because valid row positions start at 0.
			this.Index = -1;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RowIdentifier"/> class.
		/// </summary>
		/// <param name="sGuid">The GUID.</param>
		/// <param name="sID">The ID.</param>
		/// <param name="rowType">Type of the row.</param>
		/// <param name="iIndex">Index of the row</param>
		public RowIdentifier(string sGuid, string sID, RowType rowType, int iIndex)
		{
			this.GUID = sGuid;
			this.ID = sID;
			this.RowType = rowType;
			this.Index = iIndex;
		}

		/// <summary>
		/// Gets or sets the GUID.
		/// </summary>
		/// <value>The GUID.</value>
		public string GUID { get; set; }

		/// <summary>
		/// Gets or sets the ID.
		/// </summary>
		/// <value>The ID.</value>
		public string ID { get; set; }

		/// <summary>
		/// Gets or sets the type of the row.
		/// </summary>
		/// <value>The type of the row.</value>
		public RowType RowType { get; set; }

		/// <summary>
		/// Gets or sets the index.
		/// </summary>
		/// <value>The index.</value>
		public int Index { get; set; }

		/// <summary>
		/// XMLs the specified XML doc.
		/// </summary>
		/// <param name="xmlMain">The XML doc.</param>
		/// <param name="sTagName">Name of the s tag.</param>
		/// <returns>XML node representing an object instance.</returns>
		public XmlNode XML(ref XmlDocument xmlMain, string sTagName)
		{
			// Any failure is traced and null is returned, so callers must check for null before
			// appending the node.
			using (new FunctionTimer())
			{
				try
				{
					XmlElement xmlRowIdentifier = xmlMain.CreateElement(sTagName);
					xmlRowIdentifier.SetAttribute("GUID", this.GUID);
					xmlRowIdentifier.SetAttribute("ID", this.ID);
					xmlRowIdentifier.SetAttribute("RowType", this.RowType.ToString());
					// Index is written as its decimal string and read back with int.Parse, so the
					// two XML methods must keep the same attribute names.
					xmlRowIdentifier.SetAttribute("Index", this.Index.ToString());
					return xmlRowIdentifier;
				}
				catch (System.Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					return null;
				}
			}
		}

		/// <summary>
		/// XMLs the specified XML row identifier.
		/// </summary>
		/// <param name="xmlRowIdentifier">The XML row identifier.</param>
		public void XML(XmlNode xmlRowIdentifier)
		{
			using (new FunctionTimer())
			{
				try
				{
					// A missing attribute throws here, and the trace handler swallows it, so the
					// fields read before the failure keep their new values and the rest keep their
					// old ones.
					this.GUID = xmlRowIdentifier.Attributes["GUID"].InnerText;
					this.ID = xmlRowIdentifier.Attributes["ID"].InnerText;
					// The row type is parsed ignoring case, so "header" and "Header" give the same
					// value.
					this.RowType = (RowType)System.Enum.Parse(typeof(RowType), xmlRowIdentifier.Attributes["RowType"].InnerText, true);
					this.Index = int.Parse(xmlRowIdentifier.Attributes["Index"].InnerText);
				}
				catch (System.Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}
	}
}
