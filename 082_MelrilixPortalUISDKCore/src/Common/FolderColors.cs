namespace Melrilix.Portal.UI.SDKCore.Common
{
    /// <summary>
    /// The portal's folder colour IDs (a folder's FolderColorID), numbered as the publish documents view maps
    /// them onto its folder icons; 1 and any unlisted ID show the green folder.
    /// </summary>
    internal enum FolderColors
    {
        DefaultColor = 0,
        Black = 2,
        Blue = 3,
        Brown = 4,
        Cyan = 5,
        DarkBlue = 6,
        DarkGreen = 7,
        Gray = 8,
        LightGray = 9,
        LimeGreen = 10,
        Maroon = 11,
        Pink = 12,
        Purple = 13,
        Red = 14,
        Teal = 15,
        Orange = 16
    }
}
