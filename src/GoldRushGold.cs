using UnityEngine;

public class GoldRushGold : MonoBehaviour
{
    /// <summary>
    /// Set by the owning pile in Awake; only one of the team flags is expected true.
    /// </summary>
    public bool isTeam1PileGold;
    public bool isTeam2PileGold;
    public bool isDropGold;//This is a gold piece that has been dropped by a player - not one thats sitting on a pile
    //Something used by host - not clients;
    public int arrayID;//arrayID in PlugInLevel may or may not be needed;
}
