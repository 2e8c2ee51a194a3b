using UnityEngine;

/// <summary>
/// End of a plug-in level's round. The server decides the result when the round time runs out
/// (PlugInLevel.Update) or a score reaches the score needed (NetworkPIL), and sends it through
/// NetworkPIL; every machine then shows the podium: the players stand on the end round platforms,
/// the camera looks at them from endGameCamLerpTargetTrans and the HUD announces the result, until
/// the server returns to the lobby (PlugInLevel.EndGame, LobbyPIL.UnloadLevel clears isRoundEnding).
/// </summary>
public class EndRound : MonoBehaviour
{
    public static EndRound instance;

    public bool isRoundEnding;
    public Transform endGameCamLerpTargetTrans;
    // One platform per player, handed out in player order.
    public Transform[] endRoundPlatforms = new Transform[0];

    // PlugInLevel.EndGame returns to the lobby after 7 seconds.
    int endRoundDisplaySeconds = 7;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Server. Team modes are won on the team scores, ties broken by the teams' kills, then their
    /// damage (tie breaker 1 or 2); the other modes by the player with the most kills, ties broken
    /// by damage (tie breaker 3).
    /// </summary>
    public void EndRoundStart()
    {
        PlugInLevel pil = PlugInLevel.instance;
        isRoundEnding = true;
        pil.isRoundEnding = true;

        int mostKills = 0;
        int mostKillsID = -1;
        int mostDamage = 0;
        int mostDamageID = -1;
        int winnerID = -1;
        int[] teamKills = new int[3];
        int[] teamDamage = new int[3];
        int tieBreaker = 0;
        foreach (playerPlugInScript pip in PreLoadedObjects.instance.playerGARTETIA_PIPScripts)
        {
            if (!pip.gameObject.activeSelf)
            {
                continue;
            }
            GartetiaPlayerScore score = pip.gartetiaPlayerScoreScript;
            if (score.kills > mostKills)
            {
                mostKills = score.kills;
                mostKillsID = pip.playerArrayID;
            }
            if (score.totalDamageDone > mostDamage)
            {
                mostDamage = score.totalDamageDone;
                mostDamageID = pip.playerArrayID;
            }
            if (pip.team == 1 || pip.team == 2)
            {
                teamKills[pip.team] += score.kills;
                teamDamage[pip.team] += score.totalDamageDone;
            }
        }

        int winningTeam = 0;
        if (pil.isTeamDM || pil.isCTF || pil.isGoldRush)
        {
            if (pil.team1Score != pil.team2Score)
            {
                winningTeam = pil.team1Score > pil.team2Score ? 1 : 2;
            }
            else if (teamKills[1] != teamKills[2])
            {
                winningTeam = teamKills[1] > teamKills[2] ? 1 : 2;
                tieBreaker = 1;
            }
            else if (teamDamage[1] != teamDamage[2])
            {
                winningTeam = teamDamage[1] > teamDamage[2] ? 1 : 2;
                tieBreaker = 2;
            }
        }
        else if (mostKillsID != -1)
        {
            // The player with the most kills wins; of players with as many kills, the one who did
            // the most damage.
            GartetiaPlayerScore winnerScore = null;
            foreach (playerPlugInScript pip in PreLoadedObjects.instance.playerGARTETIA_PIPScripts)
            {
                GartetiaPlayerScore score = pip.gartetiaPlayerScoreScript;
                if (pip.gameObject.activeSelf && (winnerScore == null || score.kills > winnerScore.kills
                    || (score.kills == winnerScore.kills && score.totalDamageDone > winnerScore.totalDamageDone)))
                {
                    winnerScore = score;
                    winnerID = pip.playerArrayID;
                }
            }
            foreach (playerPlugInScript pip in PreLoadedObjects.instance.playerGARTETIA_PIPScripts)
            {
                if (pip.gameObject.activeSelf && pip.playerArrayID != winnerID && pip.gartetiaPlayerScoreScript.kills == winnerScore.kills)
                {
                    tieBreaker = 3;
                }
            }
        }

        NetworkPIL.instance.CallRpcEndRound(winningTeam, winnerID, mostKillsID, mostDamageID, tieBreaker);
        pil.EndGame();
    }

