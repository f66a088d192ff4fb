namespace Galdalin.TrialBalance.Infrastructure.Enums
{
  /// <summary>
  /// Binder info index must not change!
  /// </summary>
  public enum BinderInfoIndex
  {
    /// <summary>
    /// The undefined
    /// </summary>
    Undefined = -1,
    /// <summary>
    /// Several names are aliases sharing one value, so switch statements cannot list both an
    /// original and its alias.
    /// </summary>
    BINDERNAME = 1,
    PJNAME = BINDERNAME,
    BINDERDESC = 2,
    BINDERDESCRIPTION = BINDERDESC,
    BINDERDELIVDT = 3,
    BINDERYEDATE = 4,
    BINDERPDSEQ = 5,
    BINDERBEGDT = 6,
    BINDERENDDT = 7,
    /// <summary>
    /// Due date is the same code as end date; setting either reads back as both.
    /// </summary>
    BINDERDUEDATE = BINDERENDDT,
    BINDERCHRGCODE = 8,
    BINDERCHARGECODE = BINDERCHRGCODE,
    BINDERSTATUS = 9,
    BINDERCONSOLID = 10,
    BINDERCREATEDT = 11,
    BINDERWRITEUP = 12,
    BINDERBINDERID = 13,
    BINDERCREATEBY = 14,
    BINDERLEAD = 15,
    BINDERLEADPARTNER = BINDERLEAD,
    BINDERARCDT = 16,
    BINDERTYPE = 17,
    BINDERFINALIZEDT = 18,
    BINDERFINALIZEBY = 19,
    BINDERID = 20,
    /// <summary>
    /// Not used
    /// </summary>
    BINDERCLIENTGUID_Unreferenced = 21,
    /// <summary>
    /// Not used
    /// </summary>
    BINDERCLIENTID_Unreferenced = 22,
    /// <summary>
    /// Not used
    /// </summary>
    BINDERCLIENTNAME_Unreferenced = 23,
    /// <summary>
    /// New entries go after 25 and must keep numbers already stored.
    /// </summary>
    BINDERDATEOFREPORT = 24,
    BINDERREPORTRELEASEDATE = 25,
    /// <summary>
    /// FINAL_DATE corresponds to Finish button click. And will be sent (if changed) to Audit Manager
    /// </summary>
    BINDERFINALIZEDATE_IMPORTTB = 26,
    /// <summary>
    /// The binder status name
    /// </summary>
    BINDERSTATUSNAME = 27,
    // The binder info codes by which 019's BinderEntity answers GetInfo; numbered nowhere in the tree, each takes the
    // next number above BINDERSTATUSNAME, colliding with no other.
    BindersName = 28,
    BindersIndex = 29,
    BindersShortIndex = 30,
    BindersDescription = 31,
    BindersClientGuid = 32,
    BindersClientIndex = 33,
    BindersClientName = 34,
    BindersPeriodSequenceType = 35,
    BindersCpbDate = 36,
    BindersCpeDate = 37,
    BindersCyeDate = 38,
    BindersChargeCode = 39,
    BindersIsConsolidated = 40,
    BindersIsReviewed = 41,
    BindersCreated = 42,
    BindersDelivered = 43,
    BindersDateOfReport = 44,
    BindersReportReleaseDate = 45,
    BindersFinalized = 46,
    BindersArchived = 47,
    BindersStatus = 48,
    BindersStatusName = 49,
    BindersOwnerName = 50,
    BindersSourceLib = 51,
    BindersFreezeUser = 52,
    BindersUnfreezeUser = 53,
    BindersWhereToSend = 54,
    // Aliases by which 085's name/date query (NameDateQueryExcel_NOT_YET_REFACTORED) asks for the binder's creator,
    // lead partner, type and finalizer.
    Prepared = BINDERCREATEBY,
    Contact = BINDERLEAD,
    Type = BINDERTYPE,
    Finalized = BINDERFINALIZEBY
  }
}
