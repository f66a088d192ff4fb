/*
 * Turns an exception into a string, skipping a given number of frames, with an optional
 * ErrorFormatterSpec.
 */
using System;

namespace Galdalin.CommonLibrary.Instrumentation.ErrorFormatter;

public interface IErrorFormatter
{
	string Resolve(Exception ex, int skipFrames);

	string Resolve(Exception ex, int skipFrames, ErrorFormatterSpec spec);
}
