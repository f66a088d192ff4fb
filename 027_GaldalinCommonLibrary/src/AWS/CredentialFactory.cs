/*
 * Gets AWS SDK credentials for downloads by creating SDK types by name from the SDK core assembly.
 * The profile name used comes from configuration.
 */
using Galdalin.CommonLibrary.Reflection;

namespace Galdalin.CommonLibrary.AWS
{
	public class CredentialFactory : ICredentialFactory
	{
		private readonly IDownloadConfiguration _configuration;

		public CredentialFactory(IDownloadConfiguration configuration)
		{
			_configuration = configuration;
		}

		public Result<object> GetCredential()
		{
			var profile = _configuration.GetProfile(AwsAction.Download);

			// The profile name Anonymous returns anonymous credentials without consulting any
			// profile store.
			if (profile == "Anonymous")
			{
				object anonCreds = ReflectionFactory.CreateObject(AwsAssemblySingleton.AwsSdkCoreAssembly, "AnonymousAWSCredentials");
				return Result<object>.Succeed(anonCreds);
			}
			dynamic storeChain = ReflectionFactory.CreateObject(AwsAssemblySingleton.AwsSdkCoreAssembly, "CredentialProfileStoreChain");

			object data;
			// Called through dynamic, so this method is bound at run time on the SDK object, and a
			// missing profile yields a failed result.
			if (!(storeChain).TryGetAWSCredentials(profile, out data))
				return Result<object>.Fail("could not acquire credentials");

			return Result<object>.Succeed(data);
		}
	}
}
