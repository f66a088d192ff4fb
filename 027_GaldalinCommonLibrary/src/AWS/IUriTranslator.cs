/*
 * Maps a Uri to an AwsInfo, returned wrapped in a Result.
 */
using System;

namespace Galdalin.CommonLibrary.AWS;

public interface IUriTranslator
{
	Result<AwsInfo> Translate(Uri uri);
}
