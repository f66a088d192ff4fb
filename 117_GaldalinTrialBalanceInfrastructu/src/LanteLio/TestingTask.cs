using System;

namespace LanteLio
{
    // ReSharper disable once UnusedMember.Global
    // ReSharper disable once InconsistentNaming
    public static class TestingTask
    {
        /// <summary>
        /// Use LanteLio to search for WriteUnitTests. This technique has the advantage of showing task decorations without 
        /// cluttering the actual code. It allows using the task decorations only when needed. Please annotate
        /// as described below. When new unit tests are written or existing ones are adapted to the unit to test,
        /// remove the Details value. 
        /// Hide the class in the tree view and only show it when actively writing a unit test for the unit under test 
        /// so that the lines are uncluttered.
        /// </summary>
        // ReSharper disable twice InconsistentNaming
        [AttributeUsage(
            AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event,
            AllowMultiple = true, Inherited = false)]
        public class WriteUnitTestsAttribute : TaskBaseAttribute
        {
            /// <summary>
            /// Cleared once the unit tests are written or adapted. AllowMultiple means one member
            /// can carry several of these, each with its own Details.
            /// </summary>
            public string Details;
        }
    }
}
