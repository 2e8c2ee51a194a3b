/*
 * Manages a team's gold pile in gold-rush mode by showing the stored gold as a fixed set of pieces
 * that are switched on or off. Awake gives each piece its index and team, fills the pile with 12
 * pieces, and starts a five-second sweep that pulls stray active pieces back. When a local player
 * carrying gold touches their own team's pile, a deposit command is sent through NetPlayerMaster.
 * DepositGoldToPile then sets how many pieces are shown.
 */
using UnityEngine;

public class GoldRushPile : MonoBehaviour
{
    public bool isTeam1;
    public bool isTeam2;
    /// <summary>
    /// Holds the last count passed to DepositGoldToPile, which can exceed the number of pieces
    /// actually shown.
    /// </summary>
    public int numOfGoldOnPile = 0;
    public GoldRushGold[] goldScriptArray;

    void Awake()
    {
        int i = 0;
        foreach (GoldRushGold goldRushGoldScript in goldScriptArray)
        {
            // Each piece's arrayID is its index in goldScriptArray.
            goldRushGoldScript.arrayID = i;

            if (isTeam1)
                goldRushGoldScript.isTeam1PileGold = true;
            if (isTeam2)
                goldRushGoldScript.isTeam2PileGold = true;

            i++;
        }

        // If goldScriptArray has fewer than 12 entries, all of them are shown while
        // numOfGoldOnPile still reads 12.
        DepositGoldToPile(12);

        // The sweep itself exits unless the level is in gold-rush mode.
        InvokeRepeating("RetriveLostPieces", 5.0f, 5.0f);
    }

    void Update()
    {
    }

    #region gold
    void OnCollisionEnter(Collision _col)
    {
        if (_col.collider.CompareTag("Player"))
        {
            playerPlugInScript playerScript = _col.collider.GetComponent<playerPlugInScript>();
            if (!playerScript.isLocalPlayer)
            {
                //user is on another machine - no interacting with their items on my machine
                return;
            }

            // A deposit needs at least one carried piece.
            if (playerScript.gartetiaPlayerInventoryScript.numOfGold < 1)
            {
                //user is not carrying any gold - depoist gold is for depositing gold that player is carrying
                return;
            }
            if (playerScript.team == 1)
            {
                if (isTeam1)
                {
                    // The team comes from the pile's own flags; if both are set, team 2 wins
                    // because it is checked last.
                    int team = 0;
                    if (isTeam1)
                        team = 1;
                    if (isTeam2)
                        team = 2;

                    if (NetPlayerMaster.instance != null)
                    {
                        NetPlayerMaster.instance.npToPIL.CallCmdDepositGold(team, playerScript.playerArrayID);
                    }
                }
            }

            if (playerScript.team == 2)
            {
                if (isTeam2)
                {
                    int team = 0;
                    if (isTeam1)
                        team = 1;
                    if (isTeam2)
                        team = 2;

                    if (NetPlayerMaster.instance != null)
                    {
                        NetPlayerMaster.instance.npToPIL.CallCmdDepositGold(team, playerScript.playerArrayID);
                    }
                }

            }
        }
    }

    public void DepositGoldToPile(int numOfPieces)
    {
        numOfGoldOnPile = numOfPieces;
        foreach (GoldRushGold goldRushGoldScript in goldScriptArray)
        {
            // Hiding every piece first lets a lower count hide the extra pieces.
            goldRushGoldScript.gameObject.SetActive(false);
        }
        int i = 0;
        foreach (GoldRushGold goldRushGoldScript in goldScriptArray)
        {
            // For numOfPieces 5, the first five entries in array order are shown.
            if (i < numOfPieces)
            {
                goldRushGoldScript.gameObject.SetActive(true);
                // The piece goes to a random point within 1 unit of a spot 1 unit above the pile
                // along its up axis.
                goldRushGoldScript.transform.position = transform.position + transform.up * 1.0f + Random.insideUnitSphere * 1.0f;
            }
            i++;
        }
    }

    public void RetriveLostPieces()
    {
        // Exits quietly when no PlugInLevel exists.
        if (PlugInLevel.instance == null)
            return;
        if (!PlugInLevel.instance.isGoldRush)
            return;
        foreach (GoldRushGold goldScript in goldScriptArray)
        {
            if (goldScript.gameObject.activeSelf)
            {
                // A fresh placement can land up to 2 units from the pile's centre, so the sweep
                // may move such a piece again. Any piece knocked more than 1.5 units away is put
                // back.
                if (Vector3.Distance(goldScript.transform.position, transform.position) > 1.5f)
                {
                    goldScript.transform.position = transform.position + transform.up * 1.0f + Random.insideUnitSphere * 1.0f;
                }
            }
        }
    }

    public int CalculateNumOfPiecesOnPile()
    {
        // Counts active pieces, which can differ from numOfGoldOnPile.
        int returnNum = 0;
        foreach (GoldRushGold goldRushGoldScript in goldScriptArray)
        {
            if (goldRushGoldScript.gameObject.activeSelf)
                returnNum++;
        }

        return returnNum;
    }

    #endregion
}
