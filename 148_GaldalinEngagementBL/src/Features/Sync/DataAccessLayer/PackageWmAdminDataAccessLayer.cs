/*
 * Reads and edits an admin data set stored as recordset XML (.srs) files in one folder, and serves
 * the admin sync interface from those files. Constructing an instance first runs fix-ups that add
 * or blank columns in the CFRServer and Staff files and write those files back. Overrides map each
 * table name to its file name, its key columns and, for the Binder tables, a split into 16
 * sections by the first hex digit of bid. Reads go through GetData with SubsetPattern filters, and
 * deletions mark rows deleted before handing the table to SaveChanges. Many interface members do
 * nothing or return fixed values such as false, null, empty strings or Guid.Empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.DataAccessLayer
{
	/// <summary>
	/// Package-backed admin data access: every path it hands out, including bin database names and
	/// file room paths, is the XmlPath folder given to the constructor.
	/// </summary>
	public class PackageWmAdminDataAccessLayer : RecordsetXmlDataAccessLayer, IWmAdminDataAccessLayer
	{
		/********************/
		/* Public Interface */
		/********************/

		#region Constructors


		/// <summary>
		/// constructor
		/// </summary>
		public PackageWmAdminDataAccessLayer(string xmlPath) : base(xmlPath)
		{
			//  This is called to auto-fix-up schema differences between versions.
			//
			AutoFixUp();
		}


		/// <summary>
		/// Runs once per construction, after the base constructor has set XmlPath. Each step
		/// rewrites a .srs file on disk, so constructing the object changes the package files when
		/// a fix-up applies.
		/// </summary>
		private void AutoFixUp()
		{
			//
			//  This function contains fixups that are NOT part of the regular schema upgrade scripts (i.e., ALTER TABLE)
			//
			AutoFixUpCfrServer();
			AutoFixUpStaff();
		}


		/// <summary>
		/// This handles a common upgrade scenario where the mainflag columns were added in subsequent releases.
		/// </summary>
		private void AutoFixUpCfrServer()
		{
			// A null result means there is no CFRServer data to fix, so the method exits without
			// touching any file.
			var cfrServerTable = GetData("CFRServer", null, null, new List<string> { "serverguid" });
			if (cfrServerTable == null)
				return;

			// Both columns already present means the file was fixed earlier or written with the
			// newer schema, so nothing is rewritten.
			if (cfrServerTable.Columns.Contains("mainflaglastchangeddate") && cfrServerTable.Columns.Contains("mainflag"))
				return;

			if (!cfrServerTable.Columns.Contains("mainflaglastchangeddate"))
				cfrServerTable.Columns.Add("mainflaglastchangeddate", typeof(System.DateTime));

			if (!cfrServerTable.Columns.Contains("mainflag"))
				cfrServerTable.Columns.Add("mainflag", typeof(bool));

			// The missing values are taken from the separate CFRServer:MainFlag recordset, which
			// GetRecordsetXmlFileName maps to cfrserver_mainflag.srs and which has the same
			// serverguid key.
			var cfrserverMainFlagTable = GetData("CFRServer:MainFlag", null, null, new List<string> { "serverguid" });

			//  Copy the mainflaglastchangeddate and mainflag values from the matching CFRServer:MainFlag row
			//  back to each CFRServer row.
			//
			cfrServerTable.Rows.OfType<System.Data.DataRow>().ToList().ForEach(dr =>
			{
				var serverguid = (Guid)dr["serverGuid"];
				// First throws InvalidOperationException when a CFRServer row has no MainFlag row
				// with the same serverguid, which stops construction.
				var cfrserverMainFlag = cfrserverMainFlagTable.Rows.OfType<DataRow>().First(drmf => (Guid)drmf["serverguid"] == serverguid);

				dr["mainflaglastchangeddate"] = cfrserverMainFlag["mainflaglastchangeddate"];
				dr["mainflag"] = cfrserverMainFlag["mainflag"];
			});

			// AcceptChanges clears the row states left by the copy before the table is written
			// back over CFRServer.srs.
			cfrServerTable.AcceptChanges();
			cfrServerTable.WriteRecordsetXml(Path.Combine(XmlPath, GetRecordsetXmlFileName("CFRServer")));
		}


		private void AutoFixUpStaff()
		{
			// Only the schema is loaded here; the row data is read later, once the column
			// constraints have been relaxed.
			var staffDataTable = GetSchema("Staff");

			if (staffDataTable == null)
				return;

			// The fix-up applies only when all three NextGenSSO columns exist in the schema; if
			// any one is missing, the file is left unchanged.
			if (!staffDataTable.Columns.Contains("NextGenSSOLoginID") ||
				!staffDataTable.Columns.Contains("NextGenSSOPassword") ||
				!staffDataTable.Columns.Contains("NextGenSSOAccountNo"))
				return;

			//
			//  Turn off NOT NULL constraint so we can stuff empty string into all of them
			//
			staffDataTable.Columns["NextGenSSOLoginID"].AllowDBNull = true;
			staffDataTable.Columns["NextGenSSOPassword"].AllowDBNull = true;
			staffDataTable.Columns["NextGenSSOAccountNo"].AllowDBNull = true;
			staffDataTable.AcceptChanges();

			// Rows are loaded only after AllowDBNull is relaxed, so rows whose NextGenSSO values
			// are missing can be read without breaking the NOT NULL rule.
			staffDataTable.ReadRecordsetXml(Path.Combine(XmlPath, GetRecordsetXmlFileName("Staff")), true);

			// Every row gets empty strings, not only rows that had nulls, so any existing values
			// in these three columns are cleared.
			staffDataTable.Rows.OfType<DataRow>().ToList().ForEach(dr =>
			{
				dr["NextGenSSOLoginID"] = string.Empty;
				dr["NextGenSSOPassword"] = string.Empty;
				dr["NextGenSSOAccountNo"] = string.Empty;
			});

			// Empty strings are not DBNull, so once every row holds them, ADO.NET can turn the NOT
			// NULL rule back on without throwing.
			staffDataTable.AcceptChanges();

			//  Must re-turn on NOT NULL constraint
			//
			staffDataTable.Columns["NextGenSSOLoginID"].AllowDBNull = false;
			staffDataTable.Columns["NextGenSSOPassword"].AllowDBNull = false;
			staffDataTable.Columns["NextGenSSOAccountNo"].AllowDBNull = false;
			staffDataTable.AcceptChanges();

			// Staff.srs is overwritten with the blanked values and the restored NOT NULL schema.
			staffDataTable.WriteRecordsetXml(Path.Combine(XmlPath, GetRecordsetXmlFileName("Staff")));
		}


		/// <summary>
		/// The three Binder views share one file. The other listed tables have irregular names, and
		/// any other table maps to its own name plus .srs; for example, "Staff" becomes
		/// "Staff.srs".
		/// </summary>
		protected override string GetRecordsetXmlFileName(string tableName)
		{
			switch (tableName)
			{
				case "Binder":
				case "Binder:DCDR":
				case "Binder:DestCfr":

					// The sectioning code derives its file search pattern from this name, so
					// changing it also changes where section files are looked for.
					return "LocalAdmin_binder.srs";

				case "Binder_Staff_AltRightsGroup":

					return "BinderStaffAltRightsGroup.srs";

				case "Binder_Staff_Assigned":

					return "BinderStaffAssign.srs";

				case "Binder_Staff_SignOff":

					return "BinderStaffSignOff.srs";

				case "Binder_Team":

					return "BinderTeam.srs";

				case "CFRServer:MainFlag":

					return "cfrserver_mainflag.srs";

				case "ClientContactPhone":

					return "contactphone.srs";

				default:

					return tableName + ".srs";
			}
		}


		/// <summary>
		/// Returns the key columns in a fixed order; composite keys list bid or guid columns first
		/// and lfrguid where the table is per file room. A table not listed here gets an empty
		/// list.
		/// </summary>
		protected override List<string> GetPrimaryKeyColumnNames(string tableName)
		{
			List<string> list = new List<string>();

			switch (tableName)
			{
				//
				//  WMAdmin tables:
				//
				case "AD_Configuration":
				case "AD_FieldMap":

					list.Add("guid");

					break;

				case "AD_Staff":

					list.Add("staffguid");

					break;

				case "Binder":
				case "BinderDeleted":

					list.Add("bid");
					list.Add("lfrguid");

					break;

				case "Binder_Staff_AltRightsGroup":
				case "Binder_Staff_Assigned":
				case "Binder_Staff_SignOff":

					list.Add("bid");
					list.Add("staffguid");

					break;

				case "Binder_Team":

					list.Add("bid");
					list.Add("teamguid");

					break;

				case "BinderHist":

					list.Add("bid");
					list.Add("lfrguid");
					list.Add("binderhistguid");

					break;

				case "CFR":

					list.Add("cfrguid");

					break;

				case "CFR_Client":

					list.Add("cfrguid");
					list.Add("clientguid");

					break;

				case "CFRServer":
				// CFRServer:MainFlag shares serverguid with CFRServer, which is the column
				// AutoFixUpCfrServer uses to match rows between the two.
				case "CFRServer:MainFlag":

					list.Add("serverguid");

					break;

				case "Client":

					list.Add("clientguid");

					break;

				case "Client_ClientGroup":

					list.Add("clientguid");
					list.Add("clientgroupguid");

					break;

				case "ClientAddress":

					list.Add("clientaddressguid");

					break;

				case "ClientContact":

					list.Add("clientcontactguid");

					break;

				case "ClientPhone":
				case "StaffPhone":
				case "ClientContactPhone":

					list.Add("phoneguid");

					break;

				case "ClientGroup":

					list.Add("clientgroupguid");

					break;

				case "Firm":

					list.Add("firmguid");
					list.Add("lfrguid");

					break;

				case "FirmAddress":

					// This is the column name as the key is defined for FirmAddress; it must match
					// the column name stored in the package file.
					list.Add("firmguidaddressguid");
					list.Add("lfrguid");

					break;

				case "FirmPhone":

					list.Add("phoneguid");
					list.Add("lfrguid");

					break;

				case "GlobalOption":

					list.Add("optionid");

					break;

				case "LFR":

					list.Add("lfrguid");

					break;

				case "License":

					list.Add("licenseguid");

					break;

				case "LU_BinderType":

					list.Add("bindertypeid");

					break;

				case "LU_CustomBinderStatus":

					list.Add("statusid");

					break;

				case "LU_LicenseType":

					list.Add("licensetypeid");
					// License types are keyed by four columns together, so the same licensetypeid
					// may appear once for each account, product and brand combination.
					list.Add("accountno");
					list.Add("productid");
					list.Add("brandid");

					break;

				case "LU_RightsGroup":

					list.Add("rightsgroupid");

					break;

				case "Prior":

					// Prior rows are keyed by binder, period number, period year and file room
					// together.
					list.Add("bid");
					list.Add("periodnum");
					list.Add("periodyear");
					list.Add("lfrguid");

					break;

				case "Staff":

					list.Add("staffguid");

					break;

				case "Staff_RightsGroup":

					list.Add("staffguid");
					list.Add("rights_no");

					break;

				case "Staff_Team":

					list.Add("staffguid");
					list.Add("teamguid");

					break;

				case "StaffInfoHistory":

					list.Add("staffinfoguid");

					break;

				case "Team":

					list.Add("teamguid");

					break;

				case "TipOfTheDay":

					list.Add("tipid");

					break;
			}

			return list;
		}


		/// <summary>
		/// Binder tables are sectioned only if section files exist next to the main file.
		/// Otherwise, they count as one section and ignore the base class's rule.
		/// </summary>
		public override int GetSectionCount(string tableName, ISubsetPattern subset)
		{
			if (tableName == "Binder" || tableName == "Binder:DCDR" || tableName == "Binder:DestCfr")
			{
				//
				//  If there are not any sectioned files there is only one section.
				//
				if (Directory.GetFiles(XmlPath, GetRecordsetXmlFileName(tableName).Replace(".srs", "_*")).Any())
					return GetSectionCountWhenSectioned(tableName);
				else
					return 1;
			}
			else
			{
				return base.GetSectionCount(tableName, subset);
			}
		}


		/// <summary>
		/// Overridable Method 
		/// </summary>
		protected override int GetSectionCountWhenSectioned(string tableName)
		{
			switch (tableName)
			{
				case "Binder":
				case "Binder:DCDR":
				case "Binder:DestCfr":

					// Sixteen sections, one for each possible leading hex digit of the bid GUID,
					// as selected by GetSectionFilter.
					return 16;

				default:

					return base.GetSectionCountWhenSectioned(tableName);
			}
		}


		/// <summary>
		/// This function returns the maximum row count allowable when sectioning a file.
		/// Overriders should not modify this value once the software has been released.
		/// </summary>
		protected override int GetSectionAtRowCount(string tableName)
		{
			switch (tableName)
			{
				//
				//  Used by overrides which have DataTables whose row count grows without bound.
				//
				case "Binder":
				case "Binder:DCDR":
				case "Binder:DestCfr":

					// 500 * 1000 = 500,000 rows. A different value would change how files are
					// split for packages already written with this setting.
					return 500 * 1000;

				default:

					return base.GetSectionAtRowCount(tableName);
			}
		}


		protected override string GetSectionFilter(string tableName, int section)
		{
			switch (tableName)
			{
				case "Binder":
				case "Binder:DCDR":
				case "Binder:DestCfr":

					// The section number is formatted as one hex digit and matched against the
					// start of bid's string form. Example: section 10 gives "Convert(bid,
					// 'System.String') LIKE 'A*'", which keeps binders whose GUID begins with A.
					// Sections 0 to 15 together cover every GUID.
					return string.Format("Convert(bid, 'System.String') LIKE '{0:X}*'", section);

				default:

					return base.GetSectionFilter(tableName, section);
			}
		}


		#endregion


		#region  properties



		/// <summary>
		/// A package is neither a local nor a central file room, so file-room-specific sync paths
		/// see false here.
		/// </summary>
		public bool IsLocalFileRoom
		{
			get 
			{   
				return false; 
			}
		}


		public bool IsCentralFileRoom
		{
			get 
			{
				return false; 
			}
		}


		#endregion
		#region methods


		public string GetServerVersion()
		{
			return string.Empty;
		}


		public Version GetDatabaseVersion()
		{
			// Reads only the first row of the property table; the stored text must parse as a
			// Version, such as "3.2.1", or Version.Parse throws.
			var answer = Version.Parse(GetData("property").Rows[0]["fileroomversion"].ToString());

			return answer;
		}


		public Version GetBinDatabaseVersion()
		{
			var answer = Version.Parse(GetData("property").Rows[0]["binderversion"].ToString());

			return answer;
		}


		public short GetProduct()
		{
			// The value is unboxed as int and then narrowed to short. Unboxing straight to short
			// would throw InvalidCastException, because a boxed value unboxes only to its own
			// type.
			var answer = (short)(int)GetData("property").Rows[0]["productid"];

			return answer; 
		}


		public Guid GetFirmGuid()
		{
			var answer = (Guid)GetData("property").Rows[0]["firmguid"];

			return answer; 
		}


		/// <summary>
		/// Compares the package's fileroomversion with the minimum listed under "Wm_Admin_Sync".
		/// Example: 3.1 against a minimum of 3.2 gives CompareTo &lt; 0, so an exception is thrown.
		/// </summary>
		public void CheckDatabaseVersionAgainstApplication()
		{
			try
			{
				var dbVersion = GetDatabaseVersion();

				var minimumSupported = ((Dictionary<string, VersionCompatibilitySpec>)VersionCompatibilitySpecs.Instance)[@"Wm_Admin_Sync"].MinimumSupported;

				//  Is database version below the minimum supported version?
				//
				if (dbVersion.CompareTo(minimumSupported) < 0)
					throw new Exception(string.Format("Package version {0} is below the minimum supported database version [{1}].", dbVersion, minimumSupported));
			}
			catch (NullReferenceException e)
			{
				// Only NullReferenceException is caught and traced, so the version-too-low
				// exception and parse failures still propagate to the caller.
				GaldalinTrace.WriteException(e);

				GaldalinTrace.WriteLineWithContext("File missing.  Skipping version compatibility test.");
			}
		}


		/// <summary>
		/// No check is made in this direction for a package.
		/// </summary>
		public void CheckApplicationVersionAgainstDatabase()
		{
		}


		/// <summary>
		/// Both overloads ignore their arguments and return a new bin layer reading the same
		/// XmlPath folder, so the admin and bin data come from one package.
		/// </summary>
		public IWmBinDataAccessLayer GetBinDataAccessLayer(string binDatabaseName)
		{
			return new PackageWmBinDataAccessLayer(XmlPath);
		}


		public IWmBinDataAccessLayer GetBinDataAccessLayer(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
		{
			return new PackageWmBinDataAccessLayer(XmlPath);
		}


		public string GetBinDatabaseName(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
		{
			return XmlPath;
		}


		public string GetDefaultBinDatabaseName()
		{
			return XmlPath;
		}


		/// <summary>
		/// A package has no separate bin identity, so Guid.Empty is returned for any name.
		/// </summary>
		public Guid GetBinGuid(string binDatabaseName)
		{
			return System.Guid.Empty;
		}


		public void PrepareAdminTableForSync(string tableName, ClientGuid clientGuid)
		{
		}


		public void PrepareBinderAssignmentTablesForSync(BinderGuid binderGuid)
		{
		}


		/// <summary>
		/// Every Client_ClientGroup row for the group is marked deleted, and the marked table is
		/// then passed to SaveChanges to be stored.
		/// </summary>
		public void CleanupDeletedClientGroup(Guid clientGroupGuid)
		{
			var parms = new SubsetPattern();
			parms.AddColumnValue("ClientGroupGuid", clientGroupGuid);

			var dt = GetData("Client_ClientGroup", parms);

			if (dt == null || dt.Rows.Count == 0)
				return;

			foreach (DataRow dr in dt.Rows)
				dr.Delete();

			SaveChanges("Client_ClientGroup", dt);
		}


		public void UpdateFileRoomClient(FileRoomGuid fileRoomGuid, ClientGuid clientGuid)
		{
		}


		public void InsertSyncHist(bool success, Guid syncId, Guid fileRoomOrServerGuid, bool scheduledAdminSync, string description)
		{
			//
			//  This is ALWAYS a noop in Package.
			//
		}


		public void UpdateOfficeServerLastSyncTime(OfficeServerGuid officeServerGuid, DateTime syncDateTime)
		{
		}


		/// <summary>
		/// Guid.Empty stands for "no local office server" in a package.
		/// </summary>
		public OfficeServerGuid GetLocalOfficeServerGuid()
		{
			return (OfficeServerGuid)Guid.Empty;
		}


		/// <summary>
		/// A missing table or an empty result counts as not offline.
		/// </summary>
		public bool IsOfficeServerOffline(OfficeServerGuid officeServerGuid)
		{
			var parms = new SubsetPattern();
			parms.AddColumnValue("serverguid", (Guid)officeServerGuid);

			var table = GetData("CFRServer", parms);

			if (table == null || table.Rows.Count == 0)
				return false;

			// Only the first matching row is read; the offline column must hold a bool or the
			// unboxing cast throws.
			return (bool)table.Rows[0]["offline"];
		}


		public DataRow GetFileRoom(FileRoomGuid fileRoomGuid)
		{
			return null;
		}


		public string GetFileRoomPath(DataRow fileRoom)
		{
			return XmlPath;
		}


		public string GetCentralFileRoomComputerName(FileRoomGuid fileRoomGuid)
		{
			return string.Empty;
		}


		public bool IsCentralFileRoomOffline(DataRow fileRoom)
		{
			return false;
		}


		public bool IsCentralFileRoomLocalToServer(FileRoomGuid fileRoomGuid, out string fileRoomPath)
		{
			fileRoomPath = null;
			return false;
		}


		/// <summary>
		/// Returns "last, first middle", or "last, first" when middlename is empty. For example, L,
		/// F and M give "L, F M". Returns null when no Staff row matches.
		/// </summary>
		public string GetStaffName(StaffGuid staffGuid)
		{
			var parms = new SubsetPattern();
			parms.AddColumnValue("staffguid", (Guid)staffGuid);

			var staffTable = GetData("Staff", parms);
			if (staffTable == null || staffTable.Rows.Count == 0)
			{
				return null;
			}

			var firstName = staffTable.Rows[0]["firstname"].ToString();
			var middleName = staffTable.Rows[0]["middlename"].ToString();
			var lastName = staffTable.Rows[0]["lastname"].ToString();

			if (!string.IsNullOrEmpty(middleName))
				return lastName + ", " + firstName + " " + middleName;
			else
				return lastName + ", " + firstName;
		}


		/// <summary>
		/// The file room argument is not used; the binder is found by bid alone, and null is
		/// returned when nothing matches.
		/// </summary>
		public DataRow GetBinder(BinderGuid binderGuid, FileRoomGuid fileRoomGuid)
		{
			var parms = new SubsetPattern();
			parms.AddColumnValue("bid", (Guid)binderGuid);

			var binderTable = GetData("Binder", parms);

			if (binderTable?.Rows.Count > 0)
				return binderTable.Rows[0];

			return null;
		}


		public bool IsBinderFinalized(DataRow binder)
		{
			if (binder == null)
				return false;

			// The status column is unboxed as short, and only the value 1 counts as finalized.
			return (short)binder["status"] == 1;
		}


		public double GetBinderFinalizeVersion(DataRow binder)
		{
			if (binder == null)
				return 0.0;
			return (double)binder["finalizeversion"];
		}


		public bool IsBinderArchived(DataRow binder)
		{
			return false;
		}


		public bool IsBinderMoved(DataRow binder, BinderGuid binderGuid, FileRoomGuid fileRoomGuid, out FileRoomGuid destinationFileRoomGuid)
		{
			destinationFileRoomGuid = (FileRoomGuid)System.Guid.Empty;
			return false;
		}


		public bool IsBinderInTransition(DataRow binder)
		{
			return false;
		}


		public FileRoomGuid GetBinderMoveDestinationCentralFileRoom(DataRow binder)
		{
			// A null binder yields Guid.Empty; otherwise destcfr must hold a Guid, or the cast
			// throws.
			return (FileRoomGuid)(binder != null ? (Guid)binder["destcfr"] : System.Guid.Empty);
		}


		public string GetBinderIndex(DataRow binder)
		{
			if (binder == null)
				return string.Empty;
			return binder["bndindex"].ToString();
		}


		public string GetBinderName(DataRow binder)
		{
			if (binder == null) 
				return string.Empty;
			return binder["name"].ToString();
		}


		public DateTime? GetBinderEndDate(DataRow binder)
		{
			// A DBNull enddate is reported as null rather than cast, since casting DBNull to
			// DateTime would throw.
			if (binder == null || binder["enddate"].GetType() == typeof(DBNull))
				return null;
			return (DateTime)binder["enddate"];
		}


		/// <summary>
		/// When deleteAdminRecord is false, nothing is deleted, since there is no bin data to
		/// remove in a package.
		/// </summary>
		public void DeleteBinder(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, bool deleteAdminRecord)
		{
			if (!deleteAdminRecord) 
				return;

			DeleteBinderAdminRecord(binderGuid);
		}


		/// <summary>
		/// Passes Guid.Empty as the file room because GetBinder ignores it. The deleted row's own
		/// Table is saved, so only the Binder data that GetBinder returned is written.
		/// </summary>
		public void DeleteBinderAdminRecord(BinderGuid binderGuid)
		{
			var row = GetBinder(binderGuid, (FileRoomGuid)System.Guid.Empty);

			if (row != null)
			{
				row.Delete();
				SaveChanges("Binder", row.Table);
			}
		}


		/// <summary>
		/// Neither argument filters the rows: every BinderHist row and every Prior row in the
		/// package is marked deleted and saved.
		/// </summary>
		public void DeleteBinderAdminInformation(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
		{
			//  Blow away the binderhist records 
			//
			var table = GetData("BinderHist");

			if (table != null && table.Rows.Count > 0)
			{
				foreach (DataRow row in table.Rows)
					row.Delete();

				SaveChanges("BinderHist", table);
			}

			//  Blow away the prior rows 
			//
			var priorTable = GetData("Prior");

			if (priorTable != null && priorTable.Rows.Count > 0)
			{
				foreach (DataRow row in priorTable.Rows)
					row.Delete();

				SaveChanges("Prior", priorTable);
			}
		}


		public void DeleteBinderBinInformation(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
		{
		}


		public void InsertBinBinder(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, IWmBinDataAccessLayer binDataAccessLayer)
		{
		}


		public void UpdateBinderDeleted(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, bool deleted)
		{
		}


		public void SetBinderFileRoom(BinderGuid binderGuid, FileRoomGuid fileRoomGuid)
		{
		}


		public DateTime? GetBinderDeletedDateTime(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
		{
			return null;
		}


		public void SetBinderSyncStarted(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
		{
		}


		public void SetBinderPostSyncFlags(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
		{
		}


		/// <summary>
		/// Returns the latest lastchangeddate across all Prior rows, or null when there are none.
		/// The arguments are not used to filter, and each row's value must be a DateTime.
		/// </summary>
		public DateTime? GetPriorPeriodsLastChangedDate(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
		{
			var binderPriorTable = GetData("Prior");

			if (binderPriorTable == null || binderPriorTable.Rows.Count == 0)
				return null;

			return binderPriorTable.Rows.OfType<DataRow>().Select(dr => (DateTime)dr["lastchangeddate"]).Max();
		}


		/// <summary>
		/// Like DeleteBinderAdminInformation, this deletes every Prior row, whatever binder is
		/// passed.
		/// </summary>
		public void DeletePriorPeriods(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
		{
			//
			//  Blow away all prior periods.
			//
			var binderPriorTable = GetData("Prior");

			if (binderPriorTable == null || binderPriorTable.Rows.Count == 0)
				return;

			foreach (DataRow row in binderPriorTable.Rows)
				row.Delete();

			SaveChanges("Prior", binderPriorTable);
		}


		public string GetClientIndex(ClientGuid clientGuid)
		{
			return null;
		}


		public string GetClientName(ClientGuid clientGuid)
		{
			return null;
		}


		public bool IsClientInFileRoom(ClientGuid clientGuid, FileRoomGuid fileRoomGuid)
		{
			return false;
		}


		/// <summary>
		/// Decides a right in four steps. First it checks for a live alternate-rights row for the
		/// staff member and binder. Then it picks the staff member's rights group, loads that
		/// group's rights bytes, and builds and checks the rights from them.
		/// </summary>
		public bool IsAuthorized(StaffGuid staffGuid, BinderGuid binderGuid, FunctionalRightCategory rightCategory, FunctionalRights right)
		{
			var parms = new SubsetPattern();
			parms.AddColumnValue("staffguid", (Guid)staffGuid);
			parms.AddColumnValue("bid", (Guid)binderGuid);
			parms.AddColumnValue("rights_no", (short)RightOverrideLevel.Override1);

			var binderStaffAltRightsGroupTable = GetData("Binder_Staff_AltRightsGroup", parms);

			//  Will return true if there are alternative rights set and they are not marked for deletion
			//
			bool useAlternateRightsIfAvailable = binderStaffAltRightsGroupTable != null && binderStaffAltRightsGroupTable.Rows.OfType<DataRow>().Any(r => ((int)r["dbflag"] & 1) != 1);

			//------------------------------------------------------------------------------------------------
			//Get the RightsGroup that the staff is a member of, qualified for the non-deleted rows in the
			//staff_rightsgroup table, using the private rights unless alternate rights are available.
			//	
			var staffSubset = new SubsetPattern();
			staffSubset.AddColumnValue("staffguid", (Guid)staffGuid);

			// Keeps non-deleted group rows, drops every level except Private when no alternate
			// rights exist, and takes the row with the highest rights_no that is left. With no
			// rows, it falls back to UserRightsGroup.Unknown.
			short rightsgroupid =
				(
					from DataRow dr in GetData("Staff_RightsGroup", staffSubset).Rows
					where ((short) dr["dbflag"] & 1) == 0
					orderby (byte) dr["rights_no"] descending
					where (byte) dr["rights_no"] == (byte) RightOverrideLevel.Private || useAlternateRightsIfAvailable
					select (short) dr["rightsgroupid"]
				).DefaultIfEmpty((short) UserRightsGroup.Unknown)
				.First();

			var rightsGroupSubset = new SubsetPattern();
			rightsGroupSubset.AddColumnValue("rightsgroupid", rightsgroupid);

			var rightsDataTable = GetData("LU_RightsGroup", rightsGroupSubset);

			// No LU_RightsGroup row for the chosen group, including the Unknown fallback, means no
			// rights, so false is returned.
			if (rightsDataTable.Rows.Count == 0)
				return false;

			var rights = (byte[])rightsDataTable.Rows[0]["rights"];

			return ((IRightsBuilder)new RightsBuilder()).BuildGroupRights(rightsgroupid, rights).Check(rightCategory, right);
		}


		/// <summary>
		/// A staff member is assigned either directly, through a live Binder_Staff_Assigned row, or
		/// through a team shared by a live Staff_Team row and a live Binder_Team row.
		/// </summary>
		public bool IsStaffAssignedToBinder(StaffGuid staffGuid, BinderGuid binderGuid)
		{
			var parms = new SubsetPattern();
			parms.AddColumnValue("staffguid", (Guid)staffGuid);
			parms.AddColumnValue("bid", (Guid)binderGuid);

			var binderStaffAssignedDataTable = GetData("Binder_Staff_Assigned", parms);

			//  If any staffassigned rows exist that are not marked for deletion
			//
			if (binderStaffAssignedDataTable != null)
			{
				// A direct assignment wins at once; the team tables are read only when there is
				// none.
				if (binderStaffAssignedDataTable.Rows.OfType<DataRow>().Any(dr => ((int)dr["dbflag"] & 1) != 1))
					return true;
			}

			var staffpartm = new SubsetPattern();
			staffpartm.AddColumnValue("staffguid", (System.Guid) staffGuid);

			var staffTeamDataTable = GetData("Staff_Team", staffpartm);

			//  If staff is not part of any team, then not assigned
			//
			if (staffTeamDataTable == null || staffTeamDataTable.Rows.OfType<DataRow>().All(dr => ((short)dr["dbflag"] & 1) == 1))
				return false; 

			var binderpartm = new SubsetPattern();
			binderpartm.AddColumnValue("bid", (System.Guid) binderGuid);

			var binderTeamDataTable = GetData("Binder_Team", binderpartm);

			if (binderTeamDataTable == null || binderTeamDataTable.Rows.OfType<DataRow>().All(r => ((short)r["dbflag"] & 1) == 1))
				return false;

			//  If staff is assigned to the binder, which would occur if a team they are "on" is both assigned and that assignment is not marked for deletion.
			//
			return
				binderTeamDataTable.Rows.OfType<DataRow>().Any(binderTeamRow => 
					((short)binderTeamRow["dbflag"] & 1) != 1 && 
					staffTeamDataTable.Rows.OfType<DataRow>().Any(staffTeamRow => 
						((short)staffTeamRow["dbflag"] & 1) != 1 && 
						(System.Guid)staffTeamRow["teamguid"] == (System.Guid)binderTeamRow["teamguid"]
					)
				);
		}


		#endregion
	}
}
