namespace Galdalin.TrialBalance.Conversion
{
	using System;
	using Galdalin.TrialBalance;
	using Galdalin.TrialBalance.AccessDAL;
	using Galdalin.TrialBalance.ServicesDAL;
	using Galdalin.CommonLibrary;
	using Galdalin.CommonLibrary.Tracing;

	/// <summary>
	/// TrialBalance dot net 5x Conversion used to update Access standard template to 5.0.X and test versions:
	/// </summary>
	[ExceptionTrace]
	public class Conversion5x
	{
		/// <summary>
		/// Assigned again in the constructor, so this initializer never holds once an instance
		/// exists.
		/// </summary>
		readonly bool m_bLocalAdmin = false; // Set the local admin value
		private readonly AccessDAL m_oAccessDAL;
		private long m_iTBID;
		private string m_strAccessFile;
		private string m_strAccessPath;

		/// <summary>
		///  Default constructor
		/// </summary>
		/// <param name="iTBID">TrialBalance ID used for logging and fatal Xml Work file location.</param>
		/// <param name="oAccessDAL">Passing the DAL class as this call sits in the same order as the SQL style constructor.</param>
		/// <param name="sPath">Work database path</param>
		/// <param name="sFile">Work Database filename</param>
		/// <param name="bLocalAdmin">Has the user indicated this is locally level 1 configured TrialBalance.</param>
		public Conversion5x(long iTBID, AccessDAL oAccessDAL, string sPath, string sFile, bool bLocalAdmin)
		{
			try
			{
				m_iTBID = iTBID;
				m_oAccessDAL = oAccessDAL;
				m_strAccessPath = sPath;
				// Ensures the path ends in a backslash so the file name can be appended directly;
				// "C:\Work" becomes "C:\Work\". A null path throws here, and an empty path also
				// gets a trailing backslash.
				if (m_strAccessPath.LastIndexOf(@"\") != (m_strAccessPath.Length - 1))
				{
					m_strAccessPath += @"\";
				}
				m_strAccessFile = sFile;
				m_bLocalAdmin = bLocalAdmin;
			}
			catch (Exception) { throw; }
		}

		/// <summary>
		/// Always returns false, since nothing runs inside the try block.
		/// </summary>
		public bool ConvertAccessTo50()
		{
			bool bRetVal = false;
			try
			{
			}
			catch (Exception) { throw;  }
			return bRetVal;
		}
	}
}
