// The factory 085's conversion wizard command builds the refresh context of the imported workbook with
// (Infrastructure.Factories.CommandContextFactory.CreateInstance(typeof(CommandContextExcel), excelApp, workbook, sheet,
// origin, commandId)); declared nowhere in the tree. It makes the context type given from the arguments given, as 037's
// CommandContextExcel.CreateInstance does with its private constructor.
using System;
using System.Reflection;

namespace Galdalin.TrialBalance.Infrastructure.Factories
{
    internal static class CommandContextFactory
    {
        public static object CreateInstance(Type type, params object[] args)
        {
            return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }
    }
}
