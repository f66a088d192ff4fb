using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;
namespace Galdalin.TorreZa.Compare
{

	/// <summary>
	/// Collection of TableDelta objects
	/// </summary>
	public class TableDeltaList : BaseDeltaList
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TableDeltaList"/> class.
		/// </summary>
		public TableDeltaList(IObjectCreator objObjectCreator) : base(objObjectCreator) { }

        #region XML Methods

		/// <summary>
		/// XMLs the specified XML main.
		/// </summary>
		/// <param name="xmlMain">The XML main.</param>
		/// <returns>XML node representing an object instance.</returns>
		public System.Xml.XmlNode XML(ref System.Xml.XmlDocument xmlMain)
		{
			// A table is included only if its own XML returns non-null, so unchanged tables are
			// left out of the output.
			using (new FunctionTimer())
			{
				try
				{
					System.Xml.XmlNode xmlRowDeltaList = xmlMain.CreateElement("TableDeltaList");
					System.Xml.XmlNode xmlTableDelta = null;

					foreach (TableDelta tableDelta in this)
					{
						xmlTableDelta = tableDelta.XML(ref xmlMain);
						if (xmlTableDelta != null)
							xmlRowDeltaList.AppendChild(xmlTableDelta);
					}

					return xmlRowDeltaList;
				}
				catch (System.Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					// On any failure the whole list returns null rather than a partial element.
					return null;
				}
			}
		}

        #endregion

		/// <summary>
		/// Reverses the delta.
		/// </summary>
		public void ReverseDelta()
		{
			// Only the row lists are reversed here; each table's own status is left as it is.
			using (new FunctionTimer(3))
			{
				try
				{
					foreach (TableDelta tableDelta in this)
					{
						tableDelta.RowDeltaList.ReverseDelta();
					}
				}
				catch (System.Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		/// <summary>
		/// XMLs the specified XML data.
		/// </summary>
		/// <param name="xmlData">The XML data.</param>
        public void XML(System.Xml.XmlNode xmlData)
        {
            using (new FunctionTimer(3))
			{
				try
				{
					// Only direct "TableDelta" children are read, and existing entries are cleared
					// first, so loading replaces the list rather than adding to it.
					System.Xml.XmlNodeList tableDeltaNodes = xmlData.SelectNodes("TableDelta");
					TableDelta tableDelta = null;
					this.Clear();

					foreach (System.Xml.XmlNode xmlTableDelta in tableDeltaNodes)
					{
						// A table that fails to parse is still added, with whatever fields were
						// set before the failure.
						tableDelta = ObjectCreator.CreateTableDelta();
						tableDelta.XML(xmlTableDelta);
						this.Add(tableDelta);
					}
				}
				catch (System.Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}

	}
}
