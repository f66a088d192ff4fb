// What unprotecting a Word document or Excel sheet found (WordProtection, ScopeExcelSheetProtection); declared nowhere
// in the tree. Numbered nowhere: the members take 0-2 in the order WordProtection.Unprotect sets them.
namespace Galdalin.TrialBalance.BL.Office
{
    public enum ProtectionStatus
    {
        NotProtected = 0,
        ProtectedCannotUnprotect = 1,
        TemporarilyUnprotected = 2
    }
}
