/*
 * Holds the metadata for one CSA database field: column names, table, display name, character set,
 * length, mapping names and per-payroll-filter values. The constructor sets empty defaults, and
 * FillDBFieldInfo then populates the object from a field-mapping row and an optional localized
 * UI-name row. Payroll filter values from the mapping are kept in a nested FieldDetails lookup.
 * After filling, only UIColumnName can still be changed from outside the class.
 */
using System;
using System.Collections;

using Galdalin.TrialBalance.BL.ImportExternal.Common.Data;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.ImportExternal.Common;
using Galdalin.CommonLibrary;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.BL.ImportExternal.Csa.Data
{
    class DBFieldInfo
    {
        #region FieldDetails Class

        /// <summary>
        /// Maps each PayrollFilter to one string value, backed by a non-generic Hashtable.
        /// </summary>
        internal class FieldDetails
        {
            #region Constructor

            internal FieldDetails()
            {
                hashtable = new Hashtable();
            }

            #endregion

            #region Properties

            public string this[PayrollFilter pFilter]
            {
                get
                {
                    string dataValue = string.Empty;
                    // A filter with no stored value yields an empty string instead of throwing.
                    if (hashtable.ContainsKey(pFilter))
                        dataValue = hashtable[pFilter].ToString();

                    return dataValue;
                }
            }

            #endregion

            #region Methods

            public void Add(PayrollFilter pFilter, string fieldValue)
            {
                // The indexer assignment overwrites an existing value for the same filter, so a
                // duplicate filter keeps the last value added.
                hashtable[pFilter] = fieldValue;
            }

            public void Remove(PayrollFilter pFilter)
            {
                if (hashtable.ContainsKey(pFilter))
                    hashtable.Remove(pFilter);
            }

            #endregion

            #region Members

            // PayrollFilter => filter value
            private readonly Hashtable hashtable;

            #endregion
        }

        #endregion

        #region Constructor

        public DBFieldInfo()
        {
            Field = DBFields.None;
            DBColumnName = string.Empty;
            ActualDBColumnName = string.Empty;
            TableName = string.Empty;
            UIColumnName = string.Empty;
            FieldType = null;
            CharSet = CharacterSet.AlphaNumeric;
            Length = 0;
            // Fields count as calculated until FillDBFieldInfo copies the real flag from the
            // mapping row.
            IsCalcField = true;
            IsMappedToPM = false;
            PMFieldName = string.Empty;
            XBRLMappingName = string.Empty;
            DBFieldDetails = new FieldDetails();
        }

        [EntryPoint(FlowBehavior.RethrowException)]
        internal void FillDBFieldInfo(CsaFieldMappings.DBFieldInfoRow row, CsaFieldMappings.UINameInfoRow uiRow)
        {
            // Enum.Parse throws if FieldID is not a DBFields name, so a bad row fails before any
            // property is assigned.
            DBFields fieldID = (DBFields)System.Enum.Parse(typeof(DBFields), row.FieldID);

            Field = fieldID;
            DBColumnName = row.FieldName;
            ActualDBColumnName = row.ActualDBFieldName;
            TableName = row.TableName;

            // If the current country is not US, get the UI field name
            if ((GlobalizationHelper.CurrentCountry != "US") &&
                (uiRow != null))
            {
                UIColumnName = uiRow.UIName;
            }
            
            // If UI name not available take it from default 
            if (UIColumnName.Length == 0)
            {
                UIColumnName = row.UIName;
            }
            
            // The row stores the character set as a number, which is cast directly to
            // CharacterSet.
            CharSet = (CharacterSet)row.CharacterSet;
            Length = row.Length;
            FieldType = CsaDbFieldHelper.GetType(fieldID);
            IsCalcField = row.IsCalcField;
            IsMappedToPM = row.IsMappedToPM;
            PMFieldName = row.PMFieldMappingName;
            XBRLMappingName = row.XBRLMappingName;

            CsaFieldMappings.FieldDetailsRow[] fieldDetailArr = row.GetFieldDetailsRows();

            // Only the first FieldDetails row is read; its payroll filter rows fill
            // DBFieldDetails, and any further details rows are ignored.
            if (fieldDetailArr != null && fieldDetailArr.Length > 0)
            {
                foreach (CsaFieldMappings.PayrollFilterRow filterRow in fieldDetailArr[0].GetPayrollFilterRows())
                {
                    // The numeric FilterKey is cast to PayrollFilter to serve as the lookup key.
                    PayrollFilter payrollFilter = (PayrollFilter)filterRow.FilterKey;
                    DBFieldDetails.Add(payrollFilter, filterRow.FilterValue);
                }
            }
        }

        #endregion

        #region Properties

        public FieldDetails DBFieldDetails { get; private set; }

        public DBFields Field { get; private set; }
        public string DBColumnName { get; private set; }
        public string ActualDBColumnName { get; private set; }
        public string TableName { get; private set; }
        public Type FieldType { get; private set; }
        /// <summary>
        /// This setter is public, unlike the others, so callers can override the display name after
        /// filling.
        /// </summary>
        public string UIColumnName { get; set; }
        public CharacterSet CharSet { get; private set; }
        public int Length { get; private set; }
        public bool IsCalcField { get; private set; }
        public bool IsMappedToPM { get; private set; }
        public string PMFieldName { get; private set; }
        public string XBRLMappingName { get; private set; }

        #endregion
    }
}
