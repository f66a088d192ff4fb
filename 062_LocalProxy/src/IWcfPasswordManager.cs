using System.CodeDom.Compiler;
using System.ServiceModel;

[GeneratedCode("System.ServiceModel", "4.0.0.0")]
[ServiceContract(ConfigurationName = "IWcfPasswordManager")]
public interface IWcfPasswordManager
{

    [OperationContract(Action = "http://tempuri.org/IWcfPasswordManager/GetData", ReplyAction = "http://tempuri.org/IWcfPasswordManager/GetDataResponse")]
    string GetData(string handShake, int value);

    [OperationContract(Action = "http://tempuri.org/IWcfPasswordManager/GetPassword", ReplyAction = "http://tempuri.org/IWcfPasswordManager/GetPasswordResponse")]
    string GetPassword(string handShake);

    [OperationContract(Action = "http://tempuri.org/IWcfPasswordManager/GetEncryptedPassword", ReplyAction = "http://tempuri.org/IWcfPasswordManager/GetEncryptedPasswordResponse")]
    byte[] GetEncryptedPassword(string handShake);

    [OperationContract(Action = "http://tempuri.org/IWcfPasswordManager/GetRemotePassword", ReplyAction = "http://tempuri.org/IWcfPasswordManager/GetRemotePasswordResponse")]
    string GetRemotePassword(string handShake, string strComputerName);

    [OperationContract(Action = "http://tempuri.org/IWcfPasswordManager/SetPassword", ReplyAction = "http://tempuri.org/IWcfPasswordManager/SetPasswordResponse")]
    bool SetPassword(string handShake, string value);
}
