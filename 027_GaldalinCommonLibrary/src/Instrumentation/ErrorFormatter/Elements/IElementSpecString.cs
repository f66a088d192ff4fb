/*
 * A named formatter element that can rebuild its own spec string.
 */
namespace Galdalin.CommonLibrary.Instrumentation.ErrorFormatter.Elements;

public interface IElementSpecString
{
	string ElementName { get; }

	string ReconstructSpecString();
}
