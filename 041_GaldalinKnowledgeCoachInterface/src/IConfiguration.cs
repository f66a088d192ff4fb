using System.ServiceModel.Channels;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Interface for general configurations of KC / IP, which includes
    /// KC Host name, port etc. 
    /// </summary>
    public interface IConfiguration
    {
        /// <summary>
        /// Provides basic assembly info.
        /// </summary>
        /// <param name="key">Name of the dll without extension.</param>
        /// <returns>KCAssemblyInfo</returns>
        KCAssemblyInfo GetAssemblyInfo(string key);

        /// <summary>
        /// Framework version string
        /// </summary>
        /// <returns></returns>
        string GetFrameworkVersion();

        /// <summary>
        /// Gets the binding type for KC
        /// </summary>
        /// <returns></returns>
        BindingType GetBindingType();

        /// <summary>
        /// Gets the binding address for KC
        /// </summary>
        /// <returns></returns>
        string GetBindingAddress();
       

        /// <summary>
        /// Gets the binding for KC, either TCP-binding or HTTP-binding
        /// </summary>
        /// <returns></returns>
        Binding GetBinding();
        /// <summary>
        /// The endpoint is chosen per binder, so each binder ID gets its own address.
        /// </summary>
        string GetEndPointAddress(string binderID);
        /// <summary>
        /// Raw lookup of any configuration entry by key.
        /// </summary>
        string GetValue(string configKey);
        /// <summary>
        /// Loads the settings that the other members read.
        /// </summary>
        void ReadConfig();
    }
}
