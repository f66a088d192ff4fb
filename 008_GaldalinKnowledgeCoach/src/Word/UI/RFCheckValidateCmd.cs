namespace Galdalin.KnowledgeCoach.Word.UI
{
    /// <summary>
    /// Which check the shared service's ValidateBeforeAcceptOrRejectCustomization makes (its flag is an int), as the
    /// roll-forward summary names them (declared nowhere in the tree): the numbers are those 013's copy of the summary
    /// passes.
    /// </summary>
    public static class RFCheckValidateCmd
    {
        public const int WorkpaperAccept = 1;
        public const int WorkpaperReject = 2;
        public const int WorkpaperAcceptAll = 3;
        public const int WorkpaperRejectAll = 4;
    }
}
