/*
 * Checks that the tickmark database file exists before it is used. A missing file raises
 * ErrorMessageException with TickmarkDatabaseNotFound. When no data object is given, the location
 * comes from the configured tickmark path in TBSettings.
 */
using Galdalin.TrialBalance.BL.Tickmarks;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Extensibility;
using PostSharp.Patterns.Diagnostics;
using System;
using System.IO;

namespace Galdalin.TrialBalance.BL.Misc
{
  [Log(AttributeInheritance = MulticastInheritance.Multicast,SkipExceptions = new Type[] { typeof(StackOverflowException) })]
  public static class TickmarkDatabaseValidator
    {
        public static string GetTickmarkPath()
        {
            return TBSettings.GetTickmarkPath();
        }

        // validate if database exists
        public static void ValidateDatabaseExists(ITickmarkData data)
        {
            // Null means "check the configured location". Only the local parameter is replaced;
            // the caller's reference stays null.
            if (data == null)
            {
                data = new TickmarkData(GetTickmarkPath());
            }

            if (!File.Exists(data.TickmarkMdbPath))
            {
                throw new ErrorMessageException(MessageId.TickmarkDatabaseNotFound);
            }
        }   
    }
}
