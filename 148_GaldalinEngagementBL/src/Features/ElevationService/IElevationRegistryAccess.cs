using Microsoft.Win32;
using System;

namespace Galdalin.Engagement.BL.Features.ElevationService
{
    /// <summary>
    /// Engagement ElevationRegistryAccess interface, used to manage the service side of the request lifetime.
    /// </summary>
    public interface IElevationRegistryAccess : IDisposable
    {
        /// <summary>
        /// Requests the <see cref="IElevationService"/> to both add a key (if already exists then will just write new contents for the key) / add a value to that newly created key .
        /// </summary>
        /// <param name="keyName">The key that will be added or modified.</param>
        /// <param name="valueName">The key value name.</param>
        /// <param name="value">The key value contents.</param>
        /// <param name="valueKind">The type of key value</param>
        void ElevatedRegistrySetValue(string keyName, string valueName, object value, RegistryValueKind valueKind);
        
        /// <summary>
        /// Sends the request to delete a key / value from an existing key.
        /// </summary>
        /// <param name="keyName">The qualified key path</param>
        /// <param name="valueName">The value to be deleted.</param>
        void ElevatedRegistryDeleteValue(string keyName, string valueName);

        /// <summary>
        /// Creates a new key in the given <paramref name="keyName"/> path.
        /// </summary>
        /// <param name="keyName">The key to be created</param>
        void ElevatedRegistryCreateKey(string keyName);

        /// <summary>
        /// Deletes a key and possibly its children (if <paramref name="recursive"/> is set to <c>true</c>)
        /// </summary>
        /// <param name="keyName">The qualified key path.</param>
        /// <param name="recursive">Whether or not also delete all the inner children keys.</param>
        void ElevatedRegistryDeleteKey(string keyName, bool recursive);
    }
}
