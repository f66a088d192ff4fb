/*
 * Builds authenticated WCF client proxies for the portal's admin, document, email notification and
 * security services, and supplies a few small UI helper types. Each proxy getter either uses the
 * generated client's named endpoint or, when external config is on, reads the endpoint, binding,
 * identity and behaviors from portalsdk.config through CreateInstance, which caches them per
 * contract and endpoint name in a static dictionary. InjectLoginToken then attaches the
 * authentication token and globalization headers to every proxy it returns. Changing
 * AuthenticationToken clears the cached header and permissions so later proxies carry the new
 * token. A timer started by InitiateExpiredTokenTimer refreshes the token after idle minutes and
 * shows a login dialog once the expiry limit is reached.
 */
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using System.Threading;
using MELRILIX.Nextgen.Portal.Service.Resource;
using Melrilix.Galdalin.Portal.Services.PortalAdmin;
using Melrilix.Galdalin.Portal.Services.PortalDocument;
using Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService;
using Melrilix.Galdalin.Portal.Services.PortalSecurityService;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using MELRILIX.Infrastructure.ServiceModel.Factories;
using Melrilix.Portal.UI.SDKCore.Dialogs;
using configuration = System.ServiceModel.Configuration;
using PortalSecurityService = Melrilix.Galdalin.Portal.Services.PortalSecurityService;

namespace Melrilix.Portal.UI.SDKCore.UIClasses
{
    /// <summary>
    /// Holds upload status texts and a size progress format taken from UI resources; they are read
    /// once, when the class is first used, and never change afterwards.
    /// </summary>
    internal class FileUploadProgress
    {
        public static readonly string STATUS_COMPLETED = Melrilix.Portal.UI.Common.Resources.UIResource.SDKCore_Msg_FUPCOMPLETED;
        public static readonly string STATUS_SCANNING_FOR_VIRUS = Melrilix.Portal.UI.Common.Resources.UIResource.SDKCore_Msg_FUPSCANNINGFORVIRUS;
        public static readonly string STATUS_UPLOADING = Melrilix.Portal.UI.Common.Resources.UIResource.SDKCore_Msg_FUPUPLOADING;
        public static readonly string STATUS_ERROR = Melrilix.Portal.UI.Common.Resources.UIResource.SDKCore_Msg_FUPERROR;
        public static readonly string STATUS_PREPARING = Melrilix.Portal.UI.Common.Resources.UIResource.SDKCore_Msg_FUPPREPARING;
        public static readonly string SizeProgressDisplayFormat = Melrilix.Portal.UI.Common.Resources.UIResource.SDKCore_Msg_FUPSizeProgressDisplayFormat;
    }

    /// <summary>
    /// Backs a header check box in a file list; each setter raises PropertyChanged on every
    /// assignment, even when the new value equals the old one.
    /// </summary>
    internal class HeaderCheckBoxInfo : INotifyPropertyChanged
    {
        private bool _selectAllField;
        private bool _fileAvailableField;

