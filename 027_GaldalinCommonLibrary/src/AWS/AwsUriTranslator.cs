/*
 * Splits a path-style S3 HTTPS URI into a bucket and an object key. It returns a failed result
 * with a short reason at the first check that fails.
 */
using System;
using System.Linq;

namespace Galdalin.CommonLibrary.AWS
{
	public class AwsUriTranslator : IUriTranslator
	{
		public Result<AwsInfo> Translate(Uri uri)
		{
			if (null == uri)
				return Result<AwsInfo>.Fail("null");

			if (uri.Scheme != "https")
				return Result<AwsInfo>.Fail("not https");

			if (uri.Host != "s3.amazonaws.com")
				return Result<AwsInfo>.Fail("not aws endpoint");

			if (uri.Segments.Length < 2)
				return Result<AwsInfo>.Fail("bucket not in uri");

			var bucket = uri.Segments[1].Replace("/", "");
			if (string.IsNullOrWhiteSpace(bucket))
				return Result<AwsInfo>.Fail("bucket not in uri");

			// skip the first two segments becaues the http://host/bucket part
			var segments = uri.Segments.Skip(2).Take(uri.Segments.Length).ToArray();
			var key = string.Join("", segments);
			if (string.IsNullOrWhiteSpace(key))
				return Result<AwsInfo>.Fail("key not in uri");

			return Result<AwsInfo>.Succeed(new AwsInfo(bucket, key));
		}
	}
}
