// What unprotecting a Word document or Excel sheet found (WordProtection, ScopeExcelSheetProtection); declared nowhere
// in the tree. Numbered nowhere: the members take 0-2 in the order WordProtection.Unprotect sets them.
namespace Galdalin.TrialBalance.BL.Office
{
    public enum ProtectionStatus
    {
        NotProtected = 0,
        ProtectedCannotUnprotect = 1,
        TemporarilyUnprotected = 2,
        // Aliases by which 085's commands name the states above: a sheet or document the product could not unprotect (a
        // locked changing cell, a user's password, a password other than the enhanced report's) and one not protected.
        RestoreFailed = ProtectedCannotUnprotect,
        ProtectedByUser = ProtectedCannotUnprotect,
        ChangingCellsNotUnLocked = ProtectedCannotUnprotect,
        Failed = ProtectedCannotUnprotect,
        Failure = ProtectedCannotUnprotect,
        CannotRemoveProtection = ProtectedCannotUnprotect,
        ProtectedNotByNoSystem = ProtectedCannotUnprotect,
        Unprotected = NotProtected
    }
}
