/*
 * Extension that returns the Text element showing a Word field's result, found by walking the
 * sibling runs after the run that holds the field code, or null.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using System.Linq;

namespace Galdalin.CommonLibrary.Office.OpenXml
{
	public static class ExtensionFunctions_FieldCode
	{
		public static DocumentFormat.OpenXml.Wordprocessing.Text GetTextResult(this DocumentFormat.OpenXml.Wordprocessing.FieldCode fieldCode)
		{
			Run runCode = fieldCode.Parent as Run;
			if (runCode == null) return null;
			Run runSeparate = runCode.ElementsAfter().FirstOrDefault(r => r.Descendants<FieldChar>().Count(fc => fc.FieldCharType.Value == FieldCharValues.Separate) == 1) as Run;
			if (runSeparate == null) return null;
			// Takes the first later run with exactly one Text, so runs with zero or several Text
			// elements are skipped.
			Run runResult = runSeparate.ElementsAfter().FirstOrDefault(r => r.Descendants<Text>().Count() == 1) as Run;
			if (runResult == null) return null;
			return runResult.Descendants<Text>().FirstOrDefault();
		}
	}
}
