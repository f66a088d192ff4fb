/*
 * Wraps a socket handed over by a registering client and serves it from one dedicated worker
 * thread. The constructor starts that thread, which adds the app to AppService's registry and then
 * runs queued actions one at a time, so requests from different clients never interleave on the
 * socket. The public methods only enqueue an action and signal the work event. The matching
 * private methods do the exchange with the engagement app and send the outcome back on the
 * requesting command's client socket. When the socket disconnects or an action throws, the thread
 * closes the socket and removes the app from the registry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Galdalin.CommonLibrary.Tracing;
using PortalToEngagementService.ServiceCommands;
using Galdalin.EngagementCommands;

// ==============================================================================================
namespace PortalToEngagementService
{
    // ==========================================================================================
    internal class EngagementApp
    {
        /// <summary>
        /// Set under the workItems lock whenever an item is added, and reset under the same lock
        /// only when the queue is found empty.
        /// </summary>
        private ManualResetEvent workEvent = new ManualResetEvent(false);
        private List<Action> workItems = new List<Action>();

        public string User { get; private set; }
        public string SqlComputerName { get; private set; }
        private SocketEx socket;

        // ------------------------------------------------------------------------------------------
        public EngagementApp(string user, string sqlComputerName, SocketEx socket)
        {
            // Upper-cased so it matches the registry keys AppService looks up with
            // ToUpperInvariant.
            User = user.ToUpperInvariant();
            SqlComputerName = sqlComputerName;
            this.socket = socket;

            // Registration happens on the new thread, so the app may not be in the registry yet
            // when the constructor returns.
            new Thread(() => Work()).Start();
        }

        // ------------------------------------------------------------------------------------------
        private void Work()
        {
            try
            {
                AppService.RegisterEngagementApp(this);

                socket.SetKeepAlive(30 * 60 * 1000L, 180 * 1000L);

                while (socket.IsConnected)
                {
                    // Waking at least every 30 * 1000 lets the loop recheck IsConnected even when
                    // no work arrives.
                    if (workEvent.WaitOne(30 * 1000) )
                    {
                        Action workItem;
                        do
                        {
                            lock (workItems)
                            {
                                if (workItems.Count > 0)
                                {
                                    workItem = workItems[0];
                                    workItems.RemoveAt(0);
                                }
                                else
                                {
                                    workItem = null;
                                    // The reset happens in the same lock as the emptiness test, so
                                    // an item added afterwards sets the event again and is not
                                    // missed.
                                    workEvent.Reset();
                                }
                            }

                            if (workItem != null)
                                workItem();

                        } while (workItem != null);
                    }
                 }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                // Reached on disconnect or on any exception from an item: the socket is closed and
                // only this instance is removed from the registry.
                socket.Close();

                AppService.UnRegisterEngagementApp(this);
            }
        }

        // ------------------------------------------------------------------------------------------
        public bool IsConnected
        {
            get
            {
                var connected = false;
                lock (socket)
                {
                    connected = socket.IsConnected;
                }

                return connected;
            }
        }

        // ------------------------------------------------------------------------------------------
        public void Unregister()
        {
            lock (workItems)
            {
                // Unregistering is queued like any other work, so items queued before it still run
                // first.
                var workItem = new Action(() => UnregisterWork());
                workItems.Add(workItem);
                workEvent.Set();
            }
        }

        // ------------------------------------------------------------------------------------------
        private void UnregisterWork()
        {
            using (new FunctionTimer())
            {
                socket.Close();

                lock (workItems)
                {
                    // Items queued after this one are dropped without running. The Work loop then
                    // finds the queue empty and exits once the socket no longer reports connected.
                    workItems.Clear();
                }
            }
        }

        // ------------------------------------------------------------------------------------------
        public void CreateTempDirectory(CommandCreateTempDirectory command)
        {
            lock (workItems)
            {
                var workItem = new Action(() => CreateTempDirectoryWork(command));
                workItems.Add(workItem);
                workEvent.Set();
            }
        }

        // ------------------------------------------------------------------------------------------
        private void CreateTempDirectoryWork(CommandCreateTempDirectory command)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The engagement app is sent only the 4-byte command code; no arguments follow
                    // for this command.
                    var buffer = BitConverter.GetBytes((int)EngagementCommandType.CreateTempDirectory);
                    if (!socket.Send(buffer, 4, 60 * 1000, true))
                        throw new Exception("Failed to send buffer.");
                }
                catch (Exception ex)
                {
                    // The client always gets a path string before the status, so even on this
                    // failure an empty path is sent to keep that reply shape. Rethrowing then ends
                    // this app's worker.
                    command.ClientSocket.SendString("", 60 * 1000, false);
                    command.SendFailure(0, ex.Message);
                    throw;
                }

                var errorCode = 0;
                // This default reaches the client only if ReceiveString fails. ReceiveResult
                // writes its out parameters on entry, so a failure inside it leaves an empty
                // message.
                var errorMessage = "Failed to receive result.";
                bool success = false;
                // Stays empty if no path is received, and that empty string is what the client is
                // sent.
                var pathname = "";

                try
                {
                    if (!socket.ReceiveString(out pathname, 60 * 1000))
                        throw new Exception("Failed to receive string.");

                    // Only a path the engagement app confirms is recorded, which lets
                    // AppService.IsInTempDirectory accept it and everything below it.
                    success = ReceiveResult(out errorCode, out errorMessage, 60 * 1000);
                    if (success)
                        AppService.AddTempDirectory(pathname);
                }
                finally
                {
                    // The reply goes to the client whatever happened above. Its own errors are
                    // ignored so they cannot replace the original exception, which still
                    // propagates and ends the worker.
                    try
                    {
                        command.ClientSocket.SendString(pathname, 60 * 1000, false);
                        if (success)
                            command.SendSuccess();
                        else
                            command.SendFailure(errorCode, errorMessage);
                    }
                    catch { }
                }
            }
        }

        // ------------------------------------------------------------------------------------------
        public void LaunchIWW(CommandLaunchIWW command)
        {
            lock (workItems)
            {
                var workItem = new Action(() => LaunchIWWWork(command));
                workItems.Add(workItem);
                workEvent.Set();
            }
        }

        // ------------------------------------------------------------------------------------------
        private void LaunchIWWWork(CommandLaunchIWW command)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Sent in this order: the code, the calling application name, then the path.
                    var buffer = BitConverter.GetBytes((int)EngagementCommandType.LaunchIWW);
                    if (!socket.Send(buffer, 4, 60 * 1000, false))
                        throw new Exception("Failed to send buffer.");

                    if (!socket.SendString(command.CallingApplicationName, 60 * 1000, false))
                        throw new Exception("Failed to send string.");

                    if (!socket.SendString(command.Path, 60 * 1000, true))
                        throw new Exception("Failed to send string.");
                }
                catch (Exception ex)
                {
                    // The client gets error code 0 with the exception text; rethrowing ends this
                    // app's worker.
                    command.SendFailure(0, ex.Message);
                    throw;
                }

                var errorCode = 0;
                var errorMessage = "Failed to receive result.";
                bool success = false;
                try
                {
                    success = ReceiveResult(out errorCode, out errorMessage, 60 * 1000);
                }
                finally
                {
                    try
                    {
                        if (success)
                            command.SendSuccess();
                        else
                            command.SendFailure(errorCode, errorMessage);
                    }
                    catch { }
                }
            }
        }

        // ------------------------------------------------------------------------------------------
        private bool ReceiveResult(out int errorCode, out string errorMessage, int timeout)
        {
            errorCode = 0;
            errorMessage = string.Empty;

            var buffer = new byte[4];
            // The status is a single byte, read into a 4-byte buffer that is reused for the error
            // code; ToBoolean treats any non-zero byte as success.
            if (!socket.Receive(buffer, 1, timeout, true))
                throw new Exception("Failed to receive buffer.");

            var success = BitConverter.ToBoolean(buffer, 0);
            if (!success)
            {
                // On failure the app follows with a 4-byte error code and a message string. These
                // reads use a fixed 60 * 1000 rather than the timeout argument.
                if (!socket.Receive(buffer, 4, 60 * 1000, false))
                    throw new Exception("Failed to receive buffer.");
                errorCode = BitConverter.ToInt32(buffer, 0);

                if (!socket.ReceiveString(out errorMessage, 60 * 1000))
                    throw new Exception("Failed to receive string.");
            }

            return success;
        }
    }
}
