/*
 * Binds LINQ to SQL to the KC_LocalAdmin database. It exposes the Bin, BinConfiguration,
 * AdminBinder and DatabaseVersion tables for queries and wraps a set of dbo stored procedures as
 * typed methods. Each wrapper passes its arguments to ExecuteMethodCall along with its own
 * MethodInfo, so the Function and Parameter attributes on that method decide the procedure name
 * and the parameter types. Values for ref parameters are read back from the result by position
 * after the call, and the procedure's integer return code becomes the method's result. The
 * constructors that take no mapping source share one static attribute-based source.
 */
namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Reflection;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="KC_LocalAdmin")]
	public class Galdalin_KnowlegeCoach_KCAdminADODataContext : System.Data.Linq.DataContext
	{

		/// <summary>
		/// Built once and shared by all instances, so the mapping attributes are read into a model
		/// once rather than per context.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

        /// <summary>
        /// The parameterless form takes its connection string from the
        /// KC_LocalAdminConnectionString application setting.
        /// </summary>
        public Galdalin_KnowlegeCoach_KCAdminADODataContext() : base(global::Galdalin.KnowledgeCoach.DAL.Properties.Settings.Default.KC_LocalAdminConnectionString, mappingSource)
        {

		}

		/// <summary>
		/// Accepts a connection string, or in the next overload an IDbConnection, and uses the
		/// shared static mapping source in both cases.
		/// </summary>
		public Galdalin_KnowlegeCoach_KCAdminADODataContext(string connection) : 
				base(connection, mappingSource)
		{

		}

		public Galdalin_KnowlegeCoach_KCAdminADODataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{

		}

		/// <summary>
		/// Lets a caller replace the attribute mapping, for example with an XML mapping source;
		/// this parameter shadows the static field.
		/// </summary>
		public Galdalin_KnowlegeCoach_KCAdminADODataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{

		}

		public Galdalin_KnowlegeCoach_KCAdminADODataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{

		}
        
		/// <summary>
		/// GetTable is called on every access; a query over the table runs only when it is
		/// enumerated, and inserts or deletes queued on it are sent on SubmitChanges.
		/// </summary>
		public System.Data.Linq.Table<Bin> Bin
		{
			get
			{
				return this.GetTable<Bin>();
			}
		}

		public System.Data.Linq.Table<BinConfiguration> BinConfiguration
		{
			get
			{
				return this.GetTable<BinConfiguration>();
			}
		}

		public System.Data.Linq.Table<AdminBinder> AdminBinders
		{
			get
			{
				return this.GetTable<AdminBinder>();
			}
		}

		public System.Data.Linq.Table<DatabaseVersion> DatabaseVersion
		{
			get
			{
				return this.GetTable<DatabaseVersion>();
			}
		}

		/// <summary>
		/// The ref arguments go out with their current values and come back by position: index 2 is
		/// o_BinIntID and index 3 is o_RetVal, matching their order in the call, so reordering the
		/// parameters means changing these indexes too. A null Nullable argument is sent as a
		/// database NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USP_KC_Admin_BinCreateBin")]
		public int USP_KC_Admin_BinCreateBin([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_BinGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(256)")] string i_BinName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> o_BinIntID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> o_RetVal, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> i_SetAsPrimary, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> i_Offline, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> i_MaxBinders, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(256)")] string i_Path, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_ServerGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> i_SetPrimaryBinCreationTime)
		{
			// GetCurrentMethod has to run inside this method, so the mapping finds this method's
			// Function and Parameter attributes.
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_BinGuid, i_BinName, o_BinIntID, o_RetVal, i_SetAsPrimary, i_Offline, i_MaxBinders, i_Path, i_ServerGuid, i_SetPrimaryBinCreationTime);
			o_BinIntID = ((System.Nullable<int>)(result.GetParameterValue(2)));
			o_RetVal = ((System.Nullable<int>)(result.GetParameterValue(3)));
			// This is the procedure's RETURN code, which is separate from the o_RetVal output.
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Sends three NVarChar(4000) strings under the names RootKey, Key and ValueName and
		/// returns only the integer code; no output is read back.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USPU_KC_Admin_RegRead32")]
		public int USPU_KC_Admin_RegRead32([global::System.Data.Linq.Mapping.ParameterAttribute(Name="RootKey", DbType="NVarChar(4000)")] string rootKey, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Key", DbType="NVarChar(4000)")] string key, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="ValueName", DbType="NVarChar(4000)")] string valueName)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), rootKey, key, valueName);
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// The single ref parameter is both input and output, so it is read back from position 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USP_KC_Admin_BinGetNextBinName")]
		public int USP_KC_Admin_BinGetNextBinName([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(20)")] ref string i_NextBinName)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_NextBinName);
			i_NextBinName = ((string)(result.GetParameterValue(0)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// o_RetVal sits between the two inputs, so it is read from position 1.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USP_KC_Admin_BinSetActiveBin")]
		public int USP_KC_Admin_BinSetActiveBin([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> i_BinIntID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> o_RetVal, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> i_SetPrimaryBinCreationTime)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_BinIntID, o_RetVal, i_SetPrimaryBinCreationTime);
			o_RetVal = ((System.Nullable<int>)(result.GetParameterValue(1)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Two outputs come back, at positions 1 and 2; i_UpdateDatabaseSizeFlg travels as a
		/// one-character Char(1) value.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USP_KC_Admin_BinUpdateSpaceUsageByKey")]
		public int USP_KC_Admin_BinUpdateSpaceUsageByKey([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> i_BinIntID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> o_DatabaseSize, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> o_RetVal, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Char(1)")] System.Nullable<char> i_UpdateDatabaseSizeFlg)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_BinIntID, o_DatabaseSize, o_RetVal, i_UpdateDatabaseSizeFlg);
			o_DatabaseSize = ((System.Nullable<int>)(result.GetParameterValue(1)));
			o_RetVal = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Takes no arguments and yields only the return code.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USP_KC_Admin_CheckCLRSecurity")]
		public int USP_KC_Admin_CheckCLRSecurity()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// o_BinDatabaseName is read from position 2 and is declared as VarChar(100).
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USP_KC_Admin_CreateBinderInAdminAndBin")]
		public int USP_KC_Admin_CreateBinderInAdminAndBin([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_KCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_PrimaryTitleVersionID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(100)")] ref string o_BinDatabaseName)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_KCBinderGuid, i_PrimaryTitleVersionID, o_BinDatabaseName);
			o_BinDatabaseName = ((string)(result.GetParameterValue(2)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Has the same shape as the previous wrapper but passes the title as an int rather than a
		/// Guid; its output is again at position 2.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USP_KC_Admin_CreateKCBinder")]
		public int USP_KC_Admin_CreateKCBinder([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_iKCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> i_iPrimaryTitleIntID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(100)")] ref string o_BinDatabaseName)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_iKCBinderGuid, i_iPrimaryTitleIntID, o_BinDatabaseName);
			o_BinDatabaseName = ((string)(result.GetParameterValue(2)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Sends a database name and a command string of up to VarChar(4000), then reads the error
		/// message text back from position 2.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USP_KC_Admin_ExecuteSQLFromADO")]
		public int USP_KC_Admin_ExecuteSQLFromADO([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(225)")] string i_DBName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(4000)")] string i_SQLCmd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(4000)")] ref string o_ErrorMessage)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_DBName, i_SQLCmd, o_ErrorMessage);
			o_ErrorMessage = ((string)(result.GetParameterValue(2)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// The database name comes back through position 1.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USP_KC_Admin_GetBinDBNameByBinderGuid")]
		public int USP_KC_Admin_GetBinDBNameByBinderGuid([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uKCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(100)")] ref string o_sDatabaseName)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uKCBinderGuid, o_sDatabaseName);
			o_sDatabaseName = ((string)(result.GetParameterValue(1)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// The output comes first in this signature, so it is read from position 0 while the module
		/// name follows it.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USP_KC_Admin_ReadRegDBPath")]
		public int USP_KC_Admin_ReadRegDBPath([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(128)")] ref string o_sDatabaseFilePath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(128)")] string i_sModuleName)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), o_sDatabaseFilePath, i_sModuleName);
			o_sDatabaseFilePath = ((string)(result.GetParameterValue(0)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// The output is the third parameter, at position 2, and is declared as VarChar(1000).
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USP_KC_Admin_ReadRegPath")]
		public int USP_KC_Admin_ReadRegPath([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(4000)")] string i_KeyName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(1000)")] string i_ValueName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(1000)")] ref string o_ValueData)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_KeyName, i_ValueName, o_ValueData);
			o_ValueData = ((string)(result.GetParameterValue(2)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// One input, no outputs; only the return code comes back.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USP_KC_Admin_SetDefaultBinDBOptions")]
		public int USP_KC_Admin_SetDefaultBinDBOptions([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(255)")] string i_Database)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_Database);
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Passes one nullable int and returns the code; the wrapper adds no handling of its own.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USP_KC_Rethrow")]
		public int USP_KC_Rethrow([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> i_iProcedureID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_iProcedureID);
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Has the same parameter names and types as USPU_KC_Admin_RegRead32 but maps to a
		/// different procedure.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USPC_KC_Admin_WindowsRegistry_RegRead32")]
		public int USPC_KC_Admin_WindowsRegistry_RegRead32([global::System.Data.Linq.Mapping.ParameterAttribute(Name="RootKey", DbType="NVarChar(4000)")] string rootKey, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Key", DbType="NVarChar(4000)")] string key, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="ValueName", DbType="NVarChar(4000)")] string valueName)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), rootKey, key, valueName);
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Runs the procedure directly, so entities already loaded in this context, such as
		/// AdminBinder rows, are not refreshed by the call.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USP_KC_Admin_BinDeleteBinder")]
		public int USP_KC_Admin_BinDeleteBinder([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_KCBinderGuid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_KCBinderGuid);
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Returns the rows as an ISingleResult, which can be enumerated only once; copy it to a
		/// list to read it twice.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USP_KC_Admin_GetDatabaseVersion")]
		public ISingleResult<USP_KC_Admin_GetDatabaseVersionResult> USP_KC_Admin_GetDatabaseVersion()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((ISingleResult<USP_KC_Admin_GetDatabaseVersionResult>)(result.ReturnValue));
		}
	}
#pragma warning restore 1591
}
