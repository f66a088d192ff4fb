/*
 * Declares a WCF service contract whose remote operations each take a handshake string first and
 * return or set password data, including a byte-array form and a lookup by computer name.
 */
using System.Security.Authentication;
using System.ServiceModel;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;

namespace Galdalin.Engagement.WcfServices
{
	[ServiceContract]
	public interface IWcfPasswordManager
	{
		[OperationContract]
		string GetData(string handShake, int value);
		[OperationContract]
		string GetPassword(string handShake);
		[OperationContract]
		byte[] GetEncryptedPassword(string handShake);
		[OperationContract]
		string GetRemotePassword(string handShake, string strComputerName);
		[OperationContract]
		bool SetPassword(string handShake, string value);
		/// <summary>
		/// Lacks OperationContract, so WCF leaves it out of the service contract and remote clients
		/// cannot call it.
		/// </summary>
		void Dispose();
	}
}
