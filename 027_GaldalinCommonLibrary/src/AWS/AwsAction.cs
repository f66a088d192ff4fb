/*
 * Names the AWS actions; IDownloadConfiguration.GetProfile takes one to pick a profile.
 */
namespace Galdalin.CommonLibrary.AWS;

public enum AwsAction
{
	None,
	Download
}
