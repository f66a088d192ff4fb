namespace Melrilix.Portal.UI.UserOptions.Common
{
    /// <summary>
    /// Internal representation of operation constants.
    /// </summary>
    class OperationConstants
    {
       
    }
}
