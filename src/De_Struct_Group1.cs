using UnityEngine;

/// <summary>
/// A destructible structure: clusters of pieces (De_Struct_Group2 holding De_Struct_Group3).
/// PlugInLevel.Awake gives each structure its arrayID; Awake here numbers the clusters and pieces,
/// so a piece can be named as (arrayID, cluster, piece) in NetPlayer_Attack's break and damage
/// messages and found again in de_clusterScript[c].de_pieceScripts[p] on every machine.
/// </summary>
public class De_Struct_Group1 : MonoBehaviour
{
    public int arrayID;
    public De_Struct_Group2[] de_clusterScript = new De_Struct_Group2[0];

    void Awake()
    {
        // Clusters and pieces not set in the inspector are the children, in hierarchy order.
        if (de_clusterScript.Length < 1)
        {
            de_clusterScript = GetComponentsInChildren<De_Struct_Group2>();
        }
        for (int c = 0; c < de_clusterScript.Length; c++)
        {
            De_Struct_Group2 cluster = de_clusterScript[c];
            if (cluster.de_pieceScripts.Length < 1)
            {
                cluster.de_pieceScripts = cluster.GetComponentsInChildren<De_Struct_Group3>();
            }
            for (int p = 0; p < cluster.de_pieceScripts.Length; p++)
            {
                cluster.de_pieceScripts[p].structScript = this;
                cluster.de_pieceScripts[p].clusterID = c;
                cluster.de_pieceScripts[p].pieceID = p;
            }
        }
    }
}
