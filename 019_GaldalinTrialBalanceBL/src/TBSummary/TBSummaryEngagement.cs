using Galdalin.TrialBalance.BL.Queries;

namespace Galdalin.TrialBalance.BL.TBSummary
{
    public static class TBSummaryEngagement
    {
        /// <summary>
        /// Each row has three columns copied as-is from the firm client list; an empty firm list
        /// gives a 0x3 array.
        /// </summary>
        public static string[,] GetClientList()
        {
            // N.B. Order of the fields in string arrays is important, the VB code choses
            // to read them by hardcoded index values
            var FDClientList = FirmEntityQueries.GetClientList();
            var output = new string[FDClientList.Count,3];
            var i = 0;
            foreach (string[] s in FDClientList.Values)
            {
                output[i, 0] = s[0];
                output[i, 1] = s[1];
                output[i, 2] = s[2];
                ++i;
            }
            return output;
        }
    }
}
