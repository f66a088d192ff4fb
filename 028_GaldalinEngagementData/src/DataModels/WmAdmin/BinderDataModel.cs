// BinderDataModel: a row of the Binder table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class BinderDataModel
    {
        public short CustomStatus { get; set; }
        public DateTime DCD { get; set; }
        public bool DCDOverridden { get; set; }
        public short DCDPeriodDays { get; set; }
        public short DCDPeriodStartDateTypeID { get; set; }
        public DateTime DCDRLastChangedDate { get; set; }
        public DateTime DateOfReport { get; set; }
        public DateTime FinancialStatmtsSubmitDate { get; set; }
        public DateTime ReportReleaseDate { get; set; }
        public bool RetentionOverridden { get; set; }
        public DateTime RetentionPeriodEndDate { get; set; }
        public short RetentionPeriodStartDateTypeID { get; set; }
        public short RetentionPeriodYears { get; set; }
        public Guid archivedby { get; set; }
        public string archivedfilename { get; set; }
        public string archivedlocation { get; set; }
        public DateTime? begdate { get; set; }
        public Guid bid { get; set; }
        public string bndindex { get; set; }
        public Guid bndtemplateguid { get; set; }
        public short bndtype { get; set; }
        public Guid cfrid { get; set; }
        public string chrgcode { get; set; }
        public Guid clnt { get; set; }
        public bool consolid { get; set; }
        public DateTime? converteddate { get; set; }
        public Guid createdby { get; set; }
        public short dbflag { get; set; }
        public int dbflagex { get; set; }
        public Guid? destCFR { get; set; }
        public DateTime? dtarchived { get; set; }
        public DateTime? dtcreated { get; set; }
        public DateTime? dtdeliv { get; set; }
        public DateTime? dtfinalized { get; set; }
        public DateTime? enddate { get; set; }
        public Guid finalizedby { get; set; }
        public double? finalizeversion { get; set; }
        public Guid firmguid { get; set; }
        public DateTime lastchangeddate { get; set; }
        public DateTime? lastchangeddateDestCFR { get; set; }
        public DateTime? lastchangeddateNewCFR { get; set; }
        public Guid? leadpartner { get; set; }
        public Guid lfrguid { get; set; }
        public Guid? location { get; set; }
        public string name { get; set; }
        public int periodnum { get; set; }
        public short periodseqtypeid { get; set; }
        public bool permbinder { get; set; }
        public string pwd { get; set; }
        public Guid pybid { get; set; }
        public Guid rfbndguid { get; set; }
        public short status { get; set; }
        public string title { get; set; }
        public bool writeup { get; set; }
        public DateTime? yedate { get; set; }
    }
}
