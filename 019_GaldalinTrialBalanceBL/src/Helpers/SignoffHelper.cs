using System;
using Microsoft.VisualBasic;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Helpers
{
    [Log(AttributePriority = 5, AttributeExclude=true)]
    public static class SignoffHelper
    {
        /// <summary>
        /// Convert DateTime value to a Tick mark if the date is not before the current date
        /// </summary>
        /// <param name="sDATE">DateTime value</param>
        /// <returns>A Tick mark value if the date is today or later, else null</returns>
        public static string ConvertSignoffDateToCheckmark(DateTime sDATE)
        {
            string functionReturnValue = null;
            //Do not convert dates before the current date
            DateTime currentDate = DateTime.Today;
            // Only the date parts are compared, so a sign-off any time today still gets a tick,
            // while dates in the past return null.
            if (currentDate <= sDATE.Date)
            {
                //Use wingdings code for tick mark
                functionReturnValue = Strings.Chr(252).ToString();
            }
            return functionReturnValue;
        }
    }
}
