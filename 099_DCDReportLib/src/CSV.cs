using System;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary.Tracing;

namespace DCDReportLib
{
	/// <summary>
	/// CSV - CSV File Helper functions
	/// </summary>
	[Guid("C3B03F36-E082-4285-A30E-0228E8613A5C")]
	public class CSV
	{
		/// <summary>
		/// TokenizeLine - This uses a simple regular expression to split the line
		/// </summary>
		/// <param name="sInputLine">InputLine to split</name>
		/// <returns>A string[] of all fields split from the CSV File Line</returns>
		/// <seealso>Class CSV</seealso>
		public static string[] TokenizeLine(string sInputLine)
		{
			try
			{
				char[] quote = {'"'};
				Regex r = new Regex(sPattern);
				string[] sArray = r.Split(sInputLine);
				for (int i=0; i<sArray.Length;i++)
				{
					// Every leading and trailing quote is removed, not just one pair, so a field
					// that starts or ends with a doubled quote loses those quotes as well.
					sArray[i] = sArray[i].TrimStart(quote);
					sArray[i] = sArray[i].TrimEnd(quote);
				}
				return sArray;
			}
			catch(Exception e)
			{
				GaldalinTrace.WriteException(e);
				// A null line makes Split throw. The exception is traced and then rethrown
				// unchanged.
				throw;
			}
		}
		/// <summary>
		/// Split only on a comma followed by an even number of quotes up to the end of the line, so
		/// commas inside a quoted field are kept. For example, a,"b,c",d gives three fields.
		/// </summary>
		private static string sPattern ="," +
			"(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))";
	}
}
