/*
 * Declares two COM-visible binder calls that share five arguments: the SQL computer name, the file
 * room, binder and staff ids, and isCentral. ShowBinderAction also returns an int.
 */
namespace Galdalin.Engagement.Facade {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("538362E8-FD6D-41AC-B8F8-7A8FC201083D")]
    public interface IBinderContentViewFacade {
        void ShowBinderContentView(string sqlComputerName, string fileRoomId, string binderId, string staffId, bool isCentral);
        
        int ShowBinderAction(string sqlComputerName, string fileRoomId, string binderId, string staffId, bool isCentral);
    }
}
