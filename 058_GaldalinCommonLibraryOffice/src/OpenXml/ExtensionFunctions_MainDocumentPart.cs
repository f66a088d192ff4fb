/*
 * Lazily yields each field code element under a Word document's body; headers and footers, which
 * are kept in other parts, are not searched.
 */
using DocumentFormat.OpenXml.Packaging;
using System.Collections.Generic;

namespace Galdalin.CommonLibrary.Office.OpenXml
{
	public static class ExtensionFunctions_MainDocumentPart
	{
		public static IEnumerable<DocumentFormat.OpenXml.Wordprocessing.FieldCode> GetFieldCodes(this MainDocumentPart mainDocument)
		{
			return mainDocument.Document.Body.Descendants<DocumentFormat.OpenXml.Wordprocessing.FieldCode>();
		}
	}
}
