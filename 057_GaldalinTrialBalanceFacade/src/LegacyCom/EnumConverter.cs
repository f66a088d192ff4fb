using System;
using System.Linq;
using Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Facade.LegacyCom
{
    /// <summary>
    /// Converts the fensaTia enumarations to .NET enumerations
    /// </summary>
    internal static class EnumConverter
    {
        /// <summary>
        /// Converts the specified location into .NET enum value
        /// </summary>
        /// <param name="inValue">The enum to convert</param>
        /// <returns>A .NET enum equivalent for the enum specified</returns>
        public static TBLocation ConvertEnumSafely(this EnumTBLocation inValue)
        {
            // Values with no match on the .NET side become TBLocation.Unknown instead of throwing.
            return Galdalin.CommonLibrary.EnumConverter.ConvertEnumSafely(inValue, TBLocation.Unknown);
        }

        /// <summary>
        /// Converts the specified process into .NET enum value
        /// </summary>
        /// <param name="inValue">The process enum to convert</param>
        /// <returns>A .NET enum equivalent for the enum specified</returns>
        public static TBProcess ConvertEnumSafely(this EnumTBProcess inValue)
        {
            // Unmatched process values become TBProcess.NoProcess, so callers always get a defined
            // value.
            return Galdalin.CommonLibrary.EnumConverter.ConvertEnumSafely(inValue, TBProcess.NoProcess);
        }

        /// <summary>
        /// Converts the specified location into .NET enum value
        /// </summary>
        /// <param name="inValue">The enum to convert</param>
        /// <returns>A .NET enum equivalent for the enum specified</returns>
        public static EnumTBLocation ConvertEnumSafely(this TBLocation inValue)
        {
            // Going back the other way, unmatched locations fall back to eBinder, so Unknown does
            // not survive a round trip.
            return Galdalin.CommonLibrary.EnumConverter.ConvertEnumSafely(LegacyName<TBLocation, EnumTBLocation>(inValue), EnumTBLocation.eBinder);
        }

        /// <summary>
        /// Converts the specified process into .NET enum value
        /// </summary>
        /// <param name="inValue">The process enum to convert</param>
        /// <returns>A .NET enum equivalent for the enum specified</returns>
        public static EnumTBProcess ConvertEnumSafely(this TBProcess inValue)
        {
            // Unmatched processes fall back to eNoProcess, mirroring the fallback in the other
            // direction.
            return Galdalin.CommonLibrary.EnumConverter.ConvertEnumSafely(LegacyName<TBProcess, EnumTBProcess>(inValue), EnumTBProcess.eNoProcess);
        }

        /// <summary>
        /// The name of the value that the legacy enum knows: 117's enums hold other names (aliases) for the same
        /// numbers, and ToString may answer any of them.
        /// </summary>
        private static string LegacyName<TIn, TOut>(TIn inValue)
        {
            return Enum.GetNames(typeof(TIn)).FirstOrDefault(n => Enum.IsDefined(typeof(TOut), n) && Enum.Parse(typeof(TIn), n).Equals(inValue)) ?? inValue.ToString();
        }
    }
}
