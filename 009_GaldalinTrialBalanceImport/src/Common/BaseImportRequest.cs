/*
 * Holds the settings for one trial balance import as plain settable properties, so a single object
 * serves both the base and the tax grouping request interfaces. Nothing here checks or defaults a
 * value, so any unset member keeps its type default.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.Common
{
   public class BaseImportRequest : IBaseImportRequest, ITaxGroupingImportRequest
   {
      public string SqlComputerName { get; set; }

      public bool IsCentral { get; set; }

      public bool Append { get; set; }

      public TrialBalanceGuid TrialBalanceGuid { get; set; }

      /// <summary>
      /// Stays null until a caller assigns a list, because nothing here creates an empty one.
      /// </summary>
      public List<string> ConvertNontaxGroupingLists { get; set; }

      public TaxVendorType TaxVendorType { get; set; }

      public bool ConvertTaxCodes { get; set; }

      public TaxType TaxEntityType { get; set; }

      public string MapToEngagementGroupingListName { get; set; }

      public string TaxVendorName { get; set; }

      public string TaxGroupingListName { get; set; }

      public int TaxYear { get; set; }

      public int PriorPeriods { get; set; }

      public string BalanceType { get; set; }

      public bool IsRounding
      {
         // This value is computed rather than stored: a degree of 2 gives true, while 0 or any
         // negative degree gives false.
         get { return RoundingDegree > 0; }
      }

      public string RoundingAccountId { get; set; }

      public string RoundingAccountDescription { get; set; }

      public int RoundingDegree { get; set; }

      public string ClientFilePath { get; set; }

      public bool IsGifi { get; set; }
   }
}
