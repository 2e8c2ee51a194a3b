using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The player's commands to the plug-in level (PIL): capture the flag, soccer, parachute, gold
/// rush, supply crates, joining the running game from the lobby and the state of a level that a
/// client loaded late. The server checks each command and every client follows by RPC.
/// </summary>
[NetworkSettings(channel = 1, sendInterval = 0.1f)]
public class NetPlayer_ToPIL : NetworkBehaviour
{
    public NetPlayerMaster npMasterScript;

    static bool IsPlayerArrayID(int _arrayID)
    {
        System.Collections.ICollection players = PreLoadedObjects.instance.playerGARTETIA_PIPScripts;
        return players != null && _arrayID >= 0 && _arrayID < players.Count;
    }

    // A living player of the given team in a running round of that mode.
    static bool IsPlayingOnTeam(int _playerArrayID, int _team, bool _isMode)
    {
        if (PlugInLevel.instance == null || !_isMode || PlugInLevel.instance.isRoundEnding || !IsPlayerArrayID(_playerArrayID))
        {
            return false;
        }
        playerPlugInScript pip = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID];
        return pip.team == _team && !pip.gartetiaPlayerHealthScript.isDead;
    }

    static bool IsCTF()
    {
        return PlugInLevel.instance != null && PlugInLevel.instance.isCTF;
    }

    //-------------------------------------------------------------------------
    // Capture the flag (Flag, FlagBase). A team's own flag lying in the level is returned by its
    // team; the other team's flag is stolen when it is not carried; a carried flag is captured at
    // the carrier's base for a point.
    [Command]
    public void CmdReturnFlagTeam1(int _playerArrayID)
    {
        if (!IsPlayingOnTeam(_playerArrayID, 1, IsCTF()) || !PlugInLevel.instance.flagTeam1.flagTrans.gameObject.activeSelf)
        {
            return;
        }
        NetworkPIL.instance.CallRpcReturnFlagTeam1();
    }

    [Command]
    public void CmdReturnFlagTeam2(int _playerArrayID)
    {
        if (!IsPlayingOnTeam(_playerArrayID, 2, IsCTF()) || !PlugInLevel.instance.flagTeam2.flagTrans.gameObject.activeSelf)
        {
            return;
        }
        NetworkPIL.instance.CallRpcReturnFlagTeam2();
    }

    [Command]
    public void CmdStealFlagTeam1(int _playerArrayID)
    {
        if (!IsPlayingOnTeam(_playerArrayID, 2, IsCTF()) || !PlugInLevel.instance.flagTeam1.flagTrans.gameObject.activeSelf
            || PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID].gartetiaPlayerScoreScript.isCaryingFlag)
        {
            return;
        }
        CallRpcStealFlagTeam1(_playerArrayID);
    }

    [Command]
    public void CmdStealFlagTeam2(int _playerArrayID)
    {
        if (!IsPlayingOnTeam(_playerArrayID, 1, IsCTF()) || !PlugInLevel.instance.flagTeam2.flagTrans.gameObject.activeSelf
            || PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID].gartetiaPlayerScoreScript.isCaryingFlag)
        {
            return;
        }
        CallRpcStealFlagTeam2(_playerArrayID);
    }

    [ClientRpc]
    public void RpcStealFlagTeam1(int _playerArrayID)
    {
        GartetiaPlayerScore score = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID].gartetiaPlayerScoreScript;
        PlugInLevel.instance.flagTeam1.flagTrans.gameObject.SetActive(false);
        score.isCaryingFlag = true;
        score.flagTeam1GM.SetActive(true);
    }

    [ClientRpc]
    public void RpcStealFlagTeam2(int _playerArrayID)
    {
        GartetiaPlayerScore score = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID].gartetiaPlayerScoreScript;
        PlugInLevel.instance.flagTeam2.flagTrans.gameObject.SetActive(false);
        score.isCaryingFlag = true;
        score.flagTeam2GM.SetActive(true);
    }

    // A team 2 player brings team 1's flag to his base.
    [Command]
    public void CmdCaptureFlagTeam1(int _playerArrayID)
    {
        if (!IsPlayingOnTeam(_playerArrayID, 2, IsCTF()) || !PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID].gartetiaPlayerScoreScript.flagTeam1GM.activeSelf)
        {
            return;
        }
        PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID].gartetiaPlayerScoreScript.flagCaptures += 1;
        NetworkPIL.instance.CallRpcReturnFlagTeam1();
        NetworkPIL.instance.CallRpcUpdateTeam2Score(PlugInLevel.instance.team2Score + 1);
    }

    // A team 1 player brings team 2's flag to his base.
    [Command]
    public void CmdCaptureFlagTeam2(int _playerArrayID)
    {
        if (!IsPlayingOnTeam(_playerArrayID, 1, IsCTF()) || !PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID].gartetiaPlayerScoreScript.flagTeam2GM.activeSelf)
        {
            return;
        }
        PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID].gartetiaPlayerScoreScript.flagCaptures += 1;
        NetworkPIL.instance.CallRpcReturnFlagTeam2();
        NetworkPIL.instance.CallRpcUpdateTeam1Score(PlugInLevel.instance.team1Score + 1);
    }

    //-------------------------------------------------------------------------
    // Soccer: the server moves the ball, SoccorGameMaster sends it to the clients.
    [Command]
    public void CmdKickBall(Vector3 _vel)
    {
        if (SoccorGameMaster.instance == null)
        {
            return;
        }
        SoccorGameMaster.instance.rb_ball.velocity += _vel;
    }

    //-------------------------------------------------------------------------
    // Parachute (GartetiaPlayerParachute): the owner opens and detaches his chute himself, the
    // other machines follow.
    [Command]
    public void CmdOpenPlayerChute()
    {
        if (npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead)
        {
            return;
        }
        CallRpcOpenPlayerChute();
    }

    [Command]
    public void CmdDetachPlayerChute()
    {
        CallRpcDetachPlayerChute();
    }

    [ClientRpc]
    public void RpcOpenPlayerChute()
    {
        if (isLocalPlayer)
        {
            return;
        }
        npMasterScript.PIPScript.gartetiaPlayerParachuteScript.OpenChute();
    }

    [ClientRpc]
    public void RpcDetachPlayerChute()
    {
        if (isLocalPlayer)
        {
            return;
        }
        npMasterScript.PIPScript.gartetiaPlayerParachuteScript.DetachChute();
    }

    //-------------------------------------------------------------------------
    // Gold rush (GoldRushPile): the gold a player carries goes onto his team's pile, whose gold is
    // the team's score.
    [Command]
    public void CmdDepositGold(int _team, int _playerArrayID)
    {
        if (!IsPlayingOnTeam(_playerArrayID, _team, PlugInLevel.instance != null && PlugInLevel.instance.isGoldRush))
        {
            return;
        }
        int numOfGold = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID].gartetiaPlayerInventoryScript.numOfGold;
        if (numOfGold < 1)
        {
            return;
        }
        if (_team == 1)
        {
            int numOfGoldOnPile = PlugInLevel.instance.goldRushPile1.numOfGoldOnPile + numOfGold;
            CallRpcDepositGold(_team, _playerArrayID, numOfGoldOnPile);
            NetworkPIL.instance.CallRpcUpdateTeam1Score(numOfGoldOnPile);
        }
        if (_team == 2)
        {
            int numOfGoldOnPile = PlugInLevel.instance.goldRushPile2.numOfGoldOnPile + numOfGold;
            CallRpcDepositGold(_team, _playerArrayID, numOfGoldOnPile);
            NetworkPIL.instance.CallRpcUpdateTeam2Score(numOfGoldOnPile);
        }
    }

    [ClientRpc]
    public void RpcDepositGold(int _team, int _playerArrayID, int _numOfGoldOnPile)
    {
        playerPlugInScript pip = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID];
        if (_team == 1)
        {
            PlugInLevel.instance.goldRushPile1.DepositGoldToPile(_numOfGoldOnPile);
        }
        if (_team == 2)
        {
            PlugInLevel.instance.goldRushPile2.DepositGoldToPile(_numOfGoldOnPile);
        }
        pip.gartetiaPlayerScoreScript.goldStolen += pip.gartetiaPlayerInventoryScript.numOfGold;
        pip.gartetiaPlayerInventoryScript.numOfGold = 0;
        pip.gartetiaPlayerInventoryScript.SetGoldBagSize(0);
    }

    //-------------------------------------------------------------------------
    // Supply crate (ItemBox): opened with the item the server put in it.
    [Command]
    public void CmdPlayerOpenCrate(int _arrayID, int _itemBoxType)
    {
        if (npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead)
        {
            return;
        }
        ItemBox[] boxes = null;
        if (_itemBoxType == 1)
        {
            boxes = PreLoadedObjects.instance.itemBoxSmallArray;
        }
        if (_itemBoxType == 2)
        {
            boxes = PreLoadedObjects.instance.itemBoxLargeArray;
        }
        if (boxes == null || _arrayID < 0 || _arrayID >= boxes.Length)
        {
            return;
        }
        if (!boxes[_arrayID].gameObject.activeSelf || boxes[_arrayID].isBoxOpen)
        {
            return;
        }
        CallRpcPlayerOpenCrate(_arrayID, _itemBoxType, boxes[_arrayID].itemID, boxes[_arrayID].dropItemArrayID);
    }

    [ClientRpc]
    public void RpcPlayerOpenCrate(int _arrayID, int _itemBoxType, int _itemID, int _itemArrayID)
    {
        if (_itemBoxType == 1)
        {
            PreLoadedObjects.instance.itemBoxSmallArray[_arrayID].OpenBox(_itemID, _itemArrayID);
        }
        if (_itemBoxType == 2)
        {
            PreLoadedObjects.instance.itemBoxLargeArray[_arrayID].OpenBox(_itemID, _itemArrayID);
        }
    }

    //-------------------------------------------------------------------------
    // A lobby player drops into the running level (PlugInLevelBounds, PIL_TeleportPlayerFromLobby).
    // In the team modes he joins the smaller team, in co-op team 1.
    [Command]
    public void CmdPlayerLeaveLobbyAndJoinGame()
    {
        if (PlugInLevel.instance == null || PlugInLevel.instance.isRoundEnding || !npMasterScript.PIPScript.isInLobby)
        {
            return;
        }
        int team = 0;
        if (PlugInLevel.instance.isCoOp)
        {
            team = 1;
        }
        else if (PlugInLevel.instance.isTeamDM || PlugInLevel.instance.isCTF || PlugInLevel.instance.isGoldRush)
        {
            int numOfTeam1 = 0;
            int numOfTeam2 = 0;
            foreach (playerPlugInScript pip in PreLoadedObjects.instance.playerGARTETIA_PIPScripts)
            {
                if (pip.gameObject.activeSelf && pip.team == 1)
                {
                    numOfTeam1++;
                }
                if (pip.gameObject.activeSelf && pip.team == 2)
                {
                    numOfTeam2++;
                }
            }
            team = numOfTeam1 <= numOfTeam2 ? 1 : 2;
        }
        CallRpcPlayerLeaveLobbyAndJoinGame(team);
    }

    [ClientRpc]
    public void RpcPlayerLeaveLobbyAndJoinGame(int _team)
    {
        npMasterScript.PIPScript.isInLobby = false;
        npMasterScript.PIPScript.team = _team;
        // The team badges depend on the local player's team.
        foreach (playerPlugInScript pip in PreLoadedObjects.instance.playerGARTETIA_PIPScripts)
        {
            pip.SetTeamBadge(true);
        }
        if (!isLocalPlayer)
        {
            return;
        }
        if (_team == 1)
        {
            CanvasHUD.instance.AnnounceEvent_JoinTeamGreen();
        }
        if (_team == 2)
        {
            CanvasHUD.instance.AnnounceEvent_JoinTeamRed();
        }
        // Armed as on a respawn in the level (gartetiaPlayerHealth.PlayerRespawn).
        if (!PlugInLevel.instance.isMusicLevel)
        {
            npMasterScript.npInventoryScript.CallCmdResetAmmo();
        }
    }

    //-------------------------------------------------------------------------
    // A client that loaded the level late (PlugInLevel.CallSyncLevelFromNewClient) asks for its
    // state. The music level keeps none in the code that the server could send.
    [Command]
    public void CmdSyncNewlyLoadedPILForClients_music()
    {
    }

    [Command]
    public void CmdSyncNewlyLoadedPILForClients_nukeEscape()
    {
        if (PlugInLevel.instance == null || !PlugInLevel.instance.isEscapeNuke)
        {
            return;
        }
        NukeTownBomber bomber = FindObjectOfType<NukeTownBomber>();
        CallRpcSyncNewlyLoadedPILForClients_nukeEscape(PlugInLevel.instance.nukeIsDropped, PlugInLevel.instance.nukeExploded, bomber.nuke.transform.position);
    }

    [ClientRpc]
    public void RpcSyncNewlyLoadedPILForClients_nukeEscape(bool _nukeIsDropped, bool _nukeExploded, Vector3 _nukePos)
    {
        if (!isLocalPlayer)
        {
            return;
        }
        NukeTownBomber bomber = FindObjectOfType<NukeTownBomber>();
        if (_nukeIsDropped && !PlugInLevel.instance.nukeIsDropped)
        {
            bomber.DropNuke(_nukePos);
        }
        if (_nukeExploded && !PlugInLevel.instance.nukeExploded)
        {
            bomber.nukeScript.StartExplode(_nukePos);
        }
    }

    void UNetVersion()
    {

    }

    protected static void InvokeCmdCmdReturnFlagTeam1(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdReturnFlagTeam1 called on client.");
            return;
        }
        ((NetPlayer_ToPIL)obj).CmdReturnFlagTeam1((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeCmdCmdReturnFlagTeam2(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdReturnFlagTeam2 called on client.");
            return;
        }
        ((NetPlayer_ToPIL)obj).CmdReturnFlagTeam2((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeCmdCmdStealFlagTeam1(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdStealFlagTeam1 called on client.");
            return;
        }
        ((NetPlayer_ToPIL)obj).CmdStealFlagTeam1((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeCmdCmdStealFlagTeam2(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdStealFlagTeam2 called on client.");
            return;
        }
        ((NetPlayer_ToPIL)obj).CmdStealFlagTeam2((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeCmdCmdCaptureFlagTeam1(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdCaptureFlagTeam1 called on client.");
            return;
        }
        ((NetPlayer_ToPIL)obj).CmdCaptureFlagTeam1((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeCmdCmdCaptureFlagTeam2(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdCaptureFlagTeam2 called on client.");
            return;
        }
        ((NetPlayer_ToPIL)obj).CmdCaptureFlagTeam2((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeCmdCmdKickBall(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdKickBall called on client.");
            return;
        }
        ((NetPlayer_ToPIL)obj).CmdKickBall(reader.ReadVector3());
    }

    protected static void InvokeCmdCmdOpenPlayerChute(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOpenPlayerChute called on client.");
            return;
        }
        ((NetPlayer_ToPIL)obj).CmdOpenPlayerChute();
    }

    protected static void InvokeCmdCmdDetachPlayerChute(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDetachPlayerChute called on client.");
            return;
        }
        ((NetPlayer_ToPIL)obj).CmdDetachPlayerChute();
    }

    protected static void InvokeCmdCmdDepositGold(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDepositGold called on client.");
            return;
        }
        ((NetPlayer_ToPIL)obj).CmdDepositGold((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeCmdCmdPlayerOpenCrate(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdPlayerOpenCrate called on client.");
            return;
        }
        ((NetPlayer_ToPIL)obj).CmdPlayerOpenCrate((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeCmdCmdPlayerLeaveLobbyAndJoinGame(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdPlayerLeaveLobbyAndJoinGame called on client.");
            return;
        }
        ((NetPlayer_ToPIL)obj).CmdPlayerLeaveLobbyAndJoinGame();
    }

    protected static void InvokeCmdCmdSyncNewlyLoadedPILForClients_music(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSyncNewlyLoadedPILForClients_music called on client.");
            return;
        }
        ((NetPlayer_ToPIL)obj).CmdSyncNewlyLoadedPILForClients_music();
    }

    protected static void InvokeCmdCmdSyncNewlyLoadedPILForClients_nukeEscape(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSyncNewlyLoadedPILForClients_nukeEscape called on client.");
            return;
        }
        ((NetPlayer_ToPIL)obj).CmdSyncNewlyLoadedPILForClients_nukeEscape();
    }

    protected static void InvokeRpcRpcStealFlagTeam1(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcStealFlagTeam1 called on server.");
            return;
        }
        ((NetPlayer_ToPIL)obj).RpcStealFlagTeam1((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcStealFlagTeam2(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcStealFlagTeam2 called on server.");
            return;
        }
        ((NetPlayer_ToPIL)obj).RpcStealFlagTeam2((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcOpenPlayerChute(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOpenPlayerChute called on server.");
            return;
        }
        ((NetPlayer_ToPIL)obj).RpcOpenPlayerChute();
    }

    protected static void InvokeRpcRpcDetachPlayerChute(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDetachPlayerChute called on server.");
            return;
        }
        ((NetPlayer_ToPIL)obj).RpcDetachPlayerChute();
    }

    protected static void InvokeRpcRpcDepositGold(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDepositGold called on server.");
            return;
        }
        ((NetPlayer_ToPIL)obj).RpcDepositGold((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcPlayerOpenCrate(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcPlayerOpenCrate called on server.");
            return;
        }
        ((NetPlayer_ToPIL)obj).RpcPlayerOpenCrate((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcPlayerLeaveLobbyAndJoinGame(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcPlayerLeaveLobbyAndJoinGame called on server.");
            return;
        }
        ((NetPlayer_ToPIL)obj).RpcPlayerLeaveLobbyAndJoinGame((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcSyncNewlyLoadedPILForClients_nukeEscape(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSyncNewlyLoadedPILForClients_nukeEscape called on server.");
            return;
        }
        ((NetPlayer_ToPIL)obj).RpcSyncNewlyLoadedPILForClients_nukeEscape(reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadVector3());
    }

    static NetPlayer_ToPIL()
    {
        kCmdCmdReturnFlagTeam1 = 568899233;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_ToPIL), kCmdCmdReturnFlagTeam1, InvokeCmdCmdReturnFlagTeam1);
        kCmdCmdReturnFlagTeam2 = 568899234;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_ToPIL), kCmdCmdReturnFlagTeam2, InvokeCmdCmdReturnFlagTeam2);
        kCmdCmdStealFlagTeam1 = 1821007664;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_ToPIL), kCmdCmdStealFlagTeam1, InvokeCmdCmdStealFlagTeam1);
        kCmdCmdStealFlagTeam2 = 1821007665;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_ToPIL), kCmdCmdStealFlagTeam2, InvokeCmdCmdStealFlagTeam2);
        kCmdCmdCaptureFlagTeam1 = 1550054745;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_ToPIL), kCmdCmdCaptureFlagTeam1, InvokeCmdCmdCaptureFlagTeam1);
        kCmdCmdCaptureFlagTeam2 = 1550054746;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_ToPIL), kCmdCmdCaptureFlagTeam2, InvokeCmdCmdCaptureFlagTeam2);
        kCmdCmdKickBall = -1670145796;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_ToPIL), kCmdCmdKickBall, InvokeCmdCmdKickBall);
        kCmdCmdOpenPlayerChute = -1183191905;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_ToPIL), kCmdCmdOpenPlayerChute, InvokeCmdCmdOpenPlayerChute);
        kCmdCmdDetachPlayerChute = -894073482;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_ToPIL), kCmdCmdDetachPlayerChute, InvokeCmdCmdDetachPlayerChute);
        kCmdCmdDepositGold = -504800985;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_ToPIL), kCmdCmdDepositGold, InvokeCmdCmdDepositGold);
        kCmdCmdPlayerOpenCrate = -60424639;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_ToPIL), kCmdCmdPlayerOpenCrate, InvokeCmdCmdPlayerOpenCrate);
        kCmdCmdPlayerLeaveLobbyAndJoinGame = 1814369532;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_ToPIL), kCmdCmdPlayerLeaveLobbyAndJoinGame, InvokeCmdCmdPlayerLeaveLobbyAndJoinGame);
        kCmdCmdSyncNewlyLoadedPILForClients_music = -22879752;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_ToPIL), kCmdCmdSyncNewlyLoadedPILForClients_music, InvokeCmdCmdSyncNewlyLoadedPILForClients_music);
        kCmdCmdSyncNewlyLoadedPILForClients_nukeEscape = 623664463;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_ToPIL), kCmdCmdSyncNewlyLoadedPILForClients_nukeEscape, InvokeCmdCmdSyncNewlyLoadedPILForClients_nukeEscape);
        kRpcRpcStealFlagTeam1 = 394925190;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_ToPIL), kRpcRpcStealFlagTeam1, InvokeRpcRpcStealFlagTeam1);
        kRpcRpcStealFlagTeam2 = 394925191;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_ToPIL), kRpcRpcStealFlagTeam2, InvokeRpcRpcStealFlagTeam2);
        kRpcRpcOpenPlayerChute = 1852891657;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_ToPIL), kRpcRpcOpenPlayerChute, InvokeRpcRpcOpenPlayerChute);
        kRpcRpcDetachPlayerChute = 499435616;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_ToPIL), kRpcRpcDetachPlayerChute, InvokeRpcRpcDetachPlayerChute);
        kRpcRpcDepositGold = 1991742353;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_ToPIL), kRpcRpcDepositGold, InvokeRpcRpcDepositGold);
        kRpcRpcPlayerOpenCrate = -1319308373;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_ToPIL), kRpcRpcPlayerOpenCrate, InvokeRpcRpcPlayerOpenCrate);
        kRpcRpcPlayerLeaveLobbyAndJoinGame = -2020263066;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_ToPIL), kRpcRpcPlayerLeaveLobbyAndJoinGame, InvokeRpcRpcPlayerLeaveLobbyAndJoinGame);
        kRpcRpcSyncNewlyLoadedPILForClients_nukeEscape = -841730887;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_ToPIL), kRpcRpcSyncNewlyLoadedPILForClients_nukeEscape, InvokeRpcRpcSyncNewlyLoadedPILForClients_nukeEscape);
        NetworkCRC.RegisterBehaviour("NetPlayer_ToPIL", 1);
    }

    static int kCmdCmdReturnFlagTeam1;
    public void CallCmdReturnFlagTeam1(int _playerArrayID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdReturnFlagTeam1 called on server.");
            return;
        }

        if (isServer)
        {
            CmdReturnFlagTeam1(_playerArrayID);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdReturnFlagTeam1);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        SendCommandInternal(networkWriter, 0, "CmdReturnFlagTeam1");
    }

    static int kCmdCmdReturnFlagTeam2;
    public void CallCmdReturnFlagTeam2(int _playerArrayID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdReturnFlagTeam2 called on server.");
            return;
        }

        if (isServer)
        {
            CmdReturnFlagTeam2(_playerArrayID);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdReturnFlagTeam2);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        SendCommandInternal(networkWriter, 0, "CmdReturnFlagTeam2");
    }

    static int kCmdCmdStealFlagTeam1;
    public void CallCmdStealFlagTeam1(int _playerArrayID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdStealFlagTeam1 called on server.");
            return;
        }

        if (isServer)
        {
            CmdStealFlagTeam1(_playerArrayID);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdStealFlagTeam1);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        SendCommandInternal(networkWriter, 0, "CmdStealFlagTeam1");
    }

    static int kCmdCmdStealFlagTeam2;
    public void CallCmdStealFlagTeam2(int _playerArrayID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdStealFlagTeam2 called on server.");
            return;
        }

        if (isServer)
        {
            CmdStealFlagTeam2(_playerArrayID);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdStealFlagTeam2);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        SendCommandInternal(networkWriter, 0, "CmdStealFlagTeam2");
    }

    static int kCmdCmdCaptureFlagTeam1;
    public void CallCmdCaptureFlagTeam1(int _playerArrayID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdCaptureFlagTeam1 called on server.");
            return;
        }

        if (isServer)
        {
            CmdCaptureFlagTeam1(_playerArrayID);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdCaptureFlagTeam1);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        SendCommandInternal(networkWriter, 0, "CmdCaptureFlagTeam1");
    }

    static int kCmdCmdCaptureFlagTeam2;
    public void CallCmdCaptureFlagTeam2(int _playerArrayID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdCaptureFlagTeam2 called on server.");
            return;
        }

        if (isServer)
        {
            CmdCaptureFlagTeam2(_playerArrayID);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdCaptureFlagTeam2);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        SendCommandInternal(networkWriter, 0, "CmdCaptureFlagTeam2");
    }

    static int kCmdCmdKickBall;
    public void CallCmdKickBall(Vector3 _vel)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdKickBall called on server.");
            return;
        }

        if (isServer)
        {
            CmdKickBall(_vel);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdKickBall);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_vel);
        SendCommandInternal(networkWriter, 0, "CmdKickBall");
    }

    static int kCmdCmdOpenPlayerChute;
    public void CallCmdOpenPlayerChute()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdOpenPlayerChute called on server.");
            return;
        }

        if (isServer)
        {
            CmdOpenPlayerChute();
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdOpenPlayerChute);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(networkWriter, 0, "CmdOpenPlayerChute");
    }

    static int kCmdCmdDetachPlayerChute;
    public void CallCmdDetachPlayerChute()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdDetachPlayerChute called on server.");
            return;
        }

        if (isServer)
        {
            CmdDetachPlayerChute();
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdDetachPlayerChute);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(networkWriter, 0, "CmdDetachPlayerChute");
    }

    static int kCmdCmdDepositGold;
    public void CallCmdDepositGold(int _team, int _playerArrayID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdDepositGold called on server.");
            return;
        }

        if (isServer)
        {
            CmdDepositGold(_team, _playerArrayID);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdDepositGold);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_team);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        SendCommandInternal(networkWriter, 0, "CmdDepositGold");
    }

    static int kCmdCmdPlayerOpenCrate;
    public void CallCmdPlayerOpenCrate(int _arrayID, int _itemBoxType)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdPlayerOpenCrate called on server.");
            return;
        }

        if (isServer)
        {
            CmdPlayerOpenCrate(_arrayID, _itemBoxType);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdPlayerOpenCrate);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_arrayID);
        networkWriter.WritePackedUInt32((uint)_itemBoxType);
        SendCommandInternal(networkWriter, 0, "CmdPlayerOpenCrate");
    }

    static int kCmdCmdPlayerLeaveLobbyAndJoinGame;
    public void CallCmdPlayerLeaveLobbyAndJoinGame()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdPlayerLeaveLobbyAndJoinGame called on server.");
            return;
        }

        if (isServer)
        {
            CmdPlayerLeaveLobbyAndJoinGame();
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdPlayerLeaveLobbyAndJoinGame);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(networkWriter, 0, "CmdPlayerLeaveLobbyAndJoinGame");
    }

    static int kCmdCmdSyncNewlyLoadedPILForClients_music;
    public void CallCmdSyncNewlyLoadedPILForClients_music()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSyncNewlyLoadedPILForClients_music called on server.");
            return;
        }

        if (isServer)
        {
            CmdSyncNewlyLoadedPILForClients_music();
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdSyncNewlyLoadedPILForClients_music);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(networkWriter, 0, "CmdSyncNewlyLoadedPILForClients_music");
    }

    static int kCmdCmdSyncNewlyLoadedPILForClients_nukeEscape;
    public void CallCmdSyncNewlyLoadedPILForClients_nukeEscape()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSyncNewlyLoadedPILForClients_nukeEscape called on server.");
            return;
        }

        if (isServer)
        {
            CmdSyncNewlyLoadedPILForClients_nukeEscape();
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdSyncNewlyLoadedPILForClients_nukeEscape);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(networkWriter, 0, "CmdSyncNewlyLoadedPILForClients_nukeEscape");
    }

    static int kRpcRpcStealFlagTeam1;
    public void CallRpcStealFlagTeam1(int _playerArrayID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcStealFlagTeam1 called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcStealFlagTeam1);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        SendRPCInternal(networkWriter, 0, "RpcStealFlagTeam1");
    }

    static int kRpcRpcStealFlagTeam2;
    public void CallRpcStealFlagTeam2(int _playerArrayID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcStealFlagTeam2 called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcStealFlagTeam2);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        SendRPCInternal(networkWriter, 0, "RpcStealFlagTeam2");
    }

    static int kRpcRpcOpenPlayerChute;
    public void CallRpcOpenPlayerChute()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOpenPlayerChute called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcOpenPlayerChute);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcOpenPlayerChute");
    }

    static int kRpcRpcDetachPlayerChute;
    public void CallRpcDetachPlayerChute()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcDetachPlayerChute called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcDetachPlayerChute);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcDetachPlayerChute");
    }

    static int kRpcRpcDepositGold;
    public void CallRpcDepositGold(int _team, int _playerArrayID, int _numOfGoldOnPile)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcDepositGold called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcDepositGold);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_team);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        networkWriter.WritePackedUInt32((uint)_numOfGoldOnPile);
        SendRPCInternal(networkWriter, 0, "RpcDepositGold");
    }

    static int kRpcRpcPlayerOpenCrate;
    public void CallRpcPlayerOpenCrate(int _arrayID, int _itemBoxType, int _itemID, int _itemArrayID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcPlayerOpenCrate called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcPlayerOpenCrate);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_arrayID);
        networkWriter.WritePackedUInt32((uint)_itemBoxType);
        networkWriter.WritePackedUInt32((uint)_itemID);
        networkWriter.WritePackedUInt32((uint)_itemArrayID);
        SendRPCInternal(networkWriter, 0, "RpcPlayerOpenCrate");
    }

    static int kRpcRpcPlayerLeaveLobbyAndJoinGame;
    public void CallRpcPlayerLeaveLobbyAndJoinGame(int _team)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcPlayerLeaveLobbyAndJoinGame called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcPlayerLeaveLobbyAndJoinGame);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_team);
        SendRPCInternal(networkWriter, 0, "RpcPlayerLeaveLobbyAndJoinGame");
    }

    static int kRpcRpcSyncNewlyLoadedPILForClients_nukeEscape;
    public void CallRpcSyncNewlyLoadedPILForClients_nukeEscape(bool _nukeIsDropped, bool _nukeExploded, Vector3 _nukePos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSyncNewlyLoadedPILForClients_nukeEscape called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSyncNewlyLoadedPILForClients_nukeEscape);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_nukeIsDropped);
        networkWriter.Write(_nukeExploded);
        networkWriter.Write(_nukePos);
        SendRPCInternal(networkWriter, 0, "RpcSyncNewlyLoadedPILForClients_nukeEscape");
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
}
