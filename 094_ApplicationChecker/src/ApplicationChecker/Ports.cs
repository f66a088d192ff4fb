using System.Net.Sockets;

namespace ApplicationChecker
{
    public static class Ports
    {
        public static bool AreSqlServerPortsOpen()
        {
            return TestPorts(new int[] { 2029 });
        }

        public static bool AreGaldalinSYNPFTServicePortsOpen()
        {
            return TestPorts(new int[] { 6735 });
        }

        public static bool AreGaldalinEngDesktopServicePortsOpen()
        {
            return TestPorts(new int[] { 6736 });
        }

        public static bool AreP2EWinServicePortsOpen()
        {
            return TestPorts(new int[] { 4530, 943 });
        }

        public static bool AreGaldalinEngagementSocketServicePortsOpen()
        {
            return TestPorts(new int[] { 4531 });
        }

        public static bool AreSharedFileRoomPortsOpen()
        {
            return TestPorts(new int[] { 445 });
        }

        /// <summary>
        /// Any exception from Connect, such as a refused connection, counts as closed, and the
        /// client is disposed either way.
        /// </summary>
        private static bool IsPortOpen(int port)
        {
            using (var tcpClient = new TcpClient())
            {
                try
                {
                    tcpClient.Connect("127.0.0.1", port);
                    return true;
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// An empty array returns false; otherwise every port must accept, and checking stops at
        /// the first closed one. For example, with {4530, 943} a refused 4530 returns false without
        /// trying 943.
        /// </summary>
        public static bool TestPorts(int[] ports)
        {
            if (ports.Length == 0)
            {
                return false;
            }

            foreach (int port in ports)
            {
                if (!IsPortOpen(port))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