        public bool IsSelectAll
        {
            get { return this._selectAllField; }
            set
            {
                this._selectAllField = value;
                this.RaisePropertyChanged("IsSelectAll");
            }
        }
        public bool IsFileAvailable
        {
            get { return this._fileAvailableField; }
            set
            {
                this._fileAvailableField = value;
                this.RaisePropertyChanged("IsFileAvailable");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local first so a subscriber removing itself between the null
        /// check and the call cannot cause a null reference.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged == null)
                return;
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Key for an expression string bound to a target type; equality and hashing use the expression
    /// text, the target type and the runtime types of Parameter and Value, not the parameter and
    /// value objects themselves, so keys for 1 and 2 as the value compare equal.
    /// </summary>
    internal class ExpressionKey
    {
        public string Expression { get; private set; }
        public object Parameter { get; private set; }
        public object Value { get; private set; }
        public Type TargetType { get; private set; }
        public Type ParameterType { get; private set; }
        public Type ValueType { get; private set; }

        private static Type GetObjectType(object o)
        {
            // A null argument maps to typeof(object), so a null parameter and a plain object
            // parameter produce the same key.
            if (o != null)
                return o.GetType();
            else
                return typeof(object);
        }

        public ExpressionKey(string expression, Type targetType, object parameter, object value)
        {
            // Null and empty expressions are rejected; an expression of only spaces is accepted.
            if (string.IsNullOrEmpty(expression))
                throw new ArgumentException(Melrilix.Portal.UI.Common.Resources.UIResource.SDKCore_Msg_LambdaNonemptystring);
            Parameter = parameter;
            Value = value;
            Expression = expression;
            TargetType = targetType;
            ParameterType = GetObjectType(parameter);
            ValueType = GetObjectType(value);
        }

        /// <summary>
        /// Ordered sequence shared by ToString, Equals and GetHashCode; adding an item here changes
        /// all three together.
        /// </summary>
        private IEnumerable<object> GetList()
        {
            yield return Expression;
            yield return TargetType;
            yield return ParameterType;
            yield return ValueType;
        }

        public override string ToString()
        {
            // Each item is appended followed by ';'. For "x => x.Name", target string, parameter
            // null and value 5 the result is "x =>
            // x.Name;System.String;System.Object;System.Int32;".
            return GetList()
                .Aggregate(new StringBuilder(), (sb, item) => sb.Append(item).Append(';'))
                .ToString();
        }

        public override bool Equals(object obj)
        {
            // SequenceEqual compares item by item with default equality: the strings by value and
            // the Type objects by identity.
            return obj is ExpressionKey && GetList().SequenceEqual((obj as ExpressionKey).GetList());
        }

        public override int GetHashCode()
        {
            // Combines the four item hashes with XOR starting from 0, so the result does not
            // depend on item order, while Equals does.
            return GetList().Aggregate(0, (int hash, object o) => hash ^ o.GetHashCode());
        }
    }

    internal partial class PortalServiceFactory
    {
        /// <summary>
        /// Per-contract endpoint data parsed from config once, so later proxies for the same key
        /// skip the config lookup and reflection.
        /// </summary>
        private class EndPointCache
        {
            public EndPointCache()
            {
                EndpointBehaviors = new List<IEndpointBehavior>();
            }
            public EndpointAddress EndpointAddress { get; set; }
            public Binding Binding { get; set; }
            public List<IEndpointBehavior> EndpointBehaviors { get; set; }
        }

        /// <summary>
        /// Resolved against the application base directory by the constructor and by GetConfig.
        /// </summary>
        private const string ConfigName = "portalsdk.config";
        private string _externalConfigName = ConfigName;
        /// <summary>
        /// Static, so it is shared by every factory instance in the process.
        /// </summary>
        public static PortalSecurityService.LoginResponse CurrentLoginResponce;
        /// <summary>
        /// Built lazily in InjectLoginToken from the current token; the AuthenticationToken setter
        /// resets it to null so the next proxy gets a header with the new token.
        /// </summary>
        private MessageHeader authenticationMessageHeader;
        private MessageHeader globalizationEnabledHeader;

        // To determine if we will use the config of SDK user or Updated the config of SDK either selectively or wholesale.
        private bool _useExternalConfig;
        // The sdkconfig from the executable assembly
        private static System.Configuration.Configuration _sdkConfig;
        // The user authentication token
        private string _authenticationToken;
        // The WCF config section group
        private configuration.ServiceModelSectionGroup _group;

        // Reuse those object arrays as they are static
        private static readonly Type[] _serviceClientParameters = new[] { typeof(Binding), typeof(EndpointAddress) };
        /// <summary>
        /// Static cache keyed by contract name plus endpoint name; "PortalAdmin.IAdminService" with
        /// a null endpoint name gives the key "PortalAdmin.IAdminService". Entries are never
        /// removed, so config edits made after the first proxy for a key are not seen in this
        /// process, and all instances share what the first one loaded.
        /// </summary>
        private static Dictionary<string, EndPointCache> EndPointCaches = new Dictionary<string, EndPointCache>();

        /// <summary>
        /// Cached result of GetSecurityGroupPermissions; cleared when the token changes.
        /// </summary>
        private SecurityGroupPermissionList _securityGroupPermission;
        /// <summary>
        /// Minutes since LastTokenActionTime after which a timer tick fetches a fresh token.
        /// </summary>
        public int _AllowedTokenIdleTime = 5;
        /// <summary>
        /// Timer period in milliseconds; 60000 is one minute between checks.
        /// </summary>
        private int _LogoutTimerInterval = 60000;
        private Timer ExpiredTokenTimer;
        /// <summary>
        /// Last moment token activity was recorded; only ResetExpiredTokenTimer moves it forward.
        /// </summary>
        private DateTime LastTokenActionTime = DateTime.Now;
        /// <summary>
        /// Minutes since LastTokenActionTime after which a tick shows the login dialog instead of
        /// refreshing; with 5 and 30, a gap of 7 minutes refreshes and a gap of 31 minutes prompts
        /// for login.
        /// </summary>
        public int _AllowedTokenExpiryTime = 30;

        /// <summary>
        /// Only turns the config name into a full path; external config stays off.
        /// </summary>
        public PortalServiceFactory()
        {
            _externalConfigName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _externalConfigName);
        }

        /// <summary>
        /// Runs the default constructor first, so the existence check tests the full path under the
        /// base directory; a missing file with useExternalConfig true throws ApplicationException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public PortalServiceFactory(string authenticationToken, bool useExternalConfig)
            : this()
        {
            _authenticationToken = authenticationToken;
            // Check the presence of config file where WCF config is defined by SDK users.
            if (useExternalConfig && !File.Exists(_externalConfigName))
            {
                throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, Melrilix.Portal.UI.Common.Resources.UIResource.SDKCore_Msg_PSFConfigurationcannotFound, _externalConfigName));
            }
            // Assigned only after the file check has passed.
            _useExternalConfig = useExternalConfig;
        }

