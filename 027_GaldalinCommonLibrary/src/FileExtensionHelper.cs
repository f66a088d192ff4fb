using PostSharp.Patterns.Diagnostics;
using System;
using Galdalin.CommonLibrary.Win32Api;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Galdalin.CommonLibrary
{
	[Log]
	public static class FileExtensionHelper
	{
		/// <summary>
		/// This is a suffix test, not a true extension test. "XLS" matches any name ending in those
		/// letters, even without a dot, but it does not match "XLSX". A null fileName throws.
		/// </summary>
		public static bool IsLegacy(string fileName)
		{
			try
			{
				// ToUpper is culture-sensitive, so upper-casing can differ under some cultures,
				// such as Turkish i.
				var upper = fileName.ToUpper();
				return upper.EndsWith("XLS") || upper.EndsWith("DOC") || upper.EndsWith("PPT");
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static bool IsExcelOpenXml(this string fileName)
		{
			try
			{
				var upper = fileName.ToUpper();
				return upper.EndsWith("XLSX") || upper.EndsWith("XLSM") ||
					upper.EndsWith("XLTX") || upper.EndsWith("XLTM") ||
					upper.EndsWith("XLSB") || upper.EndsWith("XLAM");

			}
			catch (Exception)
			{
				throw;
			}
		}

		public static bool IsPowerPointOpenXml(string fileName)
		{
			try
			{
				var upper = fileName.ToUpper();
				return upper.EndsWith("PPTX") || upper.EndsWith("PPTM") ||
					upper.EndsWith("POTX") || upper.EndsWith("POTM") ||
					upper.EndsWith("PPAM") || upper.EndsWith("PPSX") ||
					upper.EndsWith("PPSM");

			}
			catch (Exception)
			{
				throw;
			}
		}

		public static bool IsWordOpenXml(string fileName)
		{
			try
			{
				var upper = fileName.ToUpper();
				return upper.EndsWith("DOCX") || upper.EndsWith("DOCM") ||
					upper.EndsWith("DOTX") || upper.EndsWith("DOTM");

			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Covers Excel, Word and PowerPoint Open XML suffixes only. Legacy names do not match.
		/// </summary>
		public static bool IsOfficeOpenXml(string fileName)
		{
			try
			{
				return IsExcelOpenXml(fileName) ||
					IsWordOpenXml(fileName) || IsPowerPointOpenXml(fileName);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Returns null when the shell provides no icon or the call throws.
		/// </summary>
		public static Icon GetIcon(string file, Enums.IconSize size = Enums.IconSize.Small)
		{
			try
			{
				var shInfo = new Shell32.Shfileinfo();

				if (size == Enums.IconSize.Large)
				{
					// Shell's default size is 32x32
					Shell32.SHGetFileInfo(file, 0, ref shInfo, (uint)Marshal.SizeOf(shInfo),
						Shell32.SHGFI_ICON | Shell32.SHGFI_LARGEICON);
				}
				else
				{
					// Shell's default size is 16x16
					Shell32.SHGetFileInfo(file, 0, ref shInfo, (uint)Marshal.SizeOf(shInfo),
						Shell32.SHGFI_ICON | Shell32.SHGFI_SMALLICON);
				}

				// Only return an icon if we really got one
				if (shInfo.hIcon != IntPtr.Zero)
				{
					// Icon.FromHandle wraps the shell handle without taking ownership of it, so
					// the icon is copied into one that owns its handle and the shell handle is destroyed.
					var icon = (Icon)Icon.FromHandle(shInfo.hIcon).Clone();
					User32.DestroyIcon(shInfo.hIcon);
					return icon;
				}
			}
			catch (Exception)
			{
				return null;
			}

			// Indicate that we failed to retrieve an icon
			return null;
		}
	}
}
