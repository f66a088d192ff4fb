using System;
using System.Data;
using System.Reflection;
using System.IO;

using Galdalin.TrialBalance.BL.ImportExternal.Common;
using Galdalin.TrialBalance.BL.ImportExternal.Common.Data;

namespace Galdalin.TrialBalance.BL.ImportExternal.Csa.Data {
	/// <summary>
	/// This class provide the helper for handling CSA field names.
	/// </summary>
	internal class CsaDbFieldHelper {		
		/// <summary>
		/// CSA XML Field Mapping Resource Name.
		/// </summary>
		private const string CsaFieldMappingsXmlResourceName = "Galdalin.TrialBalance.BL.ImportExternal.Csa.Data.CsaFieldMappings.xml";

		/// <summary>
		/// Keeps reference to CSA field information.
		/// </summary>
		internal static CsaFieldMappings CsaFieldMap;

		/// <summary>
		/// Static constructor to fill type information in <see cref="CsaFieldMap"/>.
		/// </summary>
		static CsaDbFieldHelper(){
			// Any failure here makes the type unusable for the rest of the process, since a static
			// constructor does not run again.
			try{
				
				CsaFieldMap = new CsaFieldMappings();
				// The resource name must match the embedded file's namespace and file name; if it
				// does not, the stream is null and reading it fails.
				Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(CsaFieldMappingsXmlResourceName);
				CsaFieldMap.ReadXml(xmlStream, XmlReadMode.Auto);
				xmlStream.Close();				
			
			}catch(Exception){

				throw;
			}			
            
		}

		#region Methods for getting Document Type.
		/// <summary>
		/// Gets the document type for specified transaction journal.
		/// </summary>
		/// <param name="transactionJournal">Transaction journal.</param>
		/// <returns>Document Type.</returns>
		internal static CsaDocumentType GetDocumentType(string transactionJournal){
			
			try{			  
				CsaDocumentType documentType = CsaDocumentType.Other;

				// Comparison is case-sensitive under the current culture, so a journal name must
				// match exactly or it falls through to Other.
				if(string.Compare(transactionJournal, "Accounts Payable",false,GlobalizationHelper.CurrentCultureInfo) == 0){
					documentType = CsaDocumentType.Invoice;
				}else if(string.Compare(transactionJournal, "Accounts Receivable",false,GlobalizationHelper.CurrentCultureInfo) == 0){
					// This pairing mirrors GetJournalName, so mapping a journal to a type and back
					// returns the same journal.
					documentType = CsaDocumentType.PurchaseOrder;
				}else if(string.Compare(transactionJournal, "Cash Disbursements",false,GlobalizationHelper.CurrentCultureInfo) == 0){
					documentType = CsaDocumentType.Check;					
				}else if(string.Compare(transactionJournal, "Cash Receipts",false,GlobalizationHelper.CurrentCultureInfo) == 0){
					documentType = CsaDocumentType.Deposit;					
				}else if(string.Compare(transactionJournal, "Payroll Journal",false,GlobalizationHelper.CurrentCultureInfo) == 0){
					documentType = CsaDocumentType.Paycheck;					
				}
			
				// Journals not listed, including the general journal, map to Other.
				return documentType;

			}catch(Exception){

				throw;
			}			
		}			

		/// <summary>
		/// Gets the default Entry type for Import.
		/// </summary>
		/// <returns>Entry Type.</returns>
		internal static EntryType GetDefaultEntryTypeForDocumentType(CsaDocumentType docType){
			try{
				
				// Only invoices get their own entry type; every other document type imports as a
				// plain transaction.
				EntryType entryType = EntryType.Trans;
				if(docType==CsaDocumentType.Invoice){

					entryType = EntryType.Invoice;					
				}else{

					entryType = EntryType.Trans;
				}

				return entryType;
			}catch(Exception){
			
				throw;
			}
		}		
		

