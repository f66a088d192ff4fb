// ReSharper disable UnusedMember.Local

namespace LanteLio
{
    /// <summary>
    /// DoAsDescribed allows several uses on one class; named arguments set TaskBaseAttribute
    /// fields.
    /// </summary>
    [RefactoringTask.DoAsDescribedAttribute("Kill it", Rally = "US345678")]
    [RefactoringTask.DoAsDescribedAttribute("Fix what was broken", Assigned = "Morgan")]
    [Overall(Status = TaskStatus.InProgress)]
    class SampleClass
    {
        /// <summary>
        /// WriteUnitTests is nested in the static class TestingTask, hence the prefix.
        /// </summary>
        [RefactoringTask.MoveToCommonLibraryAttribute(Status = TaskStatus.InProgress, Assigned = "Alex", Rally = "US456789")]
        [TestingTask.WriteUnitTests]
        void DoSomething1()
        {
        }
    }
}
