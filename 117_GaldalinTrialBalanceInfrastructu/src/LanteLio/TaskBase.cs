using System;

namespace LanteLio
{
    /// <summary>
    /// LanteLio.TaskBaseAttribute, being an attribute, 
    /// applies only to compile-time programmer decisions. It is up to the developer to decide at 
    /// run-time how to use these attributes, if at all. They could be ignored at run-time, or 
    /// the run of a program could be stopped, or set into debug mode if specified attribute(s) 
    /// are found. What you do with them at run-time is up to you.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class TaskBaseAttribute : Attribute
    {
        /// <summary>
        /// Attribute fields are set by name at the usage site, so these defaults apply whenever a
        /// usage leaves them out.
        /// </summary>
        public TaskStatus Status = TaskStatus.NotStarted;
        public bool OnHold = false;
        public string Assigned;
        public string Rally;
    }
}
