using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.WcfServices;


[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
[ExceptionTrace]
public class WcfPasswordManagerClient : ClientBase<IWcfPasswordManager>, IWcfPasswordManager
{
    public WcfPasswordManagerClient()
    {
    }

    public WcfPasswordManagerClient(string endpointConfigurationName)
        : base(endpointConfigurationName)
    {
    }

    public WcfPasswordManagerClient(string endpointConfigurationName, string remoteAddress)
        : base(endpointConfigurationName, remoteAddress)
    {
    }

    public WcfPasswordManagerClient(string endpointConfigurationName, EndpointAddress remoteAddress)
        : base(endpointConfigurationName, remoteAddress)
    {
    }

    public WcfPasswordManagerClient(Binding binding, EndpointAddress remoteAddress)
        : base(binding, remoteAddress)
    {
    }

    #region IWcfPasswordManager Members

    public string GetData(string handShake, int value)
    {
        return Channel.GetData(handShake, value);
    }

    public string GetPassword(string handShake)
    {
        return Channel.GetPassword(handShake);
    }

    public byte[] GetEncryptedPassword(string handShake)
    {
        return Channel.GetEncryptedPassword(handShake);
    }

    public string GetRemotePassword(string handShake, string strComputerName)
    {
        return Channel.GetRemotePassword(handShake, strComputerName);
    }

    public bool SetPassword(string handShake, string value)
    {
        return Channel.SetPassword(handShake, value);
    }

    // The contract's Dispose is not an operation: it closes this client.
    public void Dispose()
    {
        ((System.IDisposable)this).Dispose();
    }

    #endregion
}
