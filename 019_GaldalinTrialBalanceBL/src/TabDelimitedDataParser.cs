/*
 * Builds a DataTable from tab-separated lines, with the first line setting the column count and,
 * optionally, the column names.
 */
using System.Data;
using System;
using Galdalin.TrialBalance.Data;

namespace Galdalin.TrialBalance.BL
{
    public class TabDelimitedDataParser
    {


        public System.Data.DataTable ParseTabDelimitedData(bool headersIncluded, string[] rows)
        {
            try
            {
                DataTable dt = new DataTable();
                // The first line alone decides how many columns exist, and an empty rows array
                // fails here.
                foreach (var columnName in rows[0].Split('\t'))
                {

                    if (headersIncluded)
                    {
                        dt.Columns.Add(columnName);
                    }
                    else
                    {
                        // Unnamed columns get the DataTable default names Column1, Column2 and so
                        // on.
                        dt.Columns.Add();
                    }

                }


                // Data starts after the header line when there is one, so rows {"A\tB","1\t2",""}
                // with headers give columns A and B and one data row 1,2.
                for (int i = (headersIncluded ? 1 : 0); i < rows.Length - 1; i++)
                {

                    dt.Rows.Add(rows[i].Split(new string[] {"\t"}, StringSplitOptions.None));

                }

                
                return dt;
            }
            catch (Exception)
            {
                
                throw;
            }
        }


    }
}
