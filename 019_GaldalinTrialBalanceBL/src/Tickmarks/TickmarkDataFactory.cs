/*
 * Chooses the tickmark data implementation by process bitness. A 32-bit process gets TickmarkData
 * built with the path from TBSettings.GetTickmarkPath, and a 64-bit process gets TickmarkData64Bit
 * with no path. Callers see only ITickmarkData.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Galdalin.CommonLibrary.DependencyInjection;
using Galdalin.TrialBalance.BL.Tickmarks;
using Galdalin.TrialBalance.DAL.Interfaces;
using static Galdalin.TrialBalance.Data.Resources;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.BusinessEntities;
namespace Galdalin.TrialBalance.BL.Tickmarks
{
    public static class TickmarkDataFactory
    {
        public static ITickmarkData CreateTickmarkData()
        {
            if (!System.Environment.Is64BitProcess)
            {
                return new TickmarkData(TBSettings.GetTickmarkPath());
            }
            return new TickmarkData64Bit();
        }
    }
}
