/*
 * Carries a sign-off's user name, date and flag; Dispose does nothing.
 */
using System;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class SignOffInformation: IDisposable
    {
        public string SignOffUserName { get; set; }
        public DateTime SignOffDate { get; set; }
		public bool IsSignOff { get; set; }

		public void Dispose()
		{
		}
    }
}
