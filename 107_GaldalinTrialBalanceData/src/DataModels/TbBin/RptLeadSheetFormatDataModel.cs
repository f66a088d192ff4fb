/*
 * Carries sixteen values as a plain record: each private field backs one public property whose
 * getter returns it and whose setter stores the given value unchanged, with no validation,
 * conversion or events. Nothing in the class relates the fields to one another, so callers must
 * keep any links between them, such as between TrialBalanceIntId and the other keys, consistent
 * themselves. An instance can be filled in any order, and a property that is never written keeps
 * its type's default.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class RptLeadSheetFormatDataModel
    {
        private long m_TrialBalanceIntId;
        private System.Guid m_RptLeadSheetFormatGuid;
        private short m_ColumnId;
        /// <summary>
        /// This is the only nullable field, so null stays distinct from 0 and code reading
        /// ReferencedMappingIntId must check HasValue rather than assume a number.
        /// </summary>
        private short? m_ReferencedMappingIntId;
        private short m_BalanceTypeIntId;
        private short m_PriorPeriodNo;
        /// <summary>
        /// The three text fields start as null until a setter runs, and the setters accept null as
        /// well.
        /// </summary>
        private string m_Description;
        private string m_Abbreviation;
        private string m_Formula;
        private int m_Sequence;
        /// <summary>
        /// DoNotDeleteFlg, BlockedFlg and ShowDetailFlg are strings, so any text, null included, is
        /// accepted, and no allowed values are checked here.
        /// </summary>
        private string m_DoNotDeleteFlg;
        private short m_FormatIntId;
        private string m_BlockedFlg;
        private int m_ReportListIntId;
        private string m_ShowDetailFlg;
        /// <summary>
        /// This defaults to DateTime.MinValue when never set, and the setter does not stamp the
        /// current time.
        /// </summary>
        private DateTime m_LastUpdatedDtTm;

        public long TrialBalanceIntId
        {
            get { return m_TrialBalanceIntId; }
            set { m_TrialBalanceIntId = value; }
        }

        public System.Guid RptLeadSheetFormatGuid
        {
            get { return m_RptLeadSheetFormatGuid; }
            set { m_RptLeadSheetFormatGuid = value; }
        }

        public short ColumnId
        {
            get { return m_ColumnId; }
            set { m_ColumnId = value; }
        }

        public short? ReferencedMappingIntId
        {
            get { return m_ReferencedMappingIntId; }
            set { m_ReferencedMappingIntId = value; }
        }

        public short BalanceTypeIntId
        {
            get { return m_BalanceTypeIntId; }
            set { m_BalanceTypeIntId = value; }
        }

        public short PriorPeriodNo
        {
            get { return m_PriorPeriodNo; }
            set { m_PriorPeriodNo = value; }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public string Abbreviation
        {
            get { return m_Abbreviation; }
            set { m_Abbreviation = value; }
        }

        public string Formula
        {
            get { return m_Formula; }
            set { m_Formula = value; }
        }

        public int Sequence
        {
            get { return m_Sequence; }
            set { m_Sequence = value; }
        }

        public string DoNotDeleteFlg
        {
            get { return m_DoNotDeleteFlg; }
            set { m_DoNotDeleteFlg = value; }
        }

        public short FormatIntId
        {
            get { return m_FormatIntId; }
            set { m_FormatIntId = value; }
        }

        public string BlockedFlg
        {
            get { return m_BlockedFlg; }
            set { m_BlockedFlg = value; }
        }

        public int ReportListIntId
        {
            get { return m_ReportListIntId; }
            set { m_ReportListIntId = value; }
        }

        public string ShowDetailFlg
        {
            get { return m_ShowDetailFlg; }
            set { m_ShowDetailFlg = value; }
        }

        public DateTime LastUpdatedDtTm
        {
            get { return m_LastUpdatedDtTm; }
            set { m_LastUpdatedDtTm = value; }
        }

        /// <summary>
        /// The constructor leaves every field at its default, so a caller must set each needed
        /// property after construction.
        /// </summary>
        public RptLeadSheetFormatDataModel()
        {
        }
    }
}
