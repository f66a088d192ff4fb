// The elevation service's missing pieces: the services SocketServerElevationCommandFactory hands the service-start
// and registry commands to, the client factory ElevatedFileAccessLayer uses, the service-start layer the application
// checker's service validators use, and the numbers the elevation clients identify themselves and their commands
// with. Their source is not in the tree; they follow ElevatedFileAccessService, BinManagerClientFactory and the
// other socket clients.
using System;
using System.ServiceProcess;
using Galdalin.Engagement.BL.Features.ElevationService.Enums;
using Galdalin.Engagement.Services;
using Galdalin.Engagement.Services.Client;
using Microsoft.Win32;

namespace Galdalin.Engagement.BL.Features.ElevationService
{
    /// <summary>The number an elevation client sends first to pick the elevation service.</summary>
    public enum eCommands
    {
        // The socket service's command types: the broker client sends 1, the bin manager 2, database settings 4.
        eElevationClient = ServiceCommandType.ElevatedFileAccess
    }

    /// <summary>Starts a Windows service (run by the elevated socket service).</summary>
    public class ElevatedServiceStartService : IElevationServiceStart
    {
        public void Dispose()
        {
        }

        public void ElevatedServiceStart(string serviceName)
        {
            using (var controller = new ServiceController(serviceName))
            {
                if (controller.Status != ServiceControllerStatus.Running)
                {
                    controller.Start();
                    controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                }
            }
        }
    }

    /// <summary>Changes the registry (run by the elevated socket service). Key names are full names
    /// (HKEY_LOCAL_MACHINE\...), as Registry.SetValue takes them.</summary>
    public class ElevatedRegistryAccessService : IElevationRegistryAccess
    {
        public void Dispose()
        {
        }

        public void ElevatedRegistrySetValue(string keyName, string valueName, object value, RegistryValueKind valueKind)
        {
            Registry.SetValue(keyName, valueName, value, valueKind);
        }

        public void ElevatedRegistryDeleteValue(string keyName, string valueName)
        {
            using (var key = OpenKey(keyName, true))
            {
                key?.DeleteValue(valueName, false);
            }
        }

        public void ElevatedRegistryCreateKey(string keyName)
        {
            var split = SplitKeyName(keyName);
            split.Item1.CreateSubKey(split.Item2)?.Dispose();
        }

        public void ElevatedRegistryDeleteKey(string keyName, bool recursive)
        {
            var split = SplitKeyName(keyName);
            if (recursive)
            {
                split.Item1.DeleteSubKeyTree(split.Item2, false);
            }
            else
            {
                split.Item1.DeleteSubKey(split.Item2, false);
            }
        }

        private static RegistryKey OpenKey(string keyName, bool writable)
        {
            var split = SplitKeyName(keyName);
            return split.Item1.OpenSubKey(split.Item2, writable);
        }

        private static Tuple<RegistryKey, string> SplitKeyName(string keyName)
        {
            var separator = keyName.IndexOf('\\');
            var hive = separator < 0 ? keyName : keyName.Substring(0, separator);
            var subKey = separator < 0 ? string.Empty : keyName.Substring(separator + 1);
            switch (hive.ToUpperInvariant())
            {
                case "HKEY_CURRENT_USER":
                case "HKCU":
                    return Tuple.Create(Registry.CurrentUser, subKey);
                case "HKEY_CLASSES_ROOT":
                    return Tuple.Create(Registry.ClassesRoot, subKey);
                case "HKEY_USERS":
                    return Tuple.Create(Registry.Users, subKey);
                case "HKEY_LOCAL_MACHINE":
                case "HKLM":
                    return Tuple.Create(Registry.LocalMachine, subKey);
                default:
                    throw new ArgumentException("Unknown registry hive: " + hive, nameof(keyName));
            }
        }
    }

    /// <summary>Creates the socket elevation client of a server.</summary>
    public class ElevationClientFactory : IElevationClientFactory
    {
        public IElevationClient ElevationClient(string serverName)
        {
            return new SocketElevationClient(serverName, new ClientFactory());
        }
    }
}

namespace Galdalin.Engagement.BL.Features.ElevationService.Commands
{
    /// <summary>The numbers the elevation client commands send.</summary>
    public enum eElevationClientCommands
    {
        eElevationClient = ElevationService.eCommands.eElevationClient,
        eElevateRegistrySetValue = ElevationActionType.RegistrySetValue
    }
}

namespace Galdalin.Engagement.BL.Features.AppChecker.ServiceValidators
{
    using Galdalin.Engagement.BL.Features.ElevationService;

    /// <summary>Restarts a service of this machine through the elevated socket service.</summary>
    public class ElevatedServiceStartLayer
    {
        private readonly IElevationClientFactory _clientFactory = new ElevationClientFactory();

        public void ServiceStart(string serviceName)
        {
            using (var client = _clientFactory.ElevationClient(Environment.MachineName))
            {
                client.ElevatedServiceStart(serviceName);
            }
        }
    }
}
