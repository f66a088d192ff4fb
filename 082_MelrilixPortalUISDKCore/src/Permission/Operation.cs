/*
 * Four operation kinds numbered 0 to 3, without data contract attributes.
 */
namespace Melrilix.Portal.UI.SDKCore.Permission
{
    internal enum Operation
    {
        

        Add = 0,

        Edit = 1,

        View = 2,

        Delete = 3
    }
}