		/// <summary>
		/// Gets the journal name for the corresponding <paramref name="docType"/>.
		/// </summary>
		/// <param name="docType">Document Type.</param>
		/// <returns>Transaction Journal.</returns>
		internal static string GetJournalName(CsaDocumentType docType){
			
			try{
				string transactionJournal = string.Empty;

				// Several card, transfer and electronic payment types share one journal, so
				// GetDocumentType cannot restore them and returns Check or Deposit instead.
				switch(docType){
					case CsaDocumentType.Invoice:   
						transactionJournal = "Accounts Payable";																								
						break;
					case CsaDocumentType.PurchaseOrder:
						transactionJournal = "Accounts Receivable";
						break;
					case CsaDocumentType.Check:
					case CsaDocumentType.CreditCard:
					case CsaDocumentType.DebitCard:  
					case CsaDocumentType.ATM:  
					case CsaDocumentType.EFT:  
					case CsaDocumentType.TransferOut:
						transactionJournal = "Cash Disbursements";
						break;
					case CsaDocumentType.Deposit:
					case CsaDocumentType.TransferIn:
						transactionJournal = "Cash Receipts";						
						break;
					case CsaDocumentType.Paycheck:
						transactionJournal = "Payroll Journal";
						break;
					case CsaDocumentType.Other:
						transactionJournal = "General Journal";
						break;					
				}			
					
				// A document type not listed here returns an empty string.
				return transactionJournal;
			}catch(Exception){

				throw;
			}						
		}
		#endregion

		#region Function for Tax Entity Name

		/// <summary>
		/// Gets the Tax Entity name from the tax entity column which is
		/// fetched from database.
		/// </summary>
		/// <param name="taxEntity">Tax Entity</param>
		/// <returns>Corresponding Tax Entity Name.</returns>
		internal static string GetTaxEntityName(int taxEntity){
			try{
				string NameTaxEntity = string.Empty;

				// Codes not listed, such as 4 and 5, return an empty string rather than a name.
				switch(taxEntity){
					case 0:
						NameTaxEntity = "None";
						break;
					case 2:
						NameTaxEntity = "Partnership";
						break;
					case 3:
						NameTaxEntity = "C-Corporation";
						break;
					case 6:
						NameTaxEntity = "S-Corporation";
						break;
					case 7:
						NameTaxEntity = "Exempt Organization";
						break;
					case 1:
						NameTaxEntity = "Individual";						
						break;						
				}				
				return NameTaxEntity;
			}catch(Exception){
			
				throw;
			}
		}
		#endregion

		#region Function for joining and reading from xml file

		/// <summary>
		/// Get the CSA DB Column name for specified <paramref name="dbFields"/>.
		/// </summary>
		/// <param name="dbFields"><see cref="DBFields"/>.</param>
		/// <returns>CSA DB Column Name.</returns>
		internal static string GetDBColumnName(DBFields dbFields){
			try{
				string fieldName = string.Empty;
				// None has no mapping row and yields an empty string; any other value must have a
				// row whose ID matches its enum name.
				if(dbFields != DBFields.None){
					string fieldID = dbFields.ToString();
					// FindByFieldID returns null for an unmapped ID, so the property access
					// throws.
					fieldName = CsaFieldMap.DBFieldInfo.FindByFieldID(fieldID).FieldName;					
				}

				return fieldName;
			}catch(Exception){

				throw;
			}
		}

		/// <summary>
		/// Gets the CSA DB Column Name without Header prefix for specified <paramref name="dbFields"/>
		/// </summary>
		/// <param name="dbFields"><see cref="DBFields"/>.</param>
		/// <returns>CSA DB Column Name without Header Prefix. If prefix not applicable returns combined column name..</returns>
		internal static string GetActualDBColumnName(DBFields dbFields){
			try{
				string fieldName = string.Empty;
				if(dbFields != DBFields.None){
					string fieldID = dbFields.ToString();
					fieldName = CsaFieldMap.DBFieldInfo.FindByFieldID(fieldID).ActualDBFieldName;					
				}

				return fieldName;
			}catch(Exception){

				throw;
			}			
		}

		/// <summary>
		/// Gets the CSA DB table name for specified <paramref name="dbFields"/>.
		/// </summary>
		/// <param name="dbFields"><see cref="DBFields"/>.</param>
		/// <returns>CSA table name for specified field. Else returns <c>empty</c>.</returns>
		internal static string GetTableName(DBFields dbFields){
			try{
				string tableName = string.Empty;
				if(dbFields != DBFields.None){
					string fieldID = dbFields.ToString();
					tableName = CsaFieldMap.DBFieldInfo.FindByFieldID(fieldID).TableName;					
				}

				return tableName;
			}catch(Exception){

				throw;
			}			
		}

		/// <summary>
		/// Gets a boolean indicating if <paramref name="dbFields"/> is a calculated field or not.
		/// </summary>
		/// <param name="dbFields"><see cref="DBFields"/>.</param>
		/// <returns>True, if specified field is a calculated field else false.</returns>
		internal static bool IsCalculatedField(DBFields dbFields){
			try{
				bool isCalculatedField = false;
				if(dbFields != DBFields.None){
					string fieldID = dbFields.ToString();
					isCalculatedField = CsaFieldMap.DBFieldInfo.FindByFieldID(fieldID).IsCalcField;					
				}

				return isCalculatedField;
			}catch(Exception){
			
				throw;
			}
		}