        /// <summary>
        /// if true, it means the user will customize the WCF config in the portalsdk.config file,otherwise
        /// the application setting configs will be applied.
        /// </summary>
        public bool UseExternalConfig
        {
            get
            {
                return _useExternalConfig;
            }
            // Unlike the constructor, this setter performs no check that portalsdk.config exists.
            set
            {
                _useExternalConfig = value;
            }
        }

        public string AuthenticationToken
        {
            get
            {
                return _authenticationToken;
            }
            set
            {
                // Only a different value clears the cached header and permissions; assigning the
                // same token keeps them.
                if (_authenticationToken != value)
                {
                    _authenticationToken = value;
                    authenticationMessageHeader = null;
                    _securityGroupPermission = null;
                }
            }
        }

        /// <summary>
        /// Get the configuration of the executable associated with this application domain
        /// </summary>
        /// <returns></returns>
        public static System.Configuration.Configuration GetConfig()
        {
            // Opened once and kept in a static field shared by all instances; the check is not
            // synchronized. This is separate from the per-instance section group loaded by
            // InitializeWcfConfig.
            if (_sdkConfig == null)
            {
                _sdkConfig = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap
                {
                    ExeConfigFilename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigName)
                }, ConfigurationUserLevel.None);
            }

            return _sdkConfig;
        }

        /// <summary>
        /// Get the security group permission.
        /// </summary>
        /// <param name="userIntID">The current login user internal Id.</param>
        /// <param name="firmIntID">The current login firm internal Id.</param>
        /// <param name="refresh">if refresh server side data.</param>
        /// <returns>The SecurityGroupPermissionList object.</returns>
        public SecurityGroupPermissionList GetSecurityGroupPermissions(long userIntID, long firmIntID, bool refresh)
        {
            // Calls the service only when nothing is cached or refresh is true; otherwise the
            // cached list is returned even if userIntID or firmIntID differ from the call that
            // filled it.
            if (_securityGroupPermission == null || refresh == true)
            {
                // The admin proxy is disposed right after the call; the call itself runs through
                // PortalServiceRetry.
                using (AdminServiceClient adminProxy = this.GetAdminService())
                {
                    _securityGroupPermission = PortalServiceRetry(delegate
                        {
                            return adminProxy.GetSecurityGroupPermissionByUserIntIDAndFirmIntID(userIntID, firmIntID);
                        });
                }
            }
            return _securityGroupPermission;
        }

        /// <summary>
        /// return Document Service Client
        /// </summary>
        /// <returns> DocumentServiceClient</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public DocumentServiceClient GetDocumentService()
        {
            DocumentServiceClient documentServiceClient;
            // External config matches the endpoint by contract and name; otherwise the generated
            // client uses the endpoint named PortalDocumentServiceWsHttp from the application
            // config.
            if (_useExternalConfig)
            {
                documentServiceClient = CreateInstance<DocumentServiceClient, IDocumentService>("PortalDocument.IDocumentService","PortalDocumentServiceWsHttp");
            }
            else
            {
                documentServiceClient = new DocumentServiceClient("PortalDocumentServiceWsHttp");
            }
            // Inject the authentication token.
            InjectLoginToken<IDocumentService>(documentServiceClient);
            return documentServiceClient;
        }

        /// <summary>
        /// return Email Notification Service Client
        /// </summary>
        /// <returns> EmailNotificationServiceClient</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public EmailNotificationServiceClient GetEMailNotificationService()
        {
            EmailNotificationServiceClient emailServiceClient;
            // The external-config path and the application-config path are given different
            // endpoint names here.
            if (_useExternalConfig)
            {
                emailServiceClient = CreateInstance<EmailNotificationServiceClient, IEmailNotificationService>("PortalEmailNotificationService.IEmailNotificationService", "PortalEmailNotificationServiceWsHttp");
            }
            else
            {
                emailServiceClient = new EmailNotificationServiceClient("PortalEmailNotificationWsHttp");
            }
            // Inject the authentication token.
            InjectLoginToken<IEmailNotificationService>(emailServiceClient);
            return emailServiceClient;
        }

        /// <summary>
        /// GET DocumentService Client For document file transfer.
        /// </summary>
        /// <returns>The document service client for file transfer.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public DocumentServiceClient GetDocumentFileTransferService()
        {
            DocumentServiceClient proxy = null;
            // Same contract as GetDocumentService but the endpoint named PortalServiceBasicHttp,
            // used for file transfer.
            if (_useExternalConfig)
            {
                proxy = CreateInstance<DocumentServiceClient, IDocumentService>("PortalDocument.IDocumentService","PortalServiceBasicHttp");
            }
            else
            {
                proxy = new DocumentServiceClient("PortalServiceBasicHttp");               
            }
            // Inject the authentication token.
            InjectLoginToken<IDocumentService>(proxy);
            return proxy;
        }

        /// <summary>
        /// get administration service client.
        /// </summary>
        /// <returns>The administration service client.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public AdminServiceClient GetAdminService()
        {
            AdminServiceClient proxy = null;
            if (_useExternalConfig)
            {
                // No endpoint name is passed, so the config must hold exactly one client endpoint
                // with this contract; two matches make SingleOrDefault throw.
                proxy = CreateInstance<AdminServiceClient, IAdminService>("PortalAdmin.IAdminService");
            }
            else
            {
                proxy = new AdminServiceClient();
            }
            // Inject the authentication token.
            InjectLoginToken<IAdminService>(proxy);
            return proxy;
        }

        /// <summary>
        /// get security service client.
        /// </summary>
        /// <returns>The security service client.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public SecurityServiceClient GetSecurityService()
        {
            SecurityServiceClient proxy = null;
            if (_useExternalConfig)
            {
                // Also matched by contract only; GetToken in the timer tick goes through a proxy
                // made here.
                proxy = CreateInstance<SecurityServiceClient, ISecurityService>("PortalSecurityService.ISecurityService");
            }
            else
            {
                proxy = new SecurityServiceClient();
            }
            // Inject the authentication token.
            InjectLoginToken<ISecurityService>(proxy);
            return proxy;
        }

        /// <summary>
        /// Inject the authentication token to the operation context.
        /// </summary>
        /// <typeparam name="T">the proxy type</typeparam>
        /// <param name="clientbase">the proxy object.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void InjectLoginToken<T>(ClientBase<T> clientbase) where T : class
        {
            // Creating the scope makes OperationContext.Current on this thread refer to the
            // proxy's channel, so the headers added below go out with its calls made on this
            // thread.
            new OperationContextScope(clientbase.InnerChannel);

            // Clears any outgoing headers so only the two headers below are set by this method.
            OperationContext.Current.OutgoingMessageHeaders.Clear();

            // The header object is reused for every proxy until the token changes, at which point
            // the setter clears it and it is rebuilt here.
            if (authenticationMessageHeader == null)
            {
                authenticationMessageHeader = MessageHeader.CreateHeader("PortalAuthenticationToken2", "http://Galdalin.Net/Portal/PortalAuthenticationToken", _authenticationToken);
            }
            OperationContext.Current.OutgoingMessageHeaders.Add(authenticationMessageHeader);

            // Add the globalization header
            if (globalizationEnabledHeader == null)
            {
                // The value is constant, so this header is built once per factory and never reset.
                globalizationEnabledHeader = MessageHeader.CreateHeader("GlobalizationEnabled", "http://Galdalin.Net/Portal/GlobalizationEnabled", "TRUE");
            }
            OperationContext.Current.OutgoingMessageHeaders.Add(globalizationEnabledHeader);

        }

        /// <summary>
        /// create binding based on the binding type name in the config and configuration name, the configuration name
        /// is defined in the name attribute of the binding element under binding element.
        /// </summary>
        /// <param name="bindingName">The binding type name, such as basicBinding, wsBinding etc</param>
        /// <param name="bindingConfiguration">the Configuration Name</param>
        /// <param name="group">The configuration object which contains the sheme node of the binding,endpoint etc.</param>
        /// <returns></returns>
        private Binding CreateBinding(string bindingName, string bindingConfiguration, configuration.ServiceModelSectionGroup group)
        {
            // Looks up the binding section by its type name, such as wsHttpBinding. An empty
            // section throws InvalidOperationException; a non-empty section with no entry whose
            // name matches bindingConfiguration (ordinal, case-sensitive) returns null.
            configuration.BindingCollectionElement bindingCollectionElement = group.Bindings[bindingName];
            if (bindingCollectionElement.ConfiguredBindings.Count > 0)
            {
                configuration.IBindingConfigurationElement be = bindingCollectionElement.ConfiguredBindings.FirstOrDefault((c) => string.Compare(c.Name, bindingConfiguration, StringComparison.Ordinal) == 0);
                Binding binding = null;
                if (be != null)
                {
                    // An empty binding of the matching type is created first, then
                    // ApplyConfiguration copies the configured settings onto it; the reverse order
                    // is not possible since there would be no binding to configure.
                    binding = GetBinding(be);
                    be.ApplyConfiguration(binding);
                }
                return binding;
            }
            else
            {
                throw new InvalidOperationException(string.Concat(Melrilix.Portal.UI.Common.Resources.UIResource.SDKCore_Msg_PSFBindingConfigcntFound, bindingName, Melrilix.Portal.UI.Common.Resources.UIResource.SDKCore_Msg_PSFCloSqrbracket));
            }
        }

        /// <summary>
        /// Maps a configuration element to a new, unconfigured binding of the same kind; since "is"
        /// also matches subclasses, the first listed type that fits decides, and any other element
        /// type yields null.
        /// </summary>
        private Binding GetBinding(configuration.IBindingConfigurationElement configurationElement)
        {
            if (configurationElement is configuration.CustomBindingElement)
            {
                return new CustomBinding();
            }
            else if (configurationElement is configuration.BasicHttpBindingElement)
            {
                return new BasicHttpBinding();
            }
            else if (configurationElement is configuration.NetMsmqBindingElement)
            {
                return new NetMsmqBinding();
            }
            else if (configurationElement is configuration.NetNamedPipeBindingElement)
            {
                return new NetNamedPipeBinding();
            }
            else if (configurationElement is configuration.NetPeerTcpBindingElement)
            {
                return new NetPeerTcpBinding();
            }
            else if (configurationElement is configuration.NetTcpBindingElement)
            {
                return new NetTcpBinding();
            }
            else if (configurationElement is configuration.WSDualHttpBindingElement)
            {
                return new WSDualHttpBinding();
            }
            else if (configurationElement is configuration.WSHttpBindingElement)
            {
                return new WSHttpBinding();
            }
            else if (configurationElement is configuration.WSFederationHttpBindingElement)
            {
                return new WSFederationHttpBinding();
            }
            return null;
        }

        /// <summary>
        /// create specific endpointidentity based on the identity element get from the configuration.
        /// </summary>
        /// <param name="element">The identity element</param>
        /// <returns></returns>
        private EndpointIdentity GetIdentity(configuration.IdentityElement element)
        {
            EndpointIdentity endpointIdentity = null;

            PropertyInformationCollection properties = element.ElementInformation.Properties;

            if (properties["userPrincipalName"].ValueOrigin != PropertyValueOrigin.Default)
            {
                endpointIdentity = EndpointIdentity.CreateUpnIdentity(element.UserPrincipalName.Value);
            }
            else if (properties["servicePrincipalName"].ValueOrigin != PropertyValueOrigin.Default)
            {
                endpointIdentity = EndpointIdentity.CreateSpnIdentity(element.ServicePrincipalName.Value);
            }
            else if (properties["dns"].ValueOrigin != PropertyValueOrigin.Default)
            {
                endpointIdentity = EndpointIdentity.CreateDnsIdentity(element.Dns.Value);
            }
            else if (properties["rsa"].ValueOrigin != PropertyValueOrigin.Default)
            {
                endpointIdentity = EndpointIdentity.CreateRsaIdentity(element.Rsa.Value);
            }
            else if (properties["certificate"].ValueOrigin != PropertyValueOrigin.Default)
            {
                var x509Collection = new System.Security.Cryptography.X509Certificates.X509Certificate2Collection();
                // The certificate attribute is base64 text; the decoded bytes may hold several
                // certificates.
                x509Collection.Import(Convert.FromBase64String(element.Certificate.EncodedValue));

                if (x509Collection.Count == 0)
                {
                    throw new InvalidOperationException(Melrilix.Portal.UI.Common.Resources.UIResource.SDKCore_Msg_PSFUnableToLoadCertificateIdentity);
                }

                System.Security.Cryptography.X509Certificates.X509Certificate2 primaryCertificate = x509Collection[0];
                // The first certificate becomes the primary identity; removing it leaves only the
                // supporting certificates in the collection passed on.
                x509Collection.RemoveAt(0);
                endpointIdentity = EndpointIdentity.CreateX509CertificateIdentity(primaryCertificate, x509Collection);
            }
            return endpointIdentity;
        }

        /// <summary>
        /// Loads the section group once per factory from the external config path; unlike GetConfig
        /// it is not static.
        /// </summary>
        private void InitializeWcfConfig()
        {
            if (_group == null)
            {
                //http://msdn.microsoft.com/en-us/library/ms255663.aspx
                System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = (_externalConfigName) }, ConfigurationUserLevel.None);

                _group = configuration.ServiceModelSectionGroup.GetSectionGroup(config);
            }
        }

        /// <summary>
        /// create instance of proxy object
        /// </summary>
        /// <typeparam name="TService">the service type inherited from ClientBase.</typeparam>
        /// <typeparam name="TServiceInterface">the service interface.</typeparam>
        /// <param name="contractName">the contract name.</param>
        /// <returns>return the instance of the service object.</returns>
        private TService CreateInstance<TService, TServiceInterface>(string contractName)
             where TService : ClientBase<TServiceInterface>
            where TServiceInterface : class
        {
            // A null endpoint name makes the lookup match on contract only and gives a cache key
            // of the contract name alone.
            return CreateInstance<TService, TServiceInterface>(contractName, null);
        }

        private TService CreateInstance<TService, TServiceInterface>(string contractName,string endpointConfigurationName)
            where TService : ClientBase<TServiceInterface>
            where TServiceInterface : class
        {
            // Runs on every call, even when the endpoint is already cached.
            InitializeWcfConfig();            
            EndPointCache cache;
            // For GetDocumentService the key is
            // "PortalDocument.IDocumentServicePortalDocumentServiceWsHttp", separate from the file
            // transfer key, so each keeps its own binding.
            if (!EndPointCaches.TryGetValue(contractName + endpointConfigurationName, out cache))
            {
                cache = new EndPointCache();
                configuration.ChannelEndpointElement cee;
                if (string.IsNullOrEmpty(endpointConfigurationName))
                {
                    // SingleOrDefault returns null when no endpoint matches and throws when more
                    // than one does.
                    cee = _group.Client.Endpoints.Cast<configuration.ChannelEndpointElement>().SingleOrDefault(c => c.Contract == contractName);
                }
                else
                {
                    cee = _group.Client.Endpoints.Cast<configuration.ChannelEndpointElement>().SingleOrDefault(c => c.Contract == contractName && c.Name == endpointConfigurationName);
                }

                //客户端检查身份
                EndpointAddress address = new EndpointAddress(cee.Address, GetIdentity(cee.Identity), cee.Headers.Headers);

                //创建Binding对象
                Binding binding = CreateBinding(cee.Binding, cee.BindingConfiguration, _group);
                // Binding and address objects are stored once and handed to every later proxy
                // built for this key.
                cache.Binding = binding;
                cache.EndpointAddress = address;

                // Endpoint behaviors are added only when the endpoint names a behavior
                // configuration.
                if (!string.IsNullOrEmpty(cee.BehaviorConfiguration))
                {
                    var behaviors = _group.Behaviors.EndpointBehaviors[cee.BehaviorConfiguration];

                    foreach (var behavior in behaviors)
                    {
                        // CreateBehavior is protected on BehaviorExtensionElement, so it is called
                        // through reflection with NonPublic; for PortalTokenBehaviorElement this
                        // yields a PortalTokenBehavior.
                        var behaviorExtension = behavior.GetType().InvokeMember("CreateBehavior", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod, null, behavior, null, CultureInfo.InvariantCulture);

                        if (behaviorExtension != null)
                        {
                            // Each behavior is created once and the same instance is added to
                            // every proxy from this cache entry.
                            cache.EndpointBehaviors.Add((IEndpointBehavior)behaviorExtension);
                        }
                    }
                }
                EndPointCaches.Add(contractName + endpointConfigurationName, cache);
            }
            // Uses the generated client's (Binding, EndpointAddress) constructor selected by
            // _serviceClientParameters, so TService must declare that constructor.
            TService t =
                (TService)typeof(TService).GetConstructor(_serviceClientParameters).Invoke(new object[] { cache.Binding, cache.EndpointAddress });

            // Behaviors are added after construction, before the channel is opened by the first
            // call.
            foreach (var item in cache.EndpointBehaviors)
            {
                t.Endpoint.Behaviors.Add(item);
            }

            return t;

        }

        /// <summary>
        /// creates a TReturn object. This delegate is used by PortalServiceRetry.
        /// </summary>
        /// <typeparam name="TReturn">TReturn can be returned</typeparam>
        /// <param name="code">code to execute. Double-brace usage is reccomended.<example>PortalServiceRetry&lt;Integer&gt;(delegate(){ return ints.Count;} );</example></param>
        /// <returns>Returns a TReturn object or nothing</returns>
        public TReturn PortalServiceRetry<TReturn>(System.Func<TReturn> code)
        {
            // Hands the call to ServiceClientWrapper.UseServiceRetry with null as the second
            // argument; an exception from it propagates to the caller unchanged.
            TReturn returnval = default(TReturn);
            try
            {
                returnval = ServiceClientWrapper.UseServiceRetry<TReturn>(code, null);

            }
            catch (System.Exception)
            {
                throw;
            }
            return returnval;
        }

        /// <summary>
        /// Initiates the Expired Token Timer
        /// Time Interval is set to 1 Minute in this method
        /// </summary>
        public void InitiateExpiredTokenTimer()
        {
            // The activity time is reset first so the first tick measures from now; the timer
            // fires after 1000 ms and then every _LogoutTimerInterval ms.
            try
            {
                ResetExpiredTokenTimer();                
                ExpiredTokenTimer = new Timer(ExpiredTokenTimerTick, null, 1000, _LogoutTimerInterval);
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Resets the Expired Token Timer
        /// </summary>
        public void ResetExpiredTokenTimer()
        {
            // Callers record token activity here; the tick also calls it after a successful
            // refresh.
            LastTokenActionTime = DateTime.Now;
        }

        public void DisposeTimer()
        {
            // Stops further ticks.
            ExpiredTokenTimer.Dispose();
        }

        /// <summary>
        /// Check for idle time and Token expiry.
        /// If Token is expired show the Login Dialog Box.
        /// if Token is going to expired refresh the token.
        /// </summary>
        /// <param name="state"></param>
        private void ExpiredTokenTimerTick(Object state)
        {
            // Ticks run on a thread-pool thread, and any exception raised inside is swallowed so
            // the timer keeps ticking; a failed refresh leaves the time unchanged and the next
            // tick tries again.
            try
            {
                // Expiry is checked before idleness, so with limits 5 and 30 a gap of 3 minutes
                // does nothing, 12 minutes refreshes the token, and 30 minutes or more stops the
                // timer and prompts for login without trying to refresh.
                TimeSpan difference = DateTime.Now - LastTokenActionTime;
                if (difference >= TimeSpan.FromMinutes(_AllowedTokenExpiryTime))
                {
                    this.ExpiredTokenTimer.Dispose();
                    LoginDialog loginDialog = new LoginDialog(this);
                    // ShowDialog blocks the timer thread until the dialog closes; the timer was
                    // disposed first, so no further ticks happen meanwhile.
                    loginDialog.ShowDialog();
                    return;
                }
                if (difference >= TimeSpan.FromMinutes(_AllowedTokenIdleTime))
                {
                    SecurityServiceClient securityProxy = GetSecurityService();
                    // Assigning a new token through the property clears the cached header and
                    // permissions, so proxies created later carry the new token.
                    this.AuthenticationToken = securityProxy.GetToken();
                    // A null or empty token means the refresh failed, so the timer stops and the
                    // user is asked to log in.
                    if (this.AuthenticationToken == null || this.AuthenticationToken == String.Empty)
                    {
                        this.ExpiredTokenTimer.Dispose();
                        LoginDialog loginDialog = new LoginDialog(this);
                        loginDialog.ShowDialog();
                    }
                    else
                    {
                        ResetExpiredTokenTimer();
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
    }

    /// <summary>
    /// Configuration extension whose BehaviorType and CreateBehavior both give PortalTokenBehavior,
    /// so a config file can list it under endpoint behaviors and CreateInstance can build it.
    /// </summary>
    public class PortalTokenBehaviorElement : BehaviorExtensionElement
    {
        public override Type BehaviorType
        {
            get { return typeof(PortalTokenBehavior); }
        }

        protected override object CreateBehavior()
        {
            // Each call returns a new instance; CreateInstance calls this once per cached
            // endpoint.
            return new PortalTokenBehavior();
        }

    }
}
