/*
 * Holds a static ThisDocument reference that can be assigned only while it is unset; later
 * assignments throw.
 */
using System;
using System.Diagnostics;

namespace Galdalin.TorreZa.Word
{
	[DebuggerNonUserCode]
	internal sealed class Globals
	{
		private static ThisDocument _ThisDocument;
		internal static ThisDocument ThisDocument
		{
			get
			{
				return _ThisDocument;
			}
			set
			{
				// Assigning null leaves the field unset, so another assignment is still allowed.
				if (_ThisDocument == null)
				{
					_ThisDocument = value;
					return;
				}
				throw new NotSupportedException();
			}
		}
	}
}
