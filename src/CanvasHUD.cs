/*
 * Runs the in-game heads-up display through one static instance: other scripts call its public
 * methods to show timed announcement texts and to switch and fill the score panels for each game
 * mode. Awake hides the canvas root and every announcement text, so each text stays invisible
 * until its AnnounceEvent method turns it on. Each AnnounceEvent method enables one Text and
 * passes the name of its private Off method to MonoBehaviour.Invoke, which disables the text again
 * after a delay. The SetHUD methods enable exactly one of four mode panels, then send target, time
 * and team values through shared helpers that write to the texts of every panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasHUD : MonoBehaviour
{
    /// <summary>
    /// Set by the first CanvasHUD whose Awake runs; Awake in any later instance leaves it
    /// unchanged.
    /// </summary>
    public static CanvasHUD instance;
    /// <summary>
    /// Root HUD object. Awake switches it off, and nothing in this class switches it back on.
    /// </summary>
    public GameObject canvasGM;

    public GameObject HudSetAmmoGM, HudSetSecondGunAmmoGM, HudSetGrenadeGM, HudSetTrees, HudSetCoins, HudSetsThatGetHidenOnEscapeGM;

    /// <summary>
    /// One panel per game mode. TurnOffHUDS hides all four, and each SetHUD method leaves exactly
    /// one of them active.
    /// </summary>
    public GameObject HudSets_GameMode_DM;
    public Text textGameMode_DM_ScoreNeededToWin;
    public Text textGameMode_DM_RoundTime;
    public GameObject HudSets_GameMode_TeamDM;
    public Text textGameMode_TeamDM_team1Score;
    public Text textGameMode_TeamDM_team2Score;
    public Text textGameMode_TeamDM_ScoreNeededToWin;
    public Text textGameMode_TeamDM_RoundTime;
    public GameObject HudSets_GameMode_CTF;
    public Text textGameMode_CTF_team1Score;
    public Text textGameMode_CTF_team2Score;
    public Text textGameMode_CTF_ScoreNeededToWin;
    public Text textGameMode_CTF_RoundTime;
    public GameObject HudSets_GameMode_GoldRush;
    public Text textGameMode_GoldRush_team1Score;
    public Text textGameMode_GoldRush_team2Score;
    public Text textGameMode_GoldRush_ScoreNeededToWin;
    public Text textGameMode_GoldRush_RoundTime;

    /// <summary>
    /// Parent of all announcement texts. Awake forces it active, so later calls only need to toggle
    /// the individual texts.
    /// </summary>
    public GameObject AnnounceEventsSetGM;
    public Text textAnnounceEvent_pickLevel;
    public Text textAnnounceEvent_roundEnded;
    public Text textAnnounceEvent_startDM;
    public Text textAnnounceEvent_startTeamDM;
    public Text textAnnounceEvent_startCTF;
    public Text textAnnounceEvent_startGoldRush;
    public Text textAnnounceEvent_joinTeamGreen;
    public Text textAnnounceEvent_joinTeamRed;
    public Text textAnnounceEvent_EndGame_Team1Wins;
    public Text textAnnounceEvent_EndGame_Team2Wins;
    public Text textAnnounceEvent_EndGame_Tie;
    public Text textAnnounceEvent_EndGame_WinningPlayer;
    public Text textAnnounceEvent_EndGame_MostKills;
    public Text textAnnounceEvent_EndGame_TieBreakerMostDamage;
    public Text textAnnounceEvent_EndGame_TieBreakerTeamMostDamage;
    public Text textAnnounceEvent_EndGame_TieBreakerTeamMostKills;
    /// <summary>
    /// Team1Ammount and Team2Ammount have their content overwritten with a number when shown. The
    /// two TeamScores texts are only shown and hidden.
    /// </summary>
    public Text textAnnounceEvent_EndGame_Team1Ammount,textAnnounceEvent_EndGame_Team2Ammount,textAnnounceEvent_EndGame_TeamScores_CTF,textAnnounceEvent_EndGame_TeamScores_GoldRush;

    public Text killsText, healthText, ammoInClipText, ammoText, ammoInClipSecondGunText, ammoSecondGunText, grenadesText, coinsText;
    /// <summary>
    /// Display time in seconds for the announcements that take no duration argument. The end-game
    /// announcements use a whole-second duration passed by the caller instead.
    /// </summary>
    float anouncmentShowTime = 5.0f;


    void Awake()
    {
        // Only the first instance registers itself, but every instance still runs the hiding below
        // on its own fields.
        if (instance == null)
        {
            instance = this;
        }
        // Every announcement text starts hidden so that only the ones a caller enables later ever
        // appear.
        canvasGM.SetActive(false);
        AnnounceEventsSetGM.SetActive(true);
        textAnnounceEvent_pickLevel.gameObject.SetActive(false);
        textAnnounceEvent_roundEnded.gameObject.SetActive(false);
        textAnnounceEvent_startDM.gameObject.SetActive(false);
        textAnnounceEvent_startTeamDM.gameObject.SetActive(false);
        textAnnounceEvent_startCTF.gameObject.SetActive(false);
        textAnnounceEvent_startGoldRush.gameObject.SetActive(false);
        textAnnounceEvent_joinTeamGreen.gameObject.SetActive(false);
        textAnnounceEvent_joinTeamRed.gameObject.SetActive(false);
        textAnnounceEvent_EndGame_Team1Wins.gameObject.SetActive(false);
        textAnnounceEvent_EndGame_Team2Wins.gameObject.SetActive(false);
        textAnnounceEvent_EndGame_Tie.gameObject.SetActive(false);
        textAnnounceEvent_EndGame_WinningPlayer.gameObject.SetActive(false);
        textAnnounceEvent_EndGame_MostKills.gameObject.SetActive(false);
        textAnnounceEvent_EndGame_TieBreakerMostDamage.gameObject.SetActive(false);
        textAnnounceEvent_EndGame_TieBreakerTeamMostDamage.gameObject.SetActive(false);
        textAnnounceEvent_EndGame_TieBreakerTeamMostKills.gameObject.SetActive(false);
        textAnnounceEvent_EndGame_Team1Ammount.gameObject.SetActive(false);
        textAnnounceEvent_EndGame_Team2Ammount.gameObject.SetActive(false);
        textAnnounceEvent_EndGame_TeamScores_CTF.gameObject.SetActive(false);
        textAnnounceEvent_EndGame_TeamScores_GoldRush.gameObject.SetActive(false);
    }




    /// <summary>
    /// Shows the GoldRush team-scores text and schedules its hide after _displaySeconds. The string
    /// passed to Invoke must match the Off method's name exactly, or the text is never hidden.
    /// </summary>
    public void AnnounceEvent_EndGame_TeamScores_GoldRush(int _displaySeconds)
    {
        textAnnounceEvent_EndGame_TeamScores_GoldRush.gameObject.SetActive(true);
        // Pending hides are never cancelled. If this is called twice within the display time, the
        // text disappears when the first timer expires.
        Invoke("AnnounceEvent_EndGame_TeamScores_GoldRushOff", _displaySeconds);
    }
    void AnnounceEvent_EndGame_TeamScores_GoldRushOff()
    {
        textAnnounceEvent_EndGame_TeamScores_GoldRush.gameObject.SetActive(false);
    }


    /// <summary>
    /// Same show-then-hide pattern as the GoldRush version, applied to the CTF team-scores text.
    /// </summary>
    public void AnnounceEvent_EndGame_TeamScores_CTF(int _displaySeconds)
    {
        textAnnounceEvent_EndGame_TeamScores_CTF.gameObject.SetActive(true);
        Invoke("AnnounceEvent_EndGame_TeamScores_CTFOff", _displaySeconds);
    }
    void AnnounceEvent_EndGame_TeamScores_CTFOff()
    {
        textAnnounceEvent_EndGame_TeamScores_CTF.gameObject.SetActive(false);
    }

    /// <summary>
    /// Writes the number as plain decimal text before showing it. For example, ammount 12 displays
    /// "12" for _displaySeconds seconds.
    /// </summary>
    public void AnnounceEvent_EndGame_Team1Ammount(int ammount, int _displaySeconds)
    {
        textAnnounceEvent_EndGame_Team1Ammount.gameObject.SetActive(true);
        textAnnounceEvent_EndGame_Team1Ammount.text = ammount.ToString();
        Invoke("AnnounceEvent_EndGame_Team1AmmountOff", _displaySeconds);
    }
    void AnnounceEvent_EndGame_Team1AmmountOff()
    {
        textAnnounceEvent_EndGame_Team1Ammount.gameObject.SetActive(false);
    }

    /// <summary>
    /// Team 2 counterpart of the method above. It has its own text and hide method, so both totals
    /// can be on screen at once with independent timers.
    /// </summary>
    public void AnnounceEvent_EndGame_Team2Ammount(int ammount, int _displaySeconds)
    {
        textAnnounceEvent_EndGame_Team2Ammount.gameObject.SetActive(true);
        textAnnounceEvent_EndGame_Team2Ammount.text = ammount.ToString();
        Invoke("AnnounceEvent_EndGame_Team2AmmountOff", _displaySeconds);
    }
    void AnnounceEvent_EndGame_Team2AmmountOff()
    {
        textAnnounceEvent_EndGame_Team2Ammount.gameObject.SetActive(false);
    }

    /// <summary>
    /// This and the end-game methods after it only toggle visibility. The content shown is whatever
    /// the Text already holds.
    /// </summary>
    public void AnnounceEvent_EndGame_TieBreakerTeamMostKills(int _displaySeconds)
    {
        textAnnounceEvent_EndGame_TieBreakerTeamMostKills.gameObject.SetActive(true);
        Invoke("AnnounceEvent_EndGame_TieBreakerTeamMostKillsOff", _displaySeconds);
    }
    void AnnounceEvent_EndGame_TieBreakerTeamMostKillsOff()
    {
        textAnnounceEvent_EndGame_TieBreakerTeamMostKills.gameObject.SetActive(false);
    }

    public void AnnounceEvent_EndGame_TieBreakerTeamMostDamage(int _displaySeconds)
    {
        textAnnounceEvent_EndGame_TieBreakerTeamMostDamage.gameObject.SetActive(true);
        Invoke("AnnounceEvent_EndGame_TieBreakerTeamMostDamageOff", _displaySeconds);
    }
    void AnnounceEvent_EndGame_TieBreakerTeamMostDamageOff()
    {
        textAnnounceEvent_EndGame_TieBreakerTeamMostDamage.gameObject.SetActive(false);
    }

    public void AnnounceEvent_EndGame_TieBreakerMostDamage(int _displaySeconds)
    {
        textAnnounceEvent_EndGame_TieBreakerMostDamage.gameObject.SetActive(true);
        Invoke("AnnounceEvent_EndGame_TieBreakerMostDamageOff", _displaySeconds);
    }
    void AnnounceEvent_EndGame_TieBreakerMostDamageOff()
    {
        textAnnounceEvent_EndGame_TieBreakerMostDamage.gameObject.SetActive(false);
    }

    public void AnnounceEvent_EndGame_MostKills(int _displaySeconds)
    {
        textAnnounceEvent_EndGame_MostKills.gameObject.SetActive(true);
        Invoke("AnnounceEvent_EndGame_MostKillsOff", _displaySeconds);
    }
    void AnnounceEvent_EndGame_MostKillsOff()
    {
        textAnnounceEvent_EndGame_MostKills.gameObject.SetActive(false);
    }

    /// <summary>
    /// The winning player's text is not written here. Its content must already be set on the Text
    /// before this call shows it.
    /// </summary>
    public void AnnounceEvent_EndGame_WinningPlayer(int _displaySeconds)
    {
        textAnnounceEvent_EndGame_WinningPlayer.gameObject.SetActive(true);
        Invoke("AnnounceEvent_EndGame_WinningPlayerOff", _displaySeconds);
    }
    void AnnounceEvent_EndGame_WinningPlayerOff()
    {
        textAnnounceEvent_EndGame_WinningPlayer.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shown on its own timer, so it can overlap with the team totals when their durations differ.
    /// </summary>
    public void AnnounceEvent_EndGame_Tie(int _displaySeconds)
    {
        textAnnounceEvent_EndGame_Tie.gameObject.SetActive(true);
        Invoke("AnnounceEvent_EndGame_TieOff", _displaySeconds);
    }
    void AnnounceEvent_EndGame_TieOff()
    {
        textAnnounceEvent_EndGame_Tie.gameObject.SetActive(false);
    }

    public void AnnounceEvent_EndGame_Team2Win(int _displaySeconds)
    {
        textAnnounceEvent_EndGame_Team2Wins.gameObject.SetActive(true);
        Invoke("AnnounceEvent_EndGame_Team2WinOff", _displaySeconds);
    }
    void AnnounceEvent_EndGame_Team2WinOff()
    {
        textAnnounceEvent_EndGame_Team2Wins.gameObject.SetActive(false);
    }

    public void AnnounceEvent_EndGame_Team1Win(int _displaySeconds)
    {
        textAnnounceEvent_EndGame_Team1Wins.gameObject.SetActive(true);
        Invoke("AnnounceEvent_EndGame_Team1WinOff", _displaySeconds);
    }
    void AnnounceEvent_EndGame_Team1WinOff()
    {
        textAnnounceEvent_EndGame_Team1Wins.gameObject.SetActive(false);
    }

    /// <summary>
    /// The pick-level, round and team-join announcements below all use the fixed anouncmentShowTime
    /// of 5 seconds.
    /// </summary>
    public void AnnounceEvent_PickLevel()
    {
        textAnnounceEvent_pickLevel.gameObject.SetActive(true);
        Invoke("AnnounceEvent_PickLevelOff", anouncmentShowTime);
    }
    void AnnounceEvent_PickLevelOff()
    {
        textAnnounceEvent_pickLevel.gameObject.SetActive(false);
    }

    public void AnnounceEvent_RoundStartDM()
    {
        textAnnounceEvent_startDM.gameObject.SetActive(true);
        Invoke("AnnounceEvent_RoundStartDMOff", anouncmentShowTime);
    }
    void AnnounceEvent_RoundStartDMOff()
    {
        textAnnounceEvent_startDM.gameObject.SetActive(false);
    }
    /// <summary>
    /// Round end has its own text and timer, so it can appear alongside a round-start message that
    /// has not yet expired.
    /// </summary>
    public void AnnounceEvent_RoundEnd()
    {
        textAnnounceEvent_roundEnded.gameObject.SetActive(true);
        Invoke("AnnounceEvent_RoundEndOff", anouncmentShowTime);
    }
    void AnnounceEvent_RoundEndOff()
    {
        textAnnounceEvent_roundEnded.gameObject.SetActive(false);
    }

    public void AnnounceEvent_RoundStartTeamDM()
    {
        textAnnounceEvent_startTeamDM.gameObject.SetActive(true);
        Invoke("AnnounceEvent_RoundStartTeamDMOff", anouncmentShowTime);
    }
    void AnnounceEvent_RoundStartTeamDMOff()
    {
        textAnnounceEvent_startTeamDM.gameObject.SetActive(false);
    }

    public void AnnounceEvent_RoundStartCTF()
    {
        textAnnounceEvent_startCTF.gameObject.SetActive(true);
        Invoke("AnnounceEvent_RoundStartCTFOff", anouncmentShowTime);
    }
    void AnnounceEvent_RoundStartCTFOff()
    {
        textAnnounceEvent_startCTF.gameObject.SetActive(false);
    }

    public void AnnounceEvent_RoundStartGoldRush()
    {
        textAnnounceEvent_startGoldRush.gameObject.SetActive(true);
        Invoke("AnnounceEvent_RoundStartGoldRushOff", anouncmentShowTime);
    }
    void AnnounceEvent_RoundStartGoldRushOff()
    {
        textAnnounceEvent_startGoldRush.gameObject.SetActive(false);
    }


    /// <summary>
    /// Green and red join messages have separate timers, so showing one does not hide the other.
    /// </summary>
    public void AnnounceEvent_JoinTeamGreen()
    {
        textAnnounceEvent_joinTeamGreen.gameObject.SetActive(true);
        Invoke("AnnounceEvent_JoinTeamGreenOff", anouncmentShowTime);
    }
    void AnnounceEvent_JoinTeamGreenOff()
    {
        textAnnounceEvent_joinTeamGreen.gameObject.SetActive(false);
    }
    public void AnnounceEvent_JoinTeamRed()
    {
        textAnnounceEvent_joinTeamRed.gameObject.SetActive(true);
        Invoke("AnnounceEvent_JoinTeamRedOff", anouncmentShowTime);
    }
    void AnnounceEvent_JoinTeamRedOff()
    {
        textAnnounceEvent_joinTeamRed.gameObject.SetActive(false);
    }


    /// <summary>
    /// Hides all four panels but leaves their texts alone. A panel re-enabled without a SetHUD call
    /// shows the last values written to it.
    /// </summary>
    public void UpdateGameMode_TurnOffHUDS()
    {
        HudSets_GameMode_DM.SetActive(false);
        HudSets_GameMode_TeamDM.SetActive(false);
        HudSets_GameMode_CTF.SetActive(false);
        HudSets_GameMode_GoldRush.SetActive(false);
    }
    /// <summary>
    /// DM takes no team scores, so the team texts on the other panels keep whatever values they
    /// already held.
    /// </summary>
    public void UpdateGameMode_SetHUD_DM(int _scoreToWin, int time)
    {
        HudSets_GameMode_DM.SetActive(true);
        HudSets_GameMode_TeamDM.SetActive(false);
        HudSets_GameMode_CTF.SetActive(false);
        HudSets_GameMode_GoldRush.SetActive(false);
        // The helpers write to every panel's texts, not only the DM ones, so the hidden panels
        // also receive this target and time.
        UpdateGameMode_ScoreToWinText(_scoreToWin);
        UpdateGameMode_RoundTimeText(time);
    }
    /// <summary>
    /// Activates only the TeamDM panel, then fills target, time and both team scores. The CTF and
    /// GoldRush variants below differ only in which panel they enable.
    /// </summary>
    public void UpdateGameMode_SetHUD_TeamDM(int _scoreToWin, int team1, int team2, int time)
    {
        HudSets_GameMode_DM.SetActive(false);
        HudSets_GameMode_TeamDM.SetActive(true);
        HudSets_GameMode_CTF.SetActive(false);
        HudSets_GameMode_GoldRush.SetActive(false);
        UpdateGameMode_ScoreToWinText(_scoreToWin);
        UpdateGameMode_RoundTimeText(time);
        UpdateGameMode_Team1ScoreText(team1);
        UpdateGameMode_Team2ScoreText(team2);
    }
    public void UpdateGameMode_SetHUD_CTF(int _scoreToWin, int team1, int team2, int time)
    {
        HudSets_GameMode_DM.SetActive(false);
        HudSets_GameMode_TeamDM.SetActive(false);
        HudSets_GameMode_CTF.SetActive(true);
        HudSets_GameMode_GoldRush.SetActive(false);
        UpdateGameMode_ScoreToWinText(_scoreToWin);
        UpdateGameMode_RoundTimeText(time);
        UpdateGameMode_Team1ScoreText(team1);
        UpdateGameMode_Team2ScoreText(team2);
    }
    public void UpdateGameMode_SetHUD_GoldRush(int _scoreToWin, int team1, int team2, int time)
    {
        HudSets_GameMode_DM.SetActive(false);
        HudSets_GameMode_TeamDM.SetActive(false);
        HudSets_GameMode_CTF.SetActive(false);
        HudSets_GameMode_GoldRush.SetActive(true);
        UpdateGameMode_ScoreToWinText(_scoreToWin);
        UpdateGameMode_RoundTimeText(time);
        UpdateGameMode_Team1ScoreText(team1);
        UpdateGameMode_Team2ScoreText(team2);
    }

    /// <summary>
    /// Writes the same value to all four panels' target texts, so whichever panel is active shows
    /// it.
    /// </summary>
    public void UpdateGameMode_ScoreToWinText(int _int)
    {
        textGameMode_DM_ScoreNeededToWin.text = _int.ToString();
        textGameMode_TeamDM_ScoreNeededToWin.text = _int.ToString();
        textGameMode_CTF_ScoreNeededToWin.text = _int.ToString();
        textGameMode_GoldRush_ScoreNeededToWin.text = _int.ToString();
    }
    /// <summary>
    /// The DM panel has no team-score texts, so only the three team modes are updated here and in
    /// the team 2 method below.
    /// </summary>
    public void UpdateGameMode_Team1ScoreText(int _int)
    {
        textGameMode_CTF_team1Score.text = _int.ToString();
        textGameMode_GoldRush_team1Score.text = _int.ToString();
        textGameMode_TeamDM_team1Score.text = _int.ToString();
    }
    public void UpdateGameMode_Team2ScoreText(int _int)
    {
        textGameMode_CTF_team2Score.text = _int.ToString();
        textGameMode_GoldRush_team2Score.text = _int.ToString();
        textGameMode_TeamDM_team2Score.text = _int.ToString();
    }

    /// <summary>
    /// Shows the raw count of seconds with no minute formatting. For example, 125 displays as
    /// "125", not "2:05".
    /// </summary>
    public void UpdateGameMode_RoundTimeText(int _roundTimeSeconds)
    {
        textGameMode_CTF_RoundTime.text = _roundTimeSeconds.ToString();
        textGameMode_DM_RoundTime.text = _roundTimeSeconds.ToString();
        textGameMode_GoldRush_RoundTime.text = _roundTimeSeconds.ToString();
        textGameMode_TeamDM_RoundTime.text = _roundTimeSeconds.ToString();
    }

}
