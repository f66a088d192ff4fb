/*
 * Extension methods for an Excel interop Font that assign Bold or ColorIndex only when the current
 * value is DBNull or differs from the requested one; the Constants overload casts to int and
 * delegates.
 */
using System;
using Microsoft.Office.Interop.Excel;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary.Office
{
	/// <summary>
	/// <p>提供与Excel字体对象相关的支持函数。</p>
	/// </summary>
	public static class ExtensionFunctions_ExcelFont
	{
		/// <summary>
		/// <p>安全设置粗体状态。</p>
		/// </summary>
		public static void SetBoldSafely(this Font font, bool bold)
		{
			// DBNull is tested first so Convert.ToBoolean never receives it; a DBNull value always
			// leads to the assignment.
			if (Convert.IsDBNull(font.Bold)
				|| Convert.ToBoolean(font.Bold) != bold)
			{
				font.Bold = bold;
			}
		}

		/// <summary>
		/// <p>安全设置颜色索引。</p>
		/// </summary>
		[LogException]
		public static void SetColorIndexSafely(this Font font, Constants colorIndex)
		{
			SetColorIndexSafely(font, (int)colorIndex);
		}

		/// <summary>
		/// <p>安全设置颜色索引。</p>
		/// </summary>
		[LogException]
		public static void SetColorIndexSafely(this Font font, int colorIndex)
		{
			// Same pattern as SetBoldSafely: DBNull short-circuits before Convert.ToInt32 and
			// forces the write.
			if (Convert.IsDBNull(font.ColorIndex)
				|| Convert.ToInt32(font.ColorIndex) != colorIndex)
			{
				font.ColorIndex = colorIndex;
			}
		}
	}
}
