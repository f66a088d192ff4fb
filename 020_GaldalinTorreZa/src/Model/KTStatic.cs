using System;
using System.IO;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Model
{
	/// <summary>
	/// This is a static class, as its name implies. It contains static functions and variables which will be used widely in the application. 
	/// </summary>
	public static class KTStatic
	{
		/// <summary>
		/// Gets an instance of DsoFileWrapper class. 
		/// </summary>
		private static DsoFileWrapper m_FileWrapper;

		public static DsoFileWrapper FileWrapper
		{
			get
			{
				using (FunctionTimer f = new FunctionTimer(3))
				{
					try
					{
						// Created on first access and reused afterwards. If construction throws,
						// null is returned and the next access tries again.
						if (m_FileWrapper == null)
						{
							m_FileWrapper = new DsoFileWrapper();
						}
						return m_FileWrapper;
					}
					catch (Exception ex)
					{
						GaldalinTrace.WriteException(ex);
						return null;
					}
				}
				
			}
			
		}
		

		/// <summary>
		/// Gets unique name for a new created word or excel file
		/// </summary>
		/// <param name="fileLocation">location for the new created file</param>
		/// <param name="fileName">name for new created file</param>
		/// <param name="extensionWithDot">file extension</param>
		/// <returns></returns>
		public static string GetUniqueFileName(string fileLocation, string fileName, string extensionWithDot)
		{
			try
			{
				string newEmailFileName = fileName + extensionWithDot;
				string emailFullPath = Path.Combine(fileLocation, newEmailFileName);

				//Adding of 1 to every next file
				int i = 1;
				// For "Report" and ".docx" this tries Report.docx, then Report1.docx, Report2.docx
				// and so on. Only the name is returned, not the full path.
				while (File.Exists(emailFullPath))
				{
					newEmailFileName = fileName + i + extensionWithDot;
					emailFullPath = Path.Combine(fileLocation, newEmailFileName);
					i++;
				}
				return newEmailFileName;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				// The fallback name is not checked against existing files.
				return Guid.NewGuid().ToString() + extensionWithDot;
			}
		}

	}
}
