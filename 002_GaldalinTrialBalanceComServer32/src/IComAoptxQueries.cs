using System;
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.ComServer32
{
   /// <summary>
   /// Interface description
   /// </summary>
   [ComVisible(true)]
   [Guid("68E0E6AB-567D-4A22-90B0-55A5F2486179")]
   [InterfaceType(ComInterfaceType.InterfaceIsDual)]
   public interface IComAoptxQueries
   {
      /// <summary>
      /// Return an array of unique tax vendors
      /// </summary>
      /// <returns>Return an array of unique tax vendors</returns>
      string[] GetAllTaxVendors();

      /// <summary>
      /// For the vendor requested, return an array of tax vendor years.
      /// </summary>
      /// <returns>
      /// For the vendor requested, return an array of tax vendor years.
      /// </returns>
      string[] GetAllTaxVendorYears(string vendor);

      /// <summary>
      /// For the vendor year requested, return an array of tax lines
      /// </summary>
      /// <returns>
      /// For the vendor year requested, return an array of tax lines
      /// </returns>
      string[] GetAllTaxLines(string vendorYear);

      /// <summary>
      /// For the vendor year requested, return an array of tax option codes
      /// </summary>
      /// <returns>
      /// For the vendor year requested, return an array of tax option codes
      /// </returns>
      string[] GetAllTaxOptionCodes(string vendorYear);
   }
}
