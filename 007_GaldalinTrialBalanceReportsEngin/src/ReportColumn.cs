/*
 * Describes one report column (header text, style, binding and a numeric balance type code),
 * filled from an XML element by Deserialize. The two read-only properties classify the column only
 * from that code. The constructor starts every column as a user column with empty text fields, and
 * Deserialize never changes IsUserColumn.
 */
using System;
using System.Xml.Linq;

namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    class ReportColumn
    {
        public String HeaderText;
        public String ColumnStyle;

        public Int32 BalanceTypeIntID;
        public String Binding;
        public bool IsUserColumn;

        /// <summary>
        /// False only for code 0 (the default when the code is unset) and code 102; any other code,
        /// including 101, counts as numeric.
        /// </summary>
        public Boolean IsNumericColumn
        {
            get
            {
                try
                {
                    if (BalanceTypeIntID == 102 || BalanceTypeIntID == 0) return false;
                    return true;
                }
                catch (Exception ex)
                {
                    throw;
                }

            }
        }

        /// <summary>
        /// True only for code 101, so a variance column is also a numeric column.
        /// </summary>
        public Boolean IsVarianceColumn
        {
            get
            {
                try
                {
                    if (BalanceTypeIntID == 101)
                    {
                        return true;
                    }
                    return false;

                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public bool IsFundTypeSubTypeEmpty;

        public ReportColumn()
        {
            HeaderText = String.Empty;
            ColumnStyle = String.Empty;
            Binding = String.Empty;

            IsUserColumn = true;

            try
            {
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        public void Deserialize(XElement xelement)
        {
            try
            {
                // HeaderText, columnStyle, balancetypeintid and binding are required: a missing
                // one gives a null attribute whose Value access throws, and fields read before it
                // stay assigned.
                HeaderText = xelement.Attribute("HeaderText").Value;
                ColumnStyle = xelement.Attribute("columnStyle").Value;
                BalanceTypeIntID = Galdalin.TrialBalance.Reports.CommonLibrary.CommonFunctions.GetIntSafely(xelement.Attribute("balancetypeintid").Value, 0);
                // Optional: when absent the field keeps its prior value; when present, bool.Parse
                // accepts only true or false in any letter case and throws on anything else.
                if (xelement.Attribute("IsFundTypeSubTypeEmpty") != null)
                {
                    IsFundTypeSubTypeEmpty = bool.Parse(xelement.Attribute("IsFundTypeSubTypeEmpty").Value);
                }
                Binding = xelement.Attribute("binding").Value;



            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
