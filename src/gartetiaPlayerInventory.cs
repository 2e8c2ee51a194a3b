using UnityEngine;
using UnityEngine.Networking;//NetworkTransform comp
using UnityEngine.UI;

public class gartetiaPlayerInventory : MonoBehaviour
{

    public int selectedItem; //which gun they are holding

    public int selectedItem2Left;

    public int numOfGrenades;

    public int numOfCoins;

    public int numOfGold;
    public GameObject goldRushBag;

   public playerPlugInScript PIPScript;
    //AK gun bunny player holds
    public GartetiaPlayerWeapon gartetiaPlayerWeaponM4Script;
    public GartetiaPlayerWeapon gartetiaPlayerWeaponAKScript;
    public GartetiaPlayerWeapon gartetiaPlayerWeaponSniperScript;
    public GartetiaPlayerWeapon gartetiaPlayerWeaponBazookaScript;

    public GartetiaPlayerWeaponGrenades gartetiaGrenadesScript;

    public GartetiaPlayerWeapon gartetiaPlayerWeaponM42LeftScript;
    public GartetiaPlayerWeapon gartetiaPlayerWeaponAK2LeftScript;

    public GartetiaPlayerWeapon gartetiaPlayerWeaponBiplaneL;
    public GartetiaPlayerWeapon gartetiaPlayerWeaponBiplaneR;

    public bool hasPrimaryWeapon;
    public bool hasSecondaryWeapon;

    public bool hasM4;
    public bool hasAK;
    public bool hasSniper;
    public bool hasBazooka;
    public bool hasM42Left;
    public bool hasAK2Left;


    public bool largeBoxCastFoundItem;

    void Awake()
    {
        //Set gold bag small for start of minigame
        goldRushBag.SetActive(false);
    }


    void Start()
    {

        //Start on a BOX CAST
        InvokeRepeating("LargeSlowBoxCastForDropItems", 1f, 1f);//player on screen icons to point at drops
    }

    void Update()
    {

        

        //Don't RUN if no player, or main menu  
        if (CanvasesMaster.instance == null)
        {
            return;
        }


        if (PIPScript.isLocalPlayer)
        {

            //Print what the Drop the player is pointing at is, 
            BoxCastForDropItems();

        }








    }

    public void HideGunForPlayerInVehicle(bool _hide)
    {


        if (true == _hide)
        {
            //Hide
            if (hasM4)
            {
                gartetiaPlayerWeaponM4Script.Equip(false);
            }

            if (hasM42Left)
            {
                gartetiaPlayerWeaponM42LeftScript.Equip(false);
            }

            if (hasAK)
            {
                gartetiaPlayerWeaponAKScript.Equip(false);
            }

            if (hasAK2Left)
            {
                gartetiaPlayerWeaponAK2LeftScript.Equip(false);
            }

            if (hasSniper)
            {
                gartetiaPlayerWeaponSniperScript.Equip(false);
            }

            if (hasBazooka)
            {
                gartetiaPlayerWeaponBazookaScript.Equip(false);
            }

        }
        else
        {
            //Un-Hide
            if (hasM4)
            {
                gartetiaPlayerWeaponM4Script.Equip(true);
            }

            if (hasM42Left)
            {
                gartetiaPlayerWeaponM42LeftScript.Equip(true);
            }

            if (hasAK)
            {
                gartetiaPlayerWeaponAKScript.Equip(true);
            }

            if (hasAK2Left)
            {
                gartetiaPlayerWeaponAK2LeftScript.Equip(true);
            }

            if (hasSniper)
            {
                gartetiaPlayerWeaponSniperScript.Equip(true);
            }

            if (hasBazooka)
            {
                gartetiaPlayerWeaponBazookaScript.Equip(true);
            }

        }


    }

    public void UpdateNumOfCoins(int _num)
    {
        numOfCoins = _num;
        if (PIPScript.isLocalPlayer)
        {
            CanvasHUD.instance.coinsText.text = numOfCoins.ToString();
        }
    }

