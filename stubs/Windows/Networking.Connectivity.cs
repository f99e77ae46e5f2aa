// Stand-in for the phone's Windows Runtime: Windows.Networking.Connectivity, from this machine's
// network interfaces.
using System.Linq;
using System.Net.NetworkInformation;

namespace Windows.Networking.Connectivity
{
    public enum NetworkConnectivityLevel
    {
        LocalAccess = 1,
        InternetAccess = 3
    }

    public static class NetworkInformation
    {
        /// <summary>
        /// The first interface that is up, other than loopback; null when there is none.
        /// </summary>
        public static ConnectionProfile GetInternetConnectionProfile()
        {
            var adapter = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(item =>
                item.OperationalStatus == OperationalStatus.Up && item.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            return adapter == null ? null : new ConnectionProfile(adapter);
        }
    }

    public sealed class ConnectionProfile
    {
        private readonly NetworkInterface adapter;

        internal ConnectionProfile(NetworkInterface adapter)
        {
            this.adapter = adapter;
        }

        public bool IsWlanConnectionProfile
        {
            get { return adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211; }
        }

        /// <summary>
        /// InternetAccess when the interface has a default gateway, else LocalAccess.
        /// </summary>
        public NetworkConnectivityLevel GetNetworkConnectivityLevel()
        {
            return adapter.GetIPProperties().GatewayAddresses.Count > 0
                ? NetworkConnectivityLevel.InternetAccess
                : NetworkConnectivityLevel.LocalAccess;
        }
    }
}
