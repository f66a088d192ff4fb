/*
 * Returns a random password of the requested length from RandomPassword; exceptions reach the
 * caller unchanged.
 */
using System;
using PostSharp.Patterns.Diagnostics;
using Galdalin.Engagement.BL.Features.Passwords;

namespace Galdalin.Engagement.Commands
{
	public static class GenerateRandomPasswordCommand
	{
		[Log(AttributeExclude = true)]
		public static string Invoke(int length)
		{
			try
			{
				return new RandomPassword().GeneratePassword(length);
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
