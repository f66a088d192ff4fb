/*
 * Holds the menu item labels for pasting a trial balance import fund and for engagement, binder,
 * workpaper and client details, as static strings on Localizer's nested MenuItem class. Each
 * property starts as null. Because its setter is private to MenuItem, only MenuItem's own code can
 * assign it, so a read before that code runs gets null.
 */
namespace Galdalin.TrialBalance.Infrastructure;

using Galdalin.TrialBalance.DomainModel;
using Galdalin.TrialBalance.Infrastructure.Reports;

/// <summary>
///     Runtime localization of string resources.
/// </summary>
public partial class Localizer : ILocalizer {

  public static partial class MenuItem
  {
      /// <summary>
      /// The values are static, so the process holds one copy that every caller reads. A value set
      /// once is seen everywhere, and there is no per-instance state.
      /// </summary>
      public static string PasteTbImportFund { get; private set; }
      public static string EngagementInfo { get; private set; }
      public static string BinderName { get; private set; }
      public static string BinderIndex { get; private set; }
      public static string BinderDescription { get; private set; }
      public static string BinderDueDate { get; private set; }
      public static string BinderType { get; private set; }
      public static string BinderChargeCode { get; private set; }
      public static string LeadPartner { get; private set; }
      public static string WorkpaperName { get; private set; }
      public static string WorkPaperIndex { get; private set; }
      public static string ClientInfo { get; private set; }
      /// <summary>
      /// ClientName1 and ClientName2 are separate properties, as are ClientAddress1 and
      /// ClientAddress2, and each one is assigned on its own.
      /// </summary>
      public static string ClientName1 { get; private set; }
      public static string ClientName2 { get; private set; }
      public static string ClientIndex { get; private set; }
      public static string ClientAddress1 { get; private set; }
      public static string ClientAddress2 { get; private set; }
      public static string ClientCity { get; private set; }
      public static string ClientState { get; private set; }
      public static string ClientZip { get; private set; }
      public static string ClientCountry { get; private set; }
      public static string ClientPhone { get; private set; }
      public static string ClientFax { get; private set; }
      public static string ClientUrl { get; private set; }
      public static string PrimaryEmail { get; private set; }
      public static string SecondaryEmail { get; private set; }
      public static string ClientEntityType { get; private set; }
      public static string ClientIndustry { get; private set; }
      public static string ClientFederalId { get; private set; }
  }
}
