/*
 * Relationship type URIs that the Excel link updater compares, ignoring case, to select external
 * workbook parts and the link and OLE targets inside them.
 */
namespace Galdalin.CommonLibrary.Office.OpenXml
{
	public class OpenXmlConstants
	{
		public const string RELATION_EXTERNAL_LINK = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLink";
		public const string RELATION_EXTERNAL_LINK_PATH = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLinkPath";
		public const string RELATION_OLEOBJECT = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject";
	}
}
