/*
 * Holds a player's per-round stats and podium flags, and grows their end-round platform toward a
 * depth set by those flags. It keeps the overhead score canvas facing the main camera. It clears
 * everything for a new round and refreshes the HUD kill count for the local player.
 */
using UnityEngine;
using UnityEngine.UI;  // Needed for the UI

public class GartetiaPlayerScore : MonoBehaviour 
{

	public playerPlugInScript PIPScript;

	public int flagCaptures;
	public int kills;
	public int teamKills;
	public int deaths;
	public int totalDamageDone;	// damage to enemies
	public int totalTeamDamageDone;
	public int secondsSurviedNuke;
	public float longestTimeAlive;
	public int longestKillShot;
	public int currentKillStreek;
	public int longestKillStreek;
	public int shotsFired;
	public int shotsHit;
	public float accuracy;	// how many shots connect out of how many fired
	public int musicCoins;	// collect enough coins = unlocks Music
	public int goldStolen;	// stolen from flag

	public bool isCaryingFlag;	// pop them over their head when carrying, will drop gold
	public GameObject flagTeam1GM;
	public GameObject flagTeam2GM;
	
	// Podium Stuff
	public bool mostKills;
	public bool mostDamage;
	public bool winner;

	public Transform playersEndRoundPlatform;

	public bool survivededNuke = true;

	// scores over head
	public GameObject OverHeadScoreCanvas;
	public Text overHeadScoreText;
	

	void Awake()
	{
		OverHeadScoreCanvas.SetActive(false);
	}
	

	void Update () 
	{
		if (playersEndRoundPlatform != null)
		{
			// Platform depth starts at 1 and gains 3 per podium flag, so a player with most kills
			// who also wins grows to 7 on the z axis.
			float zpos = 1f;

			if (mostKills)
				zpos += 3f;

			if (mostDamage)
				zpos += 3f;

			if (winner)
				zpos += 3f;

			// The scale moves 5 units per second, so growing from 1 to 7 takes about 1.2 seconds.
			playersEndRoundPlatform.localScale = Vector3.MoveTowards(playersEndRoundPlatform.localScale, new Vector3(1, 1, zpos), 5f * Time.deltaTime);
		}
		
		// The canvas is hidden in Awake, so this turn only runs after other code shows it.
		if (OverHeadScoreCanvas.activeSelf)
			OverHeadScoreCanvas.transform.LookAt(PreLoadedObjects.instance.sceneMainCam.transform.position);
	}

	public void ResetScore()
	{
		// Clearing the platform stops Update from resizing it until a new one is assigned.
		playersEndRoundPlatform = null;
		mostKills = false;
		mostDamage = false;
		winner = false;

		flagCaptures = 0;
		kills = 0;
		teamKills = 0;
		deaths = 0;
		totalDamageDone = 0;
		totalTeamDamageDone = 0;
		// This starts true, unlike the zeroed counters, so a player counts as having survived
		// unless later code clears it.
		survivededNuke = true;
		secondsSurviedNuke = 0;
		longestTimeAlive = 0f;
		longestKillShot = 0;
		currentKillStreek = 0;
		longestKillStreek = 0;
		shotsFired = 0;
		shotsHit = 0;
		accuracy = 0f;
		musicCoins = 0;
		goldStolen = 0;
		isCaryingFlag = false;

		if (PIPScript.isLocalPlayer)
		{
			CanvasHUD.instance.killsText.text = kills.ToString();
		}
	}
}
