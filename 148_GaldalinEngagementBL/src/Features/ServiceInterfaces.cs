// Interfaces of 148's socket services and clients (broker, database settings, task scheduler, bin manager,
// elevation) that their command factories and callers use; their source is not in the tree. Each holds the members
// its implementing class gives (the class is named above each).
using Galdalin.CommonLibrary.OS;
using Galdalin.CommonLibrary.Task_Scheduler;
using Galdalin.CommonLibrary.Threading;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Xml.Serialization;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL.Features.BinManager.Commands;
using Galdalin.Engagement.BL.Features.BinManager.Models;
using Galdalin.Engagement.BL.Features.Broker.Commands;
using Galdalin.Engagement.BL.Features.Broker;
using Galdalin.Engagement.BL.Features.DatabaseSettings.Commands;
using Galdalin.Engagement.BL.Features.TaskScheduler.Commands;
using Galdalin.Engagement.BL.Features.TaskScheduler.Models;
using Galdalin.Engagement.Data.Commands;
using Galdalin.Engagement.Data.Configuration;
using Galdalin.Engagement.Data.Enums;
using Galdalin.Engagement.Data.Model;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Services.Client;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using System;

namespace Galdalin.Engagement.BL.Features.Broker
{
    /// <summary>Implemented by BrokerService.</summary>
    public interface IBrokerService : IDisposable
    {
        /// <summary>
        /// Matches IBrokerClient member for member, but the two types share no base interface. A
        /// signature change in one needs the same change in the other to keep them interchangeable
        /// for callers.
        /// </summary>
        IBrokerInfo BrokerInfo { get; }
        IToken GrantToken();
        /// <summary>
        /// Three ways to get a token: a new one, one derived from an existing token, or one
        /// obtained through another broker described by brokerInfo.
        /// </summary>
        IToken GrantTokenFromToken(IToken originalToken);
        IToken GrantTokenFromRemoteBroker(IToken originalToken, IBrokerInfo brokerInfo);
        void RefreshToken(IToken token);
        void RevokeToken(IToken token);
        bool IsTokenValid(IToken token);
    }

    /// <summary>Implemented by EngagementBrokerClient.</summary>
    public interface IBrokerClient : IDisposable
    {
        IBrokerInfo BrokerInfo { get; }
        bool IsTokenValid(IToken token);
        IToken GrantToken();
        IToken GrantTokenFromRemoteBroker(IToken originalToken, IBrokerInfo brokerInfo);
        IToken GrantTokenFromToken(IToken originalToken);
        void RefreshToken(IToken token);
        void RevokeToken(IToken token);
    }

}

namespace Galdalin.Engagement.BL.Features.DatabaseSettings
{
    /// <summary>Implemented by DatabaseSettingsService.</summary>
    public interface IDatabaseSettingsService : IDisposable
    {
        /// <summary>
        /// Every service and client pair in this file has identical members and derives from
        /// IDisposable. Callers own the instance and should dispose it.
        /// </summary>
        void ConfigureAuthorization(bool local);
        void ConfigureClrSecurity(bool local);
    }

    /// <summary>Implemented by SocketDatabaseSettingsClient.</summary>
    public interface IDatabaseSettingsClient : IDisposable
    {
        void ConfigureAuthorization(bool local);
        void ConfigureClrSecurity(bool local);
    }

}

namespace Galdalin.Engagement.BL.Features.TaskScheduler
{
    /// <summary>Implemented by TaskSchedulerService.</summary>
    public interface ITaskSchedulerService : IDisposable
    {
        /// <summary>
        /// Both operations take command model objects rather than loose arguments. Adding a field
        /// means changing the model, not these signatures.
        /// </summary>
        void UpdateStartTime(UpdateStartTimeCommandModel model);
        GaldalinTaskProperties GetTaskProperties(GetTaskPropertiesCommandModel model);
    }

    /// <summary>Implemented by SocketTaskSchedulerClient.</summary>
    public interface ITaskSchedulerClient : IDisposable
    {
        void UpdateStartTime(UpdateStartTimeCommandModel model);
        GaldalinTaskProperties GetTaskProperties(GetTaskPropertiesCommandModel model);
    }

}

namespace Galdalin.Engagement.BL.Features.BinManager
{
    /// <summary>Implemented by BinManagerService.</summary>
    public interface IBinManagerService : IDisposable
    {
        /// <summary>
        /// The create and delete requests are described entirely by their command models.
        /// </summary>
        void CreateBin(CreateBinCommandModel model);
        void DeleteBin(DeleteBinCommandModel model);
    }

    /// <summary>Implemented by SocketBinManagerClient.</summary>
    public interface IBinManagerClient : IDisposable
    {
        void CreateBin(CreateBinCommandModel model);
        void DeleteBin(DeleteBinCommandModel model);
    }

}

namespace Galdalin.Engagement.BL.Features.ElevationService
{
    /// <summary>Implemented by SocketElevationClient.</summary>
    public interface IElevationClient : IDisposable
    {
        /// <summary>
        /// overWrite controls whether an existing file at destinationPath may be replaced.
        /// </summary>
        void ElevatedFileAccessCopy(string sourcePath, string destinationPath, bool overWrite);
        void ElevatedServiceStart(string serviceName);
        /// <summary>
        /// valueKind gives the Win32 registry type that value is stored as, for example
        /// RegistryValueKind.DWord for an int or RegistryValueKind.String for text.
        /// </summary>
        void ElevatedRegistrySetValue(string keyName, string valueName, object value, RegistryValueKind valueKind);
        void ElevatedRegistryDeleteValue(string keyName, string valueName);
        void ElevatedRegistryCreateKey(string keyName);
        /// <summary>
        /// recursive asks for subkeys to be removed along with the key.
        /// </summary>
        void ElevatedRegistryDeleteKey(string keyName, bool recursive);
    }

}

