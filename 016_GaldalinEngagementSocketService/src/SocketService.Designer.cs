  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Net;
  using System.Net.Sockets;
  using System.ServiceProcess;
  using System.Threading;
  using Galdalin.CommonLibrary;
  using Galdalin.CommonLibrary.Net.Sockets;
  using Galdalin.CommonLibrary.Threading;
  using Galdalin.CommonLibrary.Tracing;
  using Galdalin.Engagement.Services;
  using Galdalin.Engagement.Services.Client;
  using Galdalin.Engagement.Services.Version;
  using Galdalin.Engagement.Services.Version.Commands;
  using Galdalin.Engagement.BL.Features.Broker;
  using Galdalin.Engagement.BL.Features.Broker.Commands;
  using Galdalin.Engagement.BL.Features.BinManager;
  using Galdalin.Engagement.BL.Features.BinManager.Commands;
  using Galdalin.Engagement.BL.Features.TaskScheduler;
  using Galdalin.Engagement.BL.Features.TaskScheduler.Commands;
  using Galdalin.Engagement.BL.Features.DatabaseSettings;
  using Galdalin.Engagement.BL.Features.DatabaseSettings.Commands;
  using Galdalin.Engagement.BL.Features.ElevationService;
  using Galdalin.Engagement.BL.Features.ElevationService.Commands;
  using System.Security.Cryptography;
  
  namespace Galdalin.Engagement.SocketService
  {
      [ExceptionTrace]
      public class SocketService : ServiceBase
      {
          bool _running;
          const int Port = 4531;
          TcpListener _ipv4Server;
          TcpListener _ipv6Server;
          List<IClient> _clients;
          Thread _ipv4ServerThread;
          Thread _ipv6ServerThread;
          List<Thread> _clientThreads;
          RSACryptoServiceProvider _rsa;
          EngagementBrokerService _engagementBrokerService;
          SocketVersionService _versionService;
          SocketBinManagerService _binManagerService;
          SocketTaskSchedulerService _taskSchedulerService;
          SocketDatabaseSettingsService _databaseSettingsService;
          SocketElevationService _elevationService;
          private System.ComponentModel.IContainer components;
  
          public SocketService()
          {
              InitializeComponent();
          }
  
          protected override void OnStart(string[] args)
          {
              try
              {
                  _running = true;
                  _rsa = new RSACryptoServiceProvider(2048);
                  _engagementBrokerService = new EngagementBrokerService(new BrokerCommandFactory(), new BrokerClientFactory());
                  _versionService = new SocketVersionService(new SocketServerVersionCommandFactory());
                  _binManagerService = new SocketBinManagerService(new SocketServerBinManagerCommandFactory(), new BrokerClientFactory());
                  _taskSchedulerService = new SocketTaskSchedulerService(new SocketServerTaskSchedulerCommandFactory(), new BrokerClientFactory());
                  _databaseSettingsService = new SocketDatabaseSettingsService(new SocketServerDatabaseSettingsCommandFactory());
                  _elevationService = new SocketElevationService(new SocketServerElevationCommandFactory());
                  _clients = new List<IClient>();
                  _clientThreads = new List<Thread>();
  
                  _ipv4ServerThread = new Thread(() => {
                      _ipv4Server = ServerInit(IPAddress.Any);
                      ServerThread(_ipv4Server);
                  });
                  _ipv4ServerThread.Start();
  
                  _ipv6ServerThread = new Thread(() => {
                      _ipv6Server = ServerInit(IPAddress.IPv6Any);
                      ServerThread(_ipv6Server);
                  });
                  _ipv6ServerThread.Start();
              }
              catch (Exception ex)
              {
                  GaldalinTrace.WriteException(ex);
                  throw;
              }
          }
  
          protected override void OnStop()
          {
              try
              {
                  lock (this)
                  {
                      _running = false;
                      _ipv4Server.StopSafely();
                      _ipv6Server.StopSafely();
                  }
  
                  _ipv4ServerThread.JoinSafely();
                  _ipv6ServerThread.JoinSafely();
  
                  lock (_clients)
                  {
                      foreach (var client in _clients)
                      {
                          client.Close();
                      }
                      _clients.Clear();
                      _clients = null;
                  }
  
                  lock (_clientThreads)
                  {
                      foreach (var thread in _clientThreads)
                      {
                          thread.JoinSafely();
                      }
                      _clientThreads.Clear();
                      _clientThreads = null;
                  }
  
                  if (_rsa != null)
                  {
                      _rsa.Dispose();
                      _rsa = null;
                  }
                  if (_engagementBrokerService != null)
                  {
                      _engagementBrokerService.Dispose();
                      _engagementBrokerService = null;
                  }
                  if (_versionService != null)
                  {
                      _versionService.Dispose();
                      _versionService = null;
                  }
                  if (_binManagerService != null)
                  {
                      _binManagerService.Dispose();
                      _binManagerService = null;
                  }
                  if (_taskSchedulerService != null)
                  {
                      _taskSchedulerService.Dispose();
                      _taskSchedulerService = null;
                  }
                  if (_databaseSettingsService != null)
                  {
                      _databaseSettingsService.Dispose();
                      _databaseSettingsService = null;
                  }
                  if (_elevationService != null)
                  {
                      _elevationService.Dispose();
                      _elevationService = null;
                  }
              }
              catch (Exception ex)
              {
                  GaldalinTrace.WriteException(ex);
              }
          }
  
          public TcpListener ServerInit(IPAddress address)
          {
              try
              {
                  return TcpListenerExtensions.Listen(address, Port);
              }
              catch (Exception)
              {
                  return null;
              }
          }
  
          public void ServerThread(TcpListener server)
          {
              try
              {
                  if (server == null)
                  {
                      return;
                  }
                  while (_running)
                  {
                      try
                      {
                          TcpClient tcpClient = server.AcceptTcpClient();
                          new Thread(() => {
                              ClientThread(tcpClient);
                          }).Start();
                      }
                      catch (Exception ex)
                      {
                          GaldalinTrace.WriteException(ex);
  
                          lock (this)
                          {
                          if (_running)
                          {
                              server.StopSafely();
                              server.Start();
                          }
                          }
                      }
                  }
              }
              catch (Exception ex)
              {
                  GaldalinTrace.WriteException(ex);
              }
          }
  
          private IClient ClientInit(TcpClient tcpClient)
          {
              try
              {
                  lock (_clientThreads)
                  {
                      _clientThreads.Add(Thread.CurrentThread);
                  }
                  var client = new SocketClient(tcpClient, _rsa);
                  lock (_clients)
                  {
                      _clients.Add(client);
                  }
                  return client;
              }
              catch (Exception ex)
              {
                  GaldalinTrace.WriteException(ex);
                  tcpClient.Close();
                  throw;
              }
          }
  
          private void ClientCleanup(IClient client)
          {
              try
              {
                  lock (_clientThreads)
                  {
                      if (_clientThreads.Contains(Thread.CurrentThread))
                      {
                          _clientThreads.Remove(Thread.CurrentThread);
                      }
                  }
                  lock (_clients)
                  {
                      if (_clients.Contains(client))
                      {
                          _clients.Remove(client);
                      }
                  }
              }
              catch (Exception ex)
              {
                  GaldalinTrace.WriteException(ex);
              }
          }
  
          public void ClientThread(TcpClient tcpClient)
          {
              IClient client = null;
              try
              {
                  if (tcpClient == null)
                  {
                      return;
                  }
  
                  client = ClientInit(tcpClient);
                  using (client)
                  {
                      while (_running)
                      {
                          switch ((ServiceCommandType)client.ReadInt32(-1))
                          {
                              case ServiceCommandType.Version:
                                  _versionService.HandleClient(client);
                                  break;
                              case ServiceCommandType.Broker:
                                  _engagementBrokerService.HandleClient(client);
                                  break;
                              case ServiceCommandType.BinManager:
                                  _binManagerService.HandleClient(client);
                                  break;
                              case ServiceCommandType.TaskScheduler:
                                  _taskSchedulerService.HandleClient(client);
                                  break;
                              case ServiceCommandType.DatabaseSettings:
                                  _databaseSettingsService.HandleClient(client);
                                  break;
                              case ServiceCommandType.ElevatedFileAccess:
                                  _elevationService.HandleClient(client);
                                  break;
                              default:
                                  return;
                          }
                      }
                  }
              }
              catch (Exception)
              {
              }
              finally
              {
                  ClientCleanup(client);
              }
          }
  
          protected override void Dispose(bool disposing)
          {
              if (disposing && components != null)
              {
                  components.Dispose();
              }
              base.Dispose(disposing);
          }
  
          private void InitializeComponent()
          {
              components = new System.ComponentModel.Container();
              ServiceName = "Service1";
          }
      }
  }
