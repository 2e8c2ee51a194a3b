// A plain stand-in for the Unity engine: UNET's high-level API, in one process. A host runs a real server and its local
// client here: scene objects and spawned objects get netIds, the player prefab is added for the local connection, the
// NetworkManager callbacks run, and RPCs travel as bytes (NetworkWriter -> NetworkReader) to the handler registered for
// their hash. There is no transport to another machine: a client that connects to an address reaches no server and fails
// through the normal client callbacks.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine.Networking
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CommandAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ClientRpcAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class TargetRpcAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class NetworkSettingsAttribute : Attribute
    {
        public int channel;
        public float sendInterval = 0.1f;
    }

    public struct NetworkInstanceId
    {
        public readonly uint Value;
        public NetworkInstanceId(uint value) { Value = value; }
        public override string ToString() => Value.ToString();
    }

    /// <summary>Writes values as bytes: ints as 7-bit varints, floats and shorts little-endian, strings as UTF-8 with their length.</summary>
    public class NetworkWriter
    {
        readonly List<byte> bytes = new List<byte>();

        public byte[] ToArray() => bytes.ToArray();

        public void Write(bool value) { bytes.Add(value ? (byte)1 : (byte)0); }
        public void Write(short value) { bytes.AddRange(BitConverter.GetBytes(value)); }
        public void Write(float value) { bytes.AddRange(BitConverter.GetBytes(value)); }

        public void WritePackedUInt32(uint value)
        {
            while (value >= 0x80)
            {
                bytes.Add((byte)(value | 0x80));
                value >>= 7;
            }
            bytes.Add((byte)value);
        }

        public void Write(string value)
        {
            byte[] text = Encoding.UTF8.GetBytes(value ?? "");
            WritePackedUInt32((uint)text.Length);
            bytes.AddRange(text);
        }

        public void Write(Vector3 value)
        {
            Write(value.x);
            Write(value.y);
            Write(value.z);
        }

        public void Write(NetworkInstanceId value) { WritePackedUInt32(value.Value); }
    }

    public class NetworkReader
    {
        readonly byte[] bytes;
        int position;

        public NetworkReader(byte[] buffer) { bytes = buffer; }

        byte Next()
        {
            if (position >= bytes.Length) throw new IndexOutOfRangeException("NetworkReader: read past the end of the message");
            return bytes[position++];
        }

        public bool ReadBoolean() => Next() != 0;
        public short ReadInt16() => (short)(Next() | (Next() << 8));

        public float ReadSingle()
        {
            byte[] b = { Next(), Next(), Next(), Next() };
            return BitConverter.ToSingle(b, 0);
        }

        public uint ReadPackedUInt32()
        {
            uint value = 0;
            for (int shift = 0; ; shift += 7)
            {
                byte b = Next();
                value |= (uint)(b & 0x7F) << shift;
                if (b < 0x80) return value;
            }
        }

        public string ReadString()
        {
            int length = (int)ReadPackedUInt32();
            if (position + length > bytes.Length) throw new IndexOutOfRangeException("NetworkReader: read past the end of the message");
            string s = Encoding.UTF8.GetString(bytes, position, length);
            position += length;
            return s;
        }

        public Vector3 ReadVector3() => new Vector3(ReadSingle(), ReadSingle(), ReadSingle());
        public NetworkInstanceId ReadNetworkId() => new NetworkInstanceId(ReadPackedUInt32());
    }

    /// <summary>A link between the server and one client; here only the host's own local connection exists.</summary>
    public class NetworkConnection
    {
        public string address;
        public bool isReady;
        public readonly List<PlayerController> playerControllers = new List<PlayerController>();
    }

    public class PlayerController
    {
        public short playerControllerId;
        public GameObject gameObject;
    }

    public static class NetworkCRC
    {
        static readonly Dictionary<string, int> behaviours = new Dictionary<string, int>();
        public static void RegisterBehaviour(string name, int channel) { behaviours[name] = channel; }
    }

    public sealed class NetworkIdentity : MonoBehaviour
    {
        public bool localPlayerAuthority;
        public NetworkInstanceId netId { get; internal set; }
        public bool isServer { get; internal set; }
        public bool isClient { get; internal set; }
        public bool isLocalPlayer { get; internal set; }
        public bool hasAuthority { get; internal set; }
        public NetworkConnection clientAuthorityOwner { get; internal set; }
        public short playerControllerId { get; internal set; } = -1;

        void OnDestroy() { NetworkServer.Forget(this); }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public delegate void CmdDelegate(NetworkBehaviour obj, NetworkReader reader);

        internal static readonly Dictionary<int, KeyValuePair<Type, CmdDelegate>> commandHandlers = new Dictionary<int, KeyValuePair<Type, CmdDelegate>>();
        internal static readonly Dictionary<int, KeyValuePair<Type, CmdDelegate>> rpcHandlers = new Dictionary<int, KeyValuePair<Type, CmdDelegate>>();

        NetworkIdentity identity;
        NetworkIdentity Identity => identity != null ? identity : (identity = GetComponent<NetworkIdentity>());

        public bool isServer => Identity != null && Identity.isServer;
        public bool isClient => Identity != null && Identity.isClient;
        public bool isLocalPlayer => Identity != null && Identity.isLocalPlayer;
        public bool hasAuthority => Identity != null && Identity.hasAuthority;
        public NetworkInstanceId netId => Identity != null ? Identity.netId : default(NetworkInstanceId);

        protected static void RegisterCommandDelegate(Type invokeClass, int cmdHash, CmdDelegate func)
        {
            commandHandlers[cmdHash] = new KeyValuePair<Type, CmdDelegate>(invokeClass, func);
        }

        protected static void RegisterRpcDelegate(Type invokeClass, int cmdHash, CmdDelegate func)
        {
            rpcHandlers[cmdHash] = new KeyValuePair<Type, CmdDelegate>(invokeClass, func);
        }

        /// <summary>Only a client that is not the host sends commands over the wire, and no such client ever connects here.</summary>
        protected void SendCommandInternal(NetworkWriter writer, int channelId, string cmdName)
        {
            if (!isLocalPlayer && !hasAuthority)
            {
                Debug.LogWarning("Trying to send command for object without authority.");
                return;
            }
            Debug.LogError("Send command attempted with no client running [client=" + NetworkClient.connected + "].");
        }

        /// <summary>Sends the message to every ready client: the host's local client gets it at the start of the next frame.</summary>
        protected void SendRPCInternal(NetworkWriter writer, int channelId, string rpcName)
        {
            if (!isServer)
            {
                Debug.LogWarning("ClientRpc call on un-spawned object: " + rpcName);
                return;
            }
            NetworkServer.SendToReadyClients(writer.ToArray());
        }

        public virtual bool OnSerialize(NetworkWriter writer, bool initialState) => false;
        public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }

        public virtual int GetNetworkChannel() => GetType().GetCustomAttribute<NetworkSettingsAttribute>()?.channel ?? 0;
        public virtual float GetNetworkSendInterval() => GetType().GetCustomAttribute<NetworkSettingsAttribute>()?.sendInterval ?? 0.1f;

        public virtual void OnStartServer() { }
        public virtual void OnStartClient() { }
        public virtual void OnStartLocalPlayer() { }
    }

    public static class NetworkServer
    {
        const short RpcMessage = 2;
        static readonly Dictionary<uint, NetworkIdentity> spawned = new Dictionary<uint, NetworkIdentity>();
        static readonly List<byte[]> toLocalClient = new List<byte[]>();
        static uint nextNetId;
        internal static NetworkConnection localConnection;

        public static bool active { get; private set; }

        public static List<NetworkConnection> connections
        {
            get
            {
                List<NetworkConnection> list = new List<NetworkConnection>();
                if (localConnection != null) list.Add(localConnection);
                return list;
            }
        }

        static NetworkServer()
        {
            Engine.FrameStarted += DeliverToLocalClient;
            Engine.Resetting += Reset;
        }

        static void Reset()
        {
            active = false;
            localConnection = null;
            spawned.Clear();
            toLocalClient.Clear();
            nextNetId = 0;
            NetworkClient.Reset();
        }

        internal static void Listen() { active = true; }

        internal static void Shutdown()
        {
            foreach (NetworkIdentity id in new List<NetworkIdentity>(spawned.Values))
            {
                if (id != null) id.isServer = false;
            }
            active = false;
            localConnection = null;
            spawned.Clear();
            toLocalClient.Clear();
        }

        internal static NetworkConnection ConnectLocalClient()
        {
            localConnection = new NetworkConnection { address = "localClient" };
            foreach (NetworkIdentity id in spawned.Values)
            {
                if (id != null) StartOnLocalClient(id);
            }
            return localConnection;
        }

        internal static void DisconnectLocalClient()
        {
            localConnection = null;
            toLocalClient.Clear();
        }

        /// <summary>Gives every NetworkIdentity of the loaded scene its netId, as the server does after a scene change.</summary>
        public static bool SpawnObjects()
        {
            if (!active) return false;
            foreach (NetworkIdentity id in Object.FindObjectsOfType<NetworkIdentity>())
            {
                if (id.netId.Value == 0) Spawn(id.gameObject);
            }
            return true;
        }

        public static void Spawn(GameObject obj)
        {
            if (!active)
            {
                Debug.LogError("SpawnObject for " + obj.name + ", NetworkServer is not active. Cannot spawn objects without an active server.");
                return;
            }
            NetworkIdentity id = obj.GetComponent<NetworkIdentity>();
            if (id == null)
            {
                Debug.LogError("SpawnObject " + obj.name + " has no NetworkIdentity. Please add a NetworkIdentity to " + obj.name);
                return;
            }
            id.netId = new NetworkInstanceId(++nextNetId);
            id.isServer = true;
            spawned[id.netId.Value] = id;
            foreach (NetworkBehaviour nb in obj.GetComponents<NetworkBehaviour>()) Engine.Call(nb, "OnStartServer");
            if (localConnection != null) StartOnLocalClient(id);
        }

        static void StartOnLocalClient(NetworkIdentity id)
        {
            id.isClient = true;
            foreach (NetworkBehaviour nb in id.GetComponents<NetworkBehaviour>()) Engine.Call(nb, "OnStartClient");
        }

        public static bool AddPlayerForConnection(NetworkConnection conn, GameObject player, short playerControllerId)
        {
            NetworkIdentity id = player.GetComponent<NetworkIdentity>();
            if (id == null)
            {
                Debug.LogError("AddPlayer: playerGameObject has no NetworkIdentity. Please add a NetworkIdentity to " + player);
                return false;
            }
            conn.playerControllers.Add(new PlayerController { playerControllerId = playerControllerId, gameObject = player });
            id.clientAuthorityOwner = conn;
            id.playerControllerId = playerControllerId;
            Spawn(player);
            if (conn == localConnection)
            {
                id.isLocalPlayer = true;
                id.hasAuthority = true;
                foreach (NetworkBehaviour nb in player.GetComponents<NetworkBehaviour>()) Engine.Call(nb, "OnStartLocalPlayer");
            }
            return true;
        }

        internal static void Forget(NetworkIdentity id)
        {
            if (id.netId.Value != 0) spawned.Remove(id.netId.Value);
            if (localConnection != null) localConnection.playerControllers.RemoveAll(p => p.gameObject == id.gameObject);
        }

        internal static void SetAllClientsNotReady()
        {
            if (localConnection != null) localConnection.isReady = false;
        }

        internal static void SendToReadyClients(byte[] message)
        {
            if (localConnection != null && localConnection.isReady) toLocalClient.Add(message);
        }

        static void DeliverToLocalClient()
        {
            if (toLocalClient.Count == 0) return;
            byte[][] messages = toLocalClient.ToArray();
            toLocalClient.Clear();
            foreach (byte[] message in messages)
            {
                if (localConnection == null || !localConnection.isReady) return;
                HandleRpc(message);
            }
        }

        static void HandleRpc(byte[] message)
        {
            NetworkReader reader = new NetworkReader(message);
            reader.ReadInt16();
            if (reader.ReadInt16() != RpcMessage) return;
            int hash = (int)reader.ReadPackedUInt32();
            NetworkInstanceId netId = reader.ReadNetworkId();
            if (!spawned.TryGetValue(netId.Value, out NetworkIdentity target) || target == null)
            {
                Debug.LogWarning("Did not find target for RPC message for " + netId);
                return;
            }
            if (!NetworkBehaviour.rpcHandlers.TryGetValue(hash, out KeyValuePair<Type, NetworkBehaviour.CmdDelegate> handler))
            {
                Debug.LogError("Found no receiver for incoming [ClientRpc] [" + hash + "] on " + target.name + ", the server and client should have the same NetworkBehaviour instances [netId=" + netId + "].");
                return;
            }
            if (!(target.GetComponent(handler.Key) is NetworkBehaviour receiver)) return;
            try
            {
                handler.Value(receiver, reader);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public class NetworkClient
    {
        internal static NetworkClient current;
        internal bool connectedToServer;
        internal float failAt = -1f;
        public NetworkConnection connection { get; internal set; }

        public static bool active => current != null;
        internal static bool connected => current != null && current.connectedToServer;

        internal static void Reset() { current = null; }
    }

    public static class ClientScene
    {
        public static bool ready => NetworkServer.localConnection != null && NetworkServer.localConnection.isReady;

        public static bool Ready(NetworkConnection conn)
        {
            if (conn == null) return false;
            conn.isReady = true;
            return true;
        }

        /// <summary>Asks the server for a player on the ready connection; the host's server answers at once (OnServerAddPlayer).</summary>
        public static bool AddPlayer(short playerControllerId)
        {
            NetworkConnection conn = NetworkServer.localConnection;
            if (conn == null || !conn.isReady)
            {
                Debug.LogError("Must call AddPlayer() with a connection the first time to become ready.");
                return false;
            }
            if (conn.playerControllers.Exists(p => p.playerControllerId == playerControllerId && p.gameObject != null))
            {
                Debug.LogWarning("ClientScene::AddPlayer: playerControllerId of " + playerControllerId + " already in use.");
                return false;
            }
            NetworkManager.singleton?.ServerAddPlayer(conn, playerControllerId);
            return true;
        }
    }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;
        public static string networkSceneName = "";

        public string networkAddress = "localhost";
        public int networkPort = 7777;
        public string offlineScene = "";
        public string onlineScene = "";
        public GameObject playerPrefab;
        public bool autoCreatePlayer = true;
        public bool isNetworkActive;
        public NetworkClient client;
        public Match.NetworkMatch matchMaker;
        public List<Match.MatchInfoSnapshot> matches;
        public Match.MatchInfo matchInfo;

        /// <summary>Simulated seconds a client tries to reach an address before it gives up.</summary>
        const float connectTimeout = 2f;

        public int numPlayers
        {
            get
            {
                int count = 0;
                foreach (NetworkConnection conn in NetworkServer.connections)
                {
                    count += conn.playerControllers.FindAll(p => p.gameObject != null).Count;
                }
                return count;
            }
        }

        static NetworkManager()
        {
            Engine.SceneLoaded += SceneLoaded;
            Engine.FrameStarted += TickClient;
            Engine.Resetting += () => { singleton = null; networkSceneName = ""; };
        }

        /// <summary>The manager lives on from scene to scene; a second one (from a reloaded menu scene) removes itself.</summary>
        protected void InitializeSingleton()
        {
            if (singleton != null && singleton != this)
            {
                Destroy(gameObject);
                return;
            }
            singleton = this;
            DontDestroyOnLoad(gameObject);
        }

        void Awake() { InitializeSingleton(); }

        public virtual NetworkClient StartHost()
        {
            OnStartHost();
            if (NetworkServer.active)
            {
                Debug.LogError("StartHost: a server is already running.");
                return null;
            }
            NetworkServer.Listen();
            isNetworkActive = true;
            OnStartServer();
            client = new NetworkClient { connectedToServer = true };
            NetworkClient.current = client;
            client.connection = NetworkServer.ConnectLocalClient();
            OnStartClient(client);
            OnServerConnect(client.connection);
            OnClientConnect(client.connection);
            LoadOnlineScene();
            return client;
        }

        public bool StartServer()
        {
            if (NetworkServer.active)
            {
                Debug.LogError("StartServer: a server is already running.");
                return false;
            }
            NetworkServer.Listen();
            isNetworkActive = true;
            OnStartServer();
            LoadOnlineScene();
            return true;
        }

        void LoadOnlineScene()
        {
            if (!string.IsNullOrEmpty(onlineScene) && onlineScene != offlineScene) ServerChangeScene(onlineScene);
            else NetworkServer.SpawnObjects();
        }

        /// <summary>A client on its own: there is no transport, so after connectTimeout it disconnects with a timeout.</summary>
        public NetworkClient StartClient()
        {
            client = new NetworkClient { failAt = Time.time + connectTimeout, connection = new NetworkConnection { address = networkAddress } };
            NetworkClient.current = client;
            isNetworkActive = true;
            OnStartClient(client);
            return client;
        }

        static void TickClient()
        {
            NetworkClient c = NetworkClient.current;
            if (c == null || c.failAt < 0f || Time.time < c.failAt) return;
            c.failAt = -1f;
            Debug.LogError("Client: could not reach the server (Timeout).");
            singleton?.OnClientDisconnect(c.connection);
        }

        public void StopHost()
        {
            OnStopHost();
            StopServer();
            StopClient();
        }

        public void StopServer()
        {
            if (!NetworkServer.active) return;
            OnStopServer();
            NetworkServer.Shutdown();
            Listings.Matches.Remove();
            isNetworkActive = false;
            if (!string.IsNullOrEmpty(offlineScene)) ChangeScene(offlineScene);
        }

        public void StopClient()
        {
            OnStopClient();
            if (client != null && NetworkServer.localConnection == client.connection) NetworkServer.DisconnectLocalClient();
            client = null;
            NetworkClient.current = null;
            isNetworkActive = NetworkServer.active;
            // As UNET's client does: the offline scene loads unless it is already the last network scene.
            if (!string.IsNullOrEmpty(offlineScene) && networkSceneName != offlineScene) ChangeScene(offlineScene);
        }

        public virtual void ServerChangeScene(string newSceneName)
        {
            if (string.IsNullOrEmpty(newSceneName))
            {
                Debug.LogError("ServerChangeScene empty scene name");
                return;
            }
            NetworkServer.SetAllClientsNotReady();
            ChangeScene(newSceneName);
        }

        static void ChangeScene(string sceneName)
        {
            networkSceneName = sceneName;
            SceneManagement.SceneManager.LoadScene(sceneName);
        }

        static void SceneLoaded(string sceneName)
        {
            NetworkManager manager = singleton;
            if (manager == null || sceneName != networkSceneName) return;
            if (NetworkServer.active)
            {
                NetworkServer.SpawnObjects();
                manager.OnServerSceneChanged(sceneName);
            }
            if (manager.client != null && manager.client.connectedToServer) manager.OnClientSceneChanged(manager.client.connection);
        }

        internal void ServerAddPlayer(NetworkConnection conn, short playerControllerId) => OnServerAddPlayer(conn, playerControllerId);

        public NetworkClient StartHost(Match.MatchInfo info)
        {
            matchInfo = info;
            return StartHost();
        }

        public NetworkClient StartClient(Match.MatchInfo info)
        {
            matchInfo = info;
            networkAddress = info.address;
            networkPort = info.port;
            return StartClient();
        }

        public virtual void OnMatchCreate(bool success, string extendedInfo, Match.MatchInfo responseData)
        {
            if (success) StartHost(responseData);
            else Debug.LogError("Create Failed:" + extendedInfo);
        }

        public virtual void OnMatchList(bool success, string extendedInfo, List<Match.MatchInfoSnapshot> matchList) { matches = matchList; }

        public virtual void OnMatchJoined(bool success, string extendedInfo, Match.MatchInfo responseData)
        {
            if (success) StartClient(responseData);
            else Debug.LogError("Join Failed:" + extendedInfo);
        }

        public void StartMatchMaker()
        {
            matchMaker = gameObject.GetComponent<Match.NetworkMatch>() ?? gameObject.AddComponent<Match.NetworkMatch>();
        }

        public virtual void OnStartHost() { }
        public virtual void OnStartServer() { }
        public virtual void OnStartClient(NetworkClient client) { }
        public virtual void OnStopHost() { }
        public virtual void OnStopServer() { }
        public virtual void OnStopClient() { }
        public virtual void OnServerConnect(NetworkConnection conn) { }
        public virtual void OnServerSceneChanged(string sceneName) { }

        public virtual void OnServerAddPlayer(NetworkConnection conn, short playerControllerId)
        {
            if (playerPrefab == null)
            {
                Debug.LogError("The PlayerPrefab is empty on the NetworkManager. Please setup a PlayerPrefab object.");
                return;
            }
            GameObject player = Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);
            NetworkServer.AddPlayerForConnection(conn, player, playerControllerId);
        }

        /// <summary>With an online scene to load, the client gets ready once that scene is loaded (OnClientSceneChanged).</summary>
        public virtual void OnClientConnect(NetworkConnection conn)
        {
            if (!string.IsNullOrEmpty(onlineScene) && onlineScene != offlineScene) return;
            ClientScene.Ready(conn);
            if (autoCreatePlayer) ClientScene.AddPlayer(0);
        }

        public virtual void OnClientSceneChanged(NetworkConnection conn)
        {
            ClientScene.Ready(conn);
            if (autoCreatePlayer && conn.playerControllers.FindAll(p => p.gameObject != null).Count == 0) ClientScene.AddPlayer(0);
        }

        public virtual void OnClientDisconnect(NetworkConnection conn) { StopClient(); }
    }
}

// The game's files import these namespaces; nothing in them is called.
namespace UnityEngine.Networking.Types
{
    public enum NetworkID : ulong { Invalid = ulong.MaxValue }
}

namespace UnityEngine.Networking.NetworkSystem
{
    public class EmptyMessage { }
}

namespace UnityEngine.Networking.PlayerConnection
{
    public class PlayerConnection { }
}
