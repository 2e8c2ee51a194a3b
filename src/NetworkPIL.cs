using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The plug-in level's network side, a scene object: the server sends through it what every client
/// must do to the loaded level (flags, crates, gold, stacking, nuke) and the round's scores, which
/// it keeps in PlugInLevel (team scores, kills) and in each player's GartetiaPlayerScore.
/// </summary>
[NetworkSettings(channel = 1, sendInterval = 0.2f)]
public class NetworkPIL : NetworkBehaviour
{
    public static NetworkPIL instance;

    void Awake()
    {
        instance = this;
    }

    static bool IsPlayerArrayID(int _arrayID)
    {
        System.Collections.ICollection players = PreLoadedObjects.instance.playerGARTETIA_PIPScripts;
        return players != null && _arrayID >= 0 && _arrayID < players.Count;
    }

    /// <summary>
    /// In the team modes two players of the same team (not team 0) are team mates.
    /// </summary>
    public bool IsSameTeam(int _playerID1, int _playerID2)
    {
        if (PlugInLevel.instance == null)
        {
            return false;
        }
        if (!PlugInLevel.instance.isTeamDM && !PlugInLevel.instance.isCTF && !PlugInLevel.instance.isCoOp && !PlugInLevel.instance.isGoldRush)
        {
            return false;
        }
        int team = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerID1].team;
        return team != 0 && team == PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerID2].team;
    }

    /// <summary>
    /// Server: a player was killed. Reports it, counts the kill (a team kill when the two are team
    /// mates) and the death on every client, and scores it for the level as bots' kills are
    /// (gartetiaPlayerHealth.BotTakeDamageReturnTrueIfDead). An attacker of -1 is a suicide, -2 a
    /// fall and -3 the nuke.
    /// </summary>
    public void ServerPlayerKilled(int _attackerID, int _attackedID)
    {
        playerPlugInScript[] pips = PreLoadedObjects.instance.playerGARTETIA_PIPScripts;
        string attackName = "Nuke";
        if (_attackerID == -1)
        {
            attackName = "Suicide";
        }
        else if (_attackerID == -2)
        {
            attackName = "Falling";
        }
        else if (IsPlayerArrayID(_attackerID))
        {
            attackName = pips[_attackerID].playerName;
        }
        CallRpcUpdateKillReportingHud(attackName + " Killed " + pips[_attackedID].playerName);
        // A suicide is no death in the scores: the lobby uses it to respawn players after a level.
        if (_attackerID != -1)
        {
            CallRpcCountKill(_attackerID, _attackedID);
        }

        if (PlugInLevel.instance == null || !IsPlayerArrayID(_attackerID) || _attackerID == _attackedID || IsSameTeam(_attackerID, _attackedID))
        {
            return;
        }
        if (PlugInLevel.instance.isDM)
        {
            CallRpcUpdateTotalKills(PlugInLevel.instance.totalNumOfKills + 1);
        }
        if (PlugInLevel.instance.isTeamDM)
        {
            if (pips[_attackerID].team == 1)
            {
                CallRpcUpdateTeam1Score(PlugInLevel.instance.team1Score + 1);
            }
            if (pips[_attackerID].team == 2)
            {
                CallRpcUpdateTeam2Score(PlugInLevel.instance.team2Score + 1);
            }
        }
    }

    [ClientRpc]
    public void RpcCountKill(int _attackerID, int _attackedID)
    {
        playerPlugInScript[] pips = PreLoadedObjects.instance.playerGARTETIA_PIPScripts;
        pips[_attackedID].gartetiaPlayerScoreScript.deaths += 1;
        if (IsPlayerArrayID(_attackerID) && _attackerID != _attackedID)
        {
            GartetiaPlayerScore score = pips[_attackerID].gartetiaPlayerScoreScript;
            if (IsSameTeam(_attackerID, _attackedID))
            {
                score.teamKills += 1;
            }
            else
            {
                score.kills += 1;
            }
            if (pips[_attackerID].isLocalPlayer)
            {
                CanvasHUD.instance.killsText.text = score.kills.ToString();
            }
        }
    }

    // Kill feed: the newest report first.
    [ClientRpc]
    public void RpcUpdateKillReportingHud(string _reportMessage)
    {
        CanvasesMaster.instance.whoKilledWhoString3 = CanvasesMaster.instance.whoKilledWhoString2;
        CanvasesMaster.instance.whoKilledWhoString2 = CanvasesMaster.instance.whoKilledWhoString1;
        CanvasesMaster.instance.whoKilledWhoString1 = _reportMessage;
    }

    // Server: a score (deathmatch kills, a team's score) that reaches the score needed ends the
    // round once, as the round timer does (PlugInLevel.Update).
    void ServerEndRoundOnScore(int _score)
    {
        if (isServer && !PlugInLevel.instance.isRoundEnding && _score >= PlugInLevel.instance.scoreNeededToEndRound)
        {
            EndRound.instance.EndRoundStart();
        }
    }

    [ClientRpc]
    public void RpcUpdateTotalKills(int _totalNumOfKills)
    {
        PlugInLevel.instance.totalNumOfKills = _totalNumOfKills;
        ServerEndRoundOnScore(_totalNumOfKills);
    }

    [ClientRpc]
    public void RpcUpdateTeam1Score(int _score)
    {
        PlugInLevel.instance.team1Score = _score;
        CanvasHUD.instance.UpdateGameMode_Team1ScoreText(_score);
        ServerEndRoundOnScore(_score);
    }

    [ClientRpc]
    public void RpcUpdateTeam2Score(int _score)
    {
        PlugInLevel.instance.team2Score = _score;
        CanvasHUD.instance.UpdateGameMode_Team2ScoreText(_score);
        ServerEndRoundOnScore(_score);
    }

    [ClientRpc]
    public void RpcUpdateScoreNeededToEndRound(int _score)
    {
        PlugInLevel.instance.scoreNeededToEndRound = _score;
        CanvasHUD.instance.UpdateGameMode_ScoreToWinText(_score);
    }

    // Gold rush: a team's score is the gold on its pile. Called on the server when a piece is taken
    // off the pile (NetPlayer_Inventory.RpcPickupGoldRushGoldPiece); the score goes to every client.
    [ClientRpc]
    public void RpcUpdateNumOfGoldOnTeamPile1(int _numOfGold)
    {
        PlugInLevel.instance.goldRushPile1.numOfGoldOnPile = _numOfGold;
        if (isServer)
        {
            CallRpcUpdateTeam1Score(_numOfGold);
        }
    }

    [ClientRpc]
    public void RpcUpdateNumOfGoldOnTeamPile2(int _numOfGold)
    {
        PlugInLevel.instance.goldRushPile2.numOfGoldOnPile = _numOfGold;
        if (isServer)
        {
            CallRpcUpdateTeam2Score(_numOfGold);
        }
    }

    // CTF: a returned flag goes back to its team's base and whoever carried it lets go.
    [ClientRpc]
    public void RpcReturnFlagTeam1()
    {
        foreach (playerPlugInScript pip in PreLoadedObjects.instance.playerGARTETIA_PIPScripts)
        {
            if (pip.gartetiaPlayerScoreScript.flagTeam1GM.activeSelf)
            {
                pip.gartetiaPlayerScoreScript.flagTeam1GM.SetActive(false);
                pip.gartetiaPlayerScoreScript.isCaryingFlag = false;
            }
        }
        PlugInLevel.instance.flagTeam1.flagTrans.position = PlugInLevel.instance.flagBaseTeam1.transform.position;
        PlugInLevel.instance.flagTeam1.flagTrans.gameObject.SetActive(true);
    }

    [ClientRpc]
    public void RpcReturnFlagTeam2()
    {
        foreach (playerPlugInScript pip in PreLoadedObjects.instance.playerGARTETIA_PIPScripts)
        {
            if (pip.gartetiaPlayerScoreScript.flagTeam2GM.activeSelf)
            {
                pip.gartetiaPlayerScoreScript.flagTeam2GM.SetActive(false);
                pip.gartetiaPlayerScoreScript.isCaryingFlag = false;
            }
        }
        PlugInLevel.instance.flagTeam2.flagTrans.position = PlugInLevel.instance.flagBaseTeam2.transform.position;
        PlugInLevel.instance.flagTeam2.flagTrans.gameObject.SetActive(true);
    }

    // CTF: the carrier died; the flag falls where he was and cannot be picked up for a second.
    [ClientRpc]
    public void RpcDropFlagTeam1(int _playerArrayID)
    {
        playerPlugInScript pip = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID];
        pip.gartetiaPlayerScoreScript.flagTeam1GM.SetActive(false);
        pip.gartetiaPlayerScoreScript.isCaryingFlag = false;
        PlugInLevel.instance.flagTeam1.flagTrans.position = pip.trans.position;
        PlugInLevel.instance.flagTeam1.flagTrans.gameObject.SetActive(true);
        PlugInLevel.instance.flagTeam1.DropFlag();
    }

    [ClientRpc]
    public void RpcDropFlagTeam2(int _playerArrayID)
    {
        playerPlugInScript pip = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID];
        pip.gartetiaPlayerScoreScript.flagTeam2GM.SetActive(false);
        pip.gartetiaPlayerScoreScript.isCaryingFlag = false;
        PlugInLevel.instance.flagTeam2.flagTrans.position = pip.trans.position;
        PlugInLevel.instance.flagTeam2.flagTrans.gameObject.SetActive(true);
        PlugInLevel.instance.flagTeam2.DropFlag();
    }

    // A leaving player's gold falls behind him as drop gold.
    [ClientRpc]
    public void RpcDropGoldForDissconnectingPlayer(int _playerArrayID, int _numOfGold)
    {
        playerPlugInScript pip = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID];
        pip.gartetiaPlayerInventoryScript.numOfGold = 0;
        pip.gartetiaPlayerInventoryScript.SetGoldBagSize(0);
        int dropped = 0;
        foreach (GoldRushGold goldPiece in PlugInLevel.instance.goldRushDropGoldArray)
        {
            if (dropped >= _numOfGold)
            {
                return;
            }
            if (!goldPiece.gameObject.activeSelf)
            {
                goldPiece.gameObject.SetActive(true);
                goldPiece.transform.position = pip.trans.position + -pip.trans.forward * 0.5f + Random.insideUnitSphere * 0.35f;
                dropped++;
            }
        }
    }

    // Supply drop: the plane flies in and drops the crate (ItemDropPlane).
    [ClientRpc]
    public void RpcParaCratePlane(Vector3 _planeStartPos, Vector3 _dropPos, int _dropBoxSizeID, float _speed, int _itemInBoxID, int _dropItemArrayID, int _itemBoxArrayID)
    {
        PreLoadedObjects.instance.UseItemDropPlane(_planeStartPos, _dropPos, _dropBoxSizeID, _speed, _itemInBoxID, _dropItemArrayID, _itemBoxArrayID);
    }

    [ClientRpc]
    public void RpcCrateLands(int _arrayID, int _itemBoxType)
    {
        if (_itemBoxType == 1)
        {
            PreLoadedObjects.instance.itemBoxSmallArray[_arrayID].CrateLands();
        }
        if (_itemBoxType == 2)
        {
            PreLoadedObjects.instance.itemBoxLargeArray[_arrayID].CrateLands();
        }
    }

    // The top player stands on the bottom player's head (undone by NetPlayerMove.RpcUnStackPlayer).
    [ClientRpc]
    public void RpcStackPlayers(int _bottomPlayerID, int _topPlayerID)
    {
        if (!IsPlayerArrayID(_bottomPlayerID) || !IsPlayerArrayID(_topPlayerID))
        {
            return;
        }
        playerPlugInScript bottom = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_bottomPlayerID];
        playerPlugInScript top = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_topPlayerID];
        bottom.gartetiaPlayerMoveScript.Stack_AddTopPlayer(top);
        top.gartetiaPlayerMoveScript.Stack_AddBottomPlayer(bottom);
    }

    // Nuke Town: the server drops and explodes the nuke itself (NukeTownBomber, NukeTownNuke), the
    // other machines follow here.
    [ClientRpc]
    public void RpcNukeEscapeDropNuke(Vector3 _pos)
    {
        if (isServer)
        {
            return;
        }
        FindObjectOfType<NukeTownBomber>().DropNuke(_pos);
    }

    [ClientRpc]
    public void RpcNukeEscapeExplodeNuke(Vector3 _pos)
    {
        if (isServer)
        {
            return;
        }
        FindObjectOfType<NukeTownBomber>().nukeScript.StartExplode(_pos);
    }

    // End of the round, decided by the server in EndRound.EndRoundStart.
    [ClientRpc]
    public void RpcEndRound(int _winningTeam, int _winnerID, int _mostKillsID, int _mostDamageID, int _tieBreaker)
    {
        EndRound.instance.EndRoundOnClient(_winningTeam, _winnerID, _mostKillsID, _mostDamageID, _tieBreaker);
    }

    void UNetVersion()
    {

    }

    protected static void InvokeRpcRpcReturnFlagTeam1(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcReturnFlagTeam1 called on server.");
            return;
        }
        ((NetworkPIL)obj).RpcReturnFlagTeam1();
    }

    protected static void InvokeRpcRpcReturnFlagTeam2(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcReturnFlagTeam2 called on server.");
            return;
        }
        ((NetworkPIL)obj).RpcReturnFlagTeam2();
    }

    protected static void InvokeRpcRpcDropFlagTeam1(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDropFlagTeam1 called on server.");
            return;
        }
        ((NetworkPIL)obj).RpcDropFlagTeam1((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcDropFlagTeam2(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDropFlagTeam2 called on server.");
            return;
        }
        ((NetworkPIL)obj).RpcDropFlagTeam2((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcParaCratePlane(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcParaCratePlane called on server.");
            return;
        }
        ((NetworkPIL)obj).RpcParaCratePlane(reader.ReadVector3(), reader.ReadVector3(), (int)reader.ReadPackedUInt32(), reader.ReadSingle(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcCrateLands(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcCrateLands called on server.");
            return;
        }
        ((NetworkPIL)obj).RpcCrateLands((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcStackPlayers(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcStackPlayers called on server.");
            return;
        }
        ((NetworkPIL)obj).RpcStackPlayers((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcDropGoldForDissconnectingPlayer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDropGoldForDissconnectingPlayer called on server.");
            return;
        }
        ((NetworkPIL)obj).RpcDropGoldForDissconnectingPlayer((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcUpdateTeam1Score(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcUpdateTeam1Score called on server.");
            return;
        }
        ((NetworkPIL)obj).RpcUpdateTeam1Score((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcUpdateTeam2Score(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcUpdateTeam2Score called on server.");
            return;
        }
        ((NetworkPIL)obj).RpcUpdateTeam2Score((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcUpdateTotalKills(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcUpdateTotalKills called on server.");
            return;
        }
        ((NetworkPIL)obj).RpcUpdateTotalKills((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcUpdateScoreNeededToEndRound(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcUpdateScoreNeededToEndRound called on server.");
            return;
        }
        ((NetworkPIL)obj).RpcUpdateScoreNeededToEndRound((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcUpdateKillReportingHud(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcUpdateKillReportingHud called on server.");
            return;
        }
        ((NetworkPIL)obj).RpcUpdateKillReportingHud(reader.ReadString());
    }

    protected static void InvokeRpcRpcCountKill(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcCountKill called on server.");
            return;
        }
        ((NetworkPIL)obj).RpcCountKill((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcEndRound(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcEndRound called on server.");
            return;
        }
        ((NetworkPIL)obj).RpcEndRound((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    static NetworkPIL()
    {
        kRpcRpcReturnFlagTeam1 = -14068771;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetworkPIL), kRpcRpcReturnFlagTeam1, InvokeRpcRpcReturnFlagTeam1);
        kRpcRpcReturnFlagTeam2 = -14068770;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetworkPIL), kRpcRpcReturnFlagTeam2, InvokeRpcRpcReturnFlagTeam2);
        kRpcRpcDropFlagTeam1 = -1576954306;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetworkPIL), kRpcRpcDropFlagTeam1, InvokeRpcRpcDropFlagTeam1);
        kRpcRpcDropFlagTeam2 = -1576954305;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetworkPIL), kRpcRpcDropFlagTeam2, InvokeRpcRpcDropFlagTeam2);
        kRpcRpcParaCratePlane = 601900532;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetworkPIL), kRpcRpcParaCratePlane, InvokeRpcRpcParaCratePlane);
        kRpcRpcCrateLands = 676934912;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetworkPIL), kRpcRpcCrateLands, InvokeRpcRpcCrateLands);
        kRpcRpcStackPlayers = -1741697435;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetworkPIL), kRpcRpcStackPlayers, InvokeRpcRpcStackPlayers);
        kRpcRpcDropGoldForDissconnectingPlayer = -333439843;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetworkPIL), kRpcRpcDropGoldForDissconnectingPlayer, InvokeRpcRpcDropGoldForDissconnectingPlayer);
        kRpcRpcUpdateTeam1Score = -919046654;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetworkPIL), kRpcRpcUpdateTeam1Score, InvokeRpcRpcUpdateTeam1Score);
        kRpcRpcUpdateTeam2Score = -890417503;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetworkPIL), kRpcRpcUpdateTeam2Score, InvokeRpcRpcUpdateTeam2Score);
        kRpcRpcUpdateTotalKills = 856701045;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetworkPIL), kRpcRpcUpdateTotalKills, InvokeRpcRpcUpdateTotalKills);
        kRpcRpcUpdateScoreNeededToEndRound = -984378799;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetworkPIL), kRpcRpcUpdateScoreNeededToEndRound, InvokeRpcRpcUpdateScoreNeededToEndRound);
        kRpcRpcUpdateKillReportingHud = 2017716203;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetworkPIL), kRpcRpcUpdateKillReportingHud, InvokeRpcRpcUpdateKillReportingHud);
        kRpcRpcCountKill = 193369746;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetworkPIL), kRpcRpcCountKill, InvokeRpcRpcCountKill);
        kRpcRpcEndRound = 1814597454;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetworkPIL), kRpcRpcEndRound, InvokeRpcRpcEndRound);
        NetworkCRC.RegisterBehaviour("NetworkPIL", 1);
    }

    static int kRpcRpcReturnFlagTeam1;
    public void CallRpcReturnFlagTeam1()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcReturnFlagTeam1 called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcReturnFlagTeam1);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcReturnFlagTeam1");
    }

    static int kRpcRpcReturnFlagTeam2;
    public void CallRpcReturnFlagTeam2()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcReturnFlagTeam2 called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcReturnFlagTeam2);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcReturnFlagTeam2");
    }

    static int kRpcRpcDropFlagTeam1;
    public void CallRpcDropFlagTeam1(int _playerArrayID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcDropFlagTeam1 called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcDropFlagTeam1);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        SendRPCInternal(networkWriter, 0, "RpcDropFlagTeam1");
    }

    static int kRpcRpcDropFlagTeam2;
    public void CallRpcDropFlagTeam2(int _playerArrayID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcDropFlagTeam2 called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcDropFlagTeam2);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        SendRPCInternal(networkWriter, 0, "RpcDropFlagTeam2");
    }

    static int kRpcRpcParaCratePlane;
    public void CallRpcParaCratePlane(Vector3 _planeStartPos, Vector3 _dropPos, int _dropBoxSizeID, float _speed, int _itemInBoxID, int _dropItemArrayID, int _itemBoxArrayID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcParaCratePlane called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcParaCratePlane);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_planeStartPos);
        networkWriter.Write(_dropPos);
        networkWriter.WritePackedUInt32((uint)_dropBoxSizeID);
        networkWriter.Write(_speed);
        networkWriter.WritePackedUInt32((uint)_itemInBoxID);
        networkWriter.WritePackedUInt32((uint)_dropItemArrayID);
        networkWriter.WritePackedUInt32((uint)_itemBoxArrayID);
        SendRPCInternal(networkWriter, 0, "RpcParaCratePlane");
    }

    static int kRpcRpcCrateLands;
    public void CallRpcCrateLands(int _arrayID, int _itemBoxType)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcCrateLands called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcCrateLands);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_arrayID);
        networkWriter.WritePackedUInt32((uint)_itemBoxType);
        SendRPCInternal(networkWriter, 0, "RpcCrateLands");
    }

    static int kRpcRpcStackPlayers;
    public void CallRpcStackPlayers(int _bottomPlayerID, int _topPlayerID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcStackPlayers called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcStackPlayers);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_bottomPlayerID);
        networkWriter.WritePackedUInt32((uint)_topPlayerID);
        SendRPCInternal(networkWriter, 0, "RpcStackPlayers");
    }

    static int kRpcRpcDropGoldForDissconnectingPlayer;
    public void CallRpcDropGoldForDissconnectingPlayer(int _playerArrayID, int _numOfGold)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcDropGoldForDissconnectingPlayer called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcDropGoldForDissconnectingPlayer);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        networkWriter.WritePackedUInt32((uint)_numOfGold);
        SendRPCInternal(networkWriter, 0, "RpcDropGoldForDissconnectingPlayer");
    }

    static int kRpcRpcUpdateTeam1Score;
    public void CallRpcUpdateTeam1Score(int _score)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcUpdateTeam1Score called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcUpdateTeam1Score);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_score);
        SendRPCInternal(networkWriter, 0, "RpcUpdateTeam1Score");
    }

    static int kRpcRpcUpdateTeam2Score;
    public void CallRpcUpdateTeam2Score(int _score)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcUpdateTeam2Score called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcUpdateTeam2Score);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_score);
        SendRPCInternal(networkWriter, 0, "RpcUpdateTeam2Score");
    }

    static int kRpcRpcUpdateTotalKills;
    public void CallRpcUpdateTotalKills(int _totalNumOfKills)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcUpdateTotalKills called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcUpdateTotalKills);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_totalNumOfKills);
        SendRPCInternal(networkWriter, 0, "RpcUpdateTotalKills");
    }

    static int kRpcRpcUpdateScoreNeededToEndRound;
    public void CallRpcUpdateScoreNeededToEndRound(int _score)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcUpdateScoreNeededToEndRound called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcUpdateScoreNeededToEndRound);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_score);
        SendRPCInternal(networkWriter, 0, "RpcUpdateScoreNeededToEndRound");
    }

    static int kRpcRpcUpdateKillReportingHud;
    public void CallRpcUpdateKillReportingHud(string _reportMessage)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcUpdateKillReportingHud called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcUpdateKillReportingHud);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_reportMessage);
        SendRPCInternal(networkWriter, 0, "RpcUpdateKillReportingHud");
    }

    static int kRpcRpcCountKill;
    public void CallRpcCountKill(int _attackerID, int _attackedID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcCountKill called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcCountKill);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_attackerID);
        networkWriter.WritePackedUInt32((uint)_attackedID);
        SendRPCInternal(networkWriter, 0, "RpcCountKill");
    }

    static int kRpcRpcEndRound;
    public void CallRpcEndRound(int _winningTeam, int _winnerID, int _mostKillsID, int _mostDamageID, int _tieBreaker)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcEndRound called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcEndRound);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_winningTeam);
        networkWriter.WritePackedUInt32((uint)_winnerID);
        networkWriter.WritePackedUInt32((uint)_mostKillsID);
        networkWriter.WritePackedUInt32((uint)_mostDamageID);
        networkWriter.WritePackedUInt32((uint)_tieBreaker);
        SendRPCInternal(networkWriter, 0, "RpcEndRound");
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
}
