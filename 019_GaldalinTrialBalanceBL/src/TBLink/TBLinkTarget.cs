/*
 * Holds a link target as a start and an end, joining them into one colon-separated string and
 * splitting such a string back.
 */
using System;
using Galdalin.CommonLibrary.Extensions;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public class TBLinkTarget
    {
        public string Start;
        public string End;
        /// <summary>
        /// With Start "A1" and End "B5" the result is "A1:B5"; with only one set, that one is
        /// returned; with neither, an empty string.
        /// </summary>
        public string Target
        {
            get
            {
                if (!string.IsNullOrEmpty(Start) && !string.IsNullOrEmpty(End))
                    return $"{Start}:{End}";
                if (!string.IsNullOrEmpty(Start))
                    return Start;

                return !string.IsNullOrEmpty(End) ? End : string.Empty;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // "A1:B5" gives Start "A1" and End "B5"; any pieces after the second are
                    // ignored.
                    string[] split = value.Split(':');
                    Start = split.GetElementSafely(0);
                    End = split.GetElementSafely(1);
                }
                else
                {
                    Start = string.Empty;
                    End = string.Empty;
                }
            }
        }

        /// <summary>
        /// True only when both Start and End are non-empty.
        /// </summary>
        public bool IsMultipleTargets
        {
            get
            {
                if (string.IsNullOrEmpty(Start))
                    return false;
                return !string.IsNullOrEmpty(End);
            }
        }
    }
}