    /// <summary>
    /// Only counts 0 to 3 change the belt models; any other value leaves them as they were but is
    /// still sent and written to the HUD.
    /// </summary>
    public void UpdateNumOfGrenades(int _num)
    {
        numOfGrenades = _num;



        //Turn on/off Grenby :o :0 
        if (0 == numOfGrenades)
        {
            PIPScript.gartetiaWeaponGrenadesScript.BeltGrenade1.SetActive(false);
            PIPScript.gartetiaWeaponGrenadesScript.BeltGrenade2.SetActive(false);
            PIPScript.gartetiaWeaponGrenadesScript.BeltGrenade3.SetActive(false);
        }
        if (1 == numOfGrenades)
        {
            PIPScript.gartetiaWeaponGrenadesScript.BeltGrenade1.SetActive(true);
            PIPScript.gartetiaWeaponGrenadesScript.BeltGrenade2.SetActive(false);
            PIPScript.gartetiaWeaponGrenadesScript.BeltGrenade3.SetActive(false);
        }
        if (2 == numOfGrenades)
        {
            PIPScript.gartetiaWeaponGrenadesScript.BeltGrenade1.SetActive(true);
            PIPScript.gartetiaWeaponGrenadesScript.BeltGrenade2.SetActive(true);
            PIPScript.gartetiaWeaponGrenadesScript.BeltGrenade3.SetActive(false);
        }
        if (3 == numOfGrenades)
        {
            PIPScript.gartetiaWeaponGrenadesScript.BeltGrenade1.SetActive(true);
            PIPScript.gartetiaWeaponGrenadesScript.BeltGrenade2.SetActive(true);
            PIPScript.gartetiaWeaponGrenadesScript.BeltGrenade3.SetActive(true);
        }


        //Update to everyone else
        if (PIPScript.isLocalPlayer)
        {
            // Only the local player sends the new count, so a remote player applying a value it
            // received does not echo it back.
            NetPlayerMaster.instance.npInventoryScript.CallCmdUpdateNumOfGrenades(numOfGrenades);

            //Update Hud Text 
            if(numOfGrenades > 0)
            {
                CanvasHUD.instance.HudSetGrenadeGM.SetActive(true);
            }
            else
            {
                CanvasHUD.instance.HudSetGrenadeGM.SetActive(false);
            }

            CanvasHUD.instance.grenadesText.text = numOfGrenades.ToString();
        }
    }

