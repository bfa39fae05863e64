// Stands in for the registry of Gardaro.NativePlugins, the entry to the platform's native
// services: the cloud key-value store (see CloudServices.cs) and network reachability.
using System.Net.NetworkInformation;

namespace Gardaro.NativePlugins
{
    public static class NativePluginsRegistry
    {
        public static readonly CloudKeyValueStore CloudServices = new CloudKeyValueStore();
        public static readonly NetworkConnectivity NetworkConnectivity = new NetworkConnectivity();
    }

    public class NetworkConnectivity
    {
        /// <summary>
        /// Whether any network interface of this machine is up; nothing is contacted.
        /// </summary>
        public bool IsConnected
        {
            get { return NetworkInterface.GetIsNetworkAvailable(); }
        }
    }
}
