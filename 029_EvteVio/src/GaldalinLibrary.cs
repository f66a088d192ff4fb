/*
 * Defines plain data carriers that move staff, group, field-mapping, configuration and license
 * data between SQL query results and Active Directory entries, plus hand-declared COM interfaces
 * for an ADSI large-integer value and a resource object. StaffInfo is the hub: it can be built
 * blank, from a SqlDataReader or a DataRow with matching column names, or from a DirectoryEntry.
 * Most absent values become empty strings, the zero-GUID text or a placeholder year-1900 date
 * instead of nulls. The classes expose public fields, share no state and need no call order; each
 * constructor reads its source once and keeps no reference to it.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.DirectoryServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;

using ActiveDs;
using PFXPPROXYLib;
using CommonLib;

namespace EvteVio
{
   #region Support Classes

   /// <summary>
   /// One staff member seen from both sides: m_strADGuid ties the local record to its directory
   /// object, and the two last-modified fields hold each side's change time next to each other.
   /// </summary>
   [Guid("C3B2035E-4A1A-485e-A68E-8DA372AFDE46")]
   public class StaffInfo
   {
      public string m_strStaffGuid;
		public string m_strPersonalTitle;
		public string m_strFirstName;
		public string m_strLastName;
		public string m_strMiddleName;
		public string m_strInitials;
		public string m_strLogin;
		public string m_strStaffTitle;
		public string m_strDepartment;
		public string m_strWorkEmail;
		public string m_strHomeEmail;
		public string m_strPhone;
		/// <summary>
		/// Only the DirectoryEntry constructor fills this from its argument; both row constructors
		/// set 0 and read no column for it.
		/// </summary>
		public int    m_nRightsGroup;
      /// <summary>
      /// Filled from the negated active column for rows, or from the disable bit of
      /// userAccountControl for directory entries.
      /// </summary>
      public bool   m_bDisabled;
      public string m_strADGuid;
      public DateTime m_dtADLastModified;
      public DateTime m_dtLocalLastModified;
      /// <summary>
      /// All four constructors start this as false.
      /// </summary>
      public bool      m_bLinkedGUI;

      const long ADS_UF_NORMAL_ACCOUNT = 512; 
      /// <summary>
      /// The bit of userAccountControl that marks an account as disabled.
      /// </summary>
      const long ADS_UF_ACCOUNTDISABLE = 2; 
      const string USER_ACCOUNT_CONTROL_PROP = "userAccountControl";

      /// <summary>
      /// All strings start empty rather than null, so callers can concatenate or compare them
      /// without null checks, and both timestamps use the same year-1900 placeholder that the other
      /// constructors use for missing dates.
      /// </summary>
      public StaffInfo()
		{
			m_strPersonalTitle = "";
			m_strFirstName = "";
			m_strLastName = "";
			m_strMiddleName = "";
			m_strInitials = "";
         m_strStaffGuid = "";
			m_strLogin = "";
			m_strStaffTitle = "";
			m_strDepartment = "";
			m_strWorkEmail = "";
			m_strHomeEmail = "";
			m_strPhone = "";
			m_nRightsGroup = 0;
         m_bDisabled = false;
         m_strADGuid = "";
         m_dtADLastModified = new DateTime( 1900,1,1);
         m_dtLocalLastModified = new DateTime( 1900,1,1);
         m_bLinkedGUI = false;
      }

      //**********************************************************************************
      public StaffInfo( SqlDataReader record)
      {
         // Each column is checked for DBNull before ToString, so a NULL yields an empty string; an
         // unknown column name makes the indexer throw, so the query must return every column read
         // here.
         m_strStaffGuid        = (record["staffguid"].GetType() == typeof(System.DBNull) ? "" : record["staffguid"].ToString());
         m_strPersonalTitle    = (record["personaltitle"].GetType() == typeof( System.DBNull) ? "" : record["personaltitle"].ToString());
         m_strFirstName        = (record["firstname"].GetType() == typeof( System.DBNull) ? "" : record["firstname"].ToString());
         m_strLastName         = (record["lastname"].GetType() == typeof( System.DBNull) ? "" : record["lastname"].ToString());
         m_strMiddleName       = (record["middlename"].GetType() == typeof( System.DBNull) ? "" : record["middlename"].ToString());
         m_strInitials         = (record["staffinitial"].GetType() == typeof( System.DBNull) ? "" : record["staffinitial"].ToString());
         m_strLogin            = (record["login"].GetType() == typeof( System.DBNull) ? "" : record["login"].ToString());
         m_strStaffTitle       = (record["stafftitle"].GetType() == typeof( System.DBNull) ? "" : record["stafftitle"].ToString());
         m_strDepartment       = (record["department"].GetType() == typeof( System.DBNull) ? "" : record["department"].ToString());
         m_strWorkEmail        = (record["workemail"].GetType() == typeof( System.DBNull) ? "" : record["workemail"].ToString());
         m_strHomeEmail        = (record["homeemail"].GetType() == typeof( System.DBNull) ? "" : record["homeemail"].ToString());
         m_strPhone            = (record["phone"].GetType() == typeof( System.DBNull) ? "" : record["phone"].ToString());

         m_nRightsGroup  = 0;
         // A NULL directory link becomes the zero-GUID text, not an empty string like the other
         // text columns.
         m_strADGuid           = (record["AD_staffguid"].GetType() == typeof( System.DBNull) ? "{00000000-0000-0000-0000-000000000000}" : record["AD_staffguid"].ToString());
         // Non-null values are cast straight to DateTime, so these columns must be date types or
         // the cast throws InvalidCastException.
         m_dtADLastModified    = (record["AD_LastModifiedDate"].GetType() == typeof( System.DBNull) ? new DateTime( 1900,1,1) : (DateTime)record["AD_LastModifiedDate"]);
         m_dtLocalLastModified = (record["LocalLastModifiedDate"].GetType() == typeof( System.DBNull) ? new DateTime( 1900,1,1) : (DateTime)record["LocalLastModifiedDate"]);
         // The row stores active and the object stores disabled, so the value is negated: active
         // true gives m_bDisabled false, and a NULL counts as not disabled.
         m_bDisabled           = (record["active"].GetType() == typeof( System.DBNull) ? false : !(bool)record["active"]);
         m_bLinkedGUI          = false;
      }

      //**********************************************************************************
      public StaffInfo( DataRow record)
      {
         // Same mapping as the SqlDataReader constructor except that no homeemail column is read,
         // so any column change must be made in both constructors.
         m_strStaffGuid        = (record["staffguid"].GetType() == typeof( System.DBNull) ? "" : record["staffguid"].ToString());
         m_strPersonalTitle    = (record["personaltitle"].GetType() == typeof( System.DBNull) ? "" : record["personaltitle"].ToString());
         m_strFirstName        = (record["firstname"].GetType() == typeof( System.DBNull) ? "" : record["firstname"].ToString());
         m_strLastName         = (record["lastname"].GetType() == typeof( System.DBNull) ? "" : record["lastname"].ToString());
         m_strMiddleName       = (record["middlename"].GetType() == typeof( System.DBNull) ? "" : record["middlename"].ToString());
         m_strInitials         = (record["staffinitial"].GetType() == typeof( System.DBNull) ? "" : record["staffinitial"].ToString());
         m_strLogin            = (record["login"].GetType() == typeof( System.DBNull) ? "" : record["login"].ToString());
         m_strStaffTitle       = (record["stafftitle"].GetType() == typeof( System.DBNull) ? "" : record["stafftitle"].ToString());
         m_strDepartment       = (record["department"].GetType() == typeof( System.DBNull) ? "" : record["department"].ToString());
         m_strWorkEmail        = (record["workemail"].GetType() == typeof( System.DBNull) ? "" : record["workemail"].ToString());
         m_strHomeEmail        = "";
         m_strPhone            = (record["phone"].GetType() == typeof( System.DBNull) ? "" : record["phone"].ToString());

         m_nRightsGroup  = 0;
         m_strADGuid           = (record["AD_staffguid"].GetType() == typeof( System.DBNull) ? "{00000000-0000-0000-0000-000000000000}" : record["AD_staffguid"].ToString());
         m_dtADLastModified    = (record["AD_LastModifiedDate"].GetType() == typeof( System.DBNull) ? new DateTime( 1900,1,1) : (DateTime)record["AD_LastModifiedDate"]);
         m_dtLocalLastModified = (record["LocalLastModifiedDate"].GetType() == typeof( System.DBNull) ? new DateTime( 1900,1,1) : (DateTime)record["LocalLastModifiedDate"]);
         m_bDisabled           = (record["active"].GetType() == typeof( System.DBNull) ? false : !(bool)record["active"]);
         m_bLinkedGUI          = false;
      }

      /// <summary>
      /// Each call generates a fresh random staff GUID, so building twice from the same directory
      /// user gives two different local identities; the rights group comes from the caller.
      /// </summary>
      public StaffInfo( DirectoryEntry de, int nRightsGroupID)
      {
         m_nRightsGroup = nRightsGroupID;
         m_strStaffGuid = Guid.NewGuid().ToString();
         // Provisional value from DirectoryEntry.Guid, replaced below when the objectGuid
         // attribute is present.
         m_strADGuid    = de.Guid.ToString();

         m_strPersonalTitle = "";

         // An attribute is copied only when it has exactly one value; a missing or multi-valued
         // attribute leaves the field empty, and every attribute below follows this pattern.
         if( de.Properties["personalTitle"].Count == 1)
         {
            m_strPersonalTitle = (de.Properties["personalTitle"][0].ToString() == null ? "" : de.Properties["personalTitle"][0].ToString());
         }

         m_strLastName = "";
         if( de.Properties["SN"].Count == 1)
         {
            m_strLastName = (de.Properties["SN"][0].ToString() == null ? "" : de.Properties["SN"][0].ToString());
         }

         m_strFirstName = "";
         if( de.Properties["givenName"].Count == 1)
         {
            m_strFirstName = (de.Properties["givenName"][0].ToString() == null ? "" : de.Properties["givenName"][0].ToString());
         }

         m_strMiddleName = "";
         if( de.Properties["middleName"].Count == 1)
         {
            m_strMiddleName = (de.Properties["middleName"][0].ToString() == null ? "" : de.Properties["middleName"][0].ToString());
         }

         m_strWorkEmail = "";
         if( de.Properties["mail"].Count == 1)
         {
            m_strWorkEmail = (de.Properties["mail"][0].ToString() == null ? "" : de.Properties["mail"][0].ToString());
         }

         // No directory attribute feeds home email, so it stays empty.
         m_strHomeEmail = "";

         m_strInitials = "";
         if( de.Properties["initials"].Count == 1)
         {
            m_strInitials = (de.Properties["initials"][0].ToString() == null ? "" : de.Properties["initials"][0].ToString());
         }

         m_strDepartment = "";
         if( de.Properties["department"].Count == 1)
         {
            m_strDepartment = (de.Properties["department"][0].ToString() == null ? "" : de.Properties["department"][0].ToString());
         }

         m_strPhone = "";
         if( de.Properties["telephoneNumber"].Count == 1)
         {
            m_strPhone = (de.Properties["telephoneNumber"][0].ToString() == null ? "" : de.Properties["telephoneNumber"][0].ToString());
         }

         m_strLogin = "";
         if( de.Properties["sAMAccountName"].Count == 1)
         {
            m_strLogin = (de.Properties["sAMAccountName"][0].ToString() == null ? "" : de.Properties["sAMAccountName"][0].ToString());
         }

         m_strStaffTitle = "";
         if( de.Properties["title"].Count == 1)
         {
            m_strStaffTitle = (de.Properties["title"][0].ToString() == null ? "" : de.Properties["title"][0].ToString());
         }

         // Kept when whenChanged is absent.
         m_dtADLastModified = new DateTime( 1900,1,1);

         // whenChanged is parsed with the same culture its text was formatted in, so the result
         // matches the machine's regional settings; a text that will not parse throws and aborts construction.
         if( de.Properties["whenChanged"].Count == 1)
         {
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
            string strDate = de.Properties["whenChanged"][0].ToString();
            // NoCurrentDateDefault makes a time-only text take the minimum date rather than
            // today's date.
            m_dtADLastModified = DateTime.Parse( strDate, ci, System.Globalization.DateTimeStyles.NoCurrentDateDefault);
         }

         if( de.Properties["objectGuid"].Count == 1)
         {
            // objectGuid arrives as a byte array; the cast throws for any other type, and the Guid
            // constructor throws unless the array holds exactly 16 bytes.
            object byteGuid = de.Properties["objectGuid"][0];
            Guid guid = new Guid( (byte[]) byteGuid);
            m_strADGuid = guid.ToString();
         }

         if( de.Properties[USER_ACCOUNT_CONTROL_PROP].Count == 1)
         {
            // The value is reparsed from text, so non-numeric text throws. Example: 514 has bit 2
            // set, so m_bDisabled is true, while 512 gives false. A missing attribute leaves the
            // field at its default false.
            int userAccountControl = int.Parse(de.Properties[USER_ACCOUNT_CONTROL_PROP][0].ToString());
            m_bDisabled = (userAccountControl & ADS_UF_ACCOUNTDISABLE) == ADS_UF_ACCOUNTDISABLE;
         }

         m_bLinkedGUI = false;
      }
   }
   #endregion

   #region Misc LU table Classes

   /// <summary>
   /// Unlike the other row readers this one has no DBNull checks: a NULL name or description
   /// becomes empty through DBNull.ToString, but a NULL id makes the cast throw.
   /// </summary>
   [Guid("87C12320-FBA2-465d-9BD6-BA6AFC4D89DF")]
   public class LU_PhoneTypeInfo
   {
      public int    m_nPhoneTypeId;
      public string m_strName;
      public string m_strDescription;

      public LU_PhoneTypeInfo( DataRow record)
      {
         // The unboxing cast needs a 32-bit integer column exactly; a smallint or bigint column
         // throws InvalidCastException.
         m_nPhoneTypeId = (int)record["phonetypeid"];
         m_strName= record["name"].ToString();
         m_strDescription= record["description"].ToString();
      }
   }

   [Guid("6338BB91-6856-4324-BC74-C04235EEE68A")]
   public class GaldalinGroupInfo 
   {
      public int     m_nID;
      public string  m_strGroupName;

      public GaldalinGroupInfo( System.Data.SqlClient.SqlDataReader record)
      {
         // Convert.ToInt16 throws OverflowException for an id outside -32768 to 32767, before the
         // value is widened into the int field.
         m_nID       = System.Convert.ToInt16( record["rightsgroupid"]);
         // A NULL title shows as the literal text (no name), not as an empty string.
         m_strGroupName = (record["title"].GetType() == typeof(System.DBNull) ? "(no name)" : record["title"].ToString());
      }

      public GaldalinGroupInfo( int id, string strGroupName)
      {
         m_nID       = id;
         m_strGroupName = strGroupName;
      }

      /// <summary>
      /// Read-only property view of the name, for code that binds to properties rather than to
      /// fields.
      /// </summary>
      public string GroupName
      {
         get {return m_strGroupName;}
      }
   }
   #endregion

   #region Active Directory Integration Settings class

   [Guid("68832F4F-F3DF-4693-8BDD-18CA6D2FAC5F")]
   public class GaldalinConfiguration
   {
      public string m_strGuid;
      public string m_strADGroupName;
      public string m_strDefaultDomain;
      public Guid   m_guidADGroupID;
      public DateTime m_ADLastImportedDate;
      public int    m_nGaldalinRightsGroupID;
      public string m_strImportStaffGroup;

      //**********************************************************************************
      /// <summary>Create a default configuration</summary>
      public GaldalinConfiguration()
      {
         // The configuration key is kept as text and the group id as a Guid value, both starting
         // as the zero GUID, so comparing one with the other needs a conversion.
         m_strGuid = "{00000000-0000-0000-0000-000000000000}";
         m_guidADGroupID = new Guid("{00000000-0000-0000-0000-000000000000}");
         m_strDefaultDomain = "";
         m_strADGroupName = "Engagement";
         m_nGaldalinRightsGroupID = 0;
         m_strImportStaffGroup = "";
         m_ADLastImportedDate = new DateTime( 2005,1,1);
      }
   }
   #endregion

   #region FieldMapping Class

   //**********************************************************************************
   [Guid("5ABB171A-E6B4-4810-8A12-062843FC2FD6")]
   public class FieldMapInfo
   {
      /// <summary>
      /// Pairs an admin table and field with a directory attribute name, and m_strGuid identifies
      /// the mapping itself.
      /// </summary>
      public string m_strGuid;
      public string m_strAdminTable;
      public string m_strAdminField;
      public string m_strADField;

      //**********************************************************************************
      /// <summary>Create Blank Info</summary>
      public FieldMapInfo()
      {
         // A blank mapping gets a new random key at once, so two blank mappings get different
         // keys.
         m_strGuid         = Guid.NewGuid().ToString();
         m_strAdminTable   = "";
         m_strAdminField   = "";
         m_strADField      = "";
      }

      //**********************************************************************************
      public FieldMapInfo( DataRow record)
      {
         // Only the key column maps NULL to the zero-GUID text; the name columns map NULL to
         // empty.
         m_strGuid         = (record["Guid"].GetType() == typeof( System.DBNull) ? "{00000000-0000-0000-0000-000000000000}" : record["Guid"].ToString());
         m_strAdminTable   = (record["Admin_TableName"].GetType() == typeof( System.DBNull) ? "" : record["Admin_TableName"].ToString());
         m_strAdminField   = (record["Admin_FieldName"].GetType() == typeof( System.DBNull) ? "" : record["Admin_FieldName"].ToString());
         m_strADField      = (record["AD_FieldName"].GetType() == typeof( System.DBNull) ? "" : record["AD_FieldName"].ToString());
      }
   }
	#endregion
	
	#region License Classes
	
	/// <summary>
	/// m_nLicenceCount is never read from a column and starts at 0 in both constructors.
	/// </summary>
	[Guid("4E04D3AA-BAAE-4c79-842D-94DB3ABA168D")]
	public class LU_LicenseTypeInfo
	{
		public System.Guid m_guidLicenseTypeId;
		public string      m_strModuleName;
		public int         m_nLicenceCount;
		public int         m_nAccountNo;
		public int         m_nGroupCode;
		public int         m_nProductCode;
		
		public LU_LicenseTypeInfo()
		{
			m_guidLicenseTypeId = Guid.NewGuid();
			m_strModuleName     = "";
			m_nLicenceCount     = 0;
			m_nAccountNo        = 0;
			m_nGroupCode        = 0;
			m_nProductCode      = 0;	
		}
		
		public LU_LicenseTypeInfo( System.Data.SqlClient.SqlDataReader record)
		{
			Guid ZeroGuid       = new Guid("{00000000-0000-0000-0000-000000000000}");
			
			// A non-null licensetypeid is unboxed straight to Guid, so the column must hold GUID
			// values, while the numeric columns go through Convert.ToInt32 and accept any
			// convertible numeric type.
			m_guidLicenseTypeId = (record["licensetypeid"].GetType() == typeof( System.DBNull) ? ZeroGuid : (Guid)record["licensetypeid"]);
			m_strModuleName     = (record["modulename"].GetType() == typeof( System.DBNull)     ? ""       : record["modulename"].ToString());
			m_nLicenceCount     = 0;
			m_nAccountNo        = (record["accountno"].GetType() == typeof( System.DBNull)      ? 0        : System.Convert.ToInt32(record["accountno"]));
			m_nGroupCode        = (record["groupcode"].GetType() == typeof( System.DBNull)      ? 0        : System.Convert.ToInt32(record["groupcode"]));
			m_nProductCode      = (record["productcode"].GetType() == typeof( System.DBNull)    ? 0        : System.Convert.ToInt32(record["productcode"]));	
		}
	}

   /// <summary>
   /// Links one staff GUID to one license type and one license id, all as Guid values; matching
   /// against StaffInfo.m_strStaffGuid, which is text, needs a conversion.
   /// </summary>
   [Guid("3B2A7FBB-CA9B-4eb3-A8B1-C218308BD255")]
   public class LicenseInfo
   {
      public System.Guid m_guidStaffGuid;
      public System.Guid m_guidLicenseTypeId;
      public System.Guid m_guidLicense;

      public LicenseInfo()
      {
         m_guidLicenseTypeId = new Guid("{00000000-0000-0000-0000-000000000000}");
         m_guidStaffGuid     = new Guid("{00000000-0000-0000-0000-000000000000}");
         m_guidLicense       = new Guid("{00000000-0000-0000-0000-000000000000}");
      }

      public LicenseInfo( System.Data.SqlClient.SqlDataReader record)
      {
         Guid ZeroGuid       = new Guid("{00000000-0000-0000-0000-000000000000}");

         // Each NULL column becomes the zero Guid; a non-null value must already be a Guid or the
         // unboxing cast throws.
         m_guidLicenseTypeId = (record["licensetypeid"].GetType() == typeof( System.DBNull) ? ZeroGuid : (Guid)record["licensetypeid"]);
         m_guidStaffGuid     = (record["staffguid"].GetType() == typeof( System.DBNull)     ? ZeroGuid : (Guid)record["staffguid"]);
         m_guidLicense       = (record["licenseguid"].GetType() == typeof( System.DBNull)      ? ZeroGuid : (Guid)record["licenseguid"]);	
      }
   }
   #endregion

}

namespace ActiveDs
{
   /// <summary>
   /// COM import of the ADSI large-integer interface, which splits a 64-bit value into two 32-bit
   /// halves: the value is HighPart times 2^32 plus LowPart read as unsigned, so HighPart 1 and
   /// LowPart 0 give 4294967296.
   /// </summary>
   [ComImport, Guid("9068270B-0939-11D1-8BE1-00C04FD8D503")]
   public interface IADsLargeInteger
   {
      /// <summary>
      /// The DispIds must match the COM type library, because late-bound calls dispatch by these
      /// numbers, and the declaration order fixes the vtable slots.
      /// </summary>
      [DispId(2)]
      int HighPart { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] set; }

      [DispId(3)]
      int LowPart { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] set; }
   }
}

namespace PFXPPROXYLib
{
   /// <summary>
   /// COM import of a resource object whose two methods each return a BSTR that interop marshals
   /// into a managed string.
   /// </summary>
   [ComImport, Guid("96E27D08-5875-4878-BD9E-BD84C5633803")]
   public interface IGaldalinResource
   {
      [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
      [return: MarshalAs(UnmanagedType.BStr)]
      string OSNameAndVersion();

      [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
      [return: MarshalAs(UnmanagedType.BStr)]
      string EngagementVersion();
   }
}