    /// <summary>
    /// Ids used here: 0 recalculates selection from what is held, 1 is M4, 2 is AK, 3 is sniper, 4
    /// is bazooka, 7 is the left-hand M4 and 8 is the left-hand AK. Any other id only sends the
    /// command and recalculates speed.
    /// </summary>
    public void SelectItem(int _itemID)
    {
        //Run all this ONCE when the server sends back response CmdPickupItem
        //Make sure it only runs once here as well, becuz running multiple times causes errors for scripts
        //the primary weapon is 0 = pistol
        //the primary weapon is 1 = M4 gun
        //the primary weapon is 2 = AK gun

        if (0 == _itemID)
        {

            //Set to Holster the Primary weapon, if Player DOES have it, 

            //set both selected guns to NONE
            selectedItem = 0;
            selectedItem2Left = 0;


            //HOLSTER PRIMARY WEAPONS
            //Set to Holster the Primary weapon, if Player DOES have it, set the NEW selectedItem to that newPrimaryItem instead 
            if (false == hasM4)
            {
                //Not have M4 set to none
                gartetiaPlayerWeaponM4Script.Equip(false);
            }
            else
            {
                //Have M4, set the current selectedItemTo M4
                selectedItem = 1;
            }

            // A gun that is held keeps its current equip state here; only guns the player does not
            // have are hidden.
            if (false == hasAK)
            {
                gartetiaPlayerWeaponAKScript.Equip(false);
            }
            else
            {
                selectedItem = 2;
            }

            if (false == hasSniper)
            {
                gartetiaPlayerWeaponSniperScript.Equip(false);
            }
            else
            {
                selectedItem = 3;
            }

            if (false == hasBazooka)
            {
                gartetiaPlayerWeaponBazookaScript.Equip(false);
            }
            else
            {
                selectedItem = 4;
            }




            //HOLSTER SECONDARY WEAPONS
            //Set to Holster the Primary weapon, if Player DOES have it, set the NEW selectedItem to that newPrimaryItem instead 

            if (false == hasM42Left)
            {
                //Not have M4 set to none
                gartetiaPlayerWeaponM42LeftScript.Equip(false);
            }
            else
            {
                //Have M4, set the current selectedItemTo M4
                selectedItem2Left = 7;
            }

            if (false == hasAK2Left)
            {
                gartetiaPlayerWeaponAK2LeftScript.Equip(false);
            }
            else
            {
                selectedItem2Left = 8;
            }





            //Holster Grenades
            gartetiaGrenadesScript.Equip(false);


        }

        if (1 == _itemID)
        {
            gartetiaPlayerWeaponM4Script.Equip(true); //equip gun on active now
            selectedItem = _itemID; //Selected item is whatever the caller calls this funciton

            //Set all other primary items to NOT active
            gartetiaPlayerWeaponAKScript.Equip(false);
            gartetiaPlayerWeaponSniperScript.Equip(false);
            gartetiaPlayerWeaponBazookaScript.Equip(false);

            //Set all other Secondary items to NOT active
            if (0 == selectedItem2Left)
            {
                gartetiaPlayerWeaponM42LeftScript.Equip(false);
                gartetiaPlayerWeaponAK2LeftScript.Equip(false);
            }
        }
        if (2 == _itemID)
        {
            gartetiaPlayerWeaponAKScript.Equip(true); //equip gun on active now
            selectedItem = _itemID;

            //Set all other primary items to NOT active
            gartetiaPlayerWeaponM4Script.Equip(false);
            gartetiaPlayerWeaponSniperScript.Equip(false);
            gartetiaPlayerWeaponBazookaScript.Equip(false);

            //Set all other Secondary items to NOT active
            if (0 == selectedItem2Left)
            {
                gartetiaPlayerWeaponM42LeftScript.Equip(false);
                gartetiaPlayerWeaponAK2LeftScript.Equip(false);
            }
        }

        if (3 == _itemID)
        {
            gartetiaPlayerWeaponSniperScript.Equip(true); //equip gun on active now
            selectedItem = _itemID;

            //Set all other primary items to NOT active
            gartetiaPlayerWeaponM4Script.Equip(false);
            gartetiaPlayerWeaponAKScript.Equip(false);
            gartetiaPlayerWeaponBazookaScript.Equip(false);

            //Set all other Secondary items to NOT active
            gartetiaPlayerWeaponM42LeftScript.Equip(false);
            gartetiaPlayerWeaponAK2LeftScript.Equip(false);
        }

        if (4 == _itemID)
        {
            gartetiaPlayerWeaponBazookaScript.Equip(true); //equip gun on active now
            selectedItem = _itemID;


            //Set all other primary items to NOT active
            gartetiaPlayerWeaponM4Script.Equip(false);
            gartetiaPlayerWeaponAKScript.Equip(false);
            gartetiaPlayerWeaponSniperScript.Equip(false);


            //Set all other Secondary items to NOT active
            gartetiaPlayerWeaponM42LeftScript.Equip(false);
            gartetiaPlayerWeaponAK2LeftScript.Equip(false);
        }



        //Secondary items
        if (7 == _itemID)
        {

            //Set all other items to NOT active
            gartetiaPlayerWeaponM42LeftScript.Equip(true); //equip gun on active now
            selectedItem2Left = _itemID;

        }

        if (8 == _itemID)
        {
            gartetiaPlayerWeaponAK2LeftScript.Equip(true); //equip gun on active now
            selectedItem2Left = _itemID;
        }



        //Update to everyone else
        if (PIPScript.isLocalPlayer)
        {
            // The command carries the raw id, including 0, so other clients replay the same
            // selection.
            PIPScript.playerWhoIsControllingMeMasterScript.npInventoryScript.CallCmdSelectItem(_itemID);//wierd script name but ok for now
        }

        //Go Super Slow when holding a weapon 
        PIPScript.gartetiaPlayerMoveScript.SetMoveSpeedMultiBasedOnInventory();
    }



