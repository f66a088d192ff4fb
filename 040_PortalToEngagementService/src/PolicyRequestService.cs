/*
 * Answers cross-domain policy requests over TCP on port 943 for both IPv4 and IPv6. Startup
 * launches one listener thread per address family. Each thread accepts connections in a loop and
 * queues every accepted socket to the thread pool, where ClientConnection reads a fixed-length
 * request and, on a match, sends the XML policy. Shutdown closes both listening sockets and sets
 * the shared event that each loop checks after every Accept attempt.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using Galdalin.CommonLibrary.Tracing;
using PortalToEngagementService;

namespace PortalToEngagementService
{
    internal class PolicyRequestService
    {
        private const int port = 943;
        private const int TIMEOUT = 10000;
        /// <summary>
        /// Its 22 ASCII characters set the receive buffer to 22 bytes, since UTF-8 encodes each of
        /// them as one byte.
        /// </summary>
        private const string POLICY_REQUEST = "<policy-file-request/>";
        /// <summary>
        /// Sent to every matching request; it lets any domain open TCP sockets to port 4530.
        /// </summary>
        private const string POLICY = "<?xml version=\"1.0\" encoding =\"utf-8\"?>" +
            "<access-policy>" +
                "<cross-domain-access>" +
                    "<policy>" +
                        "<allow-from>" +
                            "<domain uri=\"*\" />" +
                        "</allow-from>" +
                        "<grant-to>" +
                            "<socket-resource port=\"4530\" protocol=\"tcp\" />" +
                        "</grant-to>" +
                    "</policy>" +
                "</cross-domain-access>" +
            "</access-policy>";

        /// <summary>
        /// Set only by Shutdown; the listener loops poll it without blocking and exit once it is
        /// set.
        /// </summary>
        private ManualResetEvent shutdown = new ManualResetEvent(false);
        private SocketEx serverSocketIPv4;
        private SocketEx serverSocketIPv6;
        private static byte[] policy = Encoding.UTF8.GetBytes(POLICY);

        // ------------------------------------------------------------------------------------------
        public void Startup()
        {
            using (new FunctionTimer())
            {
                // Only errors in creating or starting the threads are caught, logged and rethrown
                // here. Bind errors happen on the listener threads and are only logged there, so
                // Startup can succeed with neither socket listening.
                try
                {
                    // IPv4
                    new Thread(ListenIPv4).Start();

                    // IPv6
                    new Thread(ListenIPv6).Start();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        // ------------------------------------------------------------------------------------------
        private void ListenIPv4()
        {
            try
            {
                serverSocketIPv4 = SocketEx.Listen(IPAddress.Any, port);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            // If Listen threw, the field is still null, and this check ends the thread; a socket
            // that is not listening ends it too.
            if (serverSocketIPv4 == null || !serverSocketIPv4.IsListening)
                return;

            var done = false;
            while (!done)
            {
                try
                {
                    // A socket that has stopped listening is closed and replaced on the same port.
                    // If Listen throws here, the catch below logs it and the next pass retries.
                    if (!serverSocketIPv4.IsListening)
                    {
                        serverSocketIPv4.Close();
                        serverSocketIPv4 = SocketEx.Listen(IPAddress.Any, port);
                    }

                    var clientSocket = serverSocketIPv4.Accept();
                    if (clientSocket != null)
                    {
                        // Serving each client on a pool thread keeps a slow client from delaying
                        // the next Accept; clientSocket is declared inside the loop, so each work
                        // item captures its own socket.
                        ThreadPool.QueueUserWorkItem((callback) => ClientConnection(clientSocket));
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                // WaitOne(0) returns at once, so shutdown is noticed only after an Accept attempt
                // has returned or thrown.
                done = shutdown.WaitOne(0);
            }
        }

        // ------------------------------------------------------------------------------------------
        private void ListenIPv6()
        {
            // Mirrors ListenIPv4, but binds to IPAddress.IPv6Any and uses serverSocketIPv6.
            try
            {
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
                        ThreadPool.QueueUserWorkItem((callback) => ClientConnection(clientSocket));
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
                    // Either field can be null if its Listen failed. The sockets are closed before
                    // the event is set.
                    if (serverSocketIPv4 != null)
                        serverSocketIPv4.Close();

                    if (serverSocketIPv6 != null)
                        serverSocketIPv6.Close();

                    shutdown.Set();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        // ------------------------------------------------------------------------------------------
        public void ClientConnection(SocketEx clientSocket)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The request text is compared case-insensitively with the invariant culture,
                    // so "<POLICY-FILE-REQUEST/>" also matches; if Receive reports false, nothing
                    // is sent.
                    var buffer = new byte[POLICY_REQUEST.Length];
                    if (!clientSocket.Receive(buffer, buffer.Length, TIMEOUT, false))
                        return;

                    var request = Encoding.UTF8.GetString(buffer, 0, buffer.Length);

                    if (StringComparer.InvariantCultureIgnoreCase.Compare(request, POLICY_REQUEST) != 0)
                        return;

                    clientSocket.Send(policy, policy.Length, TIMEOUT, true);
                    clientSocket.Close();
                }
                catch (Exception ex)
                {
                    // A failure with one client is logged and swallowed, so it affects only that
                    // work item.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
    }
}
