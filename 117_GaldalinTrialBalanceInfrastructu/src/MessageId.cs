namespace Galdalin.TrialBalance.Infrastructure
{
    /// <summary>
    /// Defines the valid message constants.
    /// </summary>
    public enum MessageId
    {
        /// <summary>
        /// Zero is the default value of any MessageId field or uninitialised variable, so Empty is
        /// what a caller gets when no code was assigned. Code that picks text by number should
        /// treat Empty as "no message" rather than as a real prompt. The underlying type is int,
        /// and values are assigned explicitly, so each name keeps its number wherever it is listed.
        /// </summary>
        Empty = 0,
        /// <summary>
        /// The numbers are not contiguous; 1, 3, 4 and many later values have no name. Casting an
        /// arbitrary int to MessageId still succeeds and yields an unnamed value, so a number
        /// coming from outside needs Enum.IsDefined before it is trusted to have text.
        /// </summary>
        SystemFailure = 2,
        LockedWorkpaper = 5,
        CannotOpenTBDatabase = 10,
        FunctionRunningInAnotherApplication = 15,
        NotCurrentEditor = 20,
        CannotFindWorkbook = 25,
        CannotFindAOTICK = 30,
        NotEngagementTBOrReportOrWP = 35,
        NotEngagementDatabase = 40,
        /// <summary>
        /// Codes 42 through 50 fall between the older steps of five, so the even spacing cannot be
        /// used to infer where a code belongs or whether a number is free.
        /// </summary>
        ConvertIt = 42,
        ManualWorkbookOpenFromWM = 45,
        ContainsInvalidCharacters = 46,
        NoTBLicense = 47,
        AutoRefreshWorkpapersOff = 48,
        RefreshNotCompleteRetryAfterCloseEng = 49,
        AutoRefreshBeforePrintOff = 50,
        /// <summary>
        /// Grouping-list and group/subgroup editing prompts start here and continue through 211.
        /// Changing any number in this block changes which text is shown for every caller that
        /// passes the name.
        /// </summary>
        GroupIndexUneditable = 51,
        TaxGroupUneditable = 52,
        CannotModifySubgroupDescription = 53, 
        GroupingListIDInvalid = 54, 
        SelectGroupToAddSubgroup = 55, 
        GroupingListIDAtMax = 56, 
        TaxSubgroupIndexFormatXXX_YY = 57, 
        GroupTreeDisplayProblem = 58,
        GroupSubgroupDeleteSelectionInvalid = 59,
        SelectGroupToRenameSubgroup = 60,
        GroupingListFileNameInvalidCharacters = 61,
        GaldalinTaxSubgroupLimitReached = 62,
        /// <summary>
        /// The block jumps from 62 to 99. Numbers in the gap are unnamed, so a text table keyed by
        /// number must not expect entries for them.
        /// </summary>
        UnassignAccountsSelectionInvalid = 99,
        AccountSelectionRequired = 100,
        DuplicateGroupingListIndex = 101,
        ItemSelectionRequired = 102,
        GroupSubgroupIndexRequired = 103,
        DuplicateGroupSubgroupName = 104,
        GroupSubgroupDescriptionRequired = 105,
        CannotFindGroupingListDatabase = 106,
        UnableToFindFile = 107,
        /// <summary>
        /// A _DupN suffix marks a separate code with its own number, not an alias.
        /// ItemSelectionRequired is 102 and this one is 108, so each can carry its own text.
        /// Folding a duplicate into its base name would silently change the text shown at that call
        /// site.
        /// </summary>
        ItemSelectionRequired_Dup1 = 108,
        UnableToEditDeleteSubgroup = 109,
        SelectOnlyOneItem = 110,
        GroupSubgroupDescriptionRequired_Dup1 = 111,
        GroupSubgroupSelectionRequired = 112,
        InvalidAccountClass = 113,
        InvalidRatioClass = 114,
        GroupSubgroupSelectionRequired_Dup1 = 115,
        AtLeastOneGroupingListRequired = 116,
        GroupingListSelectionRequired = 117,
        SelectOnlyOneGroupSubgroup = 118,
        GroupIndexInvalidCharacters = 119,
        SelectionCannotIncludeGroupAndSubgroup = 120,
        /// <summary>
        /// InvalidAccountClass exists as 113 and as 121. Both names must stay distinct because a
        /// caller chooses one of the two numbers, not the meaning.
        /// </summary>
        InvalidAccountClass_Dup1 = 121, 
        DuplicateGroupingListID = 122,
        ResultsInGroupSubgroupNameConflict = 123,
        SelectOnlyOneItem_Dup1 = 124,
        TaxGroupUneditable_Dup1 = 125,
        EnterValidNewGroupingListName = 126, 
        EnterValidGroupingListName = 127, 
        DuplicateGroupingListName = 128, 
        GroupIndexRequired = 129, 
        SubgroupSelectionRequired = 130,
        UnableToEditDeleteGroupSubgroup = 131,
        GroupingListIDMustBeNumber = 132,
        RatioClassSelectionRequired = 133,
        RatioClassAbbrevExceedsMaxCharacters = 134,
        SubgroupSelectionRequired_Dup1 = 135,
        GroupingListNameInvalidCharacters = 136,
        GroupingListNameInvalidCharacters_Dup1 = 137,
        GroupingListNameRequired = 138,
        GroupSubgroupRenameMayBreakTBLinks = 139,
        AssignAccountsSelectionInvalid = 140,
        DeleteGroupWarning = 141, 
        DuplicateGroupingListIndex_Dup1 = 142, 
        RatioClassAbbrevRequired = 143, 
        ItemFromListRequiredForRatioClass = 144,
        AccountGroupingWithNoTB = 145,
        DuplicateGroupingListName_Dup1 = 146, 
        DuplicateGroupingListName_Dup2 = 147,
        AllInformationRequired = 148,
        GroupSubgroupRenameMayBreakTBLinks_Dup1 = 149, 
        DropSubgroupOnAccountInvalid = 150, 
        UnableToEditSubgroup = 151, 
        GroupingListIDMustBeNumber_Dup1 = 152,
        DuplicateAbbrev = 153,
        AccountNumberRequired = 154,
        GroupMustBeEmpty = 155, 
        GroupingListNameNewInvalid = 156,
        GroupingListIDRequired = 157,
        GroupSubgroupIndexInvalidCharacters = 158,
        GroupSubgroupIndexInvalidCharacters_Dup1 = 159, 
        DropGroupOnAccountInvalid = 160, 
        SubgroupIndexRequired = 161, 
        AtLeastOneGroupingListRequired_Dup1 = 162, 
        AccountDescriptionRequired = 163, 
        DuplicateAccountNumber = 164, 
        DragDropToInvalidLocation = 165, 
        GroupingListIDRequired_Dup1 = 166, 
        DuplicateGroupingListID_Dup1 = 167, 
        DuplicateGroupingListID_Dup2 = 168,
        PasteGroupSubgroupOnAccountInvalid = 169, 
        SelectItemToDragDrop = 170, 
        GroupSubgroupIndexInvalidCharacters_Dup2 = 171, 
        DuplicateGroupingListName_Dup3 = 172, 
        DesignateDefaultGroupingList = 173, 
        OverwriteFileWithSameName = 174, 
        SelectGroupSubgroupAccountToDragDrop = 175, 
        DuplicateGroupingListID_Dup3 = 176, 
        GroupingListIDMustBeNumber_Dup2 = 177, 
        GroupingListNameRequired_Dup1 = 178, 
        ChangeGroupToSubgroupWarning = 179, 
        CutCopyPasteNotAllowed = 180, 
        DuplicateGroupSubgroupIndex = 181,
        NewTaxGroupUnallowed = 182, 
        ImportGroupingListIDConflictsWarning = 183, 
        DeleteGroupingListWarning = 184, 
        DuplicateGroupSubgroupName_Dup1 = 185, 
        GroupingListIDMustBeNumber_Dup3 = 186, 
        DeleteGroupSubgroupWarning = 187, 
        SelectOnlyOneSubgroup = 188, 
        DeleteGroupDeletesSubgroupsWarning = 189, 
        SelectionCannotIncludeGroupSubgroupAcct = 190,
        DeleteSubgroupUnassignsAccountsWarning = 191, 
        PasteGroupSubgroupOnAccountInvalid_Dup1 = 192, 
        DeleteRatioClassWarning = 193, 
        DuplicateGroupSubgroupIndex_Dup1 = 194, 
        DuplicateGroupSubgroupName_Dup2 = 195, 
        SubgroupDescriptionRequired = 196, 
        PasteUnallowedDuplicateSubgroupIndex = 197,
        PasteUnallowedDuplicateSubgroupName = 198, 
        UniqueGroupDescriptionAssigned = 199, 
        PasteGroupSubgroupOnAccountInvalid_Dup2 = 200,
        UnableToEditGroup = 201, 
        GroupingListNameExceedsMaxCharacters = 202,
        InvalidInputFile = 203,
        /// <summary>
        /// Codes 204, 206 and 207 are unnamed. From 205 upward the steps become irregular again, so
        /// free numbers can only be found by checking the list.
        /// </summary>
        SelectOneRow = 205,
        SelectView = 208, 
        CannotPasteGroupOrSubgroupOntoItself = 209, 
        SelectOneRow_Dup1 = 210, 
        ReservedGroupingListID = 211,
        ConsolidationGroupingListIDUneditable = 212,
        /// <summary>
        /// Trial-balance column and view setup messages run from here to about 300.
        /// ViewNameInvalidCharacters appears three times (218, 219, 228), each with its own text
        /// slot.
        /// </summary>
        UnableToDeleteTBColumn = 215, 
        ConsolidationGroupingListNameReserved = 216,
        ViewNameInvalidCharacters = 218, 
        ViewNameInvalidCharacters_Dup1 = 219, 
        SelectDifferentColumn = 220, 
        ViewNameRequiredViewNotCreated = 225, 
        ViewNameInvalidCharacters_Dup2 = 228, 
        ViewNameRequired = 230, 
        VarianceColumnMustBeSelected = 231, 
        DeleteVarianceColumnWarning = 235, 
        TBColumnsAtMax = 238, 
        BalanceColumnSelectionRequired = 240, 
        PriorPeriodSelectionRequired = 245, 
        ColumnNameRequired = 246, 
        ColumnNameInvalidCharacters = 248, 
        ColumnAbbrevRequired = 249, 
        DuplicateColumnName = 250, 
        ColumnAbbrevExceedsMaxCharacters = 252,
        DuplicateColumnAbbrev = 255, 
        ColumnAbbrevInvalidCharacters = 256, 
        DuplicateViewName = 258, 
        UnableToDeleteTBView = 260,
        DuplicateViewNameOriginalRestored = 265,
        ViewNameExceedsMaxCharacters = 268,
        ViewNameRequired_Dup1 = 270, 
        DeleteViewWarning = 275,
        DeleteRowWarning = 280,
        ColumnSelectionRequired = 285, 
        DeleteVarianceColumnWarning_Dup1 = 290, 
        InvalidFileName = 294, 
        EditGroupingListIDWarning = 297, 
        GroupingListIDChangedTBReportWarning = 298, 
        AdvancedDialogUnavailable = 299, 
        AtLeastOneTBViewRequired = 300,
        GroupSelectionRequired = 301, 
        TBReportColumnsDeleted = 310, 
        ReportNameRequired = 320, 
        AllVariancePropertiesRequired = 330, 
        RemoveRowVarianceColumnWarning = 340,
        /// <summary>
        /// Journal-entry messages begin at 400. Numbers 301 to 399 only partly used, with a large
        /// gap between 340 and 400.
        /// </summary>
        JEDescriptionRequired = 400, 
        WPRefReserveCharactersRemoved = 401, 
        JENumberRequired = 410, 
        JENumberValidRange = 411, 
        DuplicateJENumber = 415, 
        NewAccountAddedReminder = 420,
        JETypeRequired = 430, 
        DuplicateAccountNumber_Dup1 = 440, 
        AllFieldsRequired = 441, 
        AllFieldsRequired_Dup1 = 442, 
        AccountInfoIncomplete = 443, 
        AccountNumberInvalidCharacters = 450,
        GroupSubgroupIndexInvalidCharacters_Dup3 = 451, 
        DescriptionInvalidCharacters = 460, 
        JEDescriptionInvalid = 461,
        AccountNumberInvalid = 470, 
        DuplicateJENumber_Dup1 = 480, 
        NoAccountDetailRecordsInDatabase = 490, 
        AccountNumberInvalidForJE = 491, 
        InvalidNumberValue = 495, 
        BalanceAmountInvalid = 496, 
        ChartOfAccountsEmpty = 497, 
        /// <summary>
        /// The name carries the 254-character limit. If the enforced limit changes, the text tied
        /// to 498 and the name would no longer match, and the number itself must still stay 498.
        /// </summary>
        Max254Characters = 498, 
        AccountNumberInvalid_Dup1 = 499, 
        DeleteAccountWarning = 500, 
        BalanceAmountInvalidWithParameter = 502,
        JESelectionRequired = 510, 
        DeleteJEWarning = 511, 
        JETypeColumnNotInTBView = 512, 
        SaveJEChanges = 513,
        SaveAccountChanges = 550,
        ChangesNotSavedInWindow = 551,
        /// <summary>
        /// Write-up journal messages begin at 610. Codes 551 to 609 have no names.
        /// </summary>
        WriteUpJEInfoIncomplete = 610, 
        JETypeSelectionRequired = 660, 
        InvalidDataOnClipboardForImport = 665, 
        DateInvalid = 670, 
        WriteUpJournalsUnavailable = 675, 
        NoWriteUpTB = 680, 
        NoWriteUpTBWithoutCJE = 685, 
        ToBeImplemented = 690, 
        ReportNameInvalidCharacters = 691, 
        RowSelectionRequired = 710, 
        DeleteRowWarning_Dup1 = 720, 
        SourceFileDoesNotExist = 730, 
        SourceFileInvalidFormat = 740, 
        SourceFileDoesNotExist_Dup1 = 750,
        InvalidFileNameEntered = 755, 
        NameRequired = 760, 
        TickmarkFileInvalid = 765, 
        JESelectionRequired_Dup1 = 770, 
        JEDetailUnavailable = 774, 
        ReportNameInvalidCharacters_Dup1 = 780, 
        DeleteWriteUpJEWarning = 800, 
        DeleteWriteUpJournalWarning = 801, 
        DuplicateEntry = 810, 
        CreateReportConfirmation = 820, 
        WriteUpJournalTypeRequired = 830, 
        InvalidSelection = 840,
        DateNotWithinBinderDates = 850,
        DefaultDateNotWithinCurrentPeriod = 851,
        JEReferenceAtMax = 852,
        /// <summary>
        /// Numbering jumps from 852 to 1001. The 1000s hold account-length and Schedule M-3
        /// grouping-list prompts.
        /// </summary>
        AccountNumberExceedsMaxCharacters = 1001,
        OnlyOneTaxGroupingListCanBeM3Warning = 1011,
        SelectM3TaxGroupingListWarning = 1012,
        /// <summary>
        /// Tickmark file and definition messages start at 1210.
        /// </summary>
        TickmarkFileNotLocated = 1210, 
        TickmarkPathNotLocated = 1211, 
        CannotAddTickmarkNotCurrentEditor = 1220, 
        DuplicateTickmarkName = 1221, 
        FileNameInvalidCharacters = 1222, 
        DefaultDescriptionCannotBeUsed = 1223, 
        DefaultNameOrDescriptionCannotBeUsed = 1224, 
        TBNoLongerExistsForReport = 1330, 
        /// <summary>
        /// Import messages (clipboard, text files, prior-period data, rounding accounts) occupy
        /// 1400 through 1470. Several import names repeat with _Dup1 at other numbers, for example
        /// RoundingAccountWillBeDeleted at 1400 and 1455.
        /// </summary>
        RoundingAccountWillBeDeleted = 1400, 
        InvalidDataOnClipboardForImport_Dup1 = 1405, 
        InvalidTextFile = 1406, 
        /// <summary>
        /// Tab-delimited and comma-delimited failures have separate codes, so the caller must pass
        /// the one matching the import type it attempted.
        /// </summary>
        NotTabDelimitedFile = 1407, 
        NotCommaDelimitedFile = 1408, 
        InvalidDataOnClipboard = 1409, 
        OverwriteTBDataWarning = 1410, 
        UnableToOpenFileSelectCorrectFile = 1411, 
        FileDoesNotExistSelectDifferentClient = 1412, 
        ClientSelectionRequired = 1413, 
        ImportAccountsMaxRangeExceeeded = 1414, 
        InvalidFileFormat = 1415, 
        DuplicateGroupingNamesWillBeRenamed = 1420, 
        CannotCreateACEIMPFile = 1421,
        CannotLoadACEIMPFile = 1422,
        ResetAllGroupMappings = 1423,
        ACEIMPFileNotLocated = 1424, 
        UnableToConvertTaxEntity990TaxCodes = 1425, 
        TaxEntityNotFound = 1426, 
        BlankGoSystemAuditTaxCodeDescriptions = 1427, 
        CloseATBToConvertData = 1428, 
        TaxVendorAndEntityRequired = 1429,
        ImportedDataContainsInvalidInfo = 1430, 
        ImportMax36PriorPeriodsExceeded = 1431, 
        TBColumnsRequiredForImport = 1440, 
        ImportOverwriteWarning = 1441,
        ChartOfAccountsEmpty_Dup1 = 1442, 
        BlankAccountNumbersDetected = 1443,
        DuplicateAccountNumbersDetected = 1444,
        SaveMappingConfirmation = 1445,
        InvalidAccountNumbersDescriptionsDetected = 1446,
        RoundingAccountRequiredForImport = 1447,
        RemoveInvalidOrDuplicateAccounts = 1448, 
        AccountInfoInvalid = 1449, 
        DescriptionColumnSelectionRequiredForImport = 1450,
        AccountColumnSelectionRequiredForImport = 1451, 
        BalanceColumnContainsNonNumericValue = 1452, 
        DuplicateAccountNumber_Dup2 = 1453, 
        ConversionProcessMayTaxAWhile = 1454,
        RoundingAccountWillBeDeleted_Dup1 = 1455, 
        NoTBInBinder = 1456, 
        AccountColumnAssignmentRequiredForRounding = 1457, 
        ImportAppendWarning = 1458, 
        ImportAccountNumbersOverMaxCharacters = 1459, 
        ImportAccountDescriptionOverMaxCharacters = 1460, 
        ImportNumberOfAccountsMaxExceeded = 1461, 
        TBSelectionRequiredBeforeHeaderSelection = 1462, 
        OpenImportedTB = 1463, 
        BinderPeriodSequenceDifferentFromGaldalinTBFile = 1464, 
        AccountNumberInvalidCharacters_Dup1 = 1465,
        AccountDescriptionInvalidCharacters = 1466, 
        BinderPeriodSequenceDifferentFromGaldalinWUFile = 1467, 
        ImportOverwriteWarning_Dup1 = 1468, 
        ImportSuccessfulOpenFundsSetup = 1469, 
        FundIndexMaxCharactersExceeded = 1470, 
        /// <summary>
        /// Consolidation results begin at 1501. Consolidation setup prompts are numbered separately
        /// from 2800.
        /// </summary>
        ConsolidatedTBRequired = 1501,
        BlankAccountDescriptionDetected = 1502,
        AccountsForConsolidatedTBExceeded = 1503,
        ConsolidationFailureUnknown = 1504,
        AbbreviationInvalidCharactersEnterValid = 1505,
        BlankItemsDetected = 1506,
        /// <summary>
        /// 1710 is the only named code between 1506 and 1801.
        /// </summary>
        RefreshFailedInLockedProtectedWP = 1710,
        /// <summary>
        /// Trial-balance link messages run from 1801 to 1901. Limits written into names, such as
        /// 850 or 540 characters, are part of the name only. The enum does not enforce them.
        /// </summary>
        LinksSelectionRequired = 1801, 
        FormulaNameRequired = 1802, 
        TBLinkFormulaInvalid = 1803, 
        SelectValidName = 1805,
        /// <summary>
        /// The 850-character limit appears in four names (1806 to 1809). The 7550-character limit
        /// at 8013 to 8016 has the same set of cases, so a change to either limit affects a group
        /// of codes, not one.
        /// </summary>
        WPTBLinkExceeds850Characters = 1806, 
        TBLinkExceeds850Characters = 1807, 
        ReduceTBLinkBelow850Characters = 1808, 
        TBLinkUnchangedDueTo850CharacterMax = 1809, 
        TBSelectionRequired = 1810, 
        DuplicateName = 1815, 
        SelectEntireTBLink = 1820, 
        TBLinkOver540CharactersLockWarning = 1822, 
        TBLinkOver540CharactersFreezeWarning = 1823, 
        TBLinkOver540CharactersFreezeWarning_Dup1 = 1824, 
        FormulaCannotBeEmpty = 1825, 
        UseCopyAndPasteTBLinkFunctions = 1830, 
        FormulaCannotBeEmpty_Dup1 = 1835, 
        ClipboardNotAvailable = 1837, 
        SelectionNotValid = 1840, 
        InvalidCellSelectedForTBLinkData = 1842,
        WPRefCellsInvalidForTBLink = 1843, 
        WPRefCellsIgnoredForPasteTBLink = 1844, 
        ChangesPermanentWarning = 1845, 
        TBLinksInvalidAcrossBinders = 1850, 
        PasteTBLinkInvalidAcrossBinders = 1851, 
        DeleteSavedTBLinkFormulaWarning = 1855, 
        TBLinkUnavailableInNonEngWP = 1860, 
        ItemSelectionRequiredForDelete = 1865, 
        TBLinkSelectionRequired = 1870, 
        TBLinkTBReferenceInvalid = 1875, 
        InvalidDataOnClipboardForTBLink = 1880, 
        TBNameIncludesRestrictedCharacters = 1881, 
        OverwriteSavedTBLinkFormulaWarning = 1882,
        RoundingNumberIntegerRange = 1887, 
        NoMoreValuesInTBLinkOver850Characters = 1888, 
        PasteTBLinkRequest = 1889, 
        TBLinkSelectionRequired_Dup1 = 1891, 
        RefreshTBAndRecopyTBLinks = 1894, 
        FunctionAvailableOnlyInWord = 1895, 
        ExcelFormulaMaxLengthReplaceTBName = 1896, 
        CopyTBLinkNotInTBDetailSheet = 1897, 
        PasteSumInvalidWithAcctNumberOrDesc = 1898, 
        TBLinkSelectionRequired_Dup2 = 1899, 
        ExcelFormulaMaxLengthGroupAccounts = 1900, 
        EngagementCalculatedCell = 1901,
        UseJESummaryToChangeJE = 1910, 
        UseTBEditModeOrEngagementFunction = 1920, 
        ChartOfAccountsEmptyForTBEditMode = 1921,
        UseChartOfAccountsFunction = 1930, 
        WPRefNotAllowedInJEDetailRow = 1931, 
        ThisPartOfTBUneditable = 1940, 
        ModifySubTBsAndReconsolidate = 1950,
        AccountNumberAndDescriptionRequired = 1960, 
        UseTBColumnSetupToModifyBalanceAbbrev = 1970, 
        WPRefMaxLengthExceeded = 1980,
        PasteMultipleCellsInTBNotAllowed = 1990, 
        AvailableOnlyInWPRefColumn = 1991, 
        WPRefNotAllowedInJEDetailRow_Dup1 = 1992, 
        TBMultipleCellDeleteNotAllowed = 1993, 
        FunctionNotAllowedInEngagement = 1994, 
        /// <summary>
        /// Context checks from 2010 to 2070 report that a function was called from the wrong kind
        /// of document (TB, report, workpaper or consolidated TB). The variants differ only in
        /// which kinds are allowed.
        /// </summary>
        NotEngagementTBOrWP = 2010, 
        NotEngagementTB = 2020, 
        NotEngagementWorkpaper = 2030, 
        ReportsAndWorkpapersOnly = 2040, 
        NotEngagementTBOrReport = 2050, 
        NotConsolidatedTB = 2060, 
        AvailableOnlyInEngagement = 2070, 
        ReportCreatedInUnfiledWorkpapers = 2071, 
        WorkbookIsProtected = 2072,
        WorkpaperIsProtected = 2073, 
        AvailableOnlyWhenWPViewedOutside = 2080,
        RunImportDatabaseConversionToUpdateTB = 2090, 
        NumericValuesOnlyInBalanceColumn = 2100, 
        /// <summary>
        /// Protection, freeze and publish refusals start here. Some related refusals are numbered
        /// again in the 3800s, so both ranges need to be checked when a message changes.
        /// </summary>
        TBCurrentEditorOnly = 2120, 
        PublishUnallowedForProtectedWP = 2129, 
        UnallowedForProtectedOrFrozenWP = 2130, 
        RefreshUnallowedForWP = 2131, 
        UnallowedForProtectedOrFinalizedOrNonCEWP = 2132, 
        UnallowedForProtectedOrFinalizedWP = 2133,
        UnallowedForPublishedWP = 2134, 
        RefreshUnallowedForExcelProtectedWP = 2135, 
        ClipboardTooLarge = 2140, 
        WorkpaperInTrashOrConflicts = 2141, 
        ReportNameApostropheInvalid = 2142, 
        InsufficientRightsToCreateWP = 2150,
        DefaultGroupingListRequired = 2160, 
        AllowedOnlyInFullEngagementVersion = 2580, 
        AllowedOnlyInEngagementWorkpapers = 2680, 
        PasteUnallowedInSelectedArea = 2740, 
        CloseWPToPublish = 2750, 
        /// <summary>
        /// Consolidation setup and validation prompts occupy 2800 to 2880.
        /// </summary>
        TBInfoIncompleteWarning = 2800, 
        SameGroupingListRequiredForSubTBs = 2801, 
        SubsidiaryTrialBalanceIsAlreadyInUse = 2802, 
        SelectSubsidiaryTrialBalanceFirst = 2803, 
        SubsidiaryGroupingListCannotBeBlank = 2804, 
        FieldCannotBeBlank = 2805, 
        SubsidiaryColumnInvalidCategory = 2806, 
        SubsidiaryColumnInvalidPriorPeriodNumber = 2807, 
        ConsolidationMustHaveOneOverridingSubsidiary = 2808, 
        ConsolidationInvalidNumberOfPriorPeriods = 2809, 
        RemoveSubsidiaryFromConsolidationWarning = 2810, 
        RemoveSubsidiaryFromReconsolidationWarning = 2811, 
        ConsolidationInvalidConsolidationLevel = 2812,
        ConsolidationInvalidRounding = 2813, 
        ConsolidationChoseNotToConsolidate = 2814, 
        ProblemsDuringConsolidation = 2815, 
        SelectOverridingTB = 2820,
        TBAbbrevRequired = 2830, 
        DuplicateAbbrev_Dup1 = 2840, 
        ConsolidatePriorPeriodDataWarning = 2850,
        SelectTBForConsolidation = 2860, 
        RoundingAccountRequired = 2870, 
        ConsolidationColumnAbbrevMaxExceeded = 2880, 
        /// <summary>
        /// Workpaper-reference, custom-sheet, header and printer messages sit between 3000 and
        /// 3205, with gaps between them.
        /// </summary>
        CannotInsertWPRefInComputedColumn = 3000, 
        NoWorkpaperReferencesInBinder = 3001, 
        PropertiesUnavailableRefreshAndRetry = 3002, 
		AvailableOnlyForTBReportCustomSheet = 3003, 
        InvalidNameInRenamedSheet = 3004, 
        FileFormatUnallowedForSaveToBinder = 3006, 
        AttemptToImportOverExistingId = 3061,
        HeaderOrFooterMaxCharactersExceeded = 3200,
        SaveUpdatesToCustomDocumentProperties = 3201,
        InstalledPrinterRequired = 3205,
        /// <summary>
        /// Footnote-related codes 3400 to 3420 share a prefix of unexplained letters, which is kept
        /// exactly as it stands.
        /// </summary>
        MELRILIXFootnotePathRequired = 3400, 
		FinancialStatementDisclosureLicenseRequired = 3410,
        NotValidMELRILIXFootnote = 3420, 
        /// <summary>
        /// UnknownError is a fixed code like any other, not a sentinel. Empty (0) remains the only
        /// value that means "no message".
        /// </summary>
        UnknownError = 3500, 
        /// <summary>
        /// Codes 3501 to 3533 ask the user to close a named window before continuing, one per
        /// window. Adding a window needs a new number after 3533, or after the last one used.
        /// </summary>
        ClosePasteTBLinkWindow = 3501, 
        CloseInsertTBLinkWindow = 3502, 
        CloseDrillDownTBLinkWindow = 3503, 
        CloseQuickViewWindow = 3504, 
        CloseWPReferenceWindow = 3505, 
        CloseDateFunctionWindow = 3506, 
        CloseReplaceTBLinkNameWindow = 3507, 
        ClosePasteTBImportWindow = 3508,
        CloseTBColumnSetupWindow = 3509,
        CloseAccountGroupingsWindow = 3510, 
        CloseImportConversionWizardWindow = 3511, 
        CloseChartofAccountsWindow = 3512, 
        CloseConsolidateTBWindow = 3513, 
        CloseJESummaryWindow = 3514, 
        CloseJEDetailWindow = 3515,
        CloseWriteUpJEWindow = 3516,
        ClosePropertiesWindow = 3517,
        CloseCreateTBReportWindow = 3518,
        CloseConsolidateReportWindow = 3519,
        CloseCreateWUReportWindow = 3520,
        CloseCreateJEReportWindow = 3521,
        /// <summary>
        /// Three retry prompts (3522, 3523, 3525) are interleaved with the close-window codes
        /// rather than kept separate, so the range cannot be read as "close window" only.
        /// </summary>
        RetryAfterRefreshCompletes = 3522,
        RetryAfterFreezeUnfreezeCompletes = 3523,
        CloseTickmarkDefinitionWindow = 3524,
        RetryAfterTBEditModeCompletes = 3525,
        CloseActiveQuikLinkWindow = 3526,
        CloseInsertTBLinkDialog = 3527,
        CloseInsertWPRefDialog = 3528,
        CloseClassificationsWindow = 3529,
        CloseImportfromEngagementTBWindow = 3530,
        CloseCheckForSourceTBWindow = 3531,
        ClosePasteFundsImportWindow = 3532, 
        CloseFundsSetupWindow = 3533, 
        /// <summary>
        /// Tax-transfer messages run from 3600 to 3667. Most operations have two codes, one ending
        /// in Quiklink (3601 to 3608) and one ending in DesktopUpdate (3654 to 3663). Callers pick
        /// by the transfer mode in use, and adding an operation means adding both.
        /// </summary>
        TaxReturnMustBeOpenForQuiklink = 3600, 
        RenameDeleteGroupListIDDisablesQuiklink = 3601, 
        RemovingBalanceColumnDisablesQuiklink = 3602, 
        DeletingViewDisablesQuiklink = 3603, 
        ImportingTBDataDisablesQuiklink = 3604, 
        ConsolidatingTBDisablesQuiklink = 3605, 
        ChangingFedTaxBalColumnDisablesQuiklink = 3606, 
        ImportConflictingGroupListIDDisablesQuiklink = 3607, 
        PasteSubgroupToGroupDisablesQuiklink = 3608, 
        GaldalinTaxProcessActiveRetryEngActivity = 3609, 
        OpenTaxReturnOrBreakDynalink = 3610, 
        ConfigureForOrReprocessDynalink = 3613, 
        UnableToEditSendToTaxOption = 3614,
        ChangingM3SelectionDisablesQuiklink = 3615,
        ChangingM3SelectionDisablesDesktopUpdate = 3616,
		SchM3CheckBoxInGroupingListOptions = 3617,
		JEDetailLineM3DesignationChanged = 3618,
		ChangingToFedTaxJETypeDefaultsM3Selection = 3619,
		MovingToFedTaxJETypeDefaultsM3Selection = 3620,
        TBSynchronizationInProcess = 3622,
        TurningOffQuiklinkUpdateBreaksDynalink = 3624,
        UserNotCEOfAnyDynalinkTB = 3625,
        ConfigureForOrReprocessDynalinkForThisTB = 3650,
        OpenTaxReturnToQuiklinkJump = 3651,
        OpenTaxReturnOrBreakDynalink_Dup1 = 3652,
        CompleteGaldalinTaxProcessToQuiklink = 3653,
        RenameDeleteGroupListIDDisablesDesktopUpdate = 3654, 
        RemovingBalanceColumnDisablesDesktopUpdate = 3655, 
        DeletingViewDisablesDesktopUpdate = 3656, 
        ImportingTBDataDisablesDesktopUpdate = 3657, 
        ConsolidatingTBDisablesDesktopUpdate = 3658, 
        ChangingFedTaxBalColumnDisablesDesktopUpdate = 3659,
        /// <summary>
        /// The spellings Quicklink and Quiklink both occur in names. Renaming either would change
        /// every reference, but not the number.
        /// </summary>
        QuicklinkUnavailbleWithWebGaldalinTax = 3660, 
        ConsolidatingBreaksDynalinkWarning = 3661, 
        ImportConflictingGroupListIDDisablesDesktopUpdate = 3662, 
        PasteSubgroupToGroupDisablesDestopUpdate = 3663, 
        TurningOffDesktopUpdatesBreaksDynalink = 3664, 
        TurningOffDesktopUpdatesTBChangesNotTransferred = 3665, 
        ChangeWillBreakDynalink = 3667,
        /// <summary>
        /// Trial-balance state-file failures (clear, set, lock, parse, open for read, open for
        /// write) are 3701 to 3706, one code per step, so a caller can report which step failed.
        /// </summary>
        UnableToClearTBStateInfo = 3701, 
        UnableToSetTBStateInfo = 3702, 
        UnableToLockTBStateFile = 3703, 
        InvalidFormatForParsingTBStateInfo = 3704, 
        ErrorOpeningTBStateFileForRead = 3705, 
        ErrorOpeningTBStateFileForWrite = 3706, 
        /// <summary>
        /// Freeze and unfreeze messages for Word and Excel workpapers are 3801 to 3818. Word and
        /// Excel are split because the protection step named in each message differs.
        /// </summary>
        CloseLockedWorkpaperToFreezeUnfreeze = 3801, 
        WordWPRemoveProtectionToFreeze = 3802, 
        WordWPRemoveProtectionToUnfreeze = 3803, 
        ExcelWPRemoveProtectionToFreeze = 3804, 
        ExcelWPRemoveProtectionToUnfreeze = 3805, 
        WPLinksAlreadyFrozen = 3806, 
        WPLinksAlreadyUnfrozen = 3807, 
        RefreshUnallowedForProtectedOrFrozenWP = 3808, 
        WPIsReadOnly = 3809, 
        FreezeWPLinksWarning = 3810, 
        UnfreezeWPLinksWarning = 3811, 
        UnableToSaveAsTemplateProtectedOrFrozenWP = 3812, 
        InsufficientRightsToFreezelinks = 3813, 
        InsufficientRightsToUnfreezelinks = 3814, 
        RefreshUnallowedForProtectedOrFrozenWP_Dup1 = 3815, 
        ProtectedOrFrozenWPPrintWarning = 3816, 
        RetryFreezeProcess = 3817,
        RetryUnfreezeProcess = 3818,
        /// <summary>
        /// From 3819 onward the codes mix labels, fragments and low-level errors rather than only
        /// full prompts. Names like Module, Procedure, ErrorColon and Key read as parts of a
        /// composed message.
        /// </summary>
        FunctionNotDefined = 3819, 
        Undefined = 3820,
        LevelUndefined = 3821, 
        NetIncomeRowInvalidForTBLinks = 3822, 
        SyvaLorfxEngagement = 3823, 
        NoTBInBinder_Dup3 = 3824, 
        UpdateAllTaxlinesWarning = 3825, 
        UpdateAllTaxlinesWarning_Dup1 = 3826, 
        RowSelectionRequiredForDelete = 3827, 
        AtLeastOneAccountClassRequired = 3828, 
        AtLeastOneRatioClassRequired = 3829, 
        RowSelectionRequiredForDelete_Dup1 = 3830, 
        DeleteAccountClassWarnng = 3831, 
        DeleteItemWarning = 3832,
        EnterAbbrev = 3833, 
        EnterAccountType = 3834, 
        EnterDescription = 3835, 
        AccountTypeDescriptionRequired = 3836, 
        /// <summary>
        /// Zip, clipboard, registry and path helper failures start at 3837. The same set reappears
        /// at 3895 to 3904 and again at 5710 to 5724 with _Dup suffixes, each with its own number.
        /// </summary>
        UnzipError = 3837,
        FindTempError = 3838, 
        InitUNZIPCmdStructError = 3839, 
        SetTextError = 3840, 
        GetTextError = 3841, 
        EmptyClipboardError = 3842, 
        CarryReturnFilterError = 3843, 
        OpenRegistryKeyEntryError = 3844, 
        DeleteRegistryKeyEntryError = 3845, 
        /// <summary>
        /// ODBCRegistry and YourAppName name text entries, and their content is not given by the
        /// enum.
        /// </summary>
        ODBCRegistry = 3846,
        YourAppName = 3847,
        RetrieveRegistryKeyEntryError = 3848, 
        ODBCRegistry_Dup1 = 3849, 
        FindAfter = 3850, 
        FindBefore = 3851, 
        GetPath = 3852, 
        GetFilename = 3853, 
        OpenProtectedDatabase = 3854, 
        fensaTiaEngagement = 3855, 
        ProcessPVCmbTBsChangeError = 3856, 
        UpdateDatabaseQuery = 3857, 
        UpdateDatabaseQueryToCurrVersion = 3858, 
        GaldalinEngagement = 3859, 
        GetCurrentFirstSumValue = 3860, 
        NoWUJournalType = 3861, 
        CalcTotalsError = 3862, 
        PVCmbTypeClickError = 3863, 
        iGetColumnIDError = 3864, 
        AccountClassAbbrevRequired = 3865, 
        RatioClassAbbrevRequired_Dup1 = 3866, 
        RetryImportGrouping = 3867, 
        CannotGetUniqueReportName = 3868, 
        CannotFindLogFile = 3869, 
        PreConsolAndConsolColumnNotFound = 3870,
        UnableToInsertWorkbook = 3871, 
        CannotGetUniqueReportName_Dup1 = 3872, 
        GaldalinWriteUpXMLFileRequired = 3873, 
        GaldalinTrialBalanceXMLFileRequired = 3874, 
        GaldalinWriteUpCurrentPeriodRequired = 3875, 
        GaldalinTrialBalanceCurrentPeriodRequired = 3876, 
        TaxEntityRequired = 3877, 
        TaxVendorRequired = 3878, 
        GaldalinAuditCurrentPeriodRequired = 3879, 
        TrialBalanceRequired = 3880, 
        CannotAddSubgroupsTableNotInAOPTX = 3881,
        DeleteAccountClassWarnng_Dup1 = 3882, 
        AccountTypeDescInvalidCharacters = 3883, 
        DuplicateAccountTypeDescription = 3884, 
        AbbreviationInvalidCharactersRemoveInvalid = 3885,
        DuplicateClassificationAbbrev = 3886, 
        NoFilesFound = 3887, 
        ImportAccountsAppendWarning = 3888,
        ATBRequiredFilesNotFound = 3889, 
        PriorPeriodsCannotBeLessThanZero = 3890, 
        GaldalinWriteUpFileInvalid = 3891, 
        GaldalinTrialBalanceFileInvalid = 3892, 
        /// <summary>
        /// WasGeneratedBy appears here and again at 3929. Both are labels for composed text, not
        /// standalone warnings.
        /// </summary>
        WasGeneratedBy = 3893, 
        PostalCodeError = 3894, 
        InitZIPCmdStructError = 3895, 
        OpenRegistryKeyEntryError_Dup1 = 3896, 
        KeyPath = 3897, 
        DLLReturned = 3898, 
        DeleteRegistryKeyEntryError_Dup1 = 3899, 
        DLLReturned_Dup1 = 3900, 
        Key = 3902, 
        SetRegistryKeyEntryError = 3903, 
        CreateRegistryKeyEntryError = 3904, 
        GaldalinEngagement_Dup1 = 3905, 
        ClassificationDescInvalidCharacters = 3906, 
        DuplicateClassificationDesc = 3907, 
        DuplicateRatioClassAbbrev = 3908, 
        RatioClassDescriptionRequired = 3909, 
        RatioClassDescInvalidCharacters = 3910, 
        ClassTypeRequired = 3911, 
        /// <summary>
        /// ExcelRunning, ExcelNotRunning and ExcelStatus are three separate codes, so a status
        /// report can select the matching text by number.
        /// </summary>
        ExcelRunning = 3912, 
        ExcelNotRunning = 3913, 
        ExcelStatus = 3914, 
        RetryAfterLocateATBFiles = 3915, 
        NeedToBeImplementd = 3916, 
        /// <summary>
        /// Placeholder-like names here still hold real numbers. Removing them frees numbers that
        /// text tables may already use.
        /// </summary>
        ThisIsMessageBox = 3917, 
        ChoseEdit = 3918,
        ChosePaste = 3919, 
        InvalidFile = 3920,
        ErrorPound = 3921, 
        ErrorColon = 3922, 
        Module = 3923, 
        Procedure = 3924, 
        UnexpectedError = 3925, 
        SelectedLinksRequired = 3926, 
        Error = 3927, 
        CannotCreateFensaTiaColumnAndViewToolbar = 3928, 
        WasGeneratedBy_Dup1 = 3929, 
        /// <summary>
        /// Import-wizard labels start around here: import type, file names, tax vendor and type,
        /// rounding. Many recur between 4330 and 4500 under _Dup names.
        /// </summary>
        ImportTypeGaldalinWriteUp = 3930, 
        DuplicateRatioClassDesc = 3931, 
        ImportTypeGaldalinTrialBalance = 3935, 
        ImportEngagementTBName = 3940, 
        GaldalinWriteUpFileName = 3945, 
        GaldalinTrialBalanceFileName = 3950, 
        CreateNewGrouping = 3955, 
        FromLeadAndSublead = 3960,
        TaxConversion = 3965, 
        TaxVendor = 3970, 
        TaxType = 3975, 
        TaxVendorGroupingName = 3980, 
        NumberImportedAccounts = 3985, 
        AccountsWithInvalidAccountNumber = 3986,
        InvalidApostropheCharacter = 3987, 
        NumberLeadClassesNotConverted = 3990,
        PriorPeriodDataConverted = 3995,
        ReadOnlyExcelWPSaveOutsideEng = 3996, 
        CannotRefreshWordReadingView = 3997, 
        /// <summary>
        /// Begin (4000) and End (4005) are ordinary message codes. They do not bound any range in
        /// this enum, and values fall on both sides of them.
        /// </summary>
        Begin = 4000, 
        End = 4005, 
        AccountNumberDescInvalidCharacterReplacement = 4010, 
        fensaTiaConversionWizard = 4015, 
        CannotAddSubgroupToMELRILIXTable = 4020,
        DoesNotExistInAOPTX = 4025, 
        TBTaxGroupingListDoesNotMatchTGUW = 4027, 
        GaldalinEngagement_Dup2 = 4030, 
        GaldalinEngagementConversionWizard = 4035,
        ConversionSuccessful = 4040, 
        /// <summary>
        /// Conversion failure codes run from 4045 to 4200, one per step, so the reported number
        /// identifies the failing step. 4045 and 4200 are both unknown-error variants.
        /// </summary>
        Conversion1XFailedUnknownError = 4045, 
        Conversion1XFailedUnableToBackupWP = 4050, 
        Conversion1XFailedUnableToRestoreWP = 4055, 
        Conversion1XFailedUnableToLocateBackupFile = 4060, 
        Conversion1XSucceededUnableToDeleteBackupFile = 4065,
        Conversion1XFailedConvertDocumentFailed = 4070, 
        Conversion1XFailedConvertTBLinkFailed = 4075, 
        Conversion1XFailedConvertTBDatabaseFailed = 4080, 
        Conversion1XWorkpaperMustBeConvertedByCE = 4085, 
        Conversion1XFailedSetWPTypeFailed = 4090, 
        Conversion1XFailedPermissionDenied = 4095, 
        Conversion1XFailedReportHeaderFailed = 4100, 
        Conversion1XFailedConvertDetailReportFailed = 4105,
        Conversion1XFailedConvertSummaryReportFailed = 4110, 
        Conversion1XFailedConvertDetailReportBaseRowFailed = 4115, 
        Conversion1XFailedConvertSummaryBaseRowFailed = 4120, 
        Conversion1XFailedCreatePivotTableFailed = 4125, 
        Conversion1XFailedConvertJEReportFailed = 4130, 
        Conversion1XFailedConvertAcctDetailFailed = 4135, 
        Conversion1XFailedConvertJESummaryDetailFailed = 4140, 
        Conversion1XFailedConvertGroupingListFailed = 4145, 
        Conversion1XFailedConvertAcctGroupingAssignmentsFailed = 4150, 
        Conversion1XFailedConvertTBColumnSetupFailed = 4155, 
        Conversion1XFailedGroupingListTemplatesNotInFolder = 4160,
        Conversion1XFailedTBTemplatesNotInFolder = 4165, 
        Conversion1XFailedTBNotFrom1x = 4170, 
        Conversion1XFailedFolderDoesNotExist = 4175, 
        /// <summary>
        /// The limit of 8000 accounts stated in this name is not enforced by the enum.
        /// </summary>
        Conversion1XFailedOver8000AcctsInTB = 4180,
        Conversion1XFailedAtLeastOneAcctNotFound = 4185, 
        Conversion1XFailedTBTemplateDoesNotExist = 4190,
        Conversion1XFailed20TMPLFileNotFound = 4195,
        Conversion1XFailedUnknownError_Dup1 = 4200, 
        /// <summary>
        /// Tax grouping-list update utility messages, and the prompts that break a dynamic link,
        /// are grouped at 4205 to 4295.
        /// </summary>
        OperationBreaksDynalinkWarning = 4205, 
        OverwritingTBBreaksDynalink = 4206,
        TBDataSuccessfullyRetrieved = 4210, 
        No2005OrLaterTaxGroupingList = 4215, 
        AllTaxGroupsPopulatedSuccessfully = 4220,
        AllTaxGroupsNotPopulatedSuccessfully = 4225, 
        CloseTBsExceptTBWithGroupingListToUpdate = 4230,
        CloseUtilityOpenTBToRetrieveData = 4235,
        LastLoggedInUserNotCEOfTB = 4240, 
        CloseAndOpenTBToTryAgain = 4245,
        TaxGroupingListUpdatedSuccessfully = 4250, 
        SelectNoActionAddOrRemoveToTryAgain = 4255,
        GroupingListSelectionRequiredToUpdate = 4260,
        No2005OrLaterTaxGroupingList_Dup1 = 4265,
        NoChangesSelectedForGroupingList = 4270, 
        NoTaxGroupsInGroupingList = 4275, 
        TaxGroupingListNoLongerAvailable = 4280, 
        OpenTBToRunUtility = 4285, 
        CloseUtilityOpenTBToUpdateTaxGroupingList = 4290, 
        CloseUtilityOpenTBToPopulateTaxGroups = 4295, 
        /// <summary>
        /// DLL registration utility messages occupy 4300 to 4320.
        /// </summary>
        EngagementDLLUtility = 4300, 
        SelectEngagementDLLPath = 4305, 
        RegisterDLLsSuccessfully = 4310, 
        UnregisterDLLsSuccessfully = 4315, 
        MissingDLL = 4320, 
        ReviewerSignOffSaveChangesWarning = 4325, 
        /// <summary>
        /// Import labels and field captions from 4330 to 4505 are mostly text for wizard screens
        /// rather than errors.
        /// </summary>
        ImportTypeExcelClipboard = 4330,
        ImportToEngagementTBName = 4335,
        ImportTypeASCIITxtTabDelimited = 4340,
        ImportTypeASCIITxtCommaDelimited = 4345, 
        ClientFileName = 4355, 
        ImportTypeATBWriteUp = 4360,
        ClientCompany = 4375, 
        CompanyDataPath = 4380,
        ImportType = 4385, 
        ATBForWindows = 4390,
        ATBForDOS = 4395,
        CreateNewGrouping_Dup1 = 4405,
        ImportTypeGoSystemAudit = 4410,
        GoSystemAuditFileName = 4415,
        MapFromGoSystemAuditGrouping = 4420,
        TaxConversion_Dup1 = 4425,
        TaxVendor_Dup1 = 4430,
        TaxType_Dup1 = 4435,
        TaxGroupingListName = 4440,
        Rounding = 4445,
        RoundingAccountNumber = 4450,
        RoudingAccountDescription = 4455,
        RoundingAccountAmount = 4460,
        NumberImportedAccounts_Dup1 = 4465,
        ToExistingEngagementGrouping = 4470,
        ClientNumber = 4475,
        SelectGaldalinWriteUpExportFile = 4480,
        SelectGaldalinTrialBalanceExportFile = 4485,
        Finish = 4490,
        OK = 4495,
        LoadMappingFromFile = 4500, 
        SaveMappingToFile = 4505, 
        /// <summary>
        /// Import conflict and binder access messages follow from 4510 to 4562.
        /// </summary>
        WillBeRenamedTo = 4510, 
        LeadSubleadWillBeRenamedTo = 4515,
        NotAllRequiredFieldsSelected = 4520, 
        WPInConflictTabSelectAnother = 4525, 
        SourceBinderLocked = 4530, 
        ProblemAccessingBinderSelectAnother = 4535,
        ProblemAccessingBinderSelectAnother_Dup1 = 4540, 
        WPInConflictTabSelectAnother_Dup1 = 4545,
        ImportTBSelectionsInvalid = 4550,
        WPInConflictTabSelectAnother_Dup2 = 4555,
        ImportProcessMayTakeAWhile = 4560,
        ExcelWorkbookNotQuickBookTBReport = 4561, 
        ExcelQuickBookDataReformatted = 4562, 
        /// <summary>
        /// Protected-files utility and login messages start at 5701. 5708, 5709 and 5715 supply the
        /// number, description and source parts of an error report.
        /// </summary>
        SelectingFiles = 5701, 
        InvalidPasswordRetry = 5702, 
        Login = 5703, 
        ProtectedFileUtiltyAlreadyRunning = 5704, 
        GaldalinEngagementProtectedFilesUtility = 5705, 
        ProcessCompletedSuccessfully = 5706, 
        InitializationFileError = 5707, 
        ErrorNumberColon = 5708, 
        ErrorDescription = 5709, 
        CoCreateGuidFailed = 5710, 
        /// <summary>
        /// NotYourFault is an ordinary code whose text is looked up like any other.
        /// </summary>
        NotYourFault = 5711, 
        CreateRegistryKeyEntryError_Dup1 = 5712, 
        Key_Dup1 = 5713, 
        DLLReturned_Dup2 = 5714, 
        ErrorSource = 5715, 
        CarryReturnFilterError_Dup1 = 5716, 
        OpenRegistryKeyEntryError_Dup2 = 5717, 
        KeyPath_Dup1 = 5718, 
        YourAppName_Dup1 = 5719, 
        ODBCRegistry_Dup2 = 5720, 
        DeleteRegistryKeyEntryError_Dup2 = 5721, 
        RetrieveRegistryKeyEntryError_Dup1 = 5722, 
        SetRegistryKeyEntryError_Dup1 = 5723, 
        GetRegKeyError = 5724, 
        CannotCreatePasswordRefFile = 5725, 
        AccountClassDescriptionRequired = 5726, 
        /// <summary>
        /// Short labels (WU, Total, WUJE) and year-to-date report names are stored as codes 5727 to
        /// 5731 so their text comes from the same table as the messages.
        /// </summary>
        WU = 5727, 
        Total = 5728, 
        WUJE = 5729, 
        NonAnnualBinderYTDWriteUpReport = 5730, 
        GLYTDReport = 5731, 
        /// <summary>
        /// Messages for importing from another accounting file format, including ODBC and locale
        /// failures, are 6001 to 6029.
        /// </summary>
        CannotReadSyvofenDatabase = 6001, 
        TargetAccountDetailNotEmpty = 6002, 
        CannotConvertToConsolidatedTB = 6003, 
        TroubleOpeningEngDatabases = 6004, 
        UnableToReadFile = 6005, 
        InstallFoxproODBCDriver = 6006, 
        ODBCDriverOpenError = 6007, 
        TroubleOpeningAOCONVERT = 6008, 
        SelectSyvofenFile = 6009, 
        ImportSourceSyvofen = 6010,
        ImportFromSyvofen = 6011, 
        SyvofenMappingAccountGrouping = 6012, 
        Entity = 6013, 
        NotSupportedSyvofenFile = 6014, 
        IncompatibleVersion = 6015, 
        IncompatibleLocale = 6016, 
        BinderPeriodSequenceDoesNotMatchSyvofen = 6017, 
        /// <summary>
        /// 6018 is unnamed, so this block does not run in steps of one.
        /// </summary>
        TaxVenderEntityYearRequired = 6019, 
        TaxYear = 6020, 
        TaxConversion_Dup2 = 6021, 
        TaxEntity = 6022, 
        ImportToEngagementTB = 6023, 
        TaxGroupingListName_Dup1 = 6024, 
        CreateNewGrouping_Dup2 = 6025, 
        NotSupportedSyvofenFile_Dup1 = 6026, 
        SyvofenUnsupportedPeriodSequenceType = 6027, 
        SyvofenTaxCodesUnsupported = 6028, 
        SyvofenClientNameWithInvalidCharacter = 6029, 
        /// <summary>
        /// Import-from-engagement-TB and finalization status messages are 6040 to 6060.
        /// </summary>
        SourceAndTargetBalancesSame = 6040, 
        SourceTBNotFoundForImportFromEngTB = 6041, 
        LastImportFromSourceTB = 6042, 
        UnableToDisplaySourceChangesLog = 6043, 
        UnableToDisplaySourceChangesLog_Dup1 = 6044,
        AccountBalancesUnchanged = 6045, 
        FirstImportBalancesFromOtherEngTB = 6046, 
        NoTBInBinder_Dup4 = 6047, 
        Finalized = 6048, 
        InProcessUnfinalized = 6049, 
        SourceTBNotFound = 6050, 
        WorpaperInUse = 6051, 
        FirstImportBalancesFromOtherEngTB_Dup1 = 6052, 
        FunctionNotAvailableTryAgain = 6053, 
        TBEditModeOpenForAnotherTB = 6054, 
        ConsolidationDuplicateGroupIndex = 6055, 
        CSAPeriodSequenceDifferentFromBinder = 6060, 
        /// <summary>
        /// Excel style-count messages are 7001 to 7021. The 4000 and 2000 figures appear only in
        /// the names.
        /// </summary>
        Excel2007TooManyStyles = 7001, 
        UnableToReduceStylesBelow4000 = 7002, 
        DocumentContains4000Styles = 7003, 
        EngagementReducedStylesBelow2000 = 7004, 
        ReferToMicrosoftForReducingStyles = 7005, 
        UnableToReduceStylesBelow2000 = 7006, 
        DocumentContains2000Styles = 7007, 
        ReturnToDocument = 7011, 
        ReviewStylesManuallyReduce = 7012, 
        ReduceNumberOfStyles = 7013, 
        ForEngagementToRemoveUniqueDuplicateStyles = 7014, 
        SaveWithoutReducing = 7015, 
        SaveDocWithoutReducingStyles = 7016, 
        ReviewerSignOffReduceStylesOrReturn = 7020, 
        ReviewerSignOffReduceStylesOrClose = 7021, 
        /// <summary>
        /// A second accounting-import block (7031 to 7034) is followed by fund setup and fund
        /// import messages up to 7058.
        /// </summary>
        CreativeSolutionsAccounting = 7031, 
        CSAImport = 7032, 
        CSAMappingAccountGrouping = 7033, 
        CSAInvalidDataWillBeSkipped = 7034, 
        IndexInvalidCharacters = 7035, 
        AllFieldsRequired_Dup2 = 7036,
        UniqueIndexRequired = 7037, 
        DeleteItemWarning_Dup1 = 7038, 
        UnableToDeleteFundTypeWithSubtypesOrFunds = 7039, 
        DeleteItemWarning_Dup2 = 7040,
        UnableToDeleteSubtypeWithFunds = 7041, 
        FundImportOverwriteWarning = 7042, 
        FundImportAppendWarning = 7043,
        ImportSuccessful = 7044, 
        FundImportFailed = 7045, 
        ClipboardEmptyToImportFunds = 7046, 
        AssignAccountsToFundsInstructions = 7047, 
        DescriptionInvalidCharacters_Dup1 = 7048,
        DeleteFundsWithAccountsWarning = 7049, 
        DuplicateFundSubtypeIndex = 7050, 
        AssignFundsToFundTypeSubtypeInstructions = 7051,
        ChangesMadeNotSavedWarning = 7052,
        FundTypeRequiredToCreateSubtype = 7053, 
        FundTypeRequiredToCreateFund = 7054, 
        SelectFundIndexOverridesFundMaskWarning = 7055,
        FailedToCompleteAssignment = 7056, 
        UnableToImportNotTBLiveEditor = 7057, 
        SelectCheckBoxToDisplaySumOfRows = 7058,
        /// <summary>
        /// Codes from 8000 up cover journal-entry fund balancing, larger TB-link limits, sheet
        /// names and journal-entry cell links.
        /// </summary>
        JELinesFundsNotNetToZeroWarning = 8000, 
        ImportFromEngTBMaxAccountsExceeded = 8010,
        SelectGroupFromSameGroupingListAsSubgroup = 8011,
        SelectedGroupingListDoesNotExistInTB = 8012,
        TBLinkInWPExceeds7550Characters = 8013, 
        TBLinkExceeds7550Characters = 8014, 
        ReduceTBLinkBelow7550Characters = 8015, 
        TBLinkUnchangedDueTo7550CharacterMax = 8016, 
        /// <summary>
        /// The lock and freeze warnings use 7250 while the hard limit codes use 7550, so the two
        /// thresholds are separate values in the names.
        /// </summary>
        TBLinkOver7250CharactersLockWarning = 8017, 
        TBLinkOver7250CharactersFreezeWarning = 8018, 
        TBLinkOver7250CharactersFreezeWarning_Dup1 = 8019, 
        NoMoreValuesInTBLinkOver7550Characters = 8020, 
        DuplicateWorkbookSheetName = 8021,
        CellProtectedAndReadOnly = 8022,
        ImportEngagementMiscError = 8023,
        JeLinkMultipleCells = 8024,
        JeLinkNotNumericCell = 8025,
        JeLinkInvalidLinkInline = 8026,
        JeLinkOneOrMoreInvalid = 8027,
        JeLinkChangeAmountRemovesLink = 8028,
        /// <summary>
        /// Clipboard ownership errors separate a known owning window (9000) from an unknown one
        /// (9001).
        /// </summary>
        ClipboardOpenByOtherWindow = 9000,
        ClipboardOpenByUnknownWindow = 9001,
        /// <summary>
        /// Diagnostics come in pairs, a type code and a description code (9002/9003, 9004/9005,
        /// 9006/9007). A new diagnostic should keep the even/odd pairing.
        /// </summary>
        ReConsolidationDiagnosticType = 9002,
        ReConsolidationDiagnosticDescription = 9003,
        OutOfBalanceDiagnosticType = 9004,
        OutOfBalanceDiagnosticDescription = 9005,
        UngroupedAccountsDiagnosticType = 9006,
        UngroupedAccountsDiagnosticDescription = 9007,
        SpellCheckCaption = 9008,
        SpellCheckComplete = 9009,
        SpellCheckProtectedWorksheet = 9010,
        /// <summary>
        /// SourceTbChanges is the highest value. A new code placed above it must not reuse any
        /// number already listed, because the text is chosen by number.
        /// </summary>
        SourceTbChanges = 9011
    }
}
