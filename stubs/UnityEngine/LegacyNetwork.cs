// A plain stand-in for the Unity engine: the legacy Network and MasterServer API. A server registered with MasterServer is
// listed to the players on this machine (Listings) until it unregisters, disconnects or ends; there is no master server
// machine and no transport, so a Network.Connect to an address fails through OnFailedToConnect.
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace UnityEngine
{
    public enum NetworkConnectionError { NoError = 0, ConnectionFailed = 15, AlreadyConnectedToAnotherServer = -4 }

    public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }

    public struct NetworkPlayer
    {
        /// <summary>This machine's first IPv4 address on an interface that is up, else the loopback address.</summary>
        public string ipAddress
        {
            get
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                    foreach (UnicastIPAddressInformation a in nic.GetIPProperties().UnicastAddresses)
                    {
                        if (a.Address.AddressFamily == AddressFamily.InterNetwork) return a.Address.ToString();
                    }
                }
                return IPAddress.Loopback.ToString();
            }
        }

        /// <summary>Without a facilitator the external address is not known; the local one stands for it.</summary>
        public string externalIP => ipAddress;
    }

    public class HostData
    {
        public string gameName, comment;
        public string[] ip;
    }

    public static class Network
    {
        const float connectTimeout = 2f;
        static int serverPort = -1;
        static float failConnectAt = -1f;

        public static bool isServer => serverPort >= 0;
        public static bool isClient { get; private set; }
        public static NetworkPlayer player => new NetworkPlayer();

        static Network()
        {
            Engine.FrameStarted += Tick;
            Engine.Resetting += () => { serverPort = -1; failConnectAt = -1f; isClient = false; MasterServer.Reset(); };
        }

        public static bool HavePublicAddress() => false;

        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
        {
            if (isServer || isClient) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
            serverPort = listenPort;
            Engine.Broadcast("OnServerInitialized");
            return NetworkConnectionError.NoError;
        }

        /// <summary>No server can be reached: after a timeout the scripts get OnFailedToConnect.</summary>
        public static NetworkConnectionError Connect(string ip, int remotePort)
        {
            if (isServer || isClient) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
            failConnectAt = Time.time + connectTimeout;
            return NetworkConnectionError.NoError;
        }

        static void Tick()
        {
            if (failConnectAt < 0f || Time.time < failConnectAt) return;
            failConnectAt = -1f;
            Engine.Broadcast("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
        }

        public static void Disconnect()
        {
            bool wasConnected = isServer || isClient;
            MasterServer.UnregisterHost();
            serverPort = -1;
            isClient = false;
            failConnectAt = -1f;
            if (wasConnected) Engine.Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
        }
    }

    public static class MasterServer
    {
        static HostData[] lastList = new HostData[0];

        internal static void Reset()
        {
            UnregisterHost();
            lastList = new HostData[0];
        }

        public static void RegisterHost(string gameTypeName, string gameName, string comment)
        {
            if (!Network.isServer)
            {
                Debug.LogError("It's not possible to register a host until it is running as a server.");
                return;
            }
            Listings.Hosts.Put(gameTypeName, gameName, comment, Network.player.ipAddress);
        }

        public static void UnregisterHost() { Listings.Hosts.Remove(); }

        public static void RequestHostList(string gameTypeName)
        {
            lastList = Listings.Hosts.All().FindAll(h => h[0] == gameTypeName).ConvertAll(h => new HostData { gameName = h[1], comment = h[2], ip = new[] { h[3] } }).ToArray();
        }

        public static HostData[] PollHostList() => lastList;
    }
}
