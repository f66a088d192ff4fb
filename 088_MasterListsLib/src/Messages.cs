namespace MasterListsLib
{
    /// <summary>The window messages the dialogs' message filters test (declared nowhere in the tree; Windows' own number).</summary>
    internal enum Messages
    {
        WM_KEYDOWN = 0x0100
    }
}
