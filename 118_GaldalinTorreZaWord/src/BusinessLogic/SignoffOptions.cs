using System;

namespace Galdalin.TorreZa.Word.BusinessLogic
{

    /// <summary>
    /// Process-wide sign-off display options. The three flags are static, so every caller in the
    /// add-in reads and writes the same values until they are set again.
    /// </summary>
    internal static class SignoffOptions
    {
        private static bool m_bShowUserInitialsWithNAMark;
        private static bool m_bShowDateWithUserInitials;
        private static bool m_bShowDateWithNAMark;


        /// <summary>
        /// Gets or sets a value indicating whether [show user initials with N/A mark].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [show user initials with N/A mark]; otherwise, <c>false</c>.
        /// </value>
        public static bool ShowUserInitialsWithNAMark
        {
            get { return m_bShowUserInitialsWithNAMark; }
            set { m_bShowUserInitialsWithNAMark = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show date with user initials].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [show date with user initials]; otherwise, <c>false</c>.
        /// </value>
        public static bool ShowDateWithUserInitials
        {
            get { return m_bShowDateWithUserInitials; }
            set { m_bShowDateWithUserInitials = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show date with N/A mark].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [show date with N/A mark]; otherwise, <c>false</c>.
        /// </value>
        public static bool ShowDateWithNAMark
        {
            get { return m_bShowDateWithNAMark; }
            set { m_bShowDateWithNAMark = value; }
        }

        /// <summary>
        /// Gets the options set as an int value.
        /// </summary>
        public static int OptionsAsInteger
        {
            get
            {
                // Packs the flags into bits: date with N/A is 4, initials with N/A is 2, date with
                // initials is 1. For example, date with N/A plus date with initials gives 4 + 1 =
                // 5, and the range is 0 to 7.
                int intValue = Convert.ToInt32(m_bShowDateWithNAMark) * 4 +
                               Convert.ToInt32(m_bShowUserInitialsWithNAMark) * 2 +
                               Convert.ToInt32(m_bShowDateWithUserInitials);

                return intValue;
            }
        }
    }
}
