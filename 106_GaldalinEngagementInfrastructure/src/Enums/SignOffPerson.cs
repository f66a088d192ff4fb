/*
 * Numbers sign-off roles from 1: a preparer and two reviewers.
 */
namespace Galdalin.Engagement.Infrastructure.Enums
{
    public enum SignOffPerson
    {
        Preparer = 1,
        Reviewer = 2,
        Reviewer2 = 3
    }
}
