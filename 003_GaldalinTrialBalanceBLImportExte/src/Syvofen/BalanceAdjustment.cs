/*
 * Reads one balance adjustment row from a DataRowView into read-only properties, trimming the text
 * columns and parsing year and period from their string form.
 */
using System;
using System.Data;

namespace Galdalin.TrialBalance.BL.ImportExternal.Syvofen
{
    internal class BalanceAdjustment
    {
        public BalanceAdjustment(DataRowView row)
        {
            Account = row["AC_NO"].ToString().Trim();
            Year = int.Parse(row["YEAR"].ToString());
            Period = int.Parse(row["PERIOD"].ToString());
            Bucket = row["BUCKET"].ToString().Trim();
            BalanceType = row["TYPE"].ToString().Trim();
            // The amount columns must already hold decimal values; the cast unboxes and throws for
            // any other type, including DBNull.
            YtdAmount = (decimal)row["AMT_YTD"];
            CurrentAmount = (decimal)row["AMT"];
        }
        public string Account { get; private set; }
        public int Year { get; private set; }
        public int Period { get; private set; }
        public string Bucket { get; private set; }
        public string BalanceType { get; private set; }
        public decimal YtdAmount { get; private set; }
        public decimal CurrentAmount { get; private set; }
    }
}
