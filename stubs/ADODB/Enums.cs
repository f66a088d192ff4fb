// Stands in for the enumerations of ADODB (Microsoft ActiveX Data Objects 2.x interop): the members the project
// names, with ADO's own values.
namespace ADODB
{
    public enum ObjectStateEnum
    {
        adStateClosed = 0,
        adStateOpen = 1
    }

    public enum ConnectOptionEnum
    {
        adConnectUnspecified = -1
    }

    public enum CursorLocationEnum
    {
        adUseServer = 2,
        adUseClient = 3
    }

    public enum CommandTypeEnum
    {
        adCmdUnspecified = -1,
        adCmdText = 1,
        adCmdStoredProc = 4
    }

    public enum CursorTypeEnum
    {
        adOpenUnspecified = -1,
        adOpenForwardOnly = 0,
        adOpenDynamic = 2,
        adOpenStatic = 3
    }

    public enum LockTypeEnum
    {
        adLockUnspecified = -1,
        adLockOptimistic = 3
    }

    public enum DataTypeEnum
    {
        adSmallInt = 2,
        adInteger = 3,
        adSingle = 4,
        adDouble = 5,
        adCurrency = 6,
        adDate = 7,
        adBoolean = 11,
        adTinyInt = 16,
        adUnsignedTinyInt = 17,
        adUnsignedSmallInt = 18,
        adUnsignedInt = 19,
        adBigInt = 20,
        adUnsignedBigInt = 21,
        adChar = 129,
        adVarChar = 200
    }

    public enum FieldAttributeEnum
    {
        adFldUnspecified = -1,
        adFldIsNullable = 32
    }

    public enum ParameterAttributesEnum
    {
        adParamNullable = 64
    }
}
