/*
 * Process-wide flag, set by Main from arguments, read by the cleaner form.
 */
namespace VSTOCleaner
{
    class ClassSilent
    {
        private static bool m_Silentvariable;

        public static bool IsSilent
        {
            get { return m_Silentvariable; }
            set { m_Silentvariable = value; }
        }

    }
}
