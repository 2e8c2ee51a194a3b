using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The game's NetworkManager. It lives in the MainMenu scene and survives scene loads: menu hosting,
/// LAN and IP joins, the dedicated server and return to menu all go through it. Hosting loads the
/// Lobby scene (NetworkSceneMaster, NetworkPIL, LobbyPIL); stopping returns to MainMenu. The player
/// prefab is not added on connect: NetworkSceneMaster.AddPlayer adds it once the client's scene is
/// ready, and the base OnServerAddPlayer instantiates it for the connection.
/// </summary>
public class NetManagerPlayerSelector : NetworkManager
{
    public static NetManagerPlayerSelector instance;

    void Awake()
    {
        offlineScene = "MainMenu";
        onlineScene = "Lobby";
        autoCreatePlayer = false;

        // A second copy from a reloaded MainMenu scene destroys itself here and leaves instance
        // to the first.
        InitializeSingleton();
        if (singleton == this) { instance = this; }
    }
}
