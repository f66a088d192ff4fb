namespace Galdalin.Engagement.BL.Entities.Enums
{
    /// <summary>
    /// The kind of a workpaper sign-off (a sign-off's stored SignoffTypeId), as 070's binder content view reads the
    /// initials of each. Preparer, reviewer and second reviewer take the numbers the tree gives them (106's
    /// SignOffPerson); the third and fourth reviewer are numbered nowhere in the tree and collide with no other.
    /// </summary>
    public enum SignOffType
    {
        Prepared = 1,
        Reviewed = 2,
        SecondReviewed = 3,
        ThirdReviewed = 4,
        FourthReviewed = 5
    }
}
