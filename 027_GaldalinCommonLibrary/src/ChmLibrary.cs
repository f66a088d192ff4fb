/*
 * Returns the readable .htm entries stored inside a CHM file, enumerated through ITStorageWrapper,
 * as path strings; a missing file gives an empty list.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace Galdalin.CommonLibrary
{
	/// <summary>
	/// CHM檔資料庫
	/// </summary>
	public class ChmLibrary
	{
		/// <summary>
		/// The private constructor keeps the class from being instantiated, so only its static
		/// method is used.
		/// </summary>
		private ChmLibrary()
		{			
		}

		public static ArrayList GetHtmFileList(string strChmFilePath)
		{
			ArrayList Returns = new ArrayList();
			if(File.Exists(strChmFilePath)==true)
			{
				ITStorageWrapper sw = new ITStorageWrapper(strChmFilePath);
				foreach(FileObject fo in sw.FileObjectList)
				{
					// The match is case-sensitive, so names ending in ".html" or ".HTM" are left
					// out.
					if(fo.CanRead && fo.FileName.EndsWith(".htm"))
					{
						string tmp="";
						if(fo.FilePath.Trim()!=string.Empty)
						{
							tmp = fo.FilePath+'/'+fo.FileName;
						}
						else
						{
							// An entry with a blank path still gets a leading slash.
							tmp = '/'+fo.FileName;
						}
						Returns.Add(tmp);
					}
				}
			}
			return Returns;
		}
	}
}
