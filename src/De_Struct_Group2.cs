using UnityEngine;

/// <summary>
/// A cluster of a destructible structure: its pieces, numbered by De_Struct_Group1.
/// </summary>
public class De_Struct_Group2 : MonoBehaviour
{
    public De_Struct_Group3[] de_pieceScripts = new De_Struct_Group3[0];
}
