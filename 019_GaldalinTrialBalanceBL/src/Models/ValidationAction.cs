namespace Galdalin.TrialBalance.BL.Models
{
    /// <summary>
    /// Says what to do with an invalid edit; the numbers are explicit and may be stored.
    /// </summary>
    public enum ValidationAction
    {
        None = 0,
        Discard = 1,
        Block = 2,
        RevertToOrignal = 3,
        // Named by 129's journal entry dialog (a result that stops the check going further) and numbered nowhere in
        // the tree: 4 collides with no other member.
        StopBubble = 4,
        // Aliases by which 129's grids name the actions above: a blocking result shows its messages on the editor,
        // a revert closes the editor and drops the typed value.
        NotifyUser = Block,
        DisplayOnEditor = Block,
        ShowMessage = Block,
        CancelEdits = RevertToOrignal,
        CancelEditor = RevertToOrignal,
        RevertFieldValue = RevertToOrignal
    }
}