    public void ResetAmmo()
    {

        //Holster all weapons
        hasPrimaryWeapon = false;
        hasSecondaryWeapon = false;
        hasM4 = false;
        hasAK = false;
        hasSniper = false;
        hasBazooka = false;
        hasAK2Left = false;
        hasM42Left = false;

        //Have a few grenades
        numOfGrenades = 1;
        UpdateNumOfGrenades(numOfGrenades);

        //clear coins
        UpdateNumOfCoins(1);







        //Give team bonus 
        if (0 == PIPScript.team)
        {
            //HAS AK OR M4? she bunny
            if (1 == PIPScript.gartetiaPlayerMeshesScript.selectedMeshID)
            {

                //GIVE M4 - if set too on server we will get another return with M4 selected - just give gun
                hasM4 = true;
                gartetiaPlayerWeaponM4Script.ammo = 90;
                gartetiaPlayerWeaponM4Script.ammoInClip = 30;




                SelectItem(1);
            }
            else
            {
                //GIVE AK 
                gartetiaPlayerWeaponAKScript.ammo = 90;
                gartetiaPlayerWeaponAKScript.ammoInClip = 30;
                hasAK = true;




                SelectItem(2);
            }



        }
        if (1 == PIPScript.team)//m.C. Hammer as a team, has M4
        {
            //GIVE M4 - if set too on server we will get another return with M4 selected - just give gun
            hasM4 = true;
            gartetiaPlayerWeaponM4Script.ammo = 90;
            gartetiaPlayerWeaponM4Script.ammoInClip = 30;




            SelectItem(1);
        }
        if (2 == PIPScript.team)//police as a team has AK
        {
            {
                //GIVE AK 
                gartetiaPlayerWeaponAKScript.ammo = 90;
                gartetiaPlayerWeaponAKScript.ammoInClip = 30;
                hasAK = true;




                SelectItem(2);
            }
        }





    }


    //Clear everything, used after respawn 
    public void SetAmmoToZero()
    {

        //Holster all weapons
        hasPrimaryWeapon = false;
        hasSecondaryWeapon = false;
        hasM4 = false;
        hasAK = false;
        hasSniper = false;
        hasBazooka = false;
        hasM42Left = false;
        hasAK2Left = false;

        gartetiaPlayerWeaponAKScript.ammo = 0;
        gartetiaPlayerWeaponAKScript.ammoInClip = 0;
        gartetiaPlayerWeaponM4Script.ammo = 0;
        gartetiaPlayerWeaponM4Script.ammoInClip = 0;
        gartetiaPlayerWeaponBazookaScript.ammo = 0;
        gartetiaPlayerWeaponBazookaScript.ammoInClip = 0;
        gartetiaPlayerWeaponSniperScript.ammo = 0;
        gartetiaPlayerWeaponSniperScript.ammoInClip = 0;
        gartetiaPlayerWeaponM42LeftScript.ammo = 0;
        gartetiaPlayerWeaponM42LeftScript.ammoInClip = 0;
        gartetiaPlayerWeaponAK2LeftScript.ammo = 0;
        gartetiaPlayerWeaponAK2LeftScript.ammoInClip = 0;

        //0 GRENADES
        numOfGrenades = 0;
        //Only if local
        if (PIPScript.isLocalPlayer)
        {
            UpdateNumOfGrenades(numOfGrenades);
        }

        //Reset - unselect gun - so ALL of our stuff gets turned off - animators and models
        //Select pistol instead - same as body armor, weapon ) is default fine init
        if (PIPScript.isLocalPlayer)
        {
            // SelectItem(0) runs after every has-flag is cleared, so all guns and grenades are
            // hidden and both selections end at 0.
            PIPScript.gartetiaPlayerInventoryScript.SelectItem(0);
        }
    }


