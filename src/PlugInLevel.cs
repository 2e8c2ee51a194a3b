/*
 * Runs one loaded level. Awake numbers the pooled drop gold and the destructible items, hides the
 * spawn and drop volumes and registers the script with NetworkSceneMaster. Start picks the game
 * mode from the inspector flags, shows the matching flags or gold piles and HUD, and schedules the
 * server setup two seconds later. Update counts the round clock down on each peer. Only the server
 * starts the round end, drops para crates on a timer that reschedules itself, and refills jeeps
 * and biplanes every ten seconds. RayCastForPlayerSpawnPos finds spawn points inside the team
 * volumes, and EndGame leads back to the lobby after seven seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement; /// <---- for loading and unloading scenes!


using UnityEngine.Networking;    /// <----- REQUIRED!!! for using Networking stuff!


public class PlugInLevel : MonoBehaviour 
{
    /// <summary>
    /// Assigned as the last step of Awake; PlugInLevelBounds treats a non-null value as a level
    /// being loaded.
    /// </summary>
    public static PlugInLevel instance;


    public string levelName = string.Empty;

    /// <summary>
    /// The mode flags are read in a fixed priority: DM, team DM, CTF, gold rush, co-op, music,
    /// escape nuke. Only the first true one picks the mode in Start and ServerStartInvoking, and
    /// SetGameMode only ever sets them to true.
    /// </summary>
    public bool isDM;
    public bool isTeamDM;
    public bool isCTF;
    public bool isCoOp;
    public bool isGoldRush;
    public bool isEscapeNuke;
    public bool isMusicLevel;
    /// <summary>
    /// Crates drop only on the server, and only when paraCrateDropBounds is also assigned.
    /// </summary>
    public bool isSpawningParaCrates;
    /// <summary>
    /// Hidden in Awake. Only its position and localScale are read, as the box of drop points and as
    /// the anchor for the plane's start point.
    /// </summary>
    public Transform paraCrateDropBounds;

    public float minSecondsUntilParaSpawn = 10;
    public float maxSecondsUntilParaSpawn = 20;

    public float timeOfNukeDetination;
    public bool nukeExploded;
    public bool nukeIsDropped;

    public bool isRoundOver;
    public bool isRoundEnding;
    /// <summary>
    /// Overwritten in Awake with the Time.time at which roundTime runs out; the countdown itself
    /// uses roundTimeLeft.
    /// </summary>
    public float roundEndTime = 420;
    public float roundTime = 420f;
    /// <summary>
    /// Seconds left in the round: set to roundTime in Awake, lowered each frame in Update and
    /// clamped at 0.
    /// </summary>
    public float roundTimeLeft = 100;

    public int team1Score;
    public int team2Score;
    public int totalNumOfKills;
    /// <summary>
    /// Shown on the HUD. In gold rush the server instead sends the total gold on both piles as the
    /// required score.
    /// </summary>
    public int scoreNeededToEndRound = 5;

    //EndRoundInfo
    public bool endGameMostKillsSetClient;
    public bool endGameMostDamageSetClient;
    public bool endGameMostWinnerSetClient;
    public bool endGameWinningTeamSetClient;
    public bool endGameTeamMostKillsSetClient;
    public bool endGameTeamMostDamageSetClient;
    public bool endGameTieSetClient;


    /// <summary>
    /// Each item's arrayID is set to its index here. If the inspector leaves the array empty, it is
    /// filled with the De_Struct_Group1 objects that FindObjectsOfType returns.
    /// </summary>
    public De_Struct_Group1[] de_structs;

    /// <summary>
    /// Team spawn volumes: their renderers are switched off in Awake, and RayCastForPlayerSpawnPos
    /// reads only their world bounds.
    /// </summary>
    public MeshRenderer spawnBoundsTeam0MeshRend;
    public MeshRenderer spawnBoundsTeam1MeshRend;
    public MeshRenderer spawnBoundsTeam2MeshRend;

    public Camera portalRenderToTextureCamera;
    public RenderTexture portalCamRenderTexture;
    public GameObject gmToDeleteOnUndload;

    public Flag flagTeam1;
    public Flag flagTeam2;
    public FlagBase flagBaseTeam1;
    public FlagBase flagBaseTeam2;

    public GoldRushPile goldRushPile1;
    public GoldRushPile goldRushPile2;

    /// <summary>
    /// Pool of dropped gold; each entry's arrayID equals its index, and every entry starts
    /// inactive.
    /// </summary>
    public GoldRushGold[] goldRushDropGoldArray;

    /// <summary>
    /// The server spawns one vehicle per transform at start. The number of transforms also caps how
    /// many active jeeps or biplanes ServerRespawnVehicles refills to.
    /// </summary>
    public Transform[] jeepSpawnTrans;
    public Transform[] biplaneSpawnTrans;
    
	void Awake()
    {
        // The crate box is only sampled for its transform, so its object is switched off while the
        // transform stays readable.
        if (paraCrateDropBounds != null)
        {
            paraCrateDropBounds.gameObject.SetActive(false);
        }
        // With roundTime 420 and Time.time 35, roundEndTime becomes 455 and roundTimeLeft becomes
        // 420.
        roundEndTime = Time.time + roundTime;
        roundTimeLeft = roundEndTime - Time.time;

        spawnBoundsTeam0MeshRend.enabled = false;
        spawnBoundsTeam1MeshRend.enabled = false;
        spawnBoundsTeam2MeshRend.enabled = false;
        // NetworkSceneMaster keeps this level as PIL_Script; Start repeats the same assignment.
        if (NetworkSceneMaster.instance != null)
        {
            NetworkSceneMaster.instance.PIL_Script = this;
        }
        else
        {
            Debug.LogError("NetSceneMaster not found from PIL Awake()");
        }

        //setup dropgold arrayID and disable it
        int  d = 0;
        foreach(GoldRushGold dropGold in goldRushDropGoldArray)
        {
            dropGold.arrayID = d;
            dropGold.isDropGold = true;
            dropGold.gameObject.SetActive(false);
            d++;
        }

        //setup destructable item arrayID
        if ( de_structs.Length < 1)
        {
            // When filled by this search, the IDs follow the order in which FindObjectsOfType
            // returns the items.
            de_structs = FindObjectsOfType<De_Struct_Group1>();
        }
        if (de_structs.Length > 0)
        {
            d = 0;
            foreach (De_Struct_Group1 de_struct in de_structs)
            {
                de_struct.arrayID = d;
                d++;
            }
        }
        // Published only after both arrays are numbered.
        instance = this;
    }

    /// <summary>
    /// Invoked by Start two seconds after the level starts, wherever Start runs. SetGameMode runs
    /// again, repeating the HUD round announcement for modes 0 to 3; the spawning below runs only
    /// on the server.
    /// </summary>
    void ServerStartInvoking()
    {
        if (isDM)
        {
            SetGameMode(0);
        }
        else if (isTeamDM)
        {
            SetGameMode(1);
        }
        else if (isCTF)
        {
            SetGameMode(2);
        }
        else if (isGoldRush)
        {
            SetGameMode(3);
        }
        else if (isCoOp)
        {
            SetGameMode(4);
        }
        else if (isMusicLevel)
        {
            SetGameMode(5);
        }
        else if (isEscapeNuke)
        {
            SetGameMode(6);
        }
        if (NetworkSceneMaster.instance.isServer)
        {
            if (isCoOp)
            {
                BotsNetMast.instance.ServerUseCoOpBots();
            }
            // A crate level with no drop bounds drops no crates but still gets its vehicles below.
            if (isSpawningParaCrates && paraCrateDropBounds != null)
            {
                // Random.Range with int arguments excludes the maximum, so this yields 1 or 2.
                int randomItemType = 1;
                randomItemType = Random.Range(1, 3); // 1 hp, 2 sp 3 wep     

                // Round-robin over the pooled small item boxes: at the end of the array the
                // counter wraps to 0, then the current index is used and advanced. With 8 boxes
                // and the counter at 8, box 0 is used and the counter becomes 1.
                if (PreLoadedObjects.instance.itemBoxSmallIttorator >= PreLoadedObjects.instance.itemBoxSmallArray.Length)
                {
                    PreLoadedObjects.instance.itemBoxSmallIttorator = 0;
                }
                int numOfItemBoxGARTETIA = PreLoadedObjects.instance.itemBoxSmallIttorator;
                PreLoadedObjects.instance.itemBoxSmallIttorator++;


                // A random point in a box centred on the bounds' position with half-size
                // localScale/2, ignoring rotation. A scale of (200, 10, 200) gives x and z offsets
                // in -100..100 and a y offset in -5..5.
                Vector3 dropPos = paraCrateDropBounds.position + (new Vector3
                    (Random.Range(-paraCrateDropBounds.localScale.x / 2, paraCrateDropBounds.localScale.x / 2),
                    Random.Range(-paraCrateDropBounds.localScale.y / 2, paraCrateDropBounds.localScale.y / 2),
                    Random.Range(-paraCrateDropBounds.localScale.z / 2, paraCrateDropBounds.localScale.z / 2)
                    ));

                // The plane's start point: the direction from the world origin to a point within
                // 100 units of the bounds, flattened, pushed out to 300 units and set to the drop
                // height. Bounds at (0, 50, 0) with a unit vector (0.6, 0.8, 0) give (60, 130, 0),
                // then (1, 0, 0), then (300, dropPos.y, 0).
                Vector3 pos = paraCrateDropBounds.position + (Random.onUnitSphere * 100f); // random position direction dropPos
                pos.y = 0;
                pos = pos.normalized;
                pos *= 300f;
                pos.y = dropPos.y;

                NetworkPIL.instance.CallRpcParaCratePlane(pos, dropPos, 1, 30f, randomItemType,
                PreLoadedObjects.instance.ServerGetNextAvailableDropItemIdToSync(randomItemType), numOfItemBoxGARTETIA);
                // Starts the crate chain with a wait of 20 to 39 whole seconds; later gaps come
                // from SpawnParaCrateSpawn rescheduling itself.
                Invoke("SpawnParaCrateSpawn", Random.Range(20, 40));
            }
        }
        if (NetworkSceneMaster.instance.isServer)
        {
            // Type 1 is used for jeep spawn points and type 2 for biplane spawn points, as in
            // ServerRespawnVehicles.
            foreach(Transform t in jeepSpawnTrans)
            {
                Net_Reliable.instance.ServerSpawnVehicle(t.position, t.eulerAngles, 1);
            }
            foreach (Transform t in biplaneSpawnTrans)
            {
                Net_Reliable.instance.ServerSpawnVehicle(t.position, t.eulerAngles, 2);
            }
            // First top-up check 10 seconds after the initial spawn, then every 10 seconds.
            InvokeRepeating("ServerRespawnVehicles", 10, 10);
        }
    }

    void Start()
    {
        // Every mode-specific prop starts hidden; the CTF and gold rush blocks below switch back
        // on what the chosen mode needs.
        goldRushPile1.gameObject.SetActive(false);
        goldRushPile2.gameObject.SetActive(false);
        flagTeam1.flagTrans.gameObject.SetActive(false);
        flagTeam2.flagTrans.gameObject.SetActive(false);
        flagBaseTeam1.gameObject.SetActive(false);
        flagBaseTeam2.gameObject.SetActive(false);
        // Seeds the HUD with the starting numbers before SetGameMode announces the round; gold
        // rush shows the combined gold of both piles as its target.
        if (isDM)
        {
            CanvasHUD.instance.UpdateGameMode_SetHUD_DM(scoreNeededToEndRound, Mathf.RoundToInt(roundTimeLeft));
            SetGameMode(0);
        }
        else if (isTeamDM)
        {
            CanvasHUD.instance.UpdateGameMode_SetHUD_TeamDM(scoreNeededToEndRound, team1Score, team2Score, Mathf.RoundToInt(roundTimeLeft));
            SetGameMode(1);
        }
        else if (isCTF)
        {
            CanvasHUD.instance.UpdateGameMode_SetHUD_CTF(scoreNeededToEndRound, team1Score, team2Score, Mathf.RoundToInt(roundTimeLeft));
            SetGameMode(2);
        }
        else if (isGoldRush)
        {
            CanvasHUD.instance.UpdateGameMode_SetHUD_GoldRush((goldRushPile1.numOfGoldOnPile + goldRushPile2.numOfGoldOnPile), goldRushPile1.numOfGoldOnPile, goldRushPile2.numOfGoldOnPile, Mathf.RoundToInt(roundTimeLeft));
            SetGameMode(3);
        }
        else if (isCoOp)
        {
            SetGameMode(4);
        }
        else if (isMusicLevel)
        {
            SetGameMode(5);
        }
        else if (isEscapeNuke)
        {
            SetGameMode(6);
        }
        // Scheduled wherever Start runs; ServerStartInvoking itself limits spawning to the server.
        Invoke("ServerStartInvoking", 2);
        if (NetworkSceneMaster.instance != null)
        {
            NetworkSceneMaster.instance.PIL_Script = this;
        }
        else
        {
            Debug.LogError("NetSceneMaster not found from PIL Start()");
        }
        // A client that is neither host nor dedicated server asks for the current nuke-escape or
        // music state two seconds after loading.
        if (!NetworkSceneMaster.instance.isServer && !NetworkSceneMaster.instance.isDedicatedServer)
        {
            Invoke("CallSyncLevelFromNewClient", 2);
        }
        

        if (!isCTF)
        {
            flagTeam1.flagTrans.gameObject.SetActive(false);
            flagTeam2.flagTrans.gameObject.SetActive(false);
            flagBaseTeam1.gameObject.SetActive(false);
            flagBaseTeam2.gameObject.SetActive(false);
        }
        else
        {
            flagTeam1.flagTrans.gameObject.SetActive(true);
            flagTeam2.flagTrans.gameObject.SetActive(true);
            flagBaseTeam1.gameObject.SetActive(true);
            flagBaseTeam2.gameObject.SetActive(true);
        }

        if (!isGoldRush)
        {
            goldRushPile1.gameObject.SetActive(false);
            goldRushPile2.gameObject.SetActive(false);
        }
        else
        {
            goldRushPile1.gameObject.SetActive(true);
            goldRushPile2.gameObject.SetActive(true);
            // Only the server sends the gold target, the sum of both piles' gold, through
            // NetworkPIL.
            if (NetworkSceneMaster.instance.isServer)
            {
                NetworkPIL.instance.CallRpcUpdateScoreNeededToEndRound(goldRushPile1.numOfGoldOnPile + goldRushPile2.numOfGoldOnPile);
            }
        }

        // The flag on NetPlayerMaster stops this request from being sent again while it stays set.
        if (NetPlayerMaster.instance != null)
        {
            if (!NetPlayerMaster.instance.hasCalledMasterSync)
            {
                NetPlayerMaster.instance.CallCmdAskServerCallMasterSync();
                NetPlayerMaster.instance.hasCalledMasterSync = true;
            }
        }
        // The HUD is set a second time after the flags and piles are shown. Unlike the else-if
        // chain above, these checks are independent of each other.
        if (isDM)
        {
            CanvasHUD.instance.UpdateGameMode_SetHUD_DM(scoreNeededToEndRound, Mathf.RoundToInt(roundTimeLeft));
        }
        if (isTeamDM)
        {
            CanvasHUD.instance.UpdateGameMode_SetHUD_TeamDM(scoreNeededToEndRound, team1Score, team2Score, Mathf.RoundToInt(roundTimeLeft));
        }
        if (isCTF)
        {
            CanvasHUD.instance.UpdateGameMode_SetHUD_CTF(scoreNeededToEndRound, team1Score, team2Score, Mathf.RoundToInt(roundTimeLeft));
        }
        if (isGoldRush)
        {
            CanvasHUD.instance.UpdateGameMode_SetHUD_GoldRush((goldRushPile1.numOfGoldOnPile + goldRushPile2.numOfGoldOnPile), goldRushPile1.numOfGoldOnPile, goldRushPile2.numOfGoldOnPile, Mathf.RoundToInt(roundTimeLeft));
        }
    }
    /// <summary>
    /// Repeats itself by scheduling its next call with Invoke.
    /// </summary>
    void SpawnParaCrateSpawn()
    {
        // A missing drop box ends the chain, because no further Invoke is scheduled.
        if (paraCrateDropBounds == null)
        {
            return;
        }
        int randomItemType = 1;
        randomItemType = Random.Range(1, 3); // 1 hp, 2 sp 3 wep     

        if (PreLoadedObjects.instance.itemBoxSmallIttorator >= PreLoadedObjects.instance.itemBoxSmallArray.Length)
        {
            PreLoadedObjects.instance.itemBoxSmallIttorator = 0;
        }
        int numOfItemBoxGARTETIA = PreLoadedObjects.instance.itemBoxSmallIttorator;
        PreLoadedObjects.instance.itemBoxSmallIttorator++;


        // Same drop point and plane start point as in ServerStartInvoking.
        Vector3 dropPos = paraCrateDropBounds.position + (new Vector3
            (Random.Range(-paraCrateDropBounds.localScale.x / 2, paraCrateDropBounds.localScale.x / 2),
            Random.Range(-paraCrateDropBounds.localScale.y / 2, paraCrateDropBounds.localScale.y / 2),
            Random.Range(-paraCrateDropBounds.localScale.z / 2, paraCrateDropBounds.localScale.z / 2)
            ));

        Vector3 pos = paraCrateDropBounds.position + (Random.onUnitSphere * 100f); // random position direction dropPos
        pos.y = 0;
        pos = pos.normalized;
        pos *= 300f;
        pos.y = dropPos.y; 

        NetworkPIL.instance.CallRpcParaCratePlane(pos, dropPos, 1, 30f, randomItemType,
        PreLoadedObjects.instance.ServerGetNextAvailableDropItemIdToSync(randomItemType), numOfItemBoxGARTETIA);

        // Fewer players get longer gaps: under 3 players wait 30 to 59 seconds, 12 or more wait 15
        // to 29 seconds.
        if (NetworkSceneMaster.instance.numOfPlayers < 3)
        {
            Invoke("SpawnParaCrateSpawn", Random.Range(30, 60));
        }
        else if (NetworkSceneMaster.instance.numOfPlayers < 6)
        {
            // In between, with the maximum excluded: 3 to 5 players wait 20 to 49 seconds, 6 to 8
            // wait 20 to 39, and 9 to 11 wait 15 to 39.
            Invoke("SpawnParaCrateSpawn", Random.Range(20, 50));
        }
        else if (NetworkSceneMaster.instance.numOfPlayers < 9)
        {
            Invoke("SpawnParaCrateSpawn", Random.Range(20, 40));
        }
        else if (NetworkSceneMaster.instance.numOfPlayers < 12)
        {
            Invoke("SpawnParaCrateSpawn", Random.Range(15, 40));
        }
        else
        {
            Invoke("SpawnParaCrateSpawn", Random.Range(15, 30));
        }
        


    }

    void Update()
    {
        // Only the server starts the end sequence, and only once per level, since this file never
        // sets isRoundEnding back to false. The check runs before this frame's decrement, so it
        // fires on the frame after the timer reaches 0.
        if (NetworkSceneMaster.instance.isServer)
        {
            if (roundTimeLeft <= 0)
            {
                if (!isRoundEnding)
                {
                    EndRound.instance.EndRoundStart();
                    isRoundEnding = true;
                }
            }
        }

        // Each peer counts down from its own Awake value. The clamp holds the timer at 0 once it
        // runs out, so the end check above keeps seeing 0.
        roundTimeLeft = roundTimeLeft - Time.deltaTime;
        roundTimeLeft = Mathf.Clamp(roundTimeLeft, 0, 99999);
        CanvasHUD.instance.UpdateGameMode_RoundTimeText(Mathf.RoundToInt(roundTimeLeft));
    }

    /// <summary>
    /// Maps 0 to DM, 1 team DM, 2 CTF, 3 gold rush, 4 co-op, 5 music and 6 escape nuke. Only 0 to 3
    /// announce on the HUD, and any other value changes nothing. Flags are only ever set to true,
    /// so a flag that was already true stays true.
    /// </summary>
    public void SetGameMode(int _GameMode)
    {
        if (_GameMode == 0)
        {
            isDM = true;
            CanvasHUD.instance.AnnounceEvent_RoundStartDM();
        }
        else if (_GameMode == 1)
        {
            isTeamDM = true;
            CanvasHUD.instance.AnnounceEvent_RoundStartTeamDM();
        }
        else if (_GameMode == 2)
        {
            isCTF = true;
            CanvasHUD.instance.AnnounceEvent_RoundStartCTF();
        }
        else if (_GameMode == 3)
        {
            isGoldRush = true;
            CanvasHUD.instance.AnnounceEvent_RoundStartGoldRush();
        }
        else if (_GameMode == 4)
        {
            isCoOp = true;
        }
        else if (_GameMode == 5)
        {
            isMusicLevel = true;
        }
        else if (_GameMode == 6)
        {
            isEscapeNuke = true;
        }
    }

    /// <summary>
    /// Asks the server, through the local player's npToPIL, to sync this newly loaded client. Both
    /// requests go out if both flags are set, and nothing is sent before a local NetPlayerMaster
    /// exists.
    /// </summary>
    void CallSyncLevelFromNewClient()
    {
        if(NetPlayerMaster.instance == null)
        {
            return;
        }

        if (isEscapeNuke)
        {
            NetPlayerMaster.instance.npToPIL.CallCmdSyncNewlyLoadedPILForClients_nukeEscape();
        }
        if (isMusicLevel)
        {
            NetPlayerMaster.instance.npToPIL.CallCmdSyncNewlyLoadedPILForClients_music();
        }
    }

    /// <summary>
    /// Any team other than 1 or 2 uses the team 0 volume. After 100 failed tries it returns
    /// Vector3.zero, so callers must read zero as "no spot found".
    /// </summary>
    public Vector3 RayCastForPlayerSpawnPos(int _team)
    {
        MeshRenderer tempSpawnBounds = spawnBoundsTeam0MeshRend;
        if (_team == 0)
        {
            tempSpawnBounds = spawnBoundsTeam0MeshRend;
        }
        if (_team == 1)
        {
            tempSpawnBounds = spawnBoundsTeam1MeshRend;
        }
        if (_team == 2)
        {
            tempSpawnBounds = spawnBoundsTeam2MeshRend;
        }
        // Each try casts a ray from the volume's top at a random x and z, along the level's down
        // axis, for the volume's height. A hit counts only if a 1-unit cube centred 1 unit above
        // it overlaps nothing: a hit at (10, 2, 5) tests a cube spanning y 2.5 to 3.5 and returns
        // (10, 3, 5).
        for (int i = 0; i < 100; i++)
        {
            RaycastHit tempHit;
            var height = Mathf.Abs(tempSpawnBounds.bounds.max.y - tempSpawnBounds.bounds.min.y);
            var xmax = tempSpawnBounds.bounds.max.x;
            var xmin = tempSpawnBounds.bounds.min.x;
            var ymax = tempSpawnBounds.bounds.max.y;
            var zmax = tempSpawnBounds.bounds.max.z;
            var zmin = tempSpawnBounds.bounds.min.z;
            Vector3 rayStart = new Vector3(Random.Range(xmin, xmax), ymax, Random.Range(zmin, zmax));

            if (Physics.Raycast(rayStart, -transform.up, out tempHit, height))
            {
                if (!Physics.CheckBox(tempHit.point + new Vector3(0,1f,0), new Vector3(.5f,.5f,.5f), Quaternion.Euler(Vector3.zero)) )
                {
                    return tempHit.point + new Vector3(0, 1f, 0);
                }
            }
        }
        DebugConsole.Log("didn't find a spawn");
        return Vector3.zero;
    }

    void OpenLevelTeleporter()
    {
        LobbyPIL.instance.lobbyCenterTeleporterLid.SetActive(false);
    }

    /// <summary>
    /// Marks the round over on this peer and schedules ReturnToLobby seven seconds later, where
    /// only the server unloads the level.
    /// </summary>
    public void EndGame()
    {
        isRoundOver = true;
        Invoke("ReturnToLobby", 7f);
    }


    void ReturnToLobby()
    {
        //everyone recieves this message
        if (NetworkSceneMaster.instance.isServer)
        {
            LobbyPIL.instance.UnloadLevel();
        }
    }

    /// <summary>
    /// Tops up vehicles to one per spawn point. It counts the active pooled jeeps and biplanes,
    /// then fills each spawn point that has no active vehicle of its type within 20 units, and
    /// stops once the count equals the number of spawn points.
    /// </summary>
    void ServerRespawnVehicles()
    {
        int numOfJeeps = 0;
        int numOfBiplanes = 0;
        // Each array holds 20 positions. Unfilled slots stay Vector3.zero and are skipped below,
        // so an active vehicle exactly at the world origin counts toward the total but blocks no
        // spawn point.
        Vector3[] jeepPositions = new Vector3[20];
        Vector3[] biplanePositions = new Vector3[20];

        int itt = 0;
        foreach (GartetiaVehicleJeep jeep in PreLoadedObjects.instance.vehicleJeepArray)
        {
            if (jeep.gameObject.activeSelf)
            {
                numOfJeeps++;
                jeepPositions[itt] = jeep.transform.position;
                itt++;
            }
        }
        itt = 0;
        foreach (GartetiaVehicleBiPlane biplane in PreLoadedObjects.instance.vehicleBiplaneArray)
        {
            if (biplane.gameObject.activeSelf)
            {
                numOfBiplanes++;
                biplanePositions[itt] = biplane.transform.position;
                itt++;
            }
        }
        // Example: 3 jeep spawn points A, B and C, and 2 active jeeps, one within 20 units of A. A
        // is skipped, B gets a jeep and the count reaches 3, so C stays empty. Vehicles spawned
        // here are not added to jeepPositions; only the raised count limits further spawns.
        if (numOfJeeps < jeepSpawnTrans.Length)
        {
            foreach (Transform tr in jeepSpawnTrans)
            {
                //search for nearby vehicle in area
                if (numOfJeeps < jeepSpawnTrans.Length)
                {
                    bool noVehicleInSpawnArea = true;
                    foreach (Vector3 vec in jeepPositions)
                    {
                        if (vec != Vector3.zero)
                        {
                            if (Vector3.Distance(vec, tr.position) <= 20)
                            {
                                noVehicleInSpawnArea = false;
                            }
                        }
                    }
                    if (noVehicleInSpawnArea)
                    {
                        numOfJeeps++;
                        Net_Reliable.instance.ServerSpawnVehicle(tr.position, tr.eulerAngles, 1);
                        DebugConsole.Log("spawn jeep");
                    }
                }

            }
        }
        if (numOfBiplanes < biplaneSpawnTrans.Length)
        {
            foreach (Transform tr in biplaneSpawnTrans)
            {
                //search for nearby vehicle in area
                if (numOfBiplanes < biplaneSpawnTrans.Length)
                {
                    bool noVehicleInSpawnArea = true;
                    foreach (Vector3 vec in biplanePositions)
                    {
                        if (vec != Vector3.zero)
                        {
                            if (Vector3.Distance(vec, tr.position) <= 20)
                            {
                                noVehicleInSpawnArea = false;
                            }
                        }
                    }
                    if (noVehicleInSpawnArea)
                    {
                        numOfBiplanes++;
                        Net_Reliable.instance.ServerSpawnVehicle(tr.position, tr.eulerAngles, 2);
                        DebugConsole.Log("spawn biplane");
                    }
                }
            }
        }
    }
}
