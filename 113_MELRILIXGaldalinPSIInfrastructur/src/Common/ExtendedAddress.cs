/*
 * Pairs an address of any type T with the name of the country it came from.
 */
using System;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Common
{
    public class ExtendedAddress<T>
    {
        public T Address { get; set; }
        public String SourceCountryName { get; set; }
    }
}
