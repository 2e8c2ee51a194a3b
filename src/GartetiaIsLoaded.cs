/*
 * Gates a client's join. Update polls until preloaded objects are loaded, the scene master and
 * lobby singletons exist and the client scene is ready, then schedules AddPlayer after a random
 * 0.2 to 0.7 second delay. Seven seconds after Start, a client that is neither server nor
 * dedicated server and still has no NetPlayerMaster stops client and host.
 */
using UnityEngine;
public class GartetiaIsLoaded : MonoBehaviour {
	public static GartetiaIsLoaded instance = null;

	void Start () {
		Invoke ("DiscconectIfThisClientFailedToLoadPlayerAfter7Seconds", 7);
	}
	void Update () {
		if (instance == null) {
			if (PreLoadedObjects.instance == null) {
				return;
			}
			if (!PreLoadedObjects.instance.isLoaded) {
				return;
			}
			if (NetworkSceneMaster.instance == null) {
				return;
			}
			if (LobbyPIL.instance == null) {
				return;
			}
			if (!NetworkSceneMaster.instance.isClientSceneReady) {
				return;
			}
			Invoke ("ClientCallAddPlayer", Random.Range (0.2F, 0.7F));
			// Setting the static instance makes the polling a one-time trigger, so AddPlayer is
			// scheduled only once.
			instance = this;
		}
	}
	void DiscconectIfThisClientFailedToLoadPlayerAfter7Seconds () {
		if (NetworkSceneMaster.instance == null) {
			NetManagerPlayerSelector.instance.StopClient ();
			NetManagerPlayerSelector.instance.StopHost ();
			return;
		}
		if (NetworkSceneMaster.instance.isServer) {
			return;
		}
		if (NetworkSceneMaster.instance.isDedicatedServer) {
			return;
		}
		if (NetPlayerMaster.instance == null) {
			NetManagerPlayerSelector.instance.StopClient ();
			NetManagerPlayerSelector.instance.StopHost ();
			return;
		}
	}
	void ClientCallAddPlayer () {
		NetworkSceneMaster.instance.AddPlayer ();
	}
}
