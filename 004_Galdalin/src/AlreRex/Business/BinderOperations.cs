/*
 * Scans Engagement binder folders against the database and writes a CSV report.
 * ScanDeletedBinderFolderExist keeps deleted binder records whose folder still exists and adds
 * each such folder to GlobalClass.OrphanList. ScanBinderFolderMissing keeps live binders whose
 * folder is absent. Each scan stores its table in a field, so SaveCSVReport must run after both
 * scans. DeleteBinderFolder removes a single folder.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms ;
using DataAccess = AlreRex.DataAccess;

using Galdalin.Tracing;

namespace  AlreRex.Business
{

	internal class BinderOperations
	{


		/// <summary>
		/// tb1 holds the orphan scan results and tb2 the missing-folder results; both are filtered
		/// in place and read again by SaveCSVReport.
		/// </summary>
		private DataSet dataSet1;
		private DataTable tb1;
		private DataView dataView1;
		private DataSet dataSet2;
		private DataTable tb2;
		private DataView dataView2;

		public void ScanDeletedBinderFolderExist( DataAccess.DBAccessMgr dbManager )
		{
			try
			{
				//create SQL statement
				String strSQL = "";



				// The null check on b.bid keeps only BinderDeleted rows with deletedflag 1 whose
				// bid and lfrguid pair the left outer join found no Binder row for.
				strSQL = "SELECT  c.cfrguid cfrId, c.cfrname cfrName,  d.bid binderId,  c.cfrsharepath path " 
					   +	"from BinderDeleted d left join CFR c on d.lfrguid = c.cfrguid "
					   +	"left outer join Binder b on ( b.bid = d.bid and b.lfrguid = d.lfrguid ) "
					   +    "where d.deletedflag = 1 and b.bid IS NULL";

				using ( var timer = new FunctionTimer() )
				{
					// ExecuteGenericSQL returns null when the query fails, so reading Tables
					// throws, and the error is shown here and rethrown.
					dataSet1 = dbManager.ExecuteGenericSQL( strSQL ); 

					tb1 = dataSet1.Tables[0];

					GetOrphanFolder();
				}
			}
			catch (Exception exc)
			{
				System.Windows.Forms.MessageBox.Show("Error: Scan deleted binder forlder(s) exist: " + exc.Message, "Engagement Binder Folder Scan");
				GaldalinTrace.WriteException( exc );
				throw exc;
			}
		}


		public void ScanBinderFolderMissing( DataAccess.DBAccessMgr dbManager )
		{
			try
			{
				string strSQL = "";

				// The copy into #Binder with an IDENTITY column gives every binder a sequence
				// number. The join on the per-CFR MIN(IDCol) group matches each binder to its CFR,
				// so every binder's folder is checked. The IF EXISTS drop lets
				// the scan run again on the same connection.
				strSQL = "IF EXISTS ( SELECT * FROM tempdb.sys.sysobjects WHERE id = OBJECT_ID('tempdb..#Binder')) "
					+ "DROP TABLE #Binder "
					+ "SELECT * INTO #Binder FROM Binder "
					+ "ALTER TABLE #binder ADD IDCol INT IDENTITY "
					
					+ "SELECT  c.cfrguid cfrId, c.cfrname cfrName,  b.bid binderId,  c.cfrsharepath path "
					+ "from Binder b inner join CFR c on b.lfrguid = c.cfrguid "
					+ "inner join #Binder t on ( t.bid = b.bid and t.lfrguid = b.lfrguid ) " 
					+ "inner join ( select " 
					+ "  MIN(IDCol) as MIN_IDCol, lfrguid from #Binder group by lfrguid "
					+ ") first_in_cfr "
					+ " on t.lfrguid = first_in_cfr.lfrguid " 
					+ "where b.Status != 2";

				using ( var timer = new FunctionTimer() )
				{
					dataSet2 = dbManager.ExecuteGenericSQL( strSQL ); 

					tb2 = dataSet2.Tables[0];

					GetMissingFolder();
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException( exc );

				System.Windows.Forms.MessageBox.Show("Error: Scan binder folder missing: " + exc.Message, "Engagement Binder Folder Scan");
				throw exc;
			}
		}


		/// <summary>
		/// Marks each tb2 row whose binder folder is present as deleted, which leaves the binders
		/// whose folder is missing.
		/// </summary>
		private void GetMissingFolder()
		{
			String strDir = "";

			try
			{
				using ( var timer = new FunctionTimer() )
				{
					foreach ( DataRow row in tb2.Rows ) 
					{
						// The folder is the CFR share path followed by the binder id in braces,
						// with no separator added, so path must end with one: path C:\Share\ and
						// id abc give C:\Share\{abc}.
						strDir = row["path"].ToString() + "{" + row["binderId"].ToString() + "}";

						// Fill leaves rows Unchanged, so Delete only marks the row as deleted; it
						// stays in Rows, and the foreach goes on.
						if ( Directory.Exists( strDir ) == true )
							row.Delete();         

					} 
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException( exc );

				throw exc;
			}
		}



		/// <summary>
		/// The reverse of GetMissingFolder: rows whose folder is absent are marked deleted, and
		/// each existing folder is appended to GlobalClass.OrphanList.
		/// </summary>
		private void GetOrphanFolder()
		{
			String strDir = "";

			try
			{
				using ( var timer = new FunctionTimer() )
				{
					foreach ( DataRow row in tb1.Rows ) 
					{
						strDir = row["path"].ToString() + "{" + row["binderId"].ToString() + "}";

						if ( Directory.Exists( strDir) == false )
							row.Delete();         
						else
							GlobalClass.OrphanList.Add( strDir );
					}
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException( exc );
				throw exc;
			}
		}


		public void SaveCSVReport()
		{
			DateTime dateTime1 = DateTime.Now;

            // GetAppPathFromKey resets strLogFileName to the base name before the stamp and
            // extension are added. Because the stamp stops at the minute, two saves in the same
            // minute target one file, which CreateText overwrites.
            GlobalClass.GetAppPathFromKey();
			GlobalClass.strLogFileName += dateTime1.ToString("MM-dd-yy HH mm");
			GlobalClass.strLogFileName += ".csv";

			try
			{
				// create new report file - will overwrite if already exist
				StreamWriter fp;

				using ( var timer = new FunctionTimer() )
				{
					fp = File.CreateText(GlobalClass.strLogFileName);

					fp.Write("Central File Room (CFR) GUID,CFR Name,Binder GUID,Path");
					fp.Write("\t\n");
					fp.Write("*Binder folder exists without a binder database record:");
					fp.Write("\t\n" + "\t\n");

					foreach (DataRow myDataRow in tb1.Rows)
					{
						int colIndex = 0;
						bool bPrinted = true;

						foreach(DataColumn dataColumn1 in tb1.Columns)
						{
							try
							{
								// Each value is quoted and followed by a comma, and the column
								// equal to path gets the binder id in braces, so the full folder
								// path is printed.
								if(myDataRow[colIndex].ToString() == myDataRow["path"].ToString())
								{
									fp.Write("\"" + myDataRow[colIndex].ToString() + "{" + myDataRow["binderId"].ToString() + "}" + "\"" + ",");
								}
								else
								{
									fp.Write("\"" + myDataRow[colIndex].ToString() + "\"" + ",");
								}

								colIndex++;
							}
							catch (Exception exc)
							{
								// Reading a row marked deleted throws, so nothing is written for a
								// filtered-out row and no line break follows, which leaves it out
								// of the report.
								bPrinted=false;
							}
						}

						if( bPrinted == true )
						{
							fp.Write("\r\n");
						}
					}    // end tb look 

					fp.Write("\r\n");

					fp.Write("\"" + "*In the scan utility, click the Delete Orphan Folders button to delete these binder folders where a binder database record does not exist." + "\"");

					fp.Write("\r\n" + "\r\n" + "\r\n");

					fp.Write("**Binder database record exists but binder folder does not exist:");
					fp.Write("\r\n" + "\r\n");

					foreach (DataRow myDataRow in tb2.Rows)
					{
						int colIndex = 0;
						bool bPrintOK = true;

						foreach(DataColumn dataColumn2 in tb2.Columns)
						{
							try
							{
								if(myDataRow[colIndex].ToString() == myDataRow["path"].ToString())
								{
									fp.Write("\"" + myDataRow[colIndex].ToString() + "{" + myDataRow["binderId"].ToString() + "}" + "\"" + ",");
								}
								else
								{
									fp.Write("\"" + myDataRow[colIndex].ToString() + "\"" + ",");
								}
								colIndex++;
							}
							catch (Exception exc)
							{
								bPrintOK = false;
							}
						}
						if( bPrintOK == true )
						{
							fp.Write("\r\n");
						}
					}    // end tb look 

					fp.Write("\r\n");

					fp.Write("\"" + "**In the scan utility, click Close to exit the utility.  The binder folders for the binder database records listed above will need to be restored from an Engagement backup." + "\"");

					fp.Write("\r\n");
					fp.Close();    
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException( exc );
				GaldalinTrace.WriteException( exc );
				System.Windows.Forms.MessageBox.Show("Error: Save report: " + exc.Message, "Engagement Binder Folder Scan");
				throw exc;
			}
		}

		//  For deleting orphan binder folders
		public bool DeleteBinderFolder(string strBinderDirectoryPath)
		{
			bool bRetVal = false;

			try
			{
				using ( var timer = new FunctionTimer() )
				{
					// An absent folder counts as already removed and returns true; false comes
					// only from an exception, which is traced along with the path.
					if ( Directory.Exists(strBinderDirectoryPath) == false )
						bRetVal = true;
					else if ( strBinderDirectoryPath.Trim().Length > 0 )
					{
						DirectoryInfo binder = new DirectoryInfo(strBinderDirectoryPath);
						FileInfo[] files = binder.GetFiles();

						foreach(FileInfo file in files)
						{
							// Resetting the attributes clears read-only flags on the top-level
							// files before the recursive Delete; GetFiles does not list files in
							// subfolders.
							file.Attributes = FileAttributes.Normal;
						}
						binder.Delete(true);
						bRetVal = true;
					}
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException( exc );
				GaldalinTrace.WriteLine(strBinderDirectoryPath);
                
				bRetVal = false;
			}

			return bRetVal;
		}//end sub void delete binder folder

	}
}
