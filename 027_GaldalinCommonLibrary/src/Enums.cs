using System;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// Enumeration of how much compaction is required as you migrate from our version of Microsoft SQL CE.
    /// Values correspond to the same values of SQLCEDatabaseManager.ECompactionLev.
    /// </summary>
    public enum ECompactionLev
    {
        /// <summary>
        /// Numeric values must stay the same as SQLCEDatabaseManager.ECompactionLev, since the two
        /// are meant to be interchangeable.
        /// </summary>
        COMPACT_DATA = 0,
        COMPACT_DATA_AND_PATH = 1
    }

    /// <summary>
    /// Custom document property types.  Copied DSOFile.dsoFilePropertyType
    /// copied from SpreadSheet.Helper.cs to CommonLibrary
    /// </summary>
    public enum CustomDocPropertyType
    {
        /// <summary>
        /// Values must match DSOFile.dsoFilePropertyType exactly, so a cast between the two enums
        /// keeps its meaning.
        /// </summary>
        dsoPropertyTypeUnknown = 0,
        dsoPropertyTypeString = 1,
        dsoPropertyTypeLong = 2,
        dsoPropertyTypeDouble = 3,
        dsoPropertyTypeBool = 4,
        dsoPropertyTypeDate = 5,

        // Names part 061 (Galdalin.TorreZa.DataAccess) uses for the same types.
        misoDocPropTypeString = dsoPropertyTypeString,
        misoDocPropTypeNumber = dsoPropertyTypeLong,
        misoDocPropTypeBool = dsoPropertyTypeBool,
        // The name part 022 (GenerateTemplates) uses for the 4-byte integer (VT_I4) type.
        TYPE_I4 = dsoPropertyTypeLong,
        // The names the TorreZa Excel workbook (011) maps Office's document property types to.
        CustomDocPropertyTypeString = dsoPropertyTypeString,
        CustomDocPropertyTypeNumber = dsoPropertyTypeLong,
        CustomDocPropertyTypeFloat = dsoPropertyTypeDouble,
        CustomDocPropertyTypeBoolean = dsoPropertyTypeBool,
        CustomDocPropertyTypeDate = dsoPropertyTypeDate,
        // And the names the TorreZa Word document (118) maps them to.
        PropertyTypeString = dsoPropertyTypeString,
        PropertyTypeNumber = dsoPropertyTypeLong,
        PropertyTypeFloat = dsoPropertyTypeDouble,
        PropertyTypeBoolean = dsoPropertyTypeBool,
        PropertyTypeDate = dsoPropertyTypeDate
    }

    /// <summary>
    /// Values are implicit, starting at 0 for YesNo, so adding a member anywhere but the end
    /// renumbers the rest.
    /// </summary>
    public enum CDPTypes
    {
        YesNo,
        Text,
        DateTime,
        NumberInteger,
        NumberDouble,
        // Other names of members above, used by the knowledge-coach services part (036).
        Bool = YesNo,
        BoolType = YesNo,
        IntType = NumberInteger,
    }

    /// <summary>
    /// How a function's entry and exit should be traced.
    /// </summary>
    public enum FunctionTrace
    {
        /// <summary>
        /// Each value is a bit pattern; 273 to 289 adds 16 for parameters, and 529 to 530 adds 1
        /// for the return value, so 546 is 529 with both added.
        /// </summary>
        Unspecified = 0,

        EnterOnly = 273,
        EnterWithParams = 289,

        ExitOnly = 529,
        ExitWithParams = 545,
        ExitWithReturnValue = 530,
        ExitWithEverything = 546,

        TimerOnly = 1041,
        TimerWithParams = 1057,
        TimerWithReturnValue = 1042,
        TimerWithEverything = 1058,

        ParamCheckVerbose = TimerWithEverything,
    }

    /// <summary>
    /// Each value states why a caught exception was deliberately not rethrown.
    /// </summary>
    public enum ExceptionDiscardRationale
    {
        Undocumented,
        EntryPoint,
        EventHandler,
        ExpectedException,
        HarmlessCondition
    }
}
