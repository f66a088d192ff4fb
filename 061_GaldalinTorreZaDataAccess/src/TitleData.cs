using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// Summary description for TitleData.
	/// </summary>
	internal class TitleData : KtXMLData
	{
		/// <summary>
		///  Default ctor. Create a new document for title only.
		/// </summary>
		public TitleData() : base("GaldalinTorreZaTitle")
		{
		}
		/// <summary>
		///  Constructor to be used for Opening a new document
		/// </summary>
		/// <param name="strXMLPath"></param>
		public TitleData(string strXMLPath) : base("GaldalinTorreZaTitle", strXMLPath)
		{
		}	
	}
}
