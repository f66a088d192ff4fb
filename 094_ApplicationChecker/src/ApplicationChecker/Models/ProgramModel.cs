/*
 * Describes one installed program, where the InstallDate setter turns incoming dates into
 * year-month-day text with dashes, so the getter returns the converted form.
 */
using System;

namespace ApplicationChecker.Models
{
    public class ProgramModel : IProgramModel
    {
        private string _installDate;

        public string DisplayName { get; set; }
        public string DisplayVersion { get; set; }

        public string InstallDate
        {
            get => _installDate;
            set
            {
                //20090811
                if (value != null && value.Length == 8)
                {
                    // Any value of exactly eight characters is cut at positions 4 and 6, e.g.
                    // "20090811" becomes "2009-08-11".
                    var formattedString = value.Substring(0, 4); // 2009
                    formattedString += @"-";
                    formattedString += value.Substring(4, 2); // 08
                    formattedString += @"-";
                    formattedString += value.Substring(6); // 11
                    _installDate = formattedString;
                }
                else
                {
                    // Slash dates are read as month/day/year, so "8/11/2009" becomes "2009-8-11"
                    // without zero padding; any other value, null included, is stored unchanged.
                    if (value != null && value.Contains("/"))
                    {
                        var t = value.Split('/');
                        _installDate = $@"{t[2]}-{t[0]}-{t[1]}";
                    }
                    else
                        _installDate = value;
                }
            }
        }
        public string Publisher { get; set; }
    }
}
