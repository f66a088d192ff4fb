/*
 * Reads and writes group classifications for the single trial balance given at construction:
 * account classes, ratio classes, groupings and the accounts mapped to a grouping. Every query is
 * built as SQL text with the trial balance id and arguments written into it, run through the
 * injected IAccessDataLayer, and the returned rows are mapped to models. The three grouping reads
 * select the shared GroupingProjection column list and hand the resulting DataSet to
 * GetGroupModelList. Single-field updates each call USP_TB_Bin_GroupingUpd with one value and its
 * change flag, formatting that value through the private quoting helpers. The trial balance id and
 * the data layer are the only shared state, both fixed by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.GroupClassifications
{
    public class GroupClassificationsDal : IGroupClassificationsDal
    {
        /// <summary>
        /// Column list shared by the grouping SELECTs; every name here must match a column read by
        /// name in GetGroupModelList, so a column added to one needs adding to the other.
        /// </summary>
        private const string GroupingProjection = @"
[TrialBalanceIntID]
,[GroupingIntID]
,[GroupingListIntID]
,[FirstLevelIndex]
,[SecondLevelIndex]
,[Name]
,[GroupingIndex]
,[GroupingLevel]
,[Sequence]
,[AccountClassIntID]
,[RatioClassIntID]
,[FlipTypeIntID]
,[FlipToGroupingIntID]
,[DoNotModifyFlag]
,[MappingTypeIntID]
,[CompanyOrFundCode]
,[FinancialStatementItemFlg]
,[DisplayAsLineItemInFinancialStatementFlg]
,[SendDataToTaxFlg]
,[TaxCodeIsOverrideFlg]
,[TaxCodeSupportDetailsFlg]
,[PropertyNum]
,[PageNumInTaxReturn]
,[LineNumInTaxReturn]
,[VendorTypeIntID]
,[TaxSuffix]
,[WorkpaperReferenceLink]
,[DisabledFlg]
,[TaxGroup]
,[OptionCode]
,[LastUpdatedDtTm]
";

        private readonly IAccessDataLayer _dal;
        /// <summary>
        /// Written into the WHERE clause or procedure call of most queries, restricting them to
        /// this trial balance; DAL_GetAccIdFromGroupID filters by grouping id only.
        /// </summary>
        private readonly int _trialBalanceIntId;

        public GroupClassificationsDal(int trialBalanceIntId, IAccessDataLayer dal)
        {
            _trialBalanceIntId = trialBalanceIntId;
            _dal = dal;
        }
        /// <summary>
        /// When the trial balance is read-only nothing is sent; otherwise the resequence procedure
        /// runs for this trial balance through the stored procedure call rather than the DataSet
        /// call used elsewhere.
        /// </summary>
        public void SetAccountClassesSequence(bool isTrialBalanceReadOnly)
        {
            if (!isTrialBalanceReadOnly)
            {
                var sql = $@"
exec USP_TB_Bin_AccountClassResequence @i_iTrialBalanceIntID = {_trialBalanceIntId}";
                _dal.ExecuteStoredProcedureADODB(sql);
            }
        }

        /// <summary>
        /// Returns this trial balance's account classes ordered by Sequence, then by Abbreviation
        /// as a tie-break.
        /// </summary>
        public List<IdAbbreviationDescriptionSequence> DAL_GetAccountClass()
        {
            string sql;
            DataRowCollection rows;
            List<IdAbbreviationDescriptionSequence> accountClasses;
            sql = $@"
SELECT        
    AccountClassIntID AS UID,    
    Abbreviation AS Abbrev,    
    Description AS Name,
    Sequence  
From    
    AccountClass with (NOLOCK)
WHERE   
    TrialBalanceIntID ={_trialBalanceIntId}  
ORDER BY      
    Sequence,    
    Abbreviation";

            rows = _dal.GetConnDataSetCI(sql).Tables[0].Rows;

            accountClasses = (from DataRow r in rows
                              select new IdAbbreviationDescriptionSequence()
                              {
                                  // Columns are read by position, so the SELECT order UID, Abbrev,
                                  // Name, Sequence must be kept; abbreviation and description are
                                  // trimmed, and a NULL Sequence becomes 0, so a row with Sequence
                                  // NULL sorts first in the query yet carries 0 here.
                                  Id = r.Field<int>(0),
                                  Abbreviation = r.Field<string>(1).Trim(),
                                  Description = r.Field<string>(2).Trim(),
                                  Sequence = r.Field<Int16?>(3).GetValueOrDefault()
                              }).ToList();

            return accountClasses;
        }

        /// <summary>
        /// A uid of 0 selects every ratio class in the trial balance; any other value limits the
        /// result to ratio classes whose AccountClassIntID equals uid. Both branches sort by
        /// Abbreviation, then Description.
        /// </summary>
        public List<IdAbbreviationDescriptionSequence> DAL_GetRatioClassInAccClass(int uid)
        {
            string sql;
            DataRowCollection rows;
            List<IdAbbreviationDescriptionSequence> ratioClasses;

            if (uid == 0)
            {
                sql = $@"
SELECT        
    RatioClassIntID AS UID,    
    Abbreviation AS Abbrev,    
    Description AS Name  
FROM            
    RatioClass  with (NOLOCK)
WHERE         
    TrialBalanceIntID = {_trialBalanceIntId}  
ORDER BY    
    Abbreviation,    
    Description";
            }
            else
            {
                sql = $@"
SELECT        
    RatioClassIntID AS UID,    
    Abbreviation AS Abbrev,    
    Description AS Name  
FROM            
    RatioClass  with (NOLOCK)
WHERE         
    TrialBalanceIntID = {_trialBalanceIntId} AND    
    AccountClassIntID = {uid} 
ORDER BY    
    Abbreviation,    
    Description";
            }

            rows = _dal.GetConnDataSetCI(sql).Tables[0].Rows;

            ratioClasses = (from DataRow r in rows
                            select new IdAbbreviationDescriptionSequence()
                            {
                                // Unlike DAL_GetAccountClass, values are not trimmed and Sequence
                                // is not selected, so it keeps the model's default.
                                Id = r.Field<int>(0),
                                Abbreviation = r.Field<string>(1),
                                Description = r.Field<string>(2)
                            }).ToList();
            return ratioClasses;
        }

        /// <summary>
        /// Returns both levels of groupings in one list ordered by Sequence, then by the first- and
        /// second-level indexes.
        /// </summary>
        public List<GroupingDataModel> DAL_GetGroupsAndSubGroupsInGroupingList(int groupingListId)
        {
            string sql;
            List<GroupingDataModel> groupModels;

            sql = $@"
SELECT    
    {GroupingProjection} 
FROM    
    Grouping   with (NOLOCK)
WHERE    
    GroupingListIntID = {groupingListId} AND    
    TrialBalanceIntID = {_trialBalanceIntId}
ORDER BY
    Sequence,
    FirstLevelIndex,
    SecondLevelIndex    
";
            groupModels = GetGroupModelList(_dal.GetConnDataSetCI(sql));
            return groupModels;
        }

        /// <summary>
        /// Returns only groupings with GroupingLevel 1 in the list, ordered by Sequence.
        /// </summary>
        public List<GroupingDataModel> DAL_GetFirstLevelGroupsFromGroupingList(int groupingListId)
        {
            string vstrSQL;

            vstrSQL = $@"
SELECT 
    {GroupingProjection}
FROM 
    Grouping  with (NOLOCK)
WHERE 
    GroupingLevel = 1 AND 
    GroupingListIntID = {groupingListId} AND 
    TrialBalanceIntID = {_trialBalanceIntId} 
ORDER BY 
    Sequence";

            return GetGroupModelList(_dal.GetConnDataSetCI(vstrSQL));
        }

        /// <summary>
        /// Returns only groupings with GroupingLevel 2, ordered by FirstLevelIndex and then
        /// Sequence, so sub-groups of the same parent index come out together.
        /// </summary>
        public List<GroupingDataModel> DAL_GetSubGroupCollection(int groupingListId)
        {
            string sql;
            List<GroupingDataModel> groupModels;
            sql = $@"
SELECT        
    {GroupingProjection} 
FROM    
    Grouping  with (NOLOCK)
WHERE          
    TrialBalanceIntID = {_trialBalanceIntId} AND    
    GroupingListIntID = {groupingListId} AND          
    GroupingLevel = 2 
ORDER BY    
    FirstLevelIndex,   
    Sequence";
            groupModels = GetGroupModelList(_dal.GetConnDataSetCI(sql));
            return groupModels;
        }

        /// <summary>
        /// Computes the sequence for a new grouping in the list as one more than the highest stored
        /// Sequence. MAX always yields one row; it is NULL when the list has no groupings, giving
        /// 0. Example: stored sequences 3 and 7 give MAX 7 and a result of 8. A list holding one
        /// grouping at Sequence 0 gives 1.
        /// </summary>
        public int DAL_GetNextGroupingSeq(int groupingListId)
        {
            string vstrSQL;
            DataSet DataSet;

            try
            {
                vstrSQL = $@"
SELECT 
    MAX(Sequence) 
FROM 
    Grouping  with (NOLOCK)
WHERE 
    GroupingListIntID = {groupingListId} AND 
    TrialBalanceIntID = {_trialBalanceIntId}";

                DataSet = _dal.GetConnDataSetCI(vstrSQL);

                if (Convert.IsDBNull(DataSet.Tables[0].Rows[0][0]))
                {
                    return 0;
                }
                else
                {
                    // The value goes through double before int, so any numeric type MAX returns is
                    // accepted.
                    return Convert.ToInt32(Convert.ToDouble(DataSet.Tables[0].Rows[0][0]) + 1);
                }
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), err);
            }
            return 0;
        }

        /// <summary>
        /// Inserts a grouping through the data layer's InsertGrouping and returns its result. Only
        /// the arguments listed here vary; the other columns get the fixed defaults set below.
        /// </summary>
        public int InsertGroup(int groupingListIntId, string firstLevelIndex, string secondLevelIndex, string description, int groupingLevel, int sequence, int accClass, int ratioClass, string m3Option, int lineNumInTaxReturn, bool sendToTax)
        {
            string financialStatementItemFlag;
            string companyOrFundCode;
            string sendDataToTaxFlag;
            string lstrDisplayAsLineItemInFinancialStatementFlg;
            int propertyNum;
            int pageNumInTaxReturn;
            string taxSuffix;
            string optionCode;
            string workpaperReferenceLink;
            string lstrDisabledFlg;
            int flipTypeId;

            financialStatementItemFlag = "F";
            companyOrFundCode = "F";
            // A true sendToTax is stored as "F" and false as "T", the same mapping
            // UpdateGroupSendToTax and DAL_GroupingUpd use, so all three must change together.
            sendDataToTaxFlag = (sendToTax ? "F" : "T");
            lstrDisplayAsLineItemInFinancialStatementFlg = "F";
            propertyNum = 0;
            pageNumInTaxReturn = 0;
            taxSuffix = "";
            // A null option code is sent as an empty string rather than as null.
            optionCode = m3Option ?? "";
            workpaperReferenceLink = "";
            lstrDisabledFlg = "F";
            flipTypeId = 0;

            // A null, empty or whitespace-only second-level index is replaced by the
            // four-character text NULL before it is passed on.
            if(string.IsNullOrWhiteSpace(secondLevelIndex))
            {
                secondLevelIndex = "NULL";
            }

            // The argument order here is positional and differs from this method's own parameter
            // order (for example ratioClass comes before accClass), so it must follow
            // InsertGrouping's signature.
            return _dal.InsertGrouping(
                _trialBalanceIntId,
                firstLevelIndex,
                secondLevelIndex,
                description,
                groupingLevel,
                groupingListIntId,
                sequence,
                companyOrFundCode,
                ratioClass,
                accClass,
                financialStatementItemFlag,
                lstrDisplayAsLineItemInFinancialStatementFlg,
                flipTypeId,
                sendDataToTaxFlag,
                lstrDisabledFlg,
                propertyNum,
                pageNumInTaxReturn,
                lineNumInTaxReturn,
                taxSuffix,
                optionCode,
                workpaperReferenceLink);
        }

        /// <summary>
        /// Each single-field update below passes one value together with its matching change flag
        /// set to 'T'. The string helper turns null into the bare word NULL and quotes anything
        /// else.
        /// </summary>
        public void UpdateGroupFirstLevelIndex(int groupingId, string firstlevelIndex)
        {
            firstlevelIndex = GetStringParameterValueRepresentation(firstlevelIndex);

            var sql = $@"
EXEC USP_TB_Bin_GroupingUpd @i_iTrialBalanceIntID = {_trialBalanceIntId}, 
                            @i_iGroupingIntID = {groupingId}, 
                            @i_sFirstLevelIndex = {firstlevelIndex}, 
                            @i_cFirstLevelIndex_ChgFlg = 'T'";
            _dal.GetConnDataSetCI(sql);
        }

        public void UpdateGroupSecondLevelIndex(int groupingId, string secondLevelIndex)
        {
            secondLevelIndex = GetStringParameterValueRepresentation(secondLevelIndex);
            var sql = $@"
EXEC USP_TB_Bin_GroupingUpd @i_iTrialBalanceIntID = {_trialBalanceIntId}, 
                            @i_iGroupingIntID = {groupingId}, 
                            @i_sSecondLevelIndex = {secondLevelIndex}, 
                            @i_cSecondLevelIndex_ChgFlg = 'T'";
            _dal.GetConnDataSetCI(sql);
        }

        /// <summary>
        /// Quotes inside the name are doubled by the helper, so a name such as Cash's is sent as
        /// 'Cash''s'.
        /// </summary>
        public void UpdateGroupName(int groupingId, string name)
        {
            name = GetStringParameterValueRepresentation(name);
            var sql = $@"
EXEC USP_TB_Bin_GroupingUpd @i_iTrialBalanceIntID = {_trialBalanceIntId}, 
                            @i_iGroupingIntID = {groupingId}, 
                            @i_sName = {name}, 
                            @i_cName_ChgFlg = 'T'";
            _dal.GetConnDataSetCI(sql);
        }

        /// <summary>
        /// The nullable id is formatted by the string helper, so a value such as 5 is sent quoted
        /// as '5' and null as NULL.
        /// </summary>
        public void UpdateGroupAccountClass(int groupingId, int? accountClassId)
        {
            var accountClassIdRepr = GetStringParameterValueRepresentation(accountClassId);
            var sql = $@"
EXEC USP_TB_Bin_GroupingUpd @i_iTrialBalanceIntID = {_trialBalanceIntId}, 
                            @i_iGroupingIntID = {groupingId}, 
                            @i_iAccountClassIntID = {accountClassIdRepr}, 
                            @i_cAccountClassIntID_ChgFlg = 'T'";
            _dal.GetConnDataSetCI(sql);
        }

        /// <summary>
        /// The numeric helper sends the id unquoted, and null as NULL; 0 is sent as 0, unlike
        /// DAL_GroupingUpd, which turns 0 into NULL.
        /// </summary>
        public void UpdateGroupRatioClass(int groupingId, int? ratioClass)
        {
            var ratioClassIdRepr = GetNumericParameterValueRepresentation(ratioClass);
            var sql = $@"
EXEC USP_TB_Bin_GroupingUpd @i_iTrialBalanceIntID = {_trialBalanceIntId}, 
                            @i_iGroupingIntID = {groupingId}, 
                            @i_iRatioClassIntID = {ratioClassIdRepr}, 
                            @i_cRatioClassIntID_ChgFlg = 'T'";
            _dal.GetConnDataSetCI(sql);
        }

        public void UpdateGroupSequence(int groupingId, int? sequence)
        {
            var sequenceRepr = GetNumericParameterValueRepresentation(sequence);
            var sql = $@"
EXEC USP_TB_Bin_GroupingUpd @i_iTrialBalanceIntID = {_trialBalanceIntId}, 
                            @i_iGroupingIntID = {groupingId}, 
                            @i_iSequence = {sequenceRepr}, 
                            @i_cSequence_ChgFlg = 'T'";
            _dal.GetConnDataSetCI(sql);
        }

        /// <summary>
        /// Uses the same true-to-"F" mapping as InsertGroup; the flag letter is written into the
        /// call as it stands, without the helper.
        /// </summary>
        public void UpdateGroupSendToTax(int groupingId, bool sendToTax)
        {
            string sendDataToTaxFlag = (sendToTax ? "F" : "T");

            var sql = $@"
EXEC USP_TB_Bin_GroupingUpd @i_iTrialBalanceIntID = {_trialBalanceIntId}, 
                            @i_iGroupingIntID = {groupingId}, 
                            @i_cSendDataToTaxFlg = {sendDataToTaxFlag}, 
                            @i_cSendDataToTaxFlg_ChgFlg = 'T'";
            _dal.GetConnDataSetCI(sql);
        }

        /// <summary>
        /// The "''" replacement sends a null option code as an empty string, not as NULL.
        /// </summary>
        public void UpdateGroupM3Option(int groupingId, string m3OptionCode)
        {
            var m3OptionCodeRepr = GetStringParameterValueRepresentation(m3OptionCode, "''");

            var sql = $@"
EXEC USP_TB_Bin_GroupingUpd @i_iTrialBalanceIntID = {_trialBalanceIntId}, 
                            @i_iGroupingIntID = {groupingId}, 
                            @i_sOptionCode = {m3OptionCodeRepr}, 
                            @i_cOptionCode_ChgFlg = 'T'";
            _dal.GetConnDataSetCI(sql);
        }

        /// <summary>
        /// The int is boxed and formatted without quotes, so it is never NULL here.
        /// </summary>
        public void UpdateGroupingLevel(int groupingId, int level)
        {
            var levelRepr = GetNumericParameterValueRepresentation(level);

            var sql = $@"
EXEC USP_TB_Bin_GroupingUpd @i_iTrialBalanceIntID = {_trialBalanceIntId}, 
                            @i_iGroupingIntID = {groupingId}, 
                            @i_iGroupingLevel = {levelRepr},                             
                            @i_cGroupingLevel_ChgFlg = 'T'";
            _dal.GetConnDataSetCI(sql);
        }

        /// <summary>
        /// Runs the grouping delete procedure for this trial balance and grouping; the returned
        /// DataSet is ignored.
        /// </summary>
        public void DeleteGroup(int groupId)
        {
            var sql = $@"
exec USP_TB_Bin_GroupingDel 
    @i_iTrialBalanceIntID = {_trialBalanceIntId},
    @i_iGroupingIntID = {groupId}";

            _dal.GetConnDataSetCI(sql);
        }

        /// <summary>
        /// Returns the ids of accounts mapped to the grouping. An unmapped grouping gives an empty
        /// list.
        /// </summary>
        public List<int> DAL_GetAccIdFromGroupID(int groupId)
        {
            string sql;
            DataSet ds;

            sql = $@"
SELECT 
    AccountIntID AS AccountID 
FROM 
    MapAccountGrouping  with (NOLOCK) 
WHERE 
    GroupingIntID = {groupId}";

            ds = _dal.GetConnDataSetCI(sql);

            // Field<int> needs the column to be a non-null int; the list keeps the row order the
            // database returns.
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r.Field<int>(0)).ToList();
        }

        /// <summary>
        /// Updates every editable field of a grouping in one procedure call, setting each change
        /// flag to 'T'.
        /// </summary>
        public void DAL_GroupingUpd(int groupingId, string currentFirstLevelIndex, string description,
            int? ratioClassId, int? accountClassId, bool sendToTax, int lineNumberInTaxReturn, string m3OptionCode,
            int sequence)
        {
            // A null or 0 ratio or account class id becomes NULL. Text values have single quotes
            // doubled and are always quoted, so a null description, index or option code is sent
            // as an empty string. Example: ratioClassId 0 gives @i_iRatioClassIntID = NULL, and 12
            // gives 12.
            var sql = $@"
EXEC USP_TB_Bin_GroupingUpd 
    @i_iTrialBalanceIntID = {_trialBalanceIntId}, 
    @i_iGroupingIntID = {groupingId}, 
    @i_sName = '{description?.Replace("'", "''")}', 
    @i_cName_ChgFlg = 'T', 
    @i_iRatioClassIntID = {(ratioClassId == null || ratioClassId == 0 ? "NULL" : ratioClassId.ToString())}, 
    @i_cRatioClassIntID_ChgFlg = 'T', 
    @i_iAccountClassIntID = {(accountClassId == null || accountClassId == 0 ? "NULL" : accountClassId.ToString())}, 
    @i_cAccountClassIntID_ChgFlg = 'T',
    @i_sFirstLevelIndex = '{currentFirstLevelIndex?.Replace("'", "''")}',
    @i_cFirstLevelIndex_ChgFlg = 'T' ,
    @i_cSendDataToTaxFlg = '{(sendToTax ? "F" : "T")}',
    @i_cSendDataToTaxFlg_ChgFlg = 'T' ,
    @i_iLineNumInTaxReturn = {lineNumberInTaxReturn} ,
    @i_cLineNumInTaxReturn_ChgFlg = 'T' ,
    @i_sOptionCode = '{m3OptionCode?.Replace("'", "''")}' ,
    @i_cOptionCode_ChgFlg = 'T' ,
    @i_iSequence = {sequence} , 
    @i_cSequence_ChgFlg = 'T'";

            _dal.GetConnDataSetCI(sql);
        }

        /// <summary>
        /// Overload used by most updates: a null value is written as the bare word NULL.
        /// </summary>
        private string GetStringParameterValueRepresentation(object parameterValue)
        {
            return GetStringParameterValueRepresentation(parameterValue, "NULL");
        }

        /// <summary>
        /// Returns nullReplacement for null; otherwise wraps the value's text in single quotes
        /// after doubling any quote inside it, so the result can sit in the SQL text as a string
        /// literal.
        /// </summary>
        private string GetStringParameterValueRepresentation(object parameterValue, string nullReplacement)
        {
            var parameterValueRepresentation = nullReplacement;
            if (parameterValue == null)
            {
                return parameterValueRepresentation;
            }

            parameterValueRepresentation = $"'{parameterValue.ToString()?.Replace("'", "''")}'";
            return parameterValueRepresentation;
        }

        /// <summary>
        /// Writes a null value as NULL, and anything else as its ToString text without quotes or
        /// escaping.
        /// </summary>
        private string GetNumericParameterValueRepresentation(object parameterValue)
        {
            var parameterValueRepresentation = "NULL";
            if (parameterValue == null)
            {
                return parameterValueRepresentation;
            }

            parameterValueRepresentation = parameterValue.ToString();
            return parameterValueRepresentation;
        }

        /// <summary>
        /// Maps each row of the first table to a GroupingDataModel by column name, so the columns
        /// must be present under the names in GroupingProjection. Field&lt;T&gt; requires the exact
        /// stored type, such as long for TrialBalanceIntID and Int16 for GroupingLevel, and
        /// non-nullable targets throw on a NULL column; nullable columns such as AccountClassIntID
        /// map to null.
        /// </summary>
        public static List<GroupingDataModel> GetGroupModelList(DataSet ds)
        {
            List<GroupingDataModel> list = (from DataRow r in ds.Tables[0].Rows
                                            select new GroupingDataModel()
                                            {
                                                TrialBalanceId = r.Field<long>("TrialBalanceIntID"),
                                                Id = r.Field<int>("GroupingIntID"),
                                                GroupingListId = r.Field<int>("GroupingListIntID"),
                                                FirstLevelIndex = r.Field<string>("FirstLevelIndex"),
                                                SecondLevelIndex = r.Field<string>("SecondLevelIndex"),
                                                Name = r.Field<string>("Name"),
                                                GroupingIndex = r.Field<string>("GroupingIndex"),
                                                GroupingLevel = r.Field<Int16>("GroupingLevel"),
                                                Sequence = r.Field<int>("Sequence"),
                                                AccountClassId = r.Field<int?>("AccountClassIntID"),
                                                RatioClassId = r.Field<int?>("RatioClassIntID"),
                                                FlipTypeId = r.Field<Int16?>("FlipTypeIntID"),
                                                FlipToGroupingId = r.Field<int?>("FlipToGroupingIntID"),
                                                DoNotModifyFlag = r.Field<string>("DoNotModifyFlag"),
                                                MappingTypeId = r.Field<Int16>("MappingTypeIntID"),
                                                CompanyOrFundCode = r.Field<string>("CompanyOrFundCode"),
                                                FinancialStatementItemFlag = r.Field<string>("FinancialStatementItemFlg"),
                                                DisplayAsLineItemInFinancialStatementFlag = r.Field<string>("DisplayAsLineItemInFinancialStatementFlg"),
                                                SendDataToTaxFlag = r.Field<string>("SendDataToTaxFlg"),
                                                TaxCodeIsOverrideFlag = r.Field<string>("TaxCodeIsOverrideFlg"),
                                                TaxCodeSupportDetailsFlag = r.Field<string>("TaxCodeSupportDetailsFlg"),
                                                PropertyNum = r.Field<int>("PropertyNum"),
                                                PageNumInTaxReturn = r.Field<int>("PageNumInTaxReturn"),
                                                LineNumInTaxReturn = r.Field<int>("LineNumInTaxReturn"),
                                                VendorTypeId = r.Field<Int16?>("VendorTypeIntID"),
                                                TaxSuffix = r.Field<string>("TaxSuffix"),
                                                WorkpaperReferenceLink = r.Field<string>("WorkpaperReferenceLink"),
                                                DisabledFlag = r.Field<string>("DisabledFlg"),
                                                TaxGroup = r.Field<string>("TaxGroup"),
                                                OptionCode = r.Field<string>("OptionCode"),
                                                LastUpdated = r.Field<DateTime>("LastUpdatedDtTm")
                                            }).ToList();
            return list;
        }
    }
}