		/// <summary>
		/// Gets a <c>bool</c> indicating if <paramref name="dbFields"/> is mapped to Power Merge or not.
		/// </summary>
		/// <param name="dbFields"><see cref="DBFields"/>.</param>
		/// <returns>True, if specified field is mapped to Power Merge, else false.</returns>
		internal static bool IsMappedToPowerMerge(DBFields dbFields){
			try{
				bool mappedToPM = false;
				if(dbFields != DBFields.None){
					string fieldID = dbFields.ToString();
					mappedToPM = CsaFieldMap.DBFieldInfo.FindByFieldID(fieldID).IsMappedToPM;					
				}

				return mappedToPM;
			}catch(Exception){
			
				throw;
			}
		}

		/// <summary>
		/// Gets the mapped power merge name for specified <paramref name="dbFields"/>.
		/// </summary>
		/// <param name="dbFields"><see cref="DBFields"/>.</param>
		/// <returns>Returns the assosiated PM fieldname.</returns>
		internal static string GetPMFieldName(DBFields dbFields){
			try{
				string fieldName = string.Empty;
				if(dbFields != DBFields.None){
					string fieldID = dbFields.ToString();
					fieldName = CsaFieldMap.DBFieldInfo.FindByFieldID(fieldID).PMFieldMappingName;					
				}

				return fieldName;
			}catch(Exception){
			
				throw;
			}			
		}
		
		/// <summary>
		/// Gets the mapped XBRL name for specified <paramref name="dbFields"/>.
		/// </summary>
		/// <param name="dbFields"><see cref="DBFields"/>.</param>
		/// <returns>Returns the assosiated XBRL fieldname.</returns>
		internal static string GetXBRLFieldName(DBFields dbFields){
			try{
				string fieldName = string.Empty;
				if(dbFields != DBFields.None){
					string fieldID = dbFields.ToString();
					fieldName = CsaFieldMap.DBFieldInfo.FindByFieldID(fieldID).XBRLMappingName;					
				}

				return fieldName;
			}catch(Exception){
			
				throw;
			}			
		}

		/// <summary>
		/// Get the <see cref="DBFields"/> enum corresponding to given 
		/// csa field name.
		/// </summary>
		/// <param name="dbFieldName">CSA DB Column name.</param>
		/// <returns><see cref="DBFieldInfo"/>, None, if no corresponding enum found.</returns>
		internal static DBFieldInfo GetDBField(string dbFieldName){
			try{
				DBFields dbFields = DBFields.None;
				
				Type type = typeof(DBFields);
				
				// GetFields also returns the enum's instance field value__, which can match a name
				// passed in like any other.
				FieldInfo[] objEnums = type.GetFields();
				object defEnum = Activator.CreateInstance(type);					
				foreach(FieldInfo f in objEnums){
					// The last matching name wins; an unknown name leaves None, which gives an
					// empty DBFieldInfo.
					if (string.Compare(dbFieldName, f.Name, false, GlobalizationHelper.CurrentCultureInfo) == 0){
						dbFields = (DBFields) f.GetValue(defEnum);
					}
				}

				return GetDBFieldInfo(dbFields);
			}catch(Exception){

				throw;
			}	
		}
		#endregion

		#region Methods for UI Name.
		/// <summary>
		/// Get the UI Column name for specified <paramref name="dbFields"/>.
		/// </summary>
		/// <param name="dbFields"><see cref="DBFields"/>.</param>
		/// <returns>UI Column Name.</returns>
		internal static string GetUIColumnName(DBFields dbFields){
			
			try{
				string fieldName = string.Empty;
				if(dbFields != DBFields.None){
					string fieldID = dbFields.ToString();
					
					// The field's country-specific name is used only outside the US; for the US,
					// or when no country row exists, the name from the field row is used.
					if(GlobalizationHelper.CurrentCountry != "US"){//Default Country ID.
						CsaFieldMappings.UINameInfoRow uiName = CsaFieldMap.UINameInfo.FindByFieldIDCountry(fieldID, GlobalizationHelper.CurrentCountry);
						if(uiName != null){
							fieldName = uiName.UIName;
						}
					}

					if(fieldName.Length==0){
						fieldName = CsaFieldMap.DBFieldInfo.FindByFieldID(fieldID).UIName;					
					}
				}

				return fieldName;
			}catch(Exception){

				throw;
			}
		}