    //LARGE BOX CAST every 1 Secs, to save small BOX CASTS every 0.1f seconds for performance
    public void LargeSlowBoxCastForDropItems()
    {
        if (null == PreLoadedObjects.instance)
        {
            return;
        }

        //CHeck if there are any gold rush piles or drops around ME
        if (Physics.CheckBox(transform.position, new Vector3(3, 3, 3) * PIPScript.scale, transform.rotation, PreLoadedObjects.instance.maskBoxCheckForDropItems))
        {
            largeBoxCastFoundItem = true;
        }
        else
        {
            largeBoxCastFoundItem = false;
        }

    }

    public void BoxCastForDropItems()
    {

        //if there is nothing around, do NOT do the small box cast
        if (false == largeBoxCastFoundItem)
        {
            return;
        }



        if (CanvasesMaster.instance.isDisablingCharacterInput)
        {
            return;//this is Not the actual player on this game instance, so DONT run this
        }


        //BOX CHECK to pickup ONLY ITEM layer
        RaycastHit hit;

        //if box cast something
        if (Physics.BoxCast(transform.position + transform.up * -0.3f * PIPScript.scale, new Vector3(0.3f, 0.5f, 0.2f) * PIPScript.scale, PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.forward,
                                out hit, PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.rotation, 1f * PIPScript.scale,
                                PreLoadedObjects.instance.maskBoxCheckForDropItems))
        {
            //Don't pick up items the active player is in a ground vehicle, think M.C. Hammer 
            if (null != PIPScript.gartetiaPlayerVehiclesScript.enterVehicleTriggerScript)
            {

                return;
            }


            //Show press E to pickup text, if there are otherDrops
            bool showPressEForPickup = false;

            //Pickup key down, skips one frame
            bool pickupKeyDown = Input.GetButtonDown("Use");




            //GOLD RUSH
            //If Player is pointing at a Gold rush Gold
            if (hit.collider.CompareTag("Gold"))
            {
                //it is in charge of itself and client removal
                showPressEForPickup = true;
                GoldRushGold otherGoldRushGoldScript = hit.collider.GetComponentInParent<GoldRushGold>();

                //Check Player cannot interact with Own Gold - else they will throw this pile back the way it came :(
                if (1 == PIPScript.team && otherGoldRushGoldScript.isTeam1PileGold)
                {
                    return;
                }

                //Overlap- Other team
                if (2 == PIPScript.team && otherGoldRushGoldScript.isTeam2PileGold)
                {
                    return;
                }

                //PRESS E TO PICK UP TEXT
                CanvasesMaster.instance.pressEToPickup = showPressEForPickup;


                //_type 1 is P1 gold pile, _type 2 is P2 gold Pile, _type 3 is drop i.e. was throw up in the air temp
                int _type = 0;
                if (otherGoldRushGoldScript.isTeam1PileGold)
                {
                    _type = 1;
                }
                if (otherGoldRushGoldScript.isTeam2PileGold)
                {
                    _type = 2;
                }
                if (otherGoldRushGoldScript.isDropGold)
                {
                    _type = 3;
                }

                if (pickupKeyDown)
                {                        //sending Player Array ID, so they are only added to the gold bag local
                    NetPlayerMaster.instance.npInventoryScript.CallCmdPickupGoldRushGoldPiece(PIPScript.playerArrayID, _type, otherGoldRushGoldScript.arrayID);
                }
                // Returning here stops the weapon checks from overwriting the gold prompt.
                return;//dont show press E for anything else, this will override any prior assignments
            }










            //INVENTORY guns pickups ONLY

            //Grab the script, i.e. the Drop

            //try get Component From THIS Specific Object
            GartetiaDropItem otherGartetiaDropItemScript = hit.collider.GetComponent<GartetiaDropItem>();

            //if not am but parent might be
            if (null == otherGartetiaDropItemScript)
            {
                otherGartetiaDropItemScript = hit.collider.GetComponentInParent<GartetiaDropItem>();
            }

            //if it STILL didnt find, or null, return
            if (null == otherGartetiaDropItemScript)
            {
                return;
            }

            //If the DROP is doing nothing, flickering red light
            if (false == otherGartetiaDropItemScript.isReadyToPickup)
            {
                return;
            }





            //If DROP is M4
            if (true == otherGartetiaDropItemScript.isM4)
            {
                //If show the popup, if you dont have any M4 or AK already
                if (false == hasM4 && false == hasAK)
                {
                    //it is in charge of itself and client removal
                    showPressEForPickup = true;

                    //Can only send cmd once, or too many prev commands are gone
                    if (pickupKeyDown)
                    {
                        //Flipped script order, cuz saver, instead of Trigger this pickup now this packet is in charge of calling the cmd
                        {
                            PIPScript.playerWhoIsControllingMeMasterScript.npInventoryScript.CallCmdPickupItem(1, otherGartetiaDropItemScript.arrayID);
                        }


                    }
                }

            }

            //If DROP is AK
            if (true == otherGartetiaDropItemScript.isAK)
            {
                //If show the popup, if you dont have any M4 or AK already
                if (false == hasAK && false == hasM4)
                {
                    //it is in charge of itself and client removal
                    showPressEForPickup = true;


                    if (pickupKeyDown)
                    {
                        //Flipped script order, cuz saver, instead of Trigger this pickup now this packet is in charge of calling the cmd
                        //SEND - int _dropItemType, int arrayID
                        {
                            PIPScript.playerWhoIsControllingMeMasterScript.npInventoryScript.CallCmdPickupItem(2, otherGartetiaDropItemScript.arrayID);
                        }

                    }
                }

            }


            //If DROP is Sniper
            if (true == otherGartetiaDropItemScript.isSniper)
            {
                //If show the popup, if you dont have a Sniper already
                if (false == hasSniper)
                {
                    //it is in charge of itself and client removal
                    showPressEForPickup = true;
                    if (pickupKeyDown)
                    {
                        //Flipped script order, cuz saver, instead of Trigger this pickup now this packet is in charge of calling the cmd
                        {
                            PIPScript.playerWhoIsControllingMeMasterScript.npInventoryScript.CallCmdPickupItem(3, otherGartetiaDropItemScript.arrayID);
                        }
                    }
                }
            }

            //If DROP is Bazooka
            if (true == otherGartetiaDropItemScript.isBazooka)
            {
                //If show the popup, if you dont have a Bazooka already
                if (false == hasBazooka)
                {
                    //it is in charge of itself and client removal
                    showPressEForPickup = true;
                    if (pickupKeyDown)
                    {
                        //Flipped script order, cuz saver, instead of Trigger this pickup now this packet is in charge of calling the cmd
                        {
                            PIPScript.playerWhoIsControllingMeMasterScript.npInventoryScript.CallCmdPickupItem(4, otherGartetiaDropItemScript.arrayID);
                        }
                    }
                }
            }

            //If DROP is Grenade
            if (true == otherGartetiaDropItemScript.isGrenade)
            {
                //IfNOT full
                if (numOfGrenades < 3)
                {
                    //it is in charge of itself and client removal
                    showPressEForPickup = true;
                    if (pickupKeyDown)
                    {

                        //Flipped script order, cuz saver, instead of Trigger this pickup now this packet is in charge of calling the cmd
                        {
                            PIPScript.playerWhoIsControllingMeMasterScript.npInventoryScript.CallCmdPickupItem(5, otherGartetiaDropItemScript.arrayID);
                        }

                    }

                }
            }





            //If DROP is Coin
            if (true == otherGartetiaDropItemScript.isCoin)
            {
                //it is in charge of itself and client removal
                showPressEForPickup = true;
                if (pickupKeyDown)
                {
                    //Flipped script order, cuz saver, instead of Trigger this pickup now this packet is in charge of calling the cmd
                    //SEND - int _dropItemType, int arrayID
                    {
                        PIPScript.playerWhoIsControllingMeMasterScript.npInventoryScript.CallCmdPickupItem(6, otherGartetiaDropItemScript.arrayID);
                    }

                }

            }

            //If DROP is M4
            if (true == otherGartetiaDropItemScript.isM4)
            {
                //If you have 1 gun or 2 already, BUT DONT have a Secondary Gun
                if (hasM4 || hasAK)
                {
                    //And NO selected gun or NO items and your selected gun is 0 
                    if (false == hasAK2Left && false == hasM42Left && 0 == selectedItem2Left)
                    {
                        //it is in charge of itself and client removal
                        showPressEForPickup = true;

                        //Can only send cmd once, or too many prev commands are gone
                        if (pickupKeyDown)
                        {
                            //Flipped script order, cuz saver, instead of Trigger this pickup now this packet is in charge of calling the cmd
                            {
                                PIPScript.playerWhoIsControllingMeMasterScript.npInventoryScript.CallCmdPickupItem(7, otherGartetiaDropItemScript.arrayID);
                            }


                        }
                    }
                }

            }

            //If DROP is AK
            if (true == otherGartetiaDropItemScript.isAK)
            {
                //If you have 1 gun or 2 already
                if (hasM4 || hasAK)
                {
                    //And NO selected gun or NO items and your selected gun is 0 
                    if (false == hasAK2Left && false == hasM42Left && 0 == selectedItem2Left)
                    {
                        //it is in charge of itself and client removal
                        showPressEForPickup = true;


                        if (pickupKeyDown)
                        {
                            //Flipped script order, cuz saver, instead of Trigger this pickup now this packet is in charge of calling the cmd
                            //SEND - int _dropItemType, int arrayID
                            {
                                PIPScript.playerWhoIsControllingMeMasterScript.npInventoryScript.CallCmdPickupItem(8, otherGartetiaDropItemScript.arrayID);
                            }

                        }
                    }
                }

            }



            //If DROP is Hat to Shop for
            if (0 != otherGartetiaDropItemScript.hatID)
            {


                //it is in charge of itself and client removal
                showPressEForPickup = true;
                if (pickupKeyDown)
                {
                    //Flipped script order, cuz saver, instead of Trigger this pickup now this packet is in charge of calling the cmd
                    //SEND - int _dropItemType, int arrayID
                    {
                        PIPScript.playerWhoIsControllingMeMasterScript.npInventoryScript.CallCmdPickupHat(otherGartetiaDropItemScript.hatID, otherGartetiaDropItemScript.arrayID);
                    }

                }


            }






            //PRESS E TO PICK UP TEXT
            CanvasesMaster.instance.pressEToPickup = showPressEForPickup;

        }
        else
        {

            //PRESS E TO PICK UP TEXT
            CanvasesMaster.instance.pressEToPickup = false;


        }
    }





    void OnGUI()
    {

    }

    public void SetGoldBagSize(int numOfGold)
    {
        //Backup Clamp
        numOfGold = Mathf.Clamp(numOfGold, 0, 100);

        //calc scale
        float _newScale = 0.5f + (numOfGold * 0.2f);
        // Zero gold hides the bag entirely, so the 0.5 base scale only shows once at least one
        // gold is carried.
        if (numOfGold == 0)
        {
            goldRushBag.SetActive(false);
        }
        else
        {
            goldRushBag.SetActive(true);
        }

        //recalc speed
        PIPScript.gartetiaPlayerMoveScript.SetMoveSpeedMultiBasedOnInventory();


        goldRushBag.transform.localScale = new Vector3(1, 1, 1) * _newScale;
    }

}
