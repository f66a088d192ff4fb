/*
 * Copies a Word font's name, size, color index and bold flag into a FontInformation, and writes
 * such a record back onto a font, so Capture and Apply carry the same four values.
 */
using System;

using Microsoft.Office.Interop.Word;

using PostSharp.Aspects;

using Galdalin.TrialBalance.Infrastructure;


namespace Galdalin.TrialBalance.BL.Office.Word
{
	public class WordFontInformation
	{
		public FontInformation Capture(_Font font)
		{
			FontInformation result;
			try
			{
				result = new FontInformation
				{
					FontName = font.Name,
					FontSize = (double)Convert.ToDouble(font.Size),
					ColorIndex = Convert.ToInt32(font.ColorIndex),
					Bold = Convert.ToBoolean(font.Bold)
				};
			}
			catch (Exception ex)
			{
				throw;
			}
			return result;
		}

		public void Apply(FontInformation info, _Font font)
		{
			try
			{
				font.Name = info.FontName;
				font.Size = (float)info.FontSize;
				font.ColorIndex = (WdColorIndex)info.ColorIndex;
				// Word's Bold property takes an int, so the bool is sent as 1 for true and 0 for
				// false.
				font.Bold = Convert.ToInt32(info.Bold);
			}
			catch (Exception ex)
			{
				throw;
			}
		}
	}
}