		/// <summary>
		/// Gets the <see cref="DBFieldInfo"/> for specified <paramref name="dbFields"/>.
		/// </summary>
		/// <param name="dbFields"><see cref="DBFields"/>.</param>
		/// <returns>Filled <see cref="DBFieldInfo"/>.</returns>
		internal static DBFieldInfo GetDBFieldInfo(DBFields dbFields){		
			try{
				
				DBFieldInfo dbFieldInfo = new DBFieldInfo();
				string fieldID = dbFields.ToString();
				if(dbFields != DBFields.None){
					CsaFieldMappings.DBFieldInfoRow dbFldInfo = CsaFieldMap.DBFieldInfo.FindByFieldID(fieldID);
					// The country row may be null, and is passed on as is.
					CsaFieldMappings.UINameInfoRow uiName = CsaFieldMap.UINameInfo.FindByFieldIDCountry(fieldID, GlobalizationHelper.CurrentCountry);
					dbFieldInfo.FillDBFieldInfo(dbFldInfo, uiName);
				}

				return dbFieldInfo;
			}catch(Exception){

				throw;
			}

		}

		/// <summary>
		/// Gets the <see cref="DBFieldInfo"/> for specified <paramref name="pmMappingName"/>.
		/// </summary>
		/// <param name="pmMappingName">Power Merge mapping name.</param>
		/// <returns>Filled <see cref="DBFieldInfo"/>.</returns>
		internal static DBFieldInfo GetDBFieldInfoByPMName(string pmMappingName){		
			try{
				SelectFilter filter = new SelectFilter();
				filter.AddFilter(CsaFieldMap.DBFieldInfo.PMFieldMappingNameColumn.ColumnName, pmMappingName);

				DBFieldInfo dbFieldInfo = new DBFieldInfo();
				CsaFieldMappings.DBFieldInfoRow[] dbFldInfo = (CsaFieldMappings.DBFieldInfoRow[])
					CsaFieldMap.DBFieldInfo.Select(filter.ToString());
				if(dbFldInfo != null && dbFldInfo.Length > 0){					
					// No UI name row is passed, so the result holds no country-specific name.
					dbFieldInfo.FillDBFieldInfo(dbFldInfo[0], null);
				}

				return dbFieldInfo;
			}catch(Exception){

				throw;
			}

		}

		#endregion

		/// <summary>
		/// Gets the type for dbfield
		/// </summary>
		/// <param name="dbFields">Db fields enumerator value</param>
		/// <returns>Type of the field</returns>
		internal static Type GetType(DBFields dbFields) {
			try {
				Type toreturn = typeof(string);

				// None defaults to string.
				if (dbFields != DBFields.None ) {
					string fieldID = dbFields.ToString();
                    // Type.GetType returns null when the stored type name does not resolve, and
                    // that null is what gets returned.
                    toreturn = Type.GetType(CsaFieldMap.DBFieldInfo.FindByFieldID(fieldID).FieldType);

				}
				return toreturn;
			} catch (Exception) {
				throw;
			}

		}

		/// <summary>
		/// Gets the length for dbfield
		/// </summary>
		/// <param name="dbFields">Db fields enumerator value</param>
		/// <returns>Size of the field(if given)else returns 4</returns>
		internal static int GetFieldLength(DBFields dbFields) {
			try {
				// A length of 4 applies only to None; mapped fields take the stored length.
				int toreturn = 4;

				if (dbFields != DBFields.None) {
					string fieldID = dbFields.ToString();
					toreturn = CsaFieldMap.DBFieldInfo.FindByFieldID(fieldID).Length;
				}
				return toreturn;
			} catch (Exception) {
				throw;
			}

		}

		/// <summary>
		/// Gets the CharacterSet for dbfield
		/// </summary>
		/// <param name="dbFields">Db fields enumerator value</param>
		/// <returns>Characterset value</returns>
		internal static CharacterSet GetCharacterSet(DBFields dbFields) {
			try {
				CharacterSet toReturn = CharacterSet.None;

				if (dbFields != DBFields.None) {
					string fieldID = dbFields.ToString();
                    // The stored integer is cast without range checking, so a value outside
                    // CharacterSet passes through unchanged.
                    toReturn = (CharacterSet) CsaFieldMap.DBFieldInfo.FindByFieldID(fieldID).CharacterSet;
				}
				return toReturn;
			} catch (Exception) {
				throw;
			}

		}
	}

}
