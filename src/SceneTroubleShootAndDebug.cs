using UnityEngine;
using UnityEngine.Networking;

public class SceneTroubleShootAndDebug : NetworkBehaviour {

    public static SceneTroubleShootAndDebug instance;

    void Start () {
        if (NetworkSceneMaster.instance.isDedicatedServer) instance = this;
    }

    public void DebugString(string _string){
        DebugConsole.Log (_string + " " + Time.time.ToString());

        if (NetworkSceneMaster.instance.isDedicatedServer) LogToTextFile.instance.WriteToServerRPCDebugLogIfDed(_string);
    }

    public void Toggle(){
        if (instance == null) {
            instance = this;
        } else {
            instance = null;
        }
    }
}
