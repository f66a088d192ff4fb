using Galdalin.TrialBalance.Facade;
using Xunit;

public class VbaFacadeReflectionTests
{
    static class Targets
    {
        /// <summary>
        /// Only a non-public static method is run; it is private here.
        /// </summary>
        static string Twice(string s) { return s + s; }
        public static string Public(string s) { return s; }
    }

    [Fact]
    public void A_VBA_call_runs_the_targets_non_public_static_method()
    {
        Assert.Equal("abab", VbaFacadeReflection.ConstructFuncUsingReflection("Twice", typeof(Targets), new object[] { "ab" }, r => (string)r, "error"));
    }

    [Fact]
    public void A_missing_or_public_method_answers_the_error_value()
    {
        Assert.Equal("error", VbaFacadeReflection.ConstructFuncUsingReflection("Nothing", typeof(Targets), new object[] { "ab" }, r => (string)r, "error"));
        // Both the missing method and a public one answer the error value rather than throwing.
        Assert.Equal("error", VbaFacadeReflection.ConstructFuncUsingReflection("Public", typeof(Targets), new object[] { "ab" }, r => (string)r, "error"));
    }
}