    /// <summary>
    /// Every machine: the round is over, show the result.
    /// </summary>
    public void EndRoundOnClient(int _winningTeam, int _winnerID, int _mostKillsID, int _mostDamageID, int _tieBreaker)
    {
        PlugInLevel pil = PlugInLevel.instance;
        isRoundEnding = true;
        pil.isRoundEnding = true;
        CanvasHUD.instance.AnnounceEvent_RoundEnd();

        int platform = 0;
        foreach (playerPlugInScript pip in PreLoadedObjects.instance.playerGARTETIA_PIPScripts)
        {
            // Players still in the lobby did not play the round.
            if (!pip.gameObject.activeSelf || (pip.isInLobby && !pip.isBot))
            {
                continue;
            }
            GartetiaPlayerScore score = pip.gartetiaPlayerScoreScript;
            score.mostKills = pip.playerArrayID == _mostKillsID;
            score.mostDamage = pip.playerArrayID == _mostDamageID;
            score.winner = pip.playerArrayID == _winnerID || (_winningTeam != 0 && pip.team == _winningTeam);
            if (platform < endRoundPlatforms.Length)
            {
                score.playersEndRoundPlatform = endRoundPlatforms[platform];
                platform++;
            }
            score.overHeadScoreText.text = score.kills.ToString();
            score.OverHeadScoreCanvas.SetActive(true);

            if (pip.isLocalPlayer)
            {
                // With the round ending this puts the player on his platform, without weapons.
                pip.gartetiaPlayerHealthScript.FindSpawnPosAndRot();
                pip.gartetiaPlayerMoveScript.StopPlayerIfMovingForEndGame();
                pip.gartetiaPlayerCamScript.SetCamToPlayerPrefsForLocalPlayer();
                if (score.winner && _winnerID != -1)
                {
                    pil.endGameMostWinnerSetClient = true;
                    CanvasHUD.instance.AnnounceEvent_EndGame_WinningPlayer(endRoundDisplaySeconds);
                    if (_tieBreaker == 3)
                    {
                        pil.endGameMostDamageSetClient = true;
                        CanvasHUD.instance.AnnounceEvent_EndGame_TieBreakerMostDamage(endRoundDisplaySeconds);
                    }
                }
                if (score.mostKills)
                {
                    pil.endGameMostKillsSetClient = true;
                    CanvasHUD.instance.AnnounceEvent_EndGame_MostKills(endRoundDisplaySeconds);
                }
            }
        }

        if (pil.isTeamDM || pil.isCTF || pil.isGoldRush)
        {
            CanvasHUD.instance.AnnounceEvent_EndGame_Team1Ammount(pil.team1Score, endRoundDisplaySeconds);
            CanvasHUD.instance.AnnounceEvent_EndGame_Team2Ammount(pil.team2Score, endRoundDisplaySeconds);
            if (pil.isCTF)
            {
                CanvasHUD.instance.AnnounceEvent_EndGame_TeamScores_CTF(endRoundDisplaySeconds);
            }
            if (pil.isGoldRush)
            {
                CanvasHUD.instance.AnnounceEvent_EndGame_TeamScores_GoldRush(endRoundDisplaySeconds);
            }
            if (_winningTeam == 0)
            {
                pil.endGameTieSetClient = true;
                CanvasHUD.instance.AnnounceEvent_EndGame_Tie(endRoundDisplaySeconds);
                return;
            }
            pil.endGameWinningTeamSetClient = true;
            if (_winningTeam == 1)
            {
                CanvasHUD.instance.AnnounceEvent_EndGame_Team1Win(endRoundDisplaySeconds);
            }
            if (_winningTeam == 2)
            {
                CanvasHUD.instance.AnnounceEvent_EndGame_Team2Win(endRoundDisplaySeconds);
            }
            if (_tieBreaker == 1)
            {
                pil.endGameTeamMostKillsSetClient = true;
                CanvasHUD.instance.AnnounceEvent_EndGame_TieBreakerTeamMostKills(endRoundDisplaySeconds);
            }
            if (_tieBreaker == 2)
            {
                pil.endGameTeamMostDamageSetClient = true;
                CanvasHUD.instance.AnnounceEvent_EndGame_TieBreakerTeamMostDamage(endRoundDisplaySeconds);
            }
        }
    }
}
