/*
 * Runs the service's TCP front end. Startup launches one listener thread for IPv4 and one for IPv6
 * on the same port. Each accepted connection gets its own thread, which reads 4-byte command codes
 * and runs the matching ServiceCommand. A client that sends RegisterEngagementApp hands its socket
 * over to an EngagementApp, which then sits in a per-user registry of apps, newest first, read
 * through GetRegisteredEngagementApp. The static lists of open connections, registered apps and
 * temp directories are shared by these threads and are locked before use. Shutdown closes the
 * listeners, sets the shutdown event, queues an unregister on every registered app and closes
 * every tracked client connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using PortalToEngagementService.ServiceCommands;

namespace PortalToEngagementService
{
    // ==========================================================================================
    internal class AppService
    {
        /// <summary>
        /// Both listeners bind this one port: one on every IPv4 address and one on every IPv6
        /// address.
        /// </summary>
        private const int port = 4530;

        /// <summary>
        /// The value 60,000 is passed to Receive as the timeout when ClientConnection reads each
        /// 4-byte command code.
        /// </summary>
        public const int TIMEOUT = 60 * 1000;

        public static ManualResetEvent allDone = new ManualResetEvent(false);
        /// <summary>
        /// Listener sockets are kept in static fields so Shutdown can close them, and each listen
        /// loop can replace its own one if it stops listening.
        /// </summary>
        public static SocketEx serverSocketIPv4;
        public static SocketEx serverSocketIPv6;

        /// <summary>
        /// Client sockets still served by ClientConnection. Sockets handed to an engagement app are
        /// taken out, so Shutdown does not close them through this list.
        /// </summary>
        private static List<SocketEx> clientConnections = new List<SocketEx>();
        /// <summary>
        /// Keyed by upper-cased user name. Each list holds that user's apps with the most recently
        /// registered one at index 0, and no empty list is kept.
        /// </summary>
        private static Dictionary<string, List<EngagementApp>> registeredApps = new Dictionary<string, List<EngagementApp>>();
        /// <summary>
        /// Paths recorded by AddTempDirectory and matched by IsInTempDirectory. Nothing here
        /// removes entries, and duplicates are allowed.
        /// </summary>
        private static List<string> tempDirectories = new List<string>();

        /// <summary>
        /// Per-instance event that both listen loops test after each Accept attempt; only Shutdown
        /// sets it.
        /// </summary>
        private ManualResetEvent shutdown = new ManualResetEvent(false);

        // ------------------------------------------------------------------------------------------
        public AppService()
        {
        }

        // ------------------------------------------------------------------------------------------
        public void Startup()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The collections are static, so clearing them drops state left by any earlier
                    // Startup before the new listeners begin.
                    clientConnections.Clear();
                    registeredApps.Clear();

                    // IPv4
                    new Thread(() => ListenIPv4()).Start();

                    // IPv6
                    new Thread(() => ListenIPv6()).Start();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // A failure here is logged and rethrown so the caller sees that startup
                    // failed; failures inside the listener threads are only logged.
                    throw;
                }
            }
        }

        // ------------------------------------------------------------------------------------------
        private void ListenIPv4()
        {
            try
            {
                // If binding throws, the exception is logged and the check below ends this thread,
                // so the service then listens on IPv6 alone.
                serverSocketIPv4 = SocketEx.Listen(IPAddress.Any, port); 
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            if (serverSocketIPv4 == null || !serverSocketIPv4.IsListening)
                return;

            var done = false;
            while (!done)
            {
                try
                {
                    // A listener that has stopped listening is closed and bound again on the same
                    // port before the next Accept, so one failure does not end IPv4 service.
                    if (!serverSocketIPv4.IsListening)
                    {
                        serverSocketIPv4.Close();
                        serverSocketIPv4 = SocketEx.Listen(IPAddress.Any, port);
                    }

                    // Each accepted client runs on its own new thread, so a long command never
                    // delays the next Accept.
                    var clientSocket = serverSocketIPv4.Accept();
                    if (clientSocket != null)
                    {
                        new Thread(() => ClientConnection(clientSocket)).Start();
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and the loop goes on; only the shutdown event ends it.
                    GaldalinTrace.WriteException(ex);
                }

                // WaitOne(0) tests the event without waiting, so shutdown is only noticed after an
                // Accept attempt has returned or thrown.
                done = shutdown.WaitOne(0);
            }
        }

        // ------------------------------------------------------------------------------------------
        private void ListenIPv6()
        {
            try
            {
                // Mirror of ListenIPv4 for the IPv6 any-address, with its own socket field and the
                // same shutdown test.
                serverSocketIPv6 = SocketEx.Listen(IPAddress.IPv6Any, port);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            if (serverSocketIPv6 == null || !serverSocketIPv6.IsListening)
                return;

            var done = false;
            while (!done)
            {
                try
                {
                    if (!serverSocketIPv6.IsListening)
                    {
                        serverSocketIPv6.Close();
                        serverSocketIPv6 = SocketEx.Listen(IPAddress.IPv6Any, port);
                    }

                    var clientSocket = serverSocketIPv6.Accept();
                    if (clientSocket != null)
                    {
                        new Thread(() => ClientConnection(clientSocket)).Start();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                done = shutdown.WaitOne(0);
            }
        }

        // ------------------------------------------------------------------------------------------
        public void Shutdown()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Listeners are closed first so no new clients arrive while registered apps
                    // and connections are shut down below.
                    if (serverSocketIPv4 != null)
                        serverSocketIPv4.Close();

                    if (serverSocketIPv6 != null)
                        serverSocketIPv6.Close();

                    shutdown.Set();

                    // Unregister only queues work on each app's own thread, so this loop does not
                    // wait for sockets to close. The apps' later removal from the registry waits
                    // until this lock is released.
                    lock (registeredApps)
                    {
                        foreach (var apps in registeredApps.Values)
                            foreach (var app in apps)
                                app.Unregister();
                    }

                    // When a ClientConnection thread ends, its finally removes its socket from
                    // this list, waiting for this lock to be released. Sockets handed to
                    // engagement apps were already taken out and are closed through Unregister
                    // instead.
                    lock (clientConnections)
                    {
                        foreach (var connection in clientConnections)
                            connection.Close();
                    }
                }
                catch (Exception ex)
                {
                    // A failure at any step is logged, skips the remaining steps and does not
                    // reach the caller.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        // ------------------------------------------------------------------------------------------
        private void ClientConnection(SocketEx clientSocket)
        {
            using (new FunctionTimer())
            {
                // Declared outside the try so the finally can tell whether the socket was handed
                // to an engagement app; it holds the last command code read.
                ServiceCommandType commandType = ServiceCommandType.None;
                try
                {
                    lock (clientConnections)
                    {
                        // Tracked so Shutdown can close this socket while this thread is waiting
                        // on it.
                        clientConnections.Add(clientSocket);
                    }

                    clientSocket.SetKeepAlive(60 * 1000, 60 * 1000);

                    while (clientSocket.IsConnected)
                    {
                        if (clientSocket.Poll(-1, SelectMode.SelectRead))
                        {
                            var buffer = new byte[4];
                            // Each command starts with a 4-byte code. If the code cannot be read,
                            // the loop goes back and ends once the socket is no longer connected.
                            if (!clientSocket.Receive(buffer, 4, AppService.TIMEOUT, false))
                                continue;

                            // The code is decoded with BitConverter, so the client must send it in
                            // this machine's byte order. A value that matches no case leaves
                            // command null and is ignored, and the next 4 bytes are read as a new
                            // code.
                            commandType = (ServiceCommandType)BitConverter.ToInt32(buffer, 0);
                            ServiceCommand command = null;
                            switch (commandType)
                            {
                                case ServiceCommandType.CheckVersion:
                                    command = new CommandCheckVersion(clientSocket);
                                    break;
                                case ServiceCommandType.WriteFile:
                                    command = new CommandWriteFile(clientSocket);
                                    break;
                                case ServiceCommandType.DeleteFile:
                                    command = new CommandDeleteFile(clientSocket);
                                    break;
                                case ServiceCommandType.CreateTempDirectory:
                                    command = new CommandCreateTempDirectory(clientSocket);
                                    break;
                                case ServiceCommandType.DeleteDirectory:
                                    command = new CommandDeleteDirectory(clientSocket);
                                    break;
                                case ServiceCommandType.UnZip:
                                    command = new CommandUnZip(clientSocket);
                                    break;
                                case ServiceCommandType.RegisterEngagementApp:
                                    // The socket leaves the tracked list before Execute so
                                    // Shutdown no longer closes it through this class; from here
                                    // on the engagement app owns it.
                                    lock (clientConnections)
                                    {
                                        clientConnections.Remove(clientSocket);
                                    }

                                    command = new CommandRegisterEngagementApp(clientSocket);

                                    // Don't close clientSocket since engagement app is now using it
                                    command.Execute();

                                    // Returning ends this thread without closing the socket,
                                    // because the finally sees RegisterEngagementApp as
                                    // commandType and skips the close.
                                    return;
                                case ServiceCommandType.CheckEngagementAppRegistration:
                                    command = new CommandCheckEngagementAppRegistration(clientSocket);
                                    break;
                                case ServiceCommandType.LaunchIWW:
                                    command = new CommandLaunchIWW(clientSocket);
                                    break;
                            }

                            // Other commands run on this thread one after another, so the next
                            // code is read only after Execute returns.
                            if (command != null)
                                command.Execute();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including one thrown by a command, is logged and ends service
                    // to this client.
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    // Don't close connection if used by engagement app since engagement app is now using it
                    if (commandType != ServiceCommandType.RegisterEngagementApp)
                    {
                        // Closed before it is taken out of the list, so the socket is never left
                        // open and untracked.
                        clientSocket.Close();

                        lock (clientConnections)
                        {
                            clientConnections.Remove(clientSocket);
                        }
                    }
                }
            }
        }

        #region Engagement App Management
        // ------------------------------------------------------------------------------------------
        public static EngagementApp GetRegisteredEngagementApp(string user)
        {
            EngagementApp engagementApp = null;

            try
            {
                // Names are compared upper-cased, matching the keys EngagementApp stores. A null
                // user throws here, which is logged and yields null.
                var userName = user.ToUpperInvariant();

                lock (registeredApps)
                {
                    // Walks the user's list from the newest entry and drops disconnected apps
                    // along the way. With [A disconnected, B connected], A is removed and B is
                    // returned. If every app is disconnected, the key is removed and ContainsKey
                    // ends the loop.
                    while (registeredApps.ContainsKey(userName))
                    {
                        var apps = registeredApps[userName];

                        // Since we keep adding new instances at the top
                        engagementApp = apps[0];

                        // If still connected then use this one
                        if (engagementApp.IsConnected)
                            break;

                        // If we got to here then this connection is no good so remove it
                        apps.Remove(engagementApp);

                        // If this is the last one for this user the remove the user
                        if (apps.Count == 0)
                            registeredApps.Remove(userName);

                        // Cleared so that a pass ending with the key removed returns null rather
                        // than a disconnected app.
                        engagementApp = null;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return engagementApp;
        }

        // ------------------------------------------------------------------------------------------
        public static void RegisterEngagementApp(EngagementApp app)
        {
            try
            {
                lock (registeredApps)
                {
                    // app.User was already upper-cased by the EngagementApp constructor, so it
                    // matches the key used for lookup.
                    if (registeredApps.ContainsKey(app.User))
                    {
                        // Inserting at 0 keeps the newest registration first, which is the order
                        // GetRegisteredEngagementApp relies on.
                        registeredApps[app.User].Insert(0, app);
                    }
                    else
                    {
                        var list = new List<EngagementApp>();
                        list.Add(app);
                        registeredApps[app.User] = list;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Rethrown into EngagementApp.Work, which then closes that app's socket.
                throw;
            }
        }

        // ------------------------------------------------------------------------------------------
        public static void UnRegisterEngagementApp(EngagementApp app)
        {
            try
            {
                lock (registeredApps)
                {
                    // Removes only this instance, so the user's other apps stay registered. An app
                    // already pruned by GetRegisteredEngagementApp is simply not found. Removing
                    // the last app drops the user's key.
                    if (registeredApps.ContainsKey(app.User))
                    {
                        var apps = registeredApps[app.User];
                        if (apps.Contains(app))
                            apps.Remove(app);

                        if (apps.Count == 0)
                            registeredApps.Remove(app.User);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        // ------------------------------------------------------------------------------------------
        public static void AddTempDirectory(string path)
        {
            lock (tempDirectories)
            {
                // Appended without a duplicate check; IsInTempDirectory treats a duplicate entry
                // the same as a single one.
                tempDirectories.Add(path);
            }
        }

        // ------------------------------------------------------------------------------------------
        // True when path is one of the temp directories the engagement apps made, or lies inside one:
        // the only places the portal's DeleteFile and DeleteDirectory may reach.
        public static bool IsInTempDirectory(string path)
        {
            try
            {
                // Path.GetFullPath resolves relative parts, so C:\Temp\a\..\b becomes C:\Temp\b\
                // and is compared by where it really points. An invalid path throws, is logged and
                // gives false.
                var fullPath = DirectoryPrefix(path);

                lock (tempDirectories)
                {
                    foreach (var directory in tempDirectories)
                    {
                        // Case-insensitive prefix test on separator-ended paths. For the entry
                        // C:\Temp\a, both the directory itself (C:\Temp\a\) and
                        // C:\Temp\A\sub\file.txt match.
                        if (fullPath.StartsWith(DirectoryPrefix(directory), StringComparison.OrdinalIgnoreCase))
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return false;
        }

        // The full path ending in one separator, so that a directory named "C:\Temp\ab" is not taken
        // for one inside "C:\Temp\a".
        private static string DirectoryPrefix(string path)
        {
            // Trailing separators are trimmed first, so C:\Temp\a and C:\Temp\a\ both become
            // C:\Temp\a\ with exactly one separator.
            return Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }
        #endregion
    }
}
