/*
 * Gives a LINQ to SQL DataContext over the KC_LocalBin database, where five Table properties
 * expose mapped entity types for LINQ queries and each remaining method wraps one stored
 * procedure. Every wrapper passes its own MethodInfo to ExecuteMethodCall, which reads the
 * FunctionAttribute and ParameterAttribute metadata to build the command, binds the arguments by
 * position and returns an IExecuteResult. Wrappers then cast ReturnValue to int for the
 * procedure's return code or to ISingleResult<T> for a row set, and copy ref parameters back
 * through GetParameterValue. All instances share one static AttributeMappingSource unless a
 * constructor is given another.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml.Linq;
using Galdalin.KnowledgeCoach.DAL.Properties;

namespace Galdalin.KnowledgeCoach.DAL
{
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="KC_LocalBin")]
	public class Galdalin_KnowlegeCoach_KCBinADODataContext : System.Data.Linq.DataContext
	{
		/// <summary>
		/// Static, so every context built without a mapping argument reuses one
		/// AttributeMappingSource. That source builds the attribute-derived model once and caches
		/// it, instead of reflecting over these attributes for each new context.
		/// </summary>
		private static global::System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		/// <summary>
		/// The parameterless form takes its connection string from the settings entry
		/// KC_LocalBinConnectionString, so changing that setting redirects every context created
		/// this way.
		/// </summary>
		public Galdalin_KnowlegeCoach_KCBinADODataContext() :
				base(global::Galdalin.KnowledgeCoach.DAL.Properties.Settings.Default.KC_LocalBinConnectionString, mappingSource)
		{
		}

		/// <summary>
		/// The string is handed to DataContext unchanged together with the shared mapping source,
		/// so it must be something DataContext accepts as a connection.
		/// </summary>
		public Galdalin_KnowlegeCoach_KCBinADODataContext(string connection) :
				base(connection, mappingSource)
		{
		}

		/// <summary>
		/// Builds the context on a connection object the caller already created, still with the
		/// shared attribute mapping.
		/// </summary>
		public Galdalin_KnowlegeCoach_KCBinADODataContext(IDbConnection connection) :
				base(connection, mappingSource)
		{
		}

		/// <summary>
		/// The mappingSource parameter shadows the static field, so this overload and the next use
		/// the caller's mapping, such as an XmlMappingSource, instead of the shared attribute
		/// mapping.
		/// </summary>
		public Galdalin_KnowlegeCoach_KCBinADODataContext(string connection, MappingSource mappingSource) :
				base(connection, mappingSource)
		{
		}

		public Galdalin_KnowlegeCoach_KCBinADODataContext(IDbConnection connection, MappingSource mappingSource) :
				base(connection, mappingSource)
		{
		}

		/// <summary>
		/// Table&lt;T&gt; is an IQueryable, so reading this property runs no SQL. A query composed
		/// on it executes only when enumerated, and inserts or deletes queued on it reach the
		/// database only at SubmitChanges.
		/// </summary>
		public global::System.Data.Linq.Table<Binder> Binders
		{
			get
			{
				return this.GetTable<Binder>();
			}
		}

		public global::System.Data.Linq.Table<WorkpaperContentType> WorkpaperContentTypes
		{
			get
			{
				return this.GetTable<WorkpaperContentType>();
			}
		}

		public global::System.Data.Linq.Table<Workpaper> Workpapers
		{
			get
			{
				return this.GetTable<Workpaper>();
			}
		}

		public global::System.Data.Linq.Table<WorkpaperContentObject> WorkpaperContentObjects
		{
			get
			{
				return this.GetTable<WorkpaperContentObject>();
			}
		}

		public global::System.Data.Linq.Table<WorkpaperContentObjectProperty> WorkpaperContentObjectProperties
		{
			get
			{
				return this.GetTable<WorkpaperContentObjectProperty>();
			}
		}

		/// <summary>
		/// The FunctionAttribute Name, schema included, is the procedure actually executed, and
		/// each ParameterAttribute Name is the SQL parameter its argument binds to. The C# method
		/// and argument names can be renamed freely, but these strings cannot. A null Guid is sent
		/// as SQL NULL, and the int returned is the procedure's RETURN value.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_BinderDel")]
		public int USP_KC_Bin_BinderDel([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_KCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_KCBinderGuid)
		{
			// GetCurrentMethod yields this wrapper's own MethodInfo, which is how
			// ExecuteMethodCall finds the attributes above. Moving this call into a shared helper
			// method would make it read the helper's metadata instead.
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_KCBinderGuid);
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Mapped to the dbo schema rather than BinderData, like the Rethrow wrapper at the end;
		/// the nullable sample level is passed as an Int or as NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USPU_KC_Bin_UpdateStatistics")]
		public int USPU_KC_Bin_UpdateStatistics([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_SampleLevel", DbType="Int")] System.Nullable<int> i_SampleLevel)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_SampleLevel);
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Arguments in the ExecuteMethodCall array are bound by position to the method's declared
		/// parameters, so they must stay in signature order: here the binder guid first, then the
		/// title version guid.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_BinderIns")]
		public int USP_KC_Bin_BinderIns([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_KCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_KCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_PrimaryTitleVersionID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_PrimaryTitleVersionID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_KCBinderGuid, i_PrimaryTitleVersionID);
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// The row set comes back as an ISingleResult, which streams from the reader and can be
		/// enumerated only once. Materialize it, for instance with ToList, before iterating it
		/// twice.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_BinderSel")]
		public ISingleResult<USP_KC_Bin_BinderSelResult> USP_KC_Bin_BinderSel([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_KCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_KCBinderGuid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_KCBinderGuid);
			return ((ISingleResult<USP_KC_Bin_BinderSelResult>)(result.ReturnValue));
		}
		
		/// <summary>
		/// The attribute Names here carry different prefixes from BinderIns, and each must match
		/// the procedure's own parameter name exactly for binding to succeed.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_BinderUpd")]
		public int USP_KC_Bin_BinderUpd([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_uKCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uKCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_iPrimaryTitleVersionID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_iPrimaryTitleVersionID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uKCBinderGuid, i_iPrimaryTitleVersionID);
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// The procedure's only parameter is the output, so it is read at index 0 by
		/// GetParameterValue. Because it is declared ref, the value passed in is also sent as
		/// input, and passing null sends NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_BinGetDBSize")]
		public int USP_KC_Bin_BinGetDBSize([global::System.Data.Linq.Mapping.ParameterAttribute(Name="o_DBSize", DbType="Int")] ref System.Nullable<int> o_DBSize)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), o_DBSize);
			// After execution the output value is copied back into the caller's ref argument; a
			// database NULL arrives as a null int?.
			o_DBSize = ((System.Nullable<int>)(result.GetParameterValue(0)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Source and target guids are both Guid?, so swapping the two arguments would compile and
		/// send each guid to the other SQL parameter without any error from this layer.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_CopyBinder")]
		public int USP_KC_Bin_CopyBinder([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_SourceKCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_SourceKCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_NewKCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_NewKCBinderGuid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_SourceKCBinderGuid, i_NewKCBinderGuid);
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Eight arguments are passed in signature order. The single-character
		/// i_IsIndependentWorkpaper is a nullable char sent as NVarChar(1), and the three strings
		/// are declared as NVarChar(256).
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_CopyWorkpaper")]
		public int USP_KC_Bin_CopyWorkpaper([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_SourceKCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_SourceKCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_SourceWorkpaperGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_SourceWorkpaperGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_TargetKCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_TargetKCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_TargetWorkpaperGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_TargetWorkpaperGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_AssociationName", DbType="NVarChar(256)")] string i_AssociationName, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_ContainerCharID", DbType="NVarChar(256)")] string i_ContainerCharID, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_ContentTypeInformation", DbType="NVarChar(256)")] string i_ContentTypeInformation, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_IsIndependentWorkpaper", DbType="NVarChar(1)")] System.Nullable<char> i_IsIndependentWorkpaper)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_SourceKCBinderGuid, i_SourceWorkpaperGuid, i_TargetKCBinderGuid, i_TargetWorkpaperGuid, i_AssociationName, i_ContainerCharID, i_ContentTypeInformation, i_IsIndependentWorkpaper);
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// A null i_SaveResultToTable is sent as NULL rather than false, so pass an explicit bool
		/// to choose either behaviour.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_DBSpaceUsage")]
		public int USP_KC_Bin_DBSpaceUsage([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_SaveResultToTable", DbType="Bit")] System.Nullable<bool> i_SaveResultToTable)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_SaveResultToTable);
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Distinct from USP_KC_Bin_BinderDel above: it takes the same single guid argument but
		/// executes a different procedure name.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_DeleteBinder")]
		public int USP_KC_Bin_DeleteBinder([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_KCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_KCBinderGuid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_KCBinderGuid);
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_DeleteWorkpaper")]
		public int USP_KC_Bin_DeleteWorkpaper([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_KCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_KCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_WorkpaperGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_WorkpaperGuid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_KCBinderGuid, i_WorkpaperGuid);
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// The text output is the third declared parameter, so it is read back with
		/// GetParameterValue(2). Positions count from zero across all declared parameters: binder
		/// guid 0, workpaper guid 1, diagnostics text 2.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_GetWorkpaperDiagnostics")]
		public int USP_KC_Bin_GetWorkpaperDiagnostics([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_KCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_KCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_WorkpaperGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_WorkpaperGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_WorkpaperDiagnosticsInfo", DbType="NVarChar(MAX)")] ref string i_WorkpaperDiagnosticsInfo)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_KCBinderGuid, i_WorkpaperGuid, i_WorkpaperDiagnosticsInfo);
			i_WorkpaperDiagnosticsInfo = ((string)(result.GetParameterValue(2)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Same layout as the diagnostics wrapper: the DateTime output is read from index 2 and is
		/// null when the procedure leaves it NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_GetWorkpaperLastUpdatedDateTime")]
		public int USP_KC_Bin_GetWorkpaperLastUpdatedDateTime([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_KCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_KCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_WorkpaperGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_WorkpaperGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="o_dLastUpdatedDtTm", DbType="DateTime")] ref System.Nullable<System.DateTime> o_dLastUpdatedDtTm)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_KCBinderGuid, i_WorkpaperGuid, o_dLastUpdatedDtTm);
			o_dLastUpdatedDtTm = ((System.Nullable<System.DateTime>)(result.GetParameterValue(2)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Mirrors the diagnostics wrapper with a different NVarChar(MAX) text, read back from
		/// index 2. Any value passed in through the ref argument is sent to the procedure as well.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_GetWorkpaperOtherInfo")]
		public int USP_KC_Bin_GetWorkpaperOtherInfo([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_KCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_KCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_WorkpaperGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_WorkpaperGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_WorkpaperOtherInfo", DbType="NVarChar(MAX)")] ref string i_WorkpaperOtherInfo)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_KCBinderGuid, i_WorkpaperGuid, i_WorkpaperOtherInfo);
			i_WorkpaperOtherInfo = ((string)(result.GetParameterValue(2)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// The answer comes back as a result set of USP_KC_Bin_IsWorkpaperExistsResult rows, not as
		/// an output parameter or a return code, so callers read it by enumerating the
		/// ISingleResult.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_IsWorkpaperExists")]
		public ISingleResult<USP_KC_Bin_IsWorkpaperExistsResult> USP_KC_Bin_IsWorkpaperExists([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_KCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_KCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_WorkpaperGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_WorkpaperGuid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_KCBinderGuid, i_WorkpaperGuid);
			return ((ISingleResult<USP_KC_Bin_IsWorkpaperExistsResult>)(result.ReturnValue));
		}
		
		/// <summary>
		/// The Xml output parameter maps to XElement, and it sits at index 1 because only the
		/// binder guid precedes it.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_RetrieveBinderData")]
		public int USP_KC_Bin_RetrieveBinderData([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_iKCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_iKCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="o_xBinderInfo", DbType="Xml")] ref XElement o_xBinderInfo)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_iKCBinderGuid, o_xBinderInfo);
			o_xBinderInfo = ((XElement)(result.GetParameterValue(1)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Same XML output as RetrieveBinderData, but the extra workpaper guid shifts the output to
		/// index 2.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_RetrieveWorkpaperData")]
		public int USP_KC_Bin_RetrieveWorkpaperData([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_iKCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_iKCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_uWorkpaperGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uWorkpaperGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="o_xBinderInfo", DbType="Xml")] ref XElement o_xBinderInfo)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_iKCBinderGuid, i_uWorkpaperGuid, o_xBinderInfo);
			o_xBinderInfo = ((XElement)(result.GetParameterValue(2)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// The whole binder payload goes in as one XElement bound to an Xml parameter; passing null
		/// sends NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_SaveBinderData")]
		public int USP_KC_Bin_SaveBinderData([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_xBinderData", DbType="Xml")] XElement i_xBinderData)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_xBinderData);
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// The duplicate count arrives in the output parameter at index 1, separate from the int
		/// return code, and the caller gets both.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_SelectDuplicatedWorkpapers")]
		public int USP_KC_Bin_SelectDuplicatedWorkpapers([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_iKCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_iKCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="o_iDuplicatesCount", DbType="Int")] ref System.Nullable<int> o_iDuplicatesCount)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_iKCBinderGuid, o_iDuplicatesCount);
			o_iDuplicatesCount = ((System.Nullable<int>)(result.GetParameterValue(1)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// The container id is NVarChar(256), the same declared size CopyWorkpaper uses for
		/// i_ContainerCharID.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_UpdateContainerCharID")]
		public int USP_KC_Bin_UpdateContainerCharID([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_uKCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uKCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_uWorkpaperGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uWorkpaperGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_sContainerCharID", DbType="NVarChar(256)")] string i_sContainerCharID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uKCBinderGuid, i_uWorkpaperGuid, i_sContainerCharID);
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_WorkpaperSelByKCBinderGuid")]
		public ISingleResult<USP_KC_Bin_WorkpaperSelByKCBinderGuidResult> USP_KC_Bin_WorkpaperSelByKCBinderGuid([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_KCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_KCBinderGuid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_KCBinderGuid);
			return ((ISingleResult<USP_KC_Bin_WorkpaperSelByKCBinderGuidResult>)(result.ReturnValue));
		}
		
		/// <summary>
		/// Each selection wrapper has its own result row type, so the columns of each procedure are
		/// mapped separately.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_WorkpaperSelByKCWorkpaperGuid")]
		public ISingleResult<USP_KC_Bin_WorkpaperSelByKCWorkpaperGuidResult> USP_KC_Bin_WorkpaperSelByKCWorkpaperGuid([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_KCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_KCBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_WorkpaperGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_WorkpaperGuid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_KCBinderGuid, i_WorkpaperGuid);
			return ((ISingleResult<USP_KC_Bin_WorkpaperSelByKCWorkpaperGuidResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_WorkpaperSelTitle")]
		public ISingleResult<USP_KC_Bin_WorkpaperSelTitleResult> USP_KC_Bin_WorkpaperSelTitle([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_KCBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_KCBinderGuid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_KCBinderGuid);
			return ((ISingleResult<USP_KC_Bin_WorkpaperSelTitleResult>)(result.ReturnValue));
		}
		
		/// <summary>
		/// This wrapper takes twenty-seven arguments. After the binder and workpaper guids, each of
		/// the next twelve values is followed by its own Char(1) *_ChgFlg parameter, and the final
		/// i_cWorkpaperHasCERights has no flag.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="BinderData.USP_KC_Bin_WorkpaperUpd")]
		public int USP_KC_Bin_WorkpaperUpd([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_uBinderGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uBinderGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_uWorkpaperGuid", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uWorkpaperGuid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_iTitleVersionID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_iTitleVersionID, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_cTitleVersionID_ChgFlg", DbType="Char(1)")] System.Nullable<char> i_cTitleVersionID_ChgFlg, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_iAssociationTypeID", DbType="SmallInt")] System.Nullable<short> i_iAssociationTypeID, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_cAssociationTypeID_ChgFlg", DbType="Char(1)")] System.Nullable<char> i_cAssociationTypeID_ChgFlg, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_sAssociationName", DbType="VarChar(4000)")] string i_sAssociationName, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_cAssociationName_ChgFlg", DbType="Char(1)")] System.Nullable<char> i_cAssociationName_ChgFlg, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_iWorkpaperDefinitionID", DbType="VarChar(256)")] string i_iWorkpaperDefinitionID, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_cWorkpaperDefinitionID_ChgFlg", DbType="Char(1)")] System.Nullable<char> i_cWorkpaperDefinitionID_ChgFlg, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_cNotificationDataChangeFlg", DbType="Char(1)")] System.Nullable<char> i_cNotificationDataChangeFlg, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_cNotificationDataChangeFlg_ChgFlg", DbType="Char(1)")] System.Nullable<char> i_cNotificationDataChangeFlg_ChgFlg, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_cWorkpaperState", DbType="Char(1)")] System.Nullable<char> i_cWorkpaperState, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_cWorkpaperState_ChgFlg", DbType="Char(1)")] System.Nullable<char> i_cWorkpaperState_ChgFlg, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_iRollForwardSettings", DbType="Int")] System.Nullable<int> i_iRollForwardSettings, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_cRollForwardSettings_ChgFlg", DbType="Char(1)")] System.Nullable<char> i_cRollForwardSettings_ChgFlg, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_iCopyPasteSettings", DbType="Int")] System.Nullable<int> i_iCopyPasteSettings, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_cCopyPasteSettings_ChgFlg", DbType="Char(1)")] System.Nullable<char> i_cCopyPasteSettings_ChgFlg, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_iUpdateWorkpaperSettings", DbType="Int")] System.Nullable<int> i_iUpdateWorkpaperSettings, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_cUpdateWorkpaperSettings_ChgFlg", DbType="Char(1)")] System.Nullable<char> i_cUpdateWorkpaperSettings_ChgFlg, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_sWorkpaperReferencesInfo", DbType="NVarChar(MAX)")] string i_sWorkpaperReferencesInfo, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_cWorkpaperReferencesInfo_ChgFlg", DbType="Char(1)")] System.Nullable<char> i_cWorkpaperReferencesInfo_ChgFlg, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_sWorkpaperDiagnosticsInfo", DbType="NVarChar(MAX)")] string i_sWorkpaperDiagnosticsInfo, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_cWorkpaperDiagnosticsInfo_ChgFlg", DbType="Char(1)")] System.Nullable<char> i_cWorkpaperDiagnosticsInfo_ChgFlg, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_sWorkpaperOtherInfo", DbType="NVarChar(MAX)")] string i_sWorkpaperOtherInfo, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_cWorkpaperOtherInfo_ChgFlg", DbType="Char(1)")] System.Nullable<char> i_cWorkpaperOtherInfo_ChgFlg, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_cWorkpaperHasCERights", DbType="Char(1)")] System.Nullable<char> i_cWorkpaperHasCERights)
		{
			// The array order must match the declared order above exactly, because
			// ExecuteMethodCall binds by position. A swapped value and flag pair would compile
			// without error when both are char?.
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uBinderGuid, i_uWorkpaperGuid, i_iTitleVersionID, i_cTitleVersionID_ChgFlg, i_iAssociationTypeID, i_cAssociationTypeID_ChgFlg, i_sAssociationName, i_cAssociationName_ChgFlg, i_iWorkpaperDefinitionID, i_cWorkpaperDefinitionID_ChgFlg, i_cNotificationDataChangeFlg, i_cNotificationDataChangeFlg_ChgFlg, i_cWorkpaperState, i_cWorkpaperState_ChgFlg, i_iRollForwardSettings, i_cRollForwardSettings_ChgFlg, i_iCopyPasteSettings, i_cCopyPasteSettings_ChgFlg, i_iUpdateWorkpaperSettings, i_cUpdateWorkpaperSettings_ChgFlg, i_sWorkpaperReferencesInfo, i_cWorkpaperReferencesInfo_ChgFlg, i_sWorkpaperDiagnosticsInfo, i_cWorkpaperDiagnosticsInfo_ChgFlg, i_sWorkpaperOtherInfo, i_cWorkpaperOtherInfo_ChgFlg, i_cWorkpaperHasCERights);
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Another dbo-schema procedure, taking a nullable procedure id; like the others, it
		/// returns the RETURN value as an int.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.USP_KC_Bin_Rethrow")]
		public int USP_KC_Bin_Rethrow([global::System.Data.Linq.Mapping.ParameterAttribute(Name="i_iProcedureID", DbType="Int")] System.Nullable<int> i_iProcedureID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_iProcedureID);
			return ((int)(result.ReturnValue));
		}
	}
}
