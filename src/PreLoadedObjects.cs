/*
 * Builds fixed-size pools of scene objects up front so gameplay reuses them instead of
 * instantiating while it runs. The pools cover player bodies, projectiles, hit effects, lights,
 * audio sources, drop items, item boxes, parachutes and vehicles. Outside the menu, Awake claims
 * the static instance and calls PopulateArrays_ConsistantSize once; that method instantiates every
 * pool, writes each object's slot into its arrayID where the type has one, and sets isLoaded last.
 * Most Use methods pass the work to the next slot of a pool through a private counter that wraps
 * to 0 at the pool's length, so once a pool is exhausted the oldest slot is handed out again. Drop
 * items, item boxes and vehicles are instead addressed by an index passed in, and the server-only
 * ServerGetNext methods hand those indices out from their own wrapping counters.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreLoadedObjects : MonoBehaviour
{

    /// <summary>
    /// Shared access point, set in Awake. A non-menu copy that wakes while this is already set
    /// destroys itself before building anything. A menu copy that wakes while it is set just
    /// returns and stays inert.
    /// </summary>
    public static PreLoadedObjects instance;
    /// <summary>
    /// When true, Awake only claims instance. It builds no pools, leaves netPlayerScriptsArray
    /// unnumbered and never sets isLoaded, so everything that reads a pool array depends on this
    /// being false.
    /// </summary>
    public bool isMenuGARTETIA;
    public Camera sceneMainCam;

    public ParticleSystem depthPariclesDesert;
    public ParticleSystem depthPariclesEvergreen;
    public ParticleSystem depthPariclesMusic;

    public ParticleSystem particleS_BreakBrickDesert;

    /// <summary>
    /// Awake numbers these in array order, writing 0, 1, 2 and so on into each arrayID. This
    /// happens before the duplicate check, so even a copy that then destroys itself renumbers its
    /// own list.
    /// </summary>
    public NetPlayerMaster[] netPlayerScriptsArray;

    public GameObject playerPrefab;
    /// <summary>
    /// When false, Awake and every pool-building loop pass their objects to DontDestroyOnLoad, so
    /// the pools survive scene loads. When true, the pooled objects go away with the scene that
    /// created them.
    /// </summary>
    public bool destroyOnLoad = true;
    /// <summary>
    /// Next player slot handed out by ServerGetNextAvailablePIPIttorToSync. It cycles through 0 to
    /// 38 and never reaches the bot range, which starts at 40.
    /// </summary>
    public int playerSelectorItterator = 0;
    /// <summary>
    /// Size of the player pool, so 100 bodies are built. It is also the exclusive upper bound for
    /// ServerGetNextAvailableBotIttorToSync, which keeps bot slots in 40 to 99.
    /// </summary>
    private int numOfPlayers = 100;
    public GameObject[] playersGARTETIA;
    public playerPlugInScript[] playerGARTETIA_PIPScripts;

    public GartetiaLight[] gartetiaLightsScripts;
    public Light lightGartetiaPrefab;
    /// <summary>
    /// Ten lights shared by UseLight and every muzzle flash. When more than ten are asked for in
    /// quick succession, the oldest slot is handed LightOn again.
    /// </summary>
    private int numOfLights = 10;

    public GameObject muzzleFlashsMediumGARTETIAPrefab;

    public GartetiaMuzzleFlash[] muzzleFlashsMediumScripts;
    private int numOfMuzzleFlashsMediumGARTETIA = 10;

    public GameObject[] bulletShellsMediumGARTETIA;

    public GameObject impactFragsDesertPrefab;
    public GartetiaImpactFrag[] impactFragDesertScripts;
    private int numOfImpactFragDesert = 50;

    public GameObject GartetiaBulletPrefab;
    /// <summary>
    /// Bullets and rockets each come in three separate pools: local player, client dummy and server
    /// bot. UseBullet and UseRocket choose between them with an id of 0, 1 or 2.
    /// </summary>
    public GartetiaWeaponBullet[] gartetiaBulletScriptsLocalPlayer;
    public GameObject lazerBlastPrefab;
    private int numOfLazerBlastsLocalPlayer = 30;
    public GameObject[] lazerBlastsLocalPlayer;
    private int numOfLazerBlastsDummys = 200;
    public GameObject[] lazerBlastsDummys;
    private int numOfLazerBlastsServerBots = 100;
    public GameObject[] lazerBlastsServerBots;
    private int numOfBulletScriptsLocalPlayer = 30;
    public GartetiaWeaponBullet[] gartetiaBulletScriptsClientDummy;
    private int numOfBulletScriptsClientDummy = 100;
    public GartetiaWeaponBullet[] gartetiaBulletScriptsServerBotBullet;
    private int numOfBulletServerBotScripts = 100;

    public GameObject GartetiaRocketPrefab;
    public GartetiaWeaponRocket[] gartetiaRocketScriptsLocalPlayer;
    public GartetiaWeaponRocket[] gartetiaRocketScriptsClientDummy;
    public GartetiaWeaponRocket[] gartetiaRocketScriptsServerBot;
    private int numOfRocketsLocal = 30;
    private int numOfRocketsDummy = 30;
    private int numOfRocketsServer = 30;

    public GameObject rocketExplosionFXPrefab;
    public GartetiaFX_ExplosionRocket[] rocketExplosionScripts;
    private int numOfRocketExplosionFX = 10;

    public GameObject bulletHolesPrefab;
    public MeshRenderer[] bulletHoleMRArray;
    private int numOfBulletHoles = 50;

    public GameObject bulletHitDesertPrefab;
    public GartetiaBulletImpactDesert[] gartetiaBulletHitDesertArray;
    private int numOfBulletHitDesert = 30;

    public GameObject bulletHitMetalPrefab;
    public GartetiaBulletHitMetal[] gartetiaBulletHitMetalArray;
    private int numOfBulletHitMetal = 30;

    public GameObject gartetiaBulletSHellPrefab;
    public GartetiaBulletShell[] gartetiaBulletShellArray;
    private int numOfBulletShells = 50;

    public GameObject bulletHitBloodPrefab;
    public gartetiaBulletHitBlood[] bulletHitBloodArray;
    private int numOfBulletHitBlood = 100;

    public GameObject bloodFXSpherePrefab;
    public GartetiaBloodSphere[] bloodSphereArray;
    /// <summary>
    /// The largest pool at 500 spheres. ResetBloodSphereArray destroys them and builds this many
    /// again.
    /// </summary>
    private int numOfBloodSpheres = 500;

    public GameObject gartetiaItemDropM4Prefab;
    public GameObject gartetiaItemDropAKPrefab;
    public GameObject gartetiaItemDropSniperPrefab;
    public GameObject gartetiaItemDropBazookaPrefab;
    public GameObject gartetiaItemDropCoinPrefab;
    public GameObject gartetiaItemDropGrenadePrefab;
    public GameObject gartetiaItemDropHatsPrefab;
    public GartetiaDropItem[] itemDropM4Array;
    private int numOfDropItemM4 = 30;
    public GartetiaDropItem[] itemDropAKArray;
    private int numOfDropItemAK = 30;
    public GartetiaDropItem[] itemDropSniperArray;
    private int numOfDropItemSniper = 30;
    public GartetiaDropItem[] itemDropBazookaArray;
    private int numOfDropItemBazooka = 30;
    public GartetiaDropItem[] itemDropGrenadeArray;
    private int numOfDropItemGrenade = 30;
    public GartetiaDropItem[] itemDropCoinArray;
    private int numOfDropItemCoin = 100;
    /// <summary>
    /// Hidden from the inspector, but filled and used exactly like the other drop item arrays.
    /// </summary>
    [HideInInspector]
    public GartetiaDropItem[] itemDropHat;
    private int numOfDropItemHats = 100;

    public GameObject playerMeshClassicUS;
    public GameObject playerMeshClassicRebel;
    public GameObject playerMeshCellShadedUS;
    public GameObject playerMeshCellShadedRebel;

    public GameObject audioSourcePrefab;
    public AudioSource[] audioSources;
    public GartetiaAudioSource[] gartetiaAudioSourceScripts;
    private int numOfAudioSources = 100;

    public GameObject itemBoxSmallPrefab;
    public GameObject itemBoxLargePrefab;
    public ItemBox[] itemBoxSmallArray;
    public ItemBox[] itemBoxLargeArray;
    private int numOfItemBoxesSmall = 50;
    private int numOfItemBoxesLarge = 50;

    public GameObject itemDropPlanePrefab;
    /// <summary>
    /// A single plane rather than a pool; every UseItemDropPlane call goes to this one object.
    /// </summary>
    public ItemDropPlane itemDropPlaneScript;

    public GameObject paraCrateChuteSmallPrefab;
    public GartetiaParaCrate[] paraCrateChuteSmallArray;
    private int numOfParaCrateChuteSmall = 50;

    public GameObject vehicleJeepPrefab;
    public GartetiaVehicleJeep[] vehicleJeepArray;
    private int numOfVehicleJeeps = 20;

    public GameObject vehicleBiplanePrefab;
    public GartetiaVehicleBiPlane[] vehicleBiplaneArray;
    private int numOfVehicleBiplanes = 20;


    //itterators
    private int lazerBlastsServerBotIttorator;
    /// <summary>
    /// Each counter holds the slot the next call will take. It is compared with the pool length and
    /// reset to 0 before use, so between calls it can equal the length without indexing past the
    /// end.
    /// </summary>
    private int lazerBlastsLocalPlayerIttorator;
    private int lazerBlastsDummyIttorator;
    private int lightIttorator;
    private int audioSourcesIttorator;
    private int bulletScriptsLocalPlayerIttorator;
    private int bulletScriptsClientDummyIttorator;
    private int muzzleFlashsMediumGARTETIAIttorator;
    private int impactFragDesertIttorator;
    private int bulletHolesIttorator;
    private int bulletScriptsServerBotIttorator;
    private int rocketLocalIttorator;
    private int rocketDummyIttorator;
    private int rocketServerIttorator;
    private int rocketExplosionFXItorrator;
    private int bulletHitDesertIttorator;
    private int bulletHitMetalIttorator;
    private int bulletHitBloodIttorator;
    private int bloodSphereIttorator;
    private int bulletShellIttorator;
    /// <summary>
    /// These item box counters are public and nothing in this class advances them. UseItemBoxSmall
    /// and UseItemBoxLarge take their slot as an argument instead.
    /// </summary>
    public int itemBoxSmallIttorator=0;
    public int itemBoxLargeIttorator=0;
    private int paraCrateChuteSmallIttorator=0;
    public int vehicleJeepIttorator;
    public int vehicleBiplaneIttorator;
	public int dropItemM4Ittor;
	public int dropItemAKIttor;
	public int dropItemSniperIttor;
	public int dropItemBazookaIttor;
	public int dropItemCoinIttor;
	public int dropItemGrenadeIttor;
	public int dropItemHatIttor;
	/// <summary>
	/// Starts at 40 because slots below that are kept for players;
	/// ServerGetNextAvailableBotIttorToSync pulls it back to 40 whenever it drops below.
	/// </summary>
	public int botsIttorator = 40;
    //end itterators

    //skyboxes
    public Material skyboxLobby;
    public Material skyboxEvergreeen;
    public Material skyboxMusicLevel;

    //fog
    public Color fogColorEvergreen;
	public Material skyboxHugeDesertTown;
	public Color fogColorHugeDesertTown;

    //color
    public Color color_bulletImbactLight;

    //sounds
    public AudioClip[] audioClips_bulletImpDefault;
    public AudioClip audioClip_WeapAKFire;
    public AudioClip audioClip_WeapAKDryFire;
    public AudioClip audioClip_WeapAKReloadStart;
    public AudioClip audioClip_WeapAKReloadFinish;
    public AudioClip audioClip_WeapM4Fire;
    public AudioClip audioClip_WeapM4DryFire;
    public AudioClip audioClip_WeapM4ReloadStart;
    public AudioClip audioClip_WeapM4ReloadFinish;
    public AudioClip audioClip_WeapSniperFire;
    public AudioClip audioClip_WeapSniperDryFire;
    public AudioClip audioClip_WeapSniperReloadStart;
    public AudioClip audioClip_WeapSniperReloadFinish;
    public AudioClip audioClip_WeapBazookaFire;
    public AudioClip audioClip_WeapSBazookaDryFire;
    public AudioClip audioClip_WeapBazookaReloadStart;
    public AudioClip audioClip_WeapBazookaReloadFinish;
    public AudioClip audioClip_WeapBazookaRocketThrust;
    public AudioClip audioClip_WeapBiplaneFire;
    public AudioClip audioClip_BulletShell;
    public AudioClip audioClip_WeapBazookaRocketExplode;
    public AudioClip audioClip_WeapGrenadeExplode;
    public AudioClip audioClip_PickupCoin;
    public AudioClip audioClip_PickupWeapon;
    public AudioClip audioClip_deselectItem;
    public AudioClip audioClip_selectItem;
    public AudioClip[] audioClips_PlayerTakeDamage;
    public AudioClip audioClips_BoxOpen;
    public AudioClip audioClips_ParachuteInTheWind;
    public AudioClip audioClips_ParachuteOpen;
    public AudioClip audioClips_playerImpact;
    public AudioClip audioClips_playerJump;
    public AudioClip audioClips_playerWalk;
    public AudioClip audioClips_playerRun;
    public AudioClip audioClips_playerPunchWoosh;
    public AudioClip audioClips_playerPunchHit;
    public AudioClip audioClips_CapFlagPos;
    public AudioClip audioClips_CapFlagNeg;
    public AudioClip audioClips_TakeFlagPos;
    public AudioClip audioClips_TakeFlagNeg;
    public AudioClip[] audioClip_BreakBuildingBrick;
    public AudioClip[] audioClip_BreakMetal;
    public AudioClip[] audioClip_BreakGlass;
    public AudioClip[] audioClip_BreakWood;
    //end sounds

    public LayerMask maskServerBotBullet;
	public LayerMask groundedMask;
	public LayerMask handsCatchMask;
	public LayerMask meleeMask;
	public LayerMask maskWeaponBullet;
	public LayerMask maskWeaponRocket;
	public LayerMask maskRocketExplosion;
	public LayerMask maskLineCheckForPlayer;
	public LayerMask maskBloodSplat;
	public LayerMask maskBoxCheckForDropItems;
	public LayerMask maskShouldTransTranslate;
	public LayerMask maskPlayerCastForWall;
	public LayerMask maskCatchFastFallingRbWithConvexCol;
	public LayerMask maskWeaponLaser;
	public LayerMask maskCamRayCastForWalls3rdPersion;

	/// <summary>
	/// Set true only as the very last step of PopulateArrays_ConsistantSize. It stays false while
	/// pools are being built and for a menu copy.
	/// </summary>
	public bool isLoaded;

    void Awake()
    {
        // Only a non-menu copy numbers the net players and builds pools. The menu branch below
        // does nothing but claim instance.
        if (!isMenuGARTETIA)
        {
            // Running index written into each net player's arrayID, so every entry's arrayID
            // matches its position in the array.
            int arrayId = 0;
            foreach (NetPlayerMaster _obj in netPlayerScriptsArray)
            {
                _obj.arrayID = arrayId;
                arrayId++;
            }

            // The duplicate check runs before the instance is claimed. A second copy in the scene
            // destroys itself and never builds pools, so no objects are created twice; the first
            // copy to wake, with no instance yet, stays.
            PreLoadedObjects[] spawnArray = FindObjectsOfType<PreLoadedObjects>();

            if (spawnArray.Length > 1 && instance != null)
            {
                if (NetworkSceneMaster.instance != null && NetworkSceneMaster.instance.isDedicatedServer)
                {
                    // On a dedicated server the self-destruction is written to the RPC debug log
                    // before Destroy runs.
                    LogToTextFile.instance.WriteToServerRPCDebugLogIfDed("Destroy Called In - preloadedobjects Awake");
                }
                Destroy(gameObject);
                // Returning here stops a duplicate from claiming instance or building a second set
                // of pools.
                return;
            }

            if (instance == null)
            {
                instance = this;
            }
            else
            {
                return;
            }

            // Marking this object before the pools are built keeps the holder and its pooled
            // objects alive together across loads.
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(gameObject);
            }


            instance = this;

            //create the arrays at the start
            PopulateArrays_ConsistantSize();
        }
        else
        {
            // A menu copy claims instance only if none is set. It never destroys itself, so a
            // later menu duplicate stays in the scene but holds no role.
            if (instance == null)
            {
                instance = this;
            }
            else
            {
                return;
            }
        }

    }

    /// <summary>
    /// Replaces the small item box pool. It destroys any boxes already listed, then instantiates
    /// numOfItemBoxesSmall (50) boxes at the origin, each inactive, told its slot through arrayID
    /// and flagged isSmallBox. Because the old entries are destroyed first, a second call yields a
    /// fresh pool of the same size rather than a larger one.
    /// </summary>
    void PopulateArray_ItemBoxSmall()
    {
        // On a dedicated server the rebuild is logged before anything is destroyed.
        if (NetworkSceneMaster.instance != null && NetworkSceneMaster.instance.isDedicatedServer)
        {
            LogToTextFile.instance.WriteToServerRPCDebugLogIfDed("Destroy Called In - preloadedobjects PopulateArray_ItemBoxSmall");
        }

        if (itemBoxSmallArray.Length > 0)
        {
            foreach (ItemBox _obj in itemBoxSmallArray)
            {
                // Null and already destroyed slots both fail this Unity null check, so an array
                // that is partly empty or left over from an earlier load is handled.
                if (_obj != null)
                {
                    Destroy(_obj.gameObject);
                }
            }
        }

        itemBoxSmallArray = new ItemBox[numOfItemBoxesSmall];
        int _ittor = 0;
        // Iterating the freshly allocated array only sets the number of passes. _obj is always
        // null here, and _ittor supplies the slot being filled.
        foreach (ItemBox _obj in itemBoxSmallArray)
        {
            GameObject tempGm = Instantiate(itemBoxSmallPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            itemBoxSmallArray[_ittor] = tempGm.GetComponent<ItemBox>();
            // Kept inactive until ItemBox.Use is called on this slot.
            itemBoxSmallArray[_ittor].gameObject.SetActive(false);
            itemBoxSmallArray[_ittor].arrayID = _ittor;
            itemBoxSmallArray[_ittor].isSmallBox = true;

            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }
            _ittor++;
        }
    }
    /// <summary>
    /// Same as the small box pool, but for numOfItemBoxesLarge (50) large boxes flagged isLargeBox
    /// instead of isSmallBox.
    /// </summary>
    void PopulateArray_ItemBoxLarge()
    {
        if (NetworkSceneMaster.instance != null && NetworkSceneMaster.instance.isDedicatedServer)
        {
            LogToTextFile.instance.WriteToServerRPCDebugLogIfDed("Destroy Called In - preloadedobjects PopulateArray_ItemBoxLarge");
        }

        if (itemBoxLargeArray.Length > 0)
        {
            foreach (ItemBox _obj in itemBoxLargeArray)
            {
                if (_obj != null)
                {
                    Destroy(_obj.gameObject);
                }
            }
        }

        itemBoxLargeArray = new ItemBox[numOfItemBoxesLarge];
        int _ittor = 0;
        foreach (ItemBox _obj in itemBoxLargeArray)
        {
            GameObject tempGm = Instantiate(itemBoxLargePrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            itemBoxLargeArray[_ittor] = tempGm.GetComponent<ItemBox>();
            itemBoxLargeArray[_ittor].gameObject.SetActive(false);
            itemBoxLargeArray[_ittor].arrayID = _ittor;
            itemBoxLargeArray[_ittor].isLargeBox = true;

            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }
            _ittor++;
        }
    }
    /// <summary>
    /// Rebuilds 50 inactive parachutes, each knowing its slot through arrayID. The same pool serves
    /// both crate chutes and player chutes.
    /// </summary>
    void PopulateArray_CrateChuteSmall()
    {
        if (NetworkSceneMaster.instance != null && NetworkSceneMaster.instance.isDedicatedServer)
        {
            LogToTextFile.instance.WriteToServerRPCDebugLogIfDed("Destroy Called In - preloadedobjects PopulateArray_CrateChuteSmall");
        }

        if (paraCrateChuteSmallArray.Length > 0)
        {
            foreach (GartetiaParaCrate _obj in paraCrateChuteSmallArray)
            {
                if (_obj != null)
                {
                    Destroy(_obj.gameObject);
                }
            }
        }

        paraCrateChuteSmallArray = new GartetiaParaCrate[numOfParaCrateChuteSmall];
        int _ittor = 0;
        foreach (GartetiaParaCrate _obj in paraCrateChuteSmallArray)
        {
            GameObject tempGm = Instantiate(paraCrateChuteSmallPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            paraCrateChuteSmallArray[_ittor] = tempGm.GetComponent<GartetiaParaCrate>();
            paraCrateChuteSmallArray[_ittor].gameObject.SetActive(false);
            paraCrateChuteSmallArray[_ittor].arrayID = _ittor;

            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }
            _ittor++;
        }
    }

    /// <summary>
    /// Rebuilds the ten pooled lights from lightGartetiaPrefab. Unlike the box pools, the lights
    /// are not deactivated here. Each slot holds the GartetiaLight component found on the new
    /// light's object. UseLight calls this again if it finds a destroyed slot.
    /// </summary>
    void PopulateArray_Lights()
    {
        if (NetworkSceneMaster.instance != null && NetworkSceneMaster.instance.isDedicatedServer)
        {
            LogToTextFile.instance.WriteToServerRPCDebugLogIfDed("Destroy Called In - preloadedobjects PopulateArray_Lights");
        }

        if (gartetiaLightsScripts.Length > 0)
        {
            foreach (GartetiaLight _obj in gartetiaLightsScripts)
            {
                if (_obj != null)
                {
                    Destroy(_obj.gameObject);
                }
            }
        }

        gartetiaLightsScripts = new GartetiaLight[numOfLights];
        int _ittor = 0;
        foreach (GartetiaLight _obj in gartetiaLightsScripts)
        {
            Light tempLight = Instantiate(lightGartetiaPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            if (!destroyOnLoad)
            {
                // DontDestroyOnLoad given a component keeps that component's whole GameObject.
                DontDestroyOnLoad(tempLight);
            }

            gartetiaLightsScripts[_ittor] = tempLight.GetComponent<GartetiaLight>();
            _ittor++;
        }
    }

    /// <summary>
    /// Builds every pool in a fixed order: players, boxes, chutes and lights, then hit effects,
    /// drop items, flashes, explosions, the drop plane, audio, projectiles and vehicles. Only after
    /// all of them does it set isLoaded. Pool sizes come from the private numOf fields, so changing
    /// a pool's size means changing its field.
    /// </summary>
    void PopulateArrays_ConsistantSize()
    {
        playerGARTETIA_PIPScripts = new playerPlugInScript[numOfPlayers];
        playersGARTETIA = new GameObject[numOfPlayers];

        int _ittor = 0;
        int _helperInt_x = 0;
        int _helperInt_z = 0; 
        // Player bodies are spread on a 10 by 10 grid one unit apart, starting at the origin.
        // After each spawn x steps by 1 and wraps to 0 at 10 while z steps up, so slot 23 sits at
        // x 3, z 2 and slot 99 at x 9, z 9.
        foreach (GameObject _obj in playersGARTETIA)
        {
            GameObject tempGm = Instantiate(playerPrefab, new Vector3(_helperInt_x,0,_helperInt_z), Quaternion.Euler(Vector3.zero));
            playerGARTETIA_PIPScripts[_ittor] = tempGm.GetComponent<playerPlugInScript>();
            // Every pooled body starts as a bot, carries its slot as playerArrayID and gets a name
            // ending in that slot. All of them are deactivated before the loop moves on.
            playerGARTETIA_PIPScripts[_ittor].isBot = true;
            playerGARTETIA_PIPScripts[_ittor].playerArrayID = _ittor;
            tempGm.name = "playerGARTETIA" + _ittor;
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }

            playersGARTETIA[_ittor] = tempGm;
            playersGARTETIA[_ittor].SetActive(false);
            _ittor++;

            _helperInt_x += 1;
            if (_helperInt_x == 10)
            {
                _helperInt_x = 0;
                _helperInt_z += 1;
            }
        }

        PopulateArray_ItemBoxSmall();
        PopulateArray_ItemBoxLarge();
        PopulateArray_CrateChuteSmall();
        PopulateArray_Lights();

        //Impact Frags Mesh
        impactFragDesertScripts = new GartetiaImpactFrag[numOfImpactFragDesert];
        _ittor = 0;
        foreach (GartetiaImpactFrag _obj in impactFragDesertScripts)
        {
            // Each slot gets one frag mesh picked at random from the prefab's fragsPrefabs list.
            // Random.Range with int arguments excludes the upper bound, so any index from 0 to
            // Length-1 can come out. The mix of meshes is fixed once the pool is built, and these
            // frags are not deactivated here.
            GameObject tempGm = Instantiate(impactFragsDesertPrefab.GetComponent<GartetiaImpactFrags>().fragsPrefabs[Random.Range(0, impactFragsDesertPrefab.GetComponent<GartetiaImpactFrags>().fragsPrefabs.Length)], Vector3.zero, Quaternion.Euler(Vector3.zero));
            impactFragDesertScripts[_ittor] = tempGm.GetComponent<GartetiaImpactFrag>();
           
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }

            _ittor++;
        }

        //Bullet Shell
        gartetiaBulletShellArray = new GartetiaBulletShell[numOfBulletShells];
        _ittor = 0;
        foreach (GartetiaBulletShell _obj in gartetiaBulletShellArray)
        {
            // Shell objects are left active after creation; only their GartetiaBulletShell
            // component is stored.
            GameObject tempGm = Instantiate(gartetiaBulletSHellPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            gartetiaBulletShellArray[_ittor] = tempGm.GetComponent<GartetiaBulletShell>();

            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }

            _ittor++;
        }

        //Bullet Holes
        bulletHoleMRArray = new MeshRenderer[numOfBulletHoles];
        _ittor = 0;
        foreach (MeshRenderer _obj in bulletHoleMRArray)
        {
            // As with the frags, each hole is a random pick from the prefab's gmArray, made once
            // at build time.
            GameObject tempGm = Instantiate(bulletHolesPrefab.GetComponent<GartetiaPrefabGameObjectArray>().gmArray[Random.Range(0, bulletHolesPrefab.GetComponent<GartetiaPrefabGameObjectArray>().gmArray.Length)], Vector3.zero, Quaternion.Euler(Vector3.zero));
            bulletHoleMRArray[_ittor] = tempGm.GetComponent<MeshRenderer>();
            // Holes stay active but are hidden by disabling the renderer, and UseBulletHole turns
            // the renderer back on. The pool therefore stores MeshRenderers rather than scripts.
            bulletHoleMRArray[_ittor].enabled = false;
          
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }

            _ittor++;
        }

        // The desert hit pool is built through its public reset method, which first destroys any
        // earlier entries.
        ResetDesertHitArray();

        //bullet Hit Metal 
        gartetiaBulletHitMetalArray = new GartetiaBulletHitMetal[numOfBulletHitMetal];
        _ittor = 0;
        foreach (GartetiaBulletHitMetal _obj in gartetiaBulletHitMetalArray)
        {
            GameObject tempGm = Instantiate(bulletHitMetalPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            gartetiaBulletHitMetalArray[_ittor] = tempGm.GetComponent<GartetiaBulletHitMetal>();
            // Metal hits, and the blood hits below, start inactive.
            gartetiaBulletHitMetalArray[_ittor].gameObject.SetActive(false);
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }
            _ittor++;
        }

        //bullet Hit Blood 
        bulletHitBloodArray = new gartetiaBulletHitBlood[numOfBulletHitBlood];
        _ittor = 0;
        foreach (gartetiaBulletHitBlood _obj in bulletHitBloodArray)
        {
            GameObject tempGm = Instantiate(bulletHitBloodPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            bulletHitBloodArray[_ittor] = tempGm.GetComponent<gartetiaBulletHitBlood>();
            bulletHitBloodArray[_ittor].gameObject.SetActive(false);
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }
            _ittor++;
        }

        // Blood spheres are likewise built through their public reset method.
        ResetBloodSphereArray();

        //Drop items
        itemDropM4Array = new GartetiaDropItem[numOfDropItemM4];
        // Each drop item records its slot in arrayID. That is the same index the UseDropItem
        // methods take and that ServerGetNextAvailableDropItemIdToSync hands out. These items are
        // left active after spawning.
        _ittor = 0;
        foreach (GartetiaDropItem _obj in itemDropM4Array)
        {
            GameObject tempGm = Instantiate(gartetiaItemDropM4Prefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            itemDropM4Array[_ittor] = tempGm.GetComponent<GartetiaDropItem>();
            itemDropM4Array[_ittor].arrayID = _ittor;
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }
            _ittor++;
        }

        itemDropAKArray = new GartetiaDropItem[numOfDropItemAK];
        _ittor = 0;
        foreach (GartetiaDropItem _obj in itemDropAKArray)
        {
            GameObject tempGm = Instantiate(gartetiaItemDropAKPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            itemDropAKArray[_ittor] = tempGm.GetComponent<GartetiaDropItem>();
            itemDropAKArray[_ittor].arrayID = _ittor;
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }
            _ittor++;
        }

        itemDropSniperArray = new GartetiaDropItem[numOfDropItemSniper];
        _ittor = 0;
        foreach (GartetiaDropItem _obj in itemDropSniperArray)
        {
            GameObject tempGm = Instantiate(gartetiaItemDropSniperPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            itemDropSniperArray[_ittor] = tempGm.GetComponent<GartetiaDropItem>();
            itemDropSniperArray[_ittor].arrayID = _ittor;
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }
            _ittor++;
        }

        itemDropBazookaArray = new GartetiaDropItem[numOfDropItemBazooka];
        _ittor = 0;
        foreach (GartetiaDropItem _obj in itemDropBazookaArray)
        {
            GameObject tempGm = Instantiate(gartetiaItemDropBazookaPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            itemDropBazookaArray[_ittor] = tempGm.GetComponent<GartetiaDropItem>();
            itemDropBazookaArray[_ittor].arrayID = _ittor;
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }
            _ittor++;
        }

        itemDropCoinArray = new GartetiaDropItem[numOfDropItemCoin];
        _ittor = 0;
        foreach (GartetiaDropItem _obj in itemDropCoinArray)
        {
            GameObject tempGm = Instantiate(gartetiaItemDropCoinPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            itemDropCoinArray[_ittor] = tempGm.GetComponent<GartetiaDropItem>();
            itemDropCoinArray[_ittor].arrayID = _ittor;
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }
            _ittor++;
        }

        itemDropGrenadeArray = new GartetiaDropItem[numOfDropItemGrenade];
        _ittor = 0;
        foreach (GartetiaDropItem _obj in itemDropGrenadeArray)
        {
            GameObject tempGm = Instantiate(gartetiaItemDropGrenadePrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            itemDropGrenadeArray[_ittor] = tempGm.GetComponent<GartetiaDropItem>();
            itemDropGrenadeArray[_ittor].arrayID = _ittor;
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }
            _ittor++;
        }

        itemDropHat = new GartetiaDropItem[numOfDropItemHats];
        _ittor = 0;
        foreach (GartetiaDropItem _obj in itemDropHat)
        {
            GameObject tempGm = Instantiate(gartetiaItemDropHatsPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            itemDropHat[_ittor] = tempGm.GetComponent<GartetiaDropItem>();
            itemDropHat[_ittor].arrayID = _ittor;
            // Hats are the only drop items deactivated on creation.
            itemDropHat[_ittor].gameObject.SetActive(false);
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }
            _ittor++;
        }

        //Muzzle Flashes
        muzzleFlashsMediumScripts = new GartetiaMuzzleFlash[numOfMuzzleFlashsMediumGARTETIA];
        _ittor = 0;
        foreach (GartetiaMuzzleFlash _obj in muzzleFlashsMediumScripts)
        {
            GameObject tempGm = Instantiate(muzzleFlashsMediumGARTETIAPrefab.GetComponent<GartetiaMuzzleFlashesMedium>().muzzleFlashes[Random.Range(0, muzzleFlashsMediumGARTETIAPrefab.GetComponent<GartetiaMuzzleFlashesMedium>().muzzleFlashes.Length)], Vector3.zero, Quaternion.Euler(Vector3.zero));
            muzzleFlashsMediumScripts[_ittor] = tempGm.GetComponent<GartetiaMuzzleFlash>();
            // Each flash gets a reference back to this holder.
            muzzleFlashsMediumScripts[_ittor].gartetiaScript = this;
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }

            _ittor++;
        }

        //Explosion Rockets
        rocketExplosionScripts = new GartetiaFX_ExplosionRocket[numOfRocketExplosionFX];
        _ittor = 0;
        foreach (GartetiaFX_ExplosionRocket _obj in rocketExplosionScripts)
        {
            GameObject tempGm = Instantiate(rocketExplosionFXPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            rocketExplosionScripts[_ittor] = tempGm.GetComponent<GartetiaFX_ExplosionRocket>();
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }

            _ittor++;
        }

        //Item Drop Plane
        GameObject itemDropPlaneGm = Instantiate(itemDropPlanePrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
        itemDropPlaneScript = itemDropPlaneGm.GetComponent<ItemDropPlane>();
        itemDropPlaneGm.SetActive(false);

        //Audio Sources
        gartetiaAudioSourceScripts = new GartetiaAudioSource[numOfAudioSources];
        _ittor = 0;
        foreach (GartetiaAudioSource _obj in gartetiaAudioSourceScripts)
        {
            GameObject tempGm = Instantiate(audioSourcePrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            gartetiaAudioSourceScripts[_ittor] = tempGm.GetComponent<GartetiaAudioSource>();
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }
            _ittor++;
        }


        //bullets/rockets
        gartetiaBulletScriptsLocalPlayer = new GartetiaWeaponBullet[numOfBulletScriptsLocalPlayer];
        gartetiaBulletScriptsClientDummy = new GartetiaWeaponBullet[numOfBulletScriptsClientDummy];
        gartetiaBulletScriptsServerBotBullet = new GartetiaWeaponBullet[numOfBulletServerBotScripts];

        gartetiaRocketScriptsLocalPlayer = new GartetiaWeaponRocket[numOfRocketsLocal];
        gartetiaRocketScriptsClientDummy = new GartetiaWeaponRocket[numOfRocketsDummy];
        gartetiaRocketScriptsServerBot = new GartetiaWeaponRocket[numOfRocketsServer];



        _ittor = 0;
        foreach (GartetiaWeaponRocket _obj in gartetiaRocketScriptsLocalPlayer)
        {
            GameObject tempGm = Instantiate(GartetiaRocketPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            gartetiaRocketScriptsLocalPlayer[_ittor] = tempGm.GetComponent<GartetiaWeaponRocket>();
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
                // The tracer is also passed to DontDestroyOnLoad, so it survives loads along with
                // the rocket.
                DontDestroyOnLoad(tempGm.GetComponent<GartetiaWeaponRocket>().bulletTracer);
            }
            _ittor++;
        }
        _ittor = 0;
        foreach (GartetiaWeaponRocket _obj in gartetiaRocketScriptsClientDummy)
        {
            GameObject tempGm = Instantiate(GartetiaRocketPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            gartetiaRocketScriptsClientDummy[_ittor] = tempGm.GetComponent<GartetiaWeaponRocket>();
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
                DontDestroyOnLoad(tempGm.GetComponent<GartetiaWeaponRocket>().bulletTracer);
            }
            _ittor++;
        }
        _ittor = 0;
        foreach (GartetiaWeaponRocket _obj in gartetiaRocketScriptsServerBot)
        {
            GameObject tempGm = Instantiate(GartetiaRocketPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            gartetiaRocketScriptsServerBot[_ittor] = tempGm.GetComponent<GartetiaWeaponRocket>();
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
                DontDestroyOnLoad(tempGm.GetComponent<GartetiaWeaponRocket>().bulletTracer);
            }
            _ittor++;
        }


        _ittor = 0;
        foreach (GartetiaWeaponBullet _obj in gartetiaBulletScriptsLocalPlayer)
        {
            GameObject tempGm = Instantiate(GartetiaBulletPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            gartetiaBulletScriptsLocalPlayer[_ittor] = tempGm.GetComponent<GartetiaWeaponBullet>();
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
                // Bullets keep their tracer across loads the same way the rockets do.
                DontDestroyOnLoad(tempGm.GetComponent<GartetiaWeaponBullet>().bulletTracer);
            }
            _ittor++;
        }
        _ittor = 0;
        foreach (GartetiaWeaponBullet _obj in gartetiaBulletScriptsClientDummy)
        {
            GameObject tempGm = Instantiate(GartetiaBulletPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            gartetiaBulletScriptsClientDummy[_ittor] = tempGm.GetComponent<GartetiaWeaponBullet>();
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
                DontDestroyOnLoad(tempGm.GetComponent<GartetiaWeaponBullet>().bulletTracer);
            }
            _ittor++;
        }
        _ittor = 0;
        foreach (GartetiaWeaponBullet _obj in gartetiaBulletScriptsServerBotBullet)
        {
            GameObject tempGm = Instantiate(GartetiaBulletPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            gartetiaBulletScriptsServerBotBullet[_ittor] = tempGm.GetComponent<GartetiaWeaponBullet>();
            // Only the server-bot bullets are flagged isServerBullet.
            gartetiaBulletScriptsServerBotBullet[_ittor].isServerBullet = true;
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
                DontDestroyOnLoad(tempGm.GetComponent<GartetiaWeaponBullet>().bulletTracer);
            }
            _ittor++;
        }

        //Jeeps
        vehicleJeepArray = new GartetiaVehicleJeep[numOfVehicleJeeps];
        _ittor = 0;
        foreach (GartetiaVehicleJeep _obj in vehicleJeepArray)
        {
            GameObject tempGm = Instantiate(vehicleJeepPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            vehicleJeepArray[_ittor] = tempGm.GetComponent<GartetiaVehicleJeep>();
            vehicleJeepArray[_ittor].arrayID = _ittor;
            // Pooled jeeps are marked isGARTETIA and get their index as arrayID, which is the id the
            // server syncs.
            vehicleJeepArray[_ittor].isGARTETIA = true;
            vehicleJeepArray[_ittor].gameObject.SetActive(false);
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }

            _ittor++;
        }

        //Biplanes
        vehicleBiplaneArray = new GartetiaVehicleBiPlane[numOfVehicleBiplanes];
        _ittor = 0;
        foreach (GartetiaVehicleBiPlane _obj in vehicleBiplaneArray)
        {
            GameObject tempGm = Instantiate(vehicleBiplanePrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            vehicleBiplaneArray[_ittor] = tempGm.GetComponent<GartetiaVehicleBiPlane>();
            vehicleBiplaneArray[_ittor].arrayID = _ittor;
            // Mirrors the jeep pool: each biplane is flagged isGARTETIA, numbered by slot and kept
            // inactive.
            vehicleBiplaneArray[_ittor].isGARTETIA = true;
            vehicleBiplaneArray[_ittor].gameObject.SetActive(false);
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }

            _ittor++;
        }

        // Reached only after every pool above is in place; a failure earlier in the method leaves
        // this false.
        isLoaded = true;

    }

    /// <summary>
    /// Public, so the blood pool can be rebuilt after construction. It destroys every existing
    /// sphere, then instantiates 500 new inactive ones. bloodSphereIttorator is not reset, but the
    /// new array has the same length, so the next index UseBloodShereFX uses stays in range.
    /// </summary>
    public void ResetBloodSphereArray()
    {
        if (NetworkSceneMaster.instance != null && NetworkSceneMaster.instance.isDedicatedServer)
        {
            LogToTextFile.instance.WriteToServerRPCDebugLogIfDed("Destroy Called In - preloadedobjects ResetBloodSphereArray");
        }

        // If the array is empty, as it can be before the first build, this loop does nothing.
        foreach (GartetiaBloodSphere _obj in bloodSphereArray) //reset blood sphere array
        {
            if (_obj != null)
            {
                Destroy(_obj.gameObject);
            }
        }
        bloodSphereArray = new GartetiaBloodSphere[numOfBloodSpheres];
        int _ittor = 0;
        foreach (GartetiaBloodSphere _obj in bloodSphereArray)
        {
            GameObject tempGm = Instantiate(bloodFXSpherePrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            bloodSphereArray[_ittor] = tempGm.GetComponent<GartetiaBloodSphere>();
            bloodSphereArray[_ittor].gameObject.SetActive(false);
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }
            _ittor++;
        }
    }

    /// <summary>
    /// Rebuilds the 30 desert hit effects. Before destroying each old effect, it also destroys
    /// every mesh listed in that effect's bulletHoleGMs, reached through the component while the
    /// object still exists. The counter is kept, and the new array has the same length.
    /// </summary>
    public void ResetDesertHitArray()
    {
        if (NetworkSceneMaster.instance != null && NetworkSceneMaster.instance.isDedicatedServer)
        {
            LogToTextFile.instance.WriteToServerRPCDebugLogIfDed("Destroy Called In - preloadedobjects ResetDesertHitArray");
        }

        //bullet Hit Desert
        foreach (GartetiaBulletImpactDesert _obj in gartetiaBulletHitDesertArray)
        {
            if (_obj != null)
            {
                foreach (GameObject _mesh in _obj.bulletHoleGMs)
                {
                    // Individual hole meshes may already be gone, so each one is checked before
                    // Destroy.
                    if (_mesh != null)
                    {
                        Destroy(_mesh);
                    }
                }
                Destroy(_obj.gameObject);
            }
        }
        gartetiaBulletHitDesertArray = new GartetiaBulletImpactDesert[numOfBulletHitDesert];
        int _ittor = 0;
        foreach (GartetiaBulletImpactDesert _obj in gartetiaBulletHitDesertArray)
        {
            GameObject tempGm = Instantiate(bulletHitDesertPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            gartetiaBulletHitDesertArray[_ittor] = tempGm.GetComponent<GartetiaBulletImpactDesert>();
            gartetiaBulletHitDesertArray[_ittor].gameObject.SetActive(false);
            if (!destroyOnLoad)
            {
                DontDestroyOnLoad(tempGm);
            }
            _ittor++;
        }
    }
    #region UseFunctions
    /// <summary>
    /// Fires one rocket from the pool chosen by the id: 0 for local player, 1 for client dummy, 2
    /// for server bot. Any other id matches no branch and does nothing. Each pool of 30 is a ring,
    /// so the 31st local rocket goes to slot 0 again and Rocket is called on it with the new
    /// arguments. Every parameter, the id included, passes straight through to Rocket.
    /// </summary>
    public void UseRocket(Vector3 _pos, Vector3 _rotEularNOTLOCAL, int _id_0localplayer_1dummy_2serverbot, int _damage, float _scale, float _speed, float _maxRocketSpeed, float _bulletDrop, float _maxDist, string _rocketName)
    {
        if (_id_0localplayer_1dummy_2serverbot == 0)
        {
            // Example: after slot 29 the counter is 30, which equals the length, so this shot uses
            // slot 0 and leaves the counter at 1.
            if (rocketLocalIttorator >= gartetiaRocketScriptsLocalPlayer.Length)
            {
                rocketLocalIttorator = 0;
            }

            gartetiaRocketScriptsLocalPlayer[rocketLocalIttorator].Rocket(_pos, _rotEularNOTLOCAL, _id_0localplayer_1dummy_2serverbot, _damage, _scale, _speed, _maxRocketSpeed, _bulletDrop, _maxDist, _rocketName);
            rocketLocalIttorator++;
        }

        if (_id_0localplayer_1dummy_2serverbot == 1)
        {
            if (rocketDummyIttorator == gartetiaRocketScriptsClientDummy.Length)
            {
                rocketDummyIttorator = 0;
            }
            gartetiaRocketScriptsClientDummy[rocketDummyIttorator].Rocket(_pos, _rotEularNOTLOCAL, _id_0localplayer_1dummy_2serverbot, _damage, _scale, _speed, _maxRocketSpeed, _bulletDrop, _maxDist, _rocketName);
            rocketDummyIttorator++;
        }

        if (_id_0localplayer_1dummy_2serverbot == 2)
        {
			if (rocketServerIttorator == gartetiaRocketScriptsServerBot.Length)
			{
				rocketServerIttorator = 0;
			}

			gartetiaRocketScriptsServerBot[rocketServerIttorator].Rocket(_pos, _rotEularNOTLOCAL, _id_0localplayer_1dummy_2serverbot, _damage, _scale, _speed, _maxRocketSpeed, _bulletDrop, _maxDist, _rocketName);
            rocketServerIttorator++;
        }
    }

    /// <summary>
    /// Same ring pattern as UseRocket, but for bullets. The pools hold 30 local, 100 dummy and 100
    /// server-bot bullets, so the 101st dummy bullet reuses slot 0. isBulletCam and _trailAndMeshID
    /// pass through to Bullet unchanged.
    /// </summary>
    public void UseBullet(Vector3 _pos, Vector3 _rotEularNOTLOCAL, int _id_0localplayer_1dummy_2serverbot, int _damage, float _scale, float _speed, float _bulletDrop, float _maxDist, bool isBulletCam, int _trailAndMeshID)
    {
        if (_id_0localplayer_1dummy_2serverbot == 0)
        {
            if (bulletScriptsLocalPlayerIttorator == gartetiaBulletScriptsLocalPlayer.Length)
            {
                bulletScriptsLocalPlayerIttorator = 0;
            }
           
			gartetiaBulletScriptsLocalPlayer[bulletScriptsLocalPlayerIttorator].Bullet(_pos, _rotEularNOTLOCAL, _id_0localplayer_1dummy_2serverbot, _damage, _scale, _speed, _bulletDrop, _maxDist, isBulletCam, _trailAndMeshID);
            bulletScriptsLocalPlayerIttorator++;
        }

        if (_id_0localplayer_1dummy_2serverbot == 1)
        {
            if (bulletScriptsClientDummyIttorator == gartetiaBulletScriptsClientDummy.Length)
            {
                bulletScriptsClientDummyIttorator = 0;
            }
            gartetiaBulletScriptsClientDummy[bulletScriptsClientDummyIttorator].Bullet(_pos, _rotEularNOTLOCAL, _id_0localplayer_1dummy_2serverbot, _damage, _scale, _speed, _bulletDrop, _maxDist, isBulletCam, _trailAndMeshID);
            bulletScriptsClientDummyIttorator++;
        }

        if (_id_0localplayer_1dummy_2serverbot == 2)
        {
            if (bulletScriptsServerBotIttorator == gartetiaBulletScriptsServerBotBullet.Length)
            {
                bulletScriptsServerBotIttorator = 0;
            }

            gartetiaBulletScriptsServerBotBullet[bulletScriptsServerBotIttorator].Bullet(_pos, _rotEularNOTLOCAL, _id_0localplayer_1dummy_2serverbot, _damage, _scale, _speed, _bulletDrop, _maxDist, isBulletCam, _trailAndMeshID);
            bulletScriptsServerBotIttorator++;
        }
    }

    /// <summary>
    /// Plays a clip on the next of the 100 pooled sources, passing every argument on to PlayClip.
    /// The 101st request in the cycle takes slot 0 again.
    /// </summary>
    public void UseAudioSource(AudioClip _clip, Transform _parrentTrans, Vector3 _pos, float _maxDist, float _volume, float _pitch, float randVariance, bool _3d, float _doplerLevel, bool _LinFallOff)
    {
        if (audioSourcesIttorator >= gartetiaAudioSourceScripts.Length)
        {
            audioSourcesIttorator = 0;
        }

        gartetiaAudioSourceScripts[audioSourcesIttorator].PlayClip(_clip, _parrentTrans, _pos, _maxDist, _volume, _pitch, randVariance, _3d, _doplerLevel, _LinFallOff);
        audioSourcesIttorator++;
    }

    /// <summary>
    /// Shows the next of ten pooled flashes and lights it with one light from the light ring. The
    /// flash and the light each advance their own counter.
    /// </summary>
    public void UseMuzzleFlash(Transform _parrentTrans, Vector3 _pos, Vector3 _eularNonLocal, Color _lightColor, float _lightMaxDist, float _intensity, float _deration, int shadow_0None_1Soft_2Hard, float _scale)
    {
        if (muzzleFlashsMediumGARTETIAIttorator >= muzzleFlashsMediumScripts.Length)
        {
            muzzleFlashsMediumGARTETIAIttorator = 0;
        }

        // The duration comes first here, though it is the seventh parameter of this method.
        muzzleFlashsMediumScripts[muzzleFlashsMediumGARTETIAIttorator].MuzzleFlash(_deration, _parrentTrans, _pos, _eularNonLocal, _scale);

        // The light gets the flash's duration, parent and position, along with the color, range,
        // intensity and shadow mode passed in.
        UseLight(_deration, _parrentTrans, _pos, _lightColor, _intensity, _lightMaxDist, shadow_0None_1Soft_2Hard);

        // Advanced only after both calls, so the flash slot used above and the one just lit stay
        // in step for this call.
        muzzleFlashsMediumGARTETIAIttorator++;
    }

    /// <summary>
    /// Lights the next of ten pooled lights. If that slot has been destroyed, the whole light pool
    /// is rebuilt first.
    /// </summary>
    public void UseLight(float _duration, Transform _parrent, Vector3 _pos, Color _color, float _intensity, float _range, int shadow_0None_1Soft_2Hard)
    {
        if (lightIttorator >= gartetiaLightsScripts.Length)
        {
            lightIttorator = 0;
        }

        // A destroyed light reads as null here, for example one that went with a scene while this
        // holder stayed. The rebuild swaps in ten new lights without resetting the counter, so the
        // same slot of the new array is used.
        if (gartetiaLightsScripts[lightIttorator] == null)
        {
            PopulateArray_Lights();
        }

        gartetiaLightsScripts[lightIttorator].LightOn(_duration, _parrent, _pos, _color, _intensity, _range, shadow_0None_1Soft_2Hard);

        lightIttorator++;
    }

    /// <summary>
    /// Launches the next of 50 pooled frags with the given duration, position, velocity and scale.
    /// </summary>
    public void UseImpactFragDesert(float _duration, Vector3 _pos, Vector3 _vel, float _scale)
    {
        if (impactFragDesertIttorator >= impactFragDesertScripts.Length)
        {
            impactFragDesertIttorator = 0;
        }

        impactFragDesertScripts[impactFragDesertIttorator].Use(_duration, _pos, _vel, _scale);

        impactFragDesertIttorator++;
    }

    /// <summary>
    /// Starts the next of ten pooled rocket explosions at _pos, so an 11th explosion in the cycle
    /// reuses slot 0.
    /// </summary>
    public void UseExplosionFXRocket(Vector3 _pos, float _scale)
    {
        if (rocketExplosionFXItorrator >= rocketExplosionScripts.Length)
        {
            rocketExplosionFXItorrator = 0;
        }

        rocketExplosionScripts[rocketExplosionFXItorrator].ExplodeStart(_pos, _scale);
        rocketExplosionFXItorrator++;
    }

    /// <summary>
    /// Places the next of 50 hole decals at a hit point and shows it. An earlier hole using the
    /// same slot simply moves to the new spot.
    /// </summary>
    public void UseBulletHole(Transform _parent, Vector3 _pos, Vector3 _eularNonLocal, float _scale)
    {
        if (bulletHolesIttorator >= impactFragDesertScripts.Length)
        {
            bulletHolesIttorator = 0;
        }

        // The decal is scaled uniformly to three times the given scale; for example, 0.1 gives 0.3
        // on every axis.
        bulletHoleMRArray[bulletHolesIttorator].transform.localScale = new Vector3(_scale * 3, _scale * 3, _scale * 3);

        // LookRotation treats this vector as a forward direction, so it points the decal along it
        // rather than reading it as Euler angles.
        bulletHoleMRArray[bulletHolesIttorator].transform.rotation = Quaternion.LookRotation(_eularNonLocal);
        bulletHoleMRArray[bulletHolesIttorator].transform.position = _pos;
        bulletHoleMRArray[bulletHolesIttorator].enabled = true;
        // Setting the parent after the pose keeps the world position, so the hole then follows the
        // hit object. A null parent detaches it from whatever it followed last.
        if (_parent != null)
        {
            bulletHoleMRArray[bulletHolesIttorator].transform.parent = _parent;
        }
        else
        {
            bulletHoleMRArray[bulletHolesIttorator].transform.parent = null;
        }

        bulletHolesIttorator++;
    }

    /// <summary>
    /// Plays the next of 30 desert hit effects; parenting is left to the effect's own Use.
    /// </summary>
    public void UseBulletHitDesert(Transform _parent, Vector3 _pos, Vector3 _eularNonLocal, float _scale)
    {
        if (bulletHitDesertIttorator >= gartetiaBulletHitDesertArray.Length)
        {
            bulletHitDesertIttorator = 0;
        }

        gartetiaBulletHitDesertArray[bulletHitDesertIttorator].Use(_parent, _pos, _eularNonLocal, _scale);
        bulletHitDesertIttorator++;
    }

    /// <summary>
    /// Plays the next of 30 metal hit effects. This method then parents the effect itself, after
    /// Use, keeping its world pose.
    /// </summary>
    public void UseBulletHitMetal(Transform _parent, Vector3 _pos, Vector3 _eularNonLocal, float _scale)
    {
        if (bulletHitMetalIttorator >= gartetiaBulletHitMetalArray.Length)
        {
            bulletHitMetalIttorator = 0;
        }

        gartetiaBulletHitMetalArray[bulletHitMetalIttorator].Use(_parent, _pos, _eularNonLocal, _scale);

        if (_parent != null)
        {
            gartetiaBulletHitMetalArray[bulletHitMetalIttorator].transform.parent = _parent;
        }
        else
        {
            gartetiaBulletHitMetalArray[bulletHitMetalIttorator].transform.parent = null;
        }

        bulletHitMetalIttorator++;
    }

    /// <summary>
    /// Plays the next of 100 blood hits on a player's hitbox, in that player's local space.
    /// </summary>
    public void UseBulletHitBlood(int hitPlayerArrayID, int hitBoxID, int numOfBloodSpheres, float velNormalMuli, Vector3 localPos, Vector3 localEular, float _scale)
    {
        if (bulletHitBloodIttorator >= bulletHitBloodArray.Length)
        {
            bulletHitBloodIttorator = 0;
        }

        // Use takes velNormalMuli before numOfBloodSpheres, the reverse of this method's parameter
        // order.
        bulletHitBloodArray[bulletHitBloodIttorator].Use(hitPlayerArrayID, hitBoxID, localPos, localEular, velNormalMuli, numOfBloodSpheres, _scale);
        bulletHitBloodIttorator++;
    }

    /// <summary>
    /// Emits one blood sphere from the 500-slot ring, unless the blood effect option is off.
    /// </summary>
    public void UseBloodShereFX(Vector3 _vel, Vector3 pos, float _scale)
    {
        // With the option off, the call returns before the counter moves, so turning the option
        // back on resumes from the same slot.
        if (CanvasOptions.instance.isBloodFX == 0)
        {
            return;
        }

        if (bloodSphereIttorator >= bloodSphereArray.Length)
        {
            bloodSphereIttorator = 0;
        }

        bloodSphereArray[bloodSphereIttorator].Use(pos, _vel, _scale);
        bloodSphereIttorator++;
    }

    /// <summary>
    /// Throws the next of 50 pooled shells with the given pose, velocity and scale.
    /// </summary>
    public void UseBulletShell(Vector3 pos, Vector3 _eular, Vector3 _vel, float _scale)
    {
        if (bulletShellIttorator >= gartetiaBulletShellArray.Length)
        {
            bulletShellIttorator = 0;
        }

        gartetiaBulletShellArray[bulletShellIttorator].Use(pos, _eular, _vel, _scale);
        bulletShellIttorator++;
    }

    /// <summary>
    /// No ring here. The slot comes from _preLoadedItemBoxArrayID and is not range-checked, so it
    /// must be 0 to 49 or the indexer throws.
    /// </summary>
    public void UseItemBoxSmall(Vector3 pos, Vector3 _eular, Vector3 _vel, int secondsUntilChuteOpens, int _itemID, int dropItemArrayID, int _preLoadedItemBoxArrayID)
    {
        itemBoxSmallArray[_preLoadedItemBoxArrayID].Use(pos, _eular, _vel, secondsUntilChuteOpens, _itemID, dropItemArrayID);
    }

    /// <summary>
    /// Same as the small box, but addressing the 50-slot large box pool.
    /// </summary>
    public void UseItemBoxLarge(Vector3 pos, Vector3 _eular, Vector3 _vel, int secondsUntilChuteOpens, int _itemID, int _dropItemArrayID, int _preLoadedItemBoxArrayID)
    {
        itemBoxLargeArray[_preLoadedItemBoxArrayID].Use(pos, _eular, _vel, secondsUntilChuteOpens, _itemID, _dropItemArrayID);
    }

    /// <summary>
    /// Crate chutes and player chutes share this one counter and the 50 chutes. Heavy use by one
    /// kind takes slots from the other.
    /// </summary>
    public void UseParaCrateChuteSmall(Vector3 _attachPos, Rigidbody _attachRB, int arrayID)
    {
        if (paraCrateChuteSmallIttorator >= paraCrateChuteSmallArray.Length)
        {
            paraCrateChuteSmallIttorator = 0;
        }

        paraCrateChuteSmallArray[paraCrateChuteSmallIttorator].Use(_attachPos, _attachRB, arrayID);
        paraCrateChuteSmallIttorator++;
    }

    /// <summary>
    /// Takes the next slot from the same ring as UseParaCrateChuteSmall and attaches the chute to a
    /// player's body instead of a crate.
    /// </summary>
    public void UseParaChuteForPlayer(Vector3 _attachPos, Rigidbody _attachRB, int playerID)
    {
        if (paraCrateChuteSmallIttorator >= paraCrateChuteSmallArray.Length)
        {
            paraCrateChuteSmallIttorator = 0;
        }

        paraCrateChuteSmallArray[paraCrateChuteSmallIttorator].UseForPlayer(_attachPos, _attachRB, playerID);
        paraCrateChuteSmallIttorator++;
    }

    /// <summary>
    /// Forwards every argument to the single drop plane. The plane is never cloned, so a second
    /// drop reuses the same object.
    /// </summary>
    public void UseItemDropPlane(Vector3 planeStartPos, Vector3 _dropPos, int dropBoxSizeID, float _speed, int _itemInBoxID, int _dropItemArrayID, int gartetiaItemBoxArrayID)
    {
        itemDropPlaneScript.UsePlane(planeStartPos, _dropPos, dropBoxSizeID, _speed, _itemInBoxID, _dropItemArrayID, gartetiaItemBoxArrayID);
    }

	/// <summary>
	/// Drop items are addressed by arrayID, not a ring, and must fall in 0 to 29. secToLandingSpawn
	/// is 30 for every drop item except coins, which use 60. The last Use argument is a hat id and
	/// is 0 for everything but hats.
	/// </summary>
	public void UseDropItemM4(Vector3 pos, Vector3 eularAnglesNonLocal, Vector3 vel, int velAngularSeed, int _ammo, int _ammoInClip, int arrayID)
	{
		float secToLandingSpawn = 30;
		itemDropM4Array[arrayID].Use(pos, eularAnglesNonLocal, vel, velAngularSeed, _ammo, _ammoInClip, secToLandingSpawn, 0);
	}

    /// <summary>
    /// Same as the M4 drop, addressing the AK pool of 30.
    /// </summary>
    public void UseDropItemAK(Vector3 pos, Vector3 eularAnglesNonLocal, Vector3 vel, int velAngularSeed, int _ammo, int _ammoInClip, int arrayID)
    {
		float secToLandingSpawn = 30;
		itemDropAKArray[arrayID].Use(pos, eularAnglesNonLocal, vel, velAngularSeed, _ammo, _ammoInClip, secToLandingSpawn, 0);
    }

	/// <summary>
	/// Same as the M4 drop, addressing the sniper pool of 30.
	/// </summary>
	public void UseDropItemSniper(Vector3 pos, Vector3 eularAnglesNonLocal, Vector3 vel, int velAngularSeed, int _ammo, int _ammoInClip, int arrayID)
	{
		float secToLandingSpawn = 30;
		itemDropSniperArray[arrayID].Use(pos, eularAnglesNonLocal, vel, velAngularSeed, _ammo, _ammoInClip, secToLandingSpawn, 0);
	}

	/// <summary>
	/// Same as the M4 drop, addressing the bazooka pool of 30.
	/// </summary>
	public void UseDropItemBazooka(Vector3 pos, Vector3 eularAnglesNonLocal, Vector3 vel, int velAngularSeed, int _ammo, int _ammoInClip, int arrayID)
	{
		float secToLandingSpawn = 30;
		itemDropBazookaArray[arrayID].Use(pos, eularAnglesNonLocal, vel, velAngularSeed, _ammo, _ammoInClip, secToLandingSpawn, 0);
	}

    /// <summary>
    /// Grenades pass 0 for both ammo counts; the slot must be 0 to 29.
    /// </summary>
    public void UseDropItemGrenade(Vector3 pos, Vector3 eularAnglesNonLocal, Vector3 vel, int velAngularSeed, int arrayID)
    {
		float secToLandingSpawn = 30;
		itemDropGrenadeArray[arrayID].Use(pos, eularAnglesNonLocal, vel, velAngularSeed, 0, 0, secToLandingSpawn, 0);
    }

	/// <summary>
	/// Coins wait 60 seconds rather than 30, and their slot can range over 0 to 99.
	/// </summary>
	public void UseDropItemCoin(Vector3 pos, Vector3 eularAnglesNonLocal, Vector3 vel, int velAngularSeed, int arrayID)
	{
		float secToLandingSpawn = 60;
		itemDropCoinArray[arrayID].Use(pos, eularAnglesNonLocal, vel, velAngularSeed, 0, 0, secToLandingSpawn, 0);
	}

    /// <summary>
    /// Hats pass 0 for the angular seed and both ammo counts, and put _hatID in the last argument.
    /// The slot can range over 0 to 99.
    /// </summary>
    public void UseDropItemHat(Vector3 pos, Vector3 eularAnglesNonLocal, Vector3 vel, int arrayID, int _hatID)
    {
		float secToLandingSpawn = 30;
		itemDropHat[arrayID].Use(pos, eularAnglesNonLocal, vel, 0, 0, 0, secToLandingSpawn, _hatID);
    }
	#endregion

    #region vehicle crap
    /// <summary>
    /// The slot is the jeep's arrayID, which ServerGetNextAvailableVehicleIdToSync hands out in 0
    /// to 19. It is not range-checked here.
    /// </summary>
    public void UseVehicleJeep(Vector3 pos, Vector3 eularAnglesNonLocal, int arrayID)
    {
        vehicleJeepArray[arrayID].Use(pos, eularAnglesNonLocal);
    }
    /// <summary>
    /// Same as the jeep, over the 20 pooled biplanes.
    /// </summary>
    public void UseVehicleBiplane(Vector3 pos, Vector3 eularAnglesNonLocal, int arrayID)
    {
        vehicleBiplaneArray[arrayID].Use(pos, eularAnglesNonLocal);
    }

    #endregion

    #region server only functions for sycing shit
    /// <summary>
    /// Returns the next jeep slot for item id 1 or biplane slot for id 2, each from its own
    /// wrapping counter. For example, after jeep slot 19 the next jeep id is 0. Any other item id
    /// returns 0 and moves no counter.
    /// </summary>
    public int ServerGetNextAvailableVehicleIdToSync(int vehicleItemID)
    {
        int returnInt = 0;

        if (vehicleItemID == 1)
        {
            if (vehicleJeepIttorator >= vehicleJeepArray.Length)
            {
                vehicleJeepIttorator = 0;
            }
            returnInt = vehicleJeepIttorator;
            vehicleJeepIttorator++;
        }

        if (vehicleItemID == 2)
        {
            if (vehicleBiplaneIttorator >= vehicleBiplaneArray.Length)
            {
                vehicleBiplaneIttorator = 0;
            }
            returnInt = vehicleBiplaneIttorator;
            vehicleBiplaneIttorator++;
        }

        return returnInt;
    }

    /// <summary>
    /// Hands out player slots 0, 1 and so on up to 38. When the counter reaches 39 it resets, so
    /// the call after 38 returns 0 and slots from 39 up never come from here.
    /// </summary>
    public int ServerGetNextAvailablePIPIttorToSync()
    {
        int returnInt = 0;

        if (playerSelectorItterator >= 39)
        {
            playerSelectorItterator = 0;
        }

        returnInt = playerSelectorItterator;
        playerSelectorItterator++;
        return returnInt;
    }

    /// <summary>
    /// Hands out bot slots from 40 to numOfPlayers-1. A counter below 40 is raised to 40, and one
    /// at or past the pool size wraps to 40. Example: returning 99 leaves the counter at 100, so
    /// the next call resets it and returns 40.
    /// </summary>
    public int ServerGetNextAvailableBotIttorToSync()
    {
        int returnInt = 0;

        if (botsIttorator < 40)
        {
            botsIttorator = 40;
        }

        if (botsIttorator >= numOfPlayers)
        {
            botsIttorator = 40;
        }

        returnInt = botsIttorator;
        botsIttorator++;
        return returnInt;
    }

    //MAKE SURE TO ADD ANY NEW PICKUPS TO THIS FUCNTION!!!
    public int ServerGetNextAvailableDropItemIdToSync(int dropItemID)
    {
        // Maps item ids to their own wrapping counters: 1 M4, 2 AK, 3 sniper, 4 bazooka, 5
        // grenade, 6 coin, 7 hat. An unknown id returns 0 and advances nothing. With 100 coin
        // slots, the 101st coin request returns 0.
        int returnInt = 0;

        if (dropItemID == 1)
        {
            if (dropItemM4Ittor >= itemDropM4Array.Length)
            {
                dropItemM4Ittor = 0;
            }
            returnInt = dropItemM4Ittor;
            dropItemM4Ittor++;
        }

        if (dropItemID == 2)
        {
            if (dropItemAKIttor >= itemDropAKArray.Length)
            {
                dropItemAKIttor = 0;
            }
			returnInt = dropItemAKIttor;
			dropItemAKIttor++;
        }

        if (dropItemID == 3)
        {
            if (dropItemSniperIttor >= itemDropSniperArray.Length)
            {
                dropItemSniperIttor = 0;
            }
			returnInt = dropItemSniperIttor;
			dropItemSniperIttor++;
        }

        if (dropItemID == 4)
        {
            if (dropItemBazookaIttor >= itemDropBazookaArray.Length)
            {
                dropItemBazookaIttor = 0;
            }
			returnInt = dropItemBazookaIttor;
			dropItemBazookaIttor++;
        }

        if (dropItemID == 5)
        {
			if (dropItemGrenadeIttor >= itemDropGrenadeArray.Length)
			{
				dropItemGrenadeIttor = 0;
			}
			returnInt = dropItemGrenadeIttor;
			dropItemGrenadeIttor++;
        }

        if (dropItemID == 6)
        {
            if (dropItemCoinIttor >= itemDropCoinArray.Length)
            {
                dropItemCoinIttor = 0;
            }
			returnInt = dropItemCoinIttor;
			dropItemCoinIttor++;
        }

        if (dropItemID == 7)
        {
            // The hat counter wraps at 100, the same as coins, since both pools hold 100 items.
            if (dropItemHatIttor >= itemDropHat.Length)
            {
                dropItemHatIttor = 0;
            }
			returnInt = dropItemHatIttor;
			dropItemHatIttor++;
        }

        // At most one branch above matches, so exactly one counter, or none, moves per call.
        return returnInt;
    }
    #endregion
}
