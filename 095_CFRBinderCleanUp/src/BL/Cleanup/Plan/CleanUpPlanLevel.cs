/*
 * Names the two scopes a cleanup plan can have: a binder or a record.
 */
namespace CFRBinderCleanUp.BL.Cleanup.Plan
{
    public enum CleanUpPlanLevel
    {
        Binder,
        Record
    }
}
