namespace ELDETEC.LORDETRA.Network.Model
{
    /// <summary>
    /// One network adapter's physical address, as INetworkHelper reports it.
    /// </summary>
    public class MacAddress
    {
        public string AdapterName { get; set; }

        /// <summary>
        /// Hex digits without separators, e.g. "00155D012A0B".
        /// </summary>
        public string Address { get; set; }

        public System.Net.NetworkInformation.OperationalStatus Status { get; set; }

        public override string ToString()
        {
            return string.Format("{0} {1} ({2})", AdapterName, Address, Status);
        }
    }
}
