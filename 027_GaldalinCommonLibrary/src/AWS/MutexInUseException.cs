/*
 * Exception for a mutex that is already in use, with the three standard constructors.
 */
using System;

namespace Galdalin.CommonLibrary.AWS
{
	public class MutexInUseException : Exception
	{
		public MutexInUseException() : base() { }

		public MutexInUseException(string message) : base(message) { }

		public MutexInUseException(string message, Exception inner) : base(message, inner) { }
	}
}
