/*
 * Rewrites old-style prior-year references in formula text: a standalone PY followed by a one- or
 * two-digit argument, optionally negative, in parentheses becomes PYY with the same argument, so
 * "py(-1)" becomes "PYY(-1)". The lookbehind leaves names such as "XPY(1)" alone. Any exception,
 * including the one-second regex timeout, is traced and the formula is returned unchanged.
 */
using System;
using System.Text.RegularExpressions;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.BL.NameDateLink
{
    public static class NameDateLinkMigration
    {
        public static string Migrate(string formula)
        {
            return MigrateFromPYtoPYY(formula);
        }

        private static string MigrateFromPYtoPYY(string formula)
        {
            try
            {
                const string regExStr = @"(?<!\w)(PY)(\(-{0,1}\d{1,2}\))";
                const string newStr = @"PYY${2}";

                return Regex.Replace(formula,
                                     regExStr,
                                     newStr,
                                     RegexOptions.IgnoreCase,
                                     TimeSpan.FromSeconds(1));
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return formula;
            }
        }
    }
}
