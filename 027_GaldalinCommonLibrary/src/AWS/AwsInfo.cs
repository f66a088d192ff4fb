/*
 * Immutable pair of bucket name and object key, as produced by the URI translator.
 */
namespace Galdalin.CommonLibrary.AWS
{
	public class AwsInfo
	{
		readonly string _bucket;
		readonly string _key;

		public AwsInfo(string bucket, string key)
		{
			_bucket = bucket;
			_key = key;
		}

		public string Bucket
		{
			get { return _bucket; }
		}

		public string Key
		{
			get { return _key; }
		}
	}
}
