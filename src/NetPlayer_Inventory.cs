/*
 * Keeps each networked player's carried items in step across server and clients: weapons in two
 * hands, grenades, coins, a hat and Gold Rush gold. Owning clients ask the server through Cmd
 * methods. Each Cmd checks the request against server-side state, such as pool indexes, active
 * drop objects and held flags, then broadcasts a matching Rpc. Drop and pickup objects come from
 * shared pools and iterators on PreLoadedObjects.instance, so server and clients must agree on
 * pool indexes. The static constructor registers each command with an id and a handler, and the
 * CallCmd methods send the id, the netId and the arguments in the order the handlers read them
 * back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

/// <summary>
/// Sets this behaviour's network channel to 1 and its send interval to 0.1 seconds.
/// </summary>
[NetworkSettings (channel = 1, sendInterval = 0.1f)]
public class NetPlayer_Inventory : NetworkBehaviour
{
	/// <summary>
	/// Gives access to this player's PIPScript, which holds the inventory, weapon, mesh and health
	/// scripts, and to npHealthScript; almost every method here reads through it, so it must be
	/// assigned before use.
	/// </summary>
	public NetPlayerMaster npMasterScript;

	void Start()
	{
	}

	/// <summary>
	/// Runs only on the owning client while the player is alive and has a PIPScript. On a Use press
	/// it asks the server to drop whatever is selected, or the hat when neither hand has an item
	/// selected.
	/// </summary>
	void Update ()
	{
		// Other clients' copies of this player must not read local input.
		if (!isLocalPlayer)
		{return;}

		if (npMasterScript.PIPScript == null)
		{return;}

		if (npMasterScript.npHealthScript.isDead)
		{return;}

		// Input is only read on the frame the button goes down, so holding Use sends one drop
		// request per press.
		if (Input.GetButtonDown("Use"))
		{
			// Use is ignored while a canvas blocks character input or shows a pickup prompt, so
			// the same key press does not both pick up and drop.
			if (CanvasesMaster.instance.isDisablingCharacterInput)
			{return;}

			if (CanvasesMaster.instance.pressEToPickup)
			{return;}
			
			// Near a vehicle trigger or inside a vehicle, Use belongs to vehicle entry and exit,
			// so no drop is sent.
			if (npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.enterVehicleTriggerScript != null)
			{return;}

			if (npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.isInVehicle)
			{return;}

			// Either hand having a selection sends the drop path. If the selected id matches none
			// of the weapon branches (for example 5 or 6), nothing is sent at all, not even a hat
			// drop.
			if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem != 0 || npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left != 0)
			{
				// The right-hand slot maps ids 1 to 4 onto hasM4, hasAK, hasSniper and hasBazooka.
				// A drop is only requested when the flag agrees with the selection, and
				// CmdDropItem checks the same flag again on the server.
				if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasM4 && npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem == 1)
				{
					CmdDropItem(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem, 0, 0, 0, 0, -1);
				}

				if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasAK && npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem == 2)
				{
					CmdDropItem(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem, 0, 0, 0, 0, -1);
				}

				if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasSniper && npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem == 3)
				{
					CmdDropItem(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem, 0, 0, 0, 0, -1);
				}

				if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasBazooka && npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem == 4)
				{
					CmdDropItem(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem, 0, 0, 0, 0, -1);
				}

				// The left-hand slot uses ids 7 and 8, which pair with hasM42Left and hasAK2Left.
				// Both hands can be dropped in one press if both match.
				if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasM42Left && npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left == 7)
				{
					CmdDropItem(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left, 0, 0, 0, 0, -1);
				}

				if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasAK2Left && npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left == 8)
				{
					CmdDropItem(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left, 0, 0, 0, 0, -1);
				}
			}
			else
			{
				// With no hat the id sent is 0. CmdDropHat still passes its equality check, but
				// RpcDropHat then spawns nothing because selectedHatID is 0.
				CmdDropHat(npMasterScript.PIPScript.gartetiaPlayerMeshesScript.selectedHatID);
			}
		}
	}

	/// <summary>
	/// Bounds check used before indexing any array that came from a client. With Count 4, indexes 0
	/// to 3 pass, while -1, 4 or a null collection fail.
	/// </summary>
	static bool IsValidIndex(System.Collections.ICollection items, int index)
	{
		return items != null && index >= 0 && index < items.Count;
	}

	// Item Selection
    [Command]
    public void CmdSelectItem(int _itemID)
    {
    	// The server only relays the selection; it keeps no selection state here.
    	RpcSelectItem(_itemID);
    }
    [ClientRpc]
    void RpcSelectItem(int _itemID)
    {
    	// Logs and stops if the level loader singleton is absent, before any player script is
    	// touched.
    	if (GartetiaIsLoaded.instance == null)
    	{
    		Debug.LogError ("GartetiaIsLoaded.instance == null");
    		return;
    	}
    	// The owning client is skipped, so only other clients' copies of this player change their
    	// selected item.
    	if (isLocalPlayer)
		{return;}

	    npMasterScript.PIPScript.gartetiaPlayerInventoryScript.SelectItem(_itemID);
    }






	/// <summary>
	/// Empties the whole inventory on the server by calling CmdDropItem for each item held. Each
	/// call runs as a plain method on the server and takes the same checks and broadcasts as a
	/// client request, then gold and the hat follow.
	/// </summary>
	[Command]
	public void CmdDropAllPlayersItems()
	{
		if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasM4)
		{
			CmdDropItem(1, 0, 0, 0, 0, -1);
		}

		if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasAK)
		{
			CmdDropItem(2, 0, 0, 0, 0, -1);
		}

		if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasSniper)
		{
			CmdDropItem(3, 0, 0, 0, 0, -1);
		}

		if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasBazooka)
		{
			CmdDropItem(4, 0, 0, 0, 0, -1);
		}


		// The count is copied into j before looping because each server-side drop lowers
		// numOfGrenades through UpdateNumOfGrenades. With 3 grenades, j stays 3 and three drops go
		// out while the count falls 3→2→1→0. Coins below work the same way.
		if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.numOfGrenades >= 0)
		{
			for (int i=0,j=npMasterScript.PIPScript.gartetiaPlayerInventoryScript.numOfGrenades; i<j; i++)
			{
				CmdDropItem(5, 0, 0, 0, 0, -1);
			}
		}
		if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.numOfCoins >= 0)
		{
			for (int i=0,j=npMasterScript.PIPScript.gartetiaPlayerInventoryScript.numOfCoins; i<j; i++)
			{
				CmdDropItem(6, 0, 0, 0, 0, -1);
			}
		}


		if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasM42Left)
		{
			CmdDropItem(7, 0, 0, 0, 0, -1);
		}

		if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasAK2Left)
		{
			CmdDropItem(8, 0, 0, 0, 0, -1);
		}



		// Gold is only dropped in Gold Rush levels; CmdDropGold then does nothing when numOfGold
		// is below 1.
		if (PlugInLevel.instance != null)
		{
			if (PlugInLevel.instance.isGoldRush)
			{
				CmdDropGold();
			}
		}
		// The hat is dropped last and only if one is worn, which avoids the id-0 case that Update
		// can send.
		if (npMasterScript.PIPScript.gartetiaPlayerMeshesScript.selectedHatID != 0)
		{
			CmdDropHat(npMasterScript.PIPScript.gartetiaPlayerMeshesScript.selectedHatID);
		}
	}




	/// <summary>
	/// Lets any player's client knock an item out of another player's hands. The drop is routed to
	/// the inventory behaviour of whoever controls the target PIP, so the broadcast carries the
	/// victim's netId rather than the shooter's.
	/// </summary>
	[Command]
	public void CmdKnockWeaponOutOfHands(int playerIDToKockWeaponFrom, int itemID, int velX, int velY, int velZ, int angularVelSeed, int arrayID_ofPlayerWhoKnockedItem, Vector3 hitEffectPos, Vector3 hitEffectEular)
	{
		// The target index must be a valid PIP slot.
		if (!IsValidIndex(PreLoadedObjects.instance.playerGARTETIA_PIPScripts, playerIDToKockWeaponFrom))
		{return;}

		// -1 means no knocker and is allowed. Any other knocker index must be valid, because
		// RpcDropItem later reads that player's name from the same array.
		if (arrayID_ofPlayerWhoKnockedItem != -1 && !IsValidIndex(PreLoadedObjects.instance.playerGARTETIA_PIPScripts, arrayID_ofPlayerWhoKnockedItem))
		{return;}

		// A PIP with no controlling player has no inventory behaviour to drop through, so the
		// request is dropped.
		if (PreLoadedObjects.instance.playerGARTETIA_PIPScripts[playerIDToKockWeaponFrom].playerWhoIsControllingMeMasterScript == null)
		{return;}
		// Calls the victim's CmdDropItem directly on the server. Its own held-flag checks decide
		// whether anything is actually dropped, but the effect below plays regardless.
		PreLoadedObjects.instance.playerGARTETIA_PIPScripts[playerIDToKockWeaponFrom].playerWhoIsControllingMeMasterScript.npInventoryScript.CmdDropItem(itemID, velX, velY, velZ, angularVelSeed, arrayID_ofPlayerWhoKnockedItem);
		
		// Vector3.zero serves as the "no effect" value, so a hit exactly at the world origin shows
		// no metal spark.
		if (hitEffectPos != Vector3.zero)
		{
			RpcHitMetalEffect(hitEffectPos, hitEffectEular);
		}
	}

	/// <summary>
	/// Plays the metal bullet-hit effect at the given position and rotation on every client except
	/// the one that owns this behaviour.
	/// </summary>
	[ClientRpc]
	void RpcHitMetalEffect(Vector3 pos, Vector3 eularAngles)
	{
		if (isLocalPlayer)
		{return;}

		if (PreLoadedObjects.instance == null)
		{return;}

		PreLoadedObjects.instance.UseBulletHitMetal(null, pos, eularAngles, 1.0f);
	}




	/// <summary>
	/// Server side of every item drop; the item ids are the same as in Update. It validates that
	/// the player still holds the item, takes the next slot from the matching drop pool, and reads
	/// real ammo from the weapon script. It then broadcasts the slot and runs the same drop
	/// locally.
	/// </summary>
	[Command]
	public void CmdDropItem(int itemID, int velX, int velY, int velZ, int angularVelSeed, int arrayID_ofPlayerWhoKnockedItem)
	{
		// The knocker index is checked again here because CmdDropItem can also be reached straight
		// from a client, not only through CmdKnockWeaponOutOfHands.
		if (arrayID_ofPlayerWhoKnockedItem != -1 && !IsValidIndex(PreLoadedObjects.instance.playerGARTETIA_PIPScripts, arrayID_ofPlayerWhoKnockedItem))
		{return;}

		// These stay 0 for grenades, coins and unknown ids. For an unknown id the Rpc and DropItem
		// still run with slot 0, but DropItem matches no branch.
		int arrayID=0;
		int ammo=0;
		int ammoInClip=0;

		// Each pool iterator wraps before use, not after. With an M4 pool of length 4 and iterator
		// 4, the iterator resets to 0, slot 0 is used and the iterator becomes 1. A full cycle
		// reuses the oldest dropped object.
		if (itemID == 1)
		{
			if (!npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasM4)
			{return;}
			if (PreLoadedObjects.instance.dropItemM4Ittor >= PreLoadedObjects.instance.itemDropM4Array.Length)
			{PreLoadedObjects.instance.dropItemM4Ittor = 0;}

			arrayID = PreLoadedObjects.instance.dropItemM4Ittor;
			PreLoadedObjects.instance.dropItemM4Ittor++;

			ammo = npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.ammo;
			ammoInClip = npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.ammoInClip;
		}
		if (itemID == 2)
		{
			if (!npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasAK)
			{return;}
			if (PreLoadedObjects.instance.dropItemAKIttor >= PreLoadedObjects.instance.itemDropAKArray.Length)
			{PreLoadedObjects.instance.dropItemAKIttor = 0;}

			arrayID = PreLoadedObjects.instance.dropItemAKIttor;
			PreLoadedObjects.instance.dropItemAKIttor++;

			ammo = npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.ammo;
			ammoInClip = npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.ammoInClip;
		}
		if (itemID == 3)
		{
			if (!npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasSniper)
			{return;}
			if (PreLoadedObjects.instance.dropItemSniperIttor >= PreLoadedObjects.instance.itemDropSniperArray.Length)
			{PreLoadedObjects.instance.dropItemSniperIttor = 0;}

			arrayID = PreLoadedObjects.instance.dropItemSniperIttor;
			PreLoadedObjects.instance.dropItemSniperIttor++;

			ammo = npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.ammo;
			ammoInClip = npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.ammoInClip;
		}
		if (itemID == 4)
		{
			if (!npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasBazooka)
			{return;}
			if (PreLoadedObjects.instance.dropItemBazookaIttor >= PreLoadedObjects.instance.itemDropBazookaArray.Length)
			{PreLoadedObjects.instance.dropItemBazookaIttor = 0;}

			arrayID = PreLoadedObjects.instance.dropItemBazookaIttor;
			PreLoadedObjects.instance.dropItemBazookaIttor++;

			ammo = npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.ammo;
			ammoInClip = npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.ammoInClip;
		}

		// Grenades and coins are validated by count (at least 1) instead of a flag, and carry no
		// ammo.
		if (itemID == 5)
		{
			if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.numOfGrenades < 1)
			{return;}
			if (PreLoadedObjects.instance.dropItemGrenadeIttor >= PreLoadedObjects.instance.itemDropGrenadeArray.Length)
			{PreLoadedObjects.instance.dropItemGrenadeIttor = 0;}

			arrayID = PreLoadedObjects.instance.dropItemGrenadeIttor;
			PreLoadedObjects.instance.dropItemGrenadeIttor++;
		}
		if (itemID == 6)
		{
			if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.numOfCoins < 1)
			{return;}
			if (PreLoadedObjects.instance.dropItemCoinIttor >= PreLoadedObjects.instance.itemDropCoinArray.Length)
			{PreLoadedObjects.instance.dropItemCoinIttor = 0;}

			arrayID = PreLoadedObjects.instance.dropItemCoinIttor;
			PreLoadedObjects.instance.dropItemCoinIttor++;
		}


		// The left-hand M4 shares the M4 pool and iterator with item 1, so both kinds of M4 draw
		// slots from one sequence. Item 8 likewise shares the AK pool with item 2.
		if (itemID == 7)
		{
			if (!npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasM42Left)
			{return;}
			if (PreLoadedObjects.instance.dropItemM4Ittor >= PreLoadedObjects.instance.itemDropM4Array.Length)
			{PreLoadedObjects.instance.dropItemM4Ittor = 0;}

			arrayID = PreLoadedObjects.instance.dropItemM4Ittor;
			PreLoadedObjects.instance.dropItemM4Ittor++;

			ammo = npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM42LeftScript.ammo;
			ammoInClip = npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM42LeftScript.ammoInClip;
		}
		if (itemID == 8)
		{
			if (!npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasAK2Left)
			{return;}
			if (PreLoadedObjects.instance.dropItemAKIttor >= PreLoadedObjects.instance.itemDropAKArray.Length)
			{PreLoadedObjects.instance.dropItemAKIttor = 0;}

			arrayID = PreLoadedObjects.instance.dropItemAKIttor;
			PreLoadedObjects.instance.dropItemAKIttor++;

			ammo = npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAK2LeftScript.ammo;
			ammoInClip = npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAK2LeftScript.ammoInClip;
		}

		// The Rpc is sent before the local drop because DropItem clears the held flag. The clients
		// get the pool slot chosen here, so every machine places the drop in the same pooled
		// object.
		RpcDropItem(itemID, arrayID, velX, velY, velZ, angularVelSeed, arrayID_ofPlayerWhoKnockedItem);
		// Only the server passes real ammo into the dropped object. CmdPickupItem later reads it
		// back from there and sends it in RpcPickupItem, which is how clients learn the ammo even
		// though RpcDropItem carries 0.
		DropItem(ammo, ammoInClip, itemID, arrayID, velX, velY, velZ, angularVelSeed, arrayID_ofPlayerWhoKnockedItem);
	}

	/// <summary>
	/// Client side of a drop: it shows the knocked-out tooltip to the victim and repeats the drop
	/// visuals and flag changes.
	/// </summary>
	[ClientRpc]
	void RpcDropItem(int itemID, int arrayID, int velX, int velY, int velZ, int angularVelSeed, int arrayID_ofPlayerWhoKnockedItem)
	{
		// The server, including a host's client, already ran DropItem inside CmdDropItem, so
		// running it again would double the effects.
		if (isServer)
		{return;}

		// Only the owning client of the player who lost the item sees the message, and only when a
		// knocker was given. The name lookup relies on the index validated in CmdDropItem.
		if (isLocalPlayer && arrayID_ofPlayerWhoKnockedItem != -1)
		{
			CanvasToolTip.instance.Use(PreLoadedObjects.instance.playerGARTETIA_PIPScripts[arrayID_ofPlayerWhoKnockedItem].playerName + " Shot A Weapon Out Of Your Hands!", 1, 4.0f);
		}
		// Ammo is passed as 0 on clients; see the note in CmdDropItem.
		DropItem(0, 0, itemID, arrayID, velX, velY, velZ, angularVelSeed, arrayID_ofPlayerWhoKnockedItem);
	}

	/// <summary>
	/// Shared by server and clients. It spawns the pooled drop object at the held item's current
	/// pose with the given slot, then clears the held flag or lowers the count. Every weapon drop
	/// also clears hasPrimaryWeapon.
	/// </summary>
	void DropItem(int ammo, int ammoInClip, int itemID, int arrayID, int velX, int velY, int velZ, int angularVelSeed, int arrayID_ofPlayerWhoKnockedItem)
	{
		// Quits quietly if the pools or the player's PIP are not ready, so a late Rpc cannot throw
		// here.
		if (PreLoadedObjects.instance == null || npMasterScript.PIPScript == null)
		{
			return;
		}

		// The deselect sound is skipped for dead players, so dropping everything on death is
		// silent.
		if (!npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead)
		{
			PreLoadedObjects.instance.UseAudioSource(PreLoadedObjects.instance.audioClip_deselectItem, null, npMasterScript.PIPScript.trans.position, 20.0f, 0.7f, 1.0f, 0.2f, true, 0.0f, true);
		}


		// The drop inherits the player's rigidbody velocity plus the integer push from the
		// request. Example: body velocity (1, 0, 2) with push (3, 5, 0) gives (4, 5, 2). Plain
		// drops pass 0, 0, 0 and keep only the body's motion.
		Vector3 dropVel = npMasterScript.PIPScript.rb.velocity + new Vector3(velX, velY, velZ);


		if (itemID == 1)
		{
			PreLoadedObjects.instance.UseDropItemM4(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.weaponGM.transform.position, npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.weaponGM.transform.eulerAngles, dropVel, angularVelSeed, ammo, ammoInClip, arrayID);
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasM4 = false;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasPrimaryWeapon = false;
		}
		if (itemID == 2)
		{
			PreLoadedObjects.instance.UseDropItemAK(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.weaponGM.transform.position, npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.weaponGM.transform.eulerAngles, dropVel, angularVelSeed, ammo, ammoInClip, arrayID);
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasAK = false;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasPrimaryWeapon = false;
		}
		if (itemID == 3)
		{
			PreLoadedObjects.instance.UseDropItemSniper(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.weaponGM.transform.position, npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.weaponGM.transform.eulerAngles, dropVel, angularVelSeed, ammo, ammoInClip, arrayID);
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasSniper = false;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasPrimaryWeapon = false;
		}
		if (itemID == 4)
		{
			PreLoadedObjects.instance.UseDropItemBazooka(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.weaponGM.transform.position, npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.weaponGM.transform.eulerAngles, dropVel, angularVelSeed, ammo, ammoInClip, arrayID);
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasBazooka = false;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasPrimaryWeapon = false;
		}


		// The grenade drop starts at the first belt grenade's pose. The count goes through
		// UpdateNumOfGrenades rather than a direct decrement, so that method's other work also
		// runs.
		if (itemID == 5)
		{
			PreLoadedObjects.instance.UseDropItemGrenade(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaGrenadesScript.BeltGrenade1.transform.position, npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaGrenadesScript.BeltGrenade1.transform.eulerAngles, dropVel, angularVelSeed, arrayID);
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.UpdateNumOfGrenades(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.numOfGrenades - 1);
		}
		// Coins spawn at the in-hand grenade transform, since they have no model of their own
		// here.
		if (itemID == 6)
		{
			PreLoadedObjects.instance.UseDropItemCoin(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaGrenadesScript.grenadeInHandTrans.position, npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaGrenadesScript.grenadeInHandTrans.eulerAngles, dropVel, angularVelSeed, arrayID);
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.UpdateNumOfCoins(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.numOfCoins - 1);
		}



		if (itemID == 7)
		{
			PreLoadedObjects.instance.UseDropItemM4(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM42LeftScript.weaponGM.transform.position, npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM42LeftScript.weaponGM.transform.eulerAngles, dropVel, angularVelSeed, ammo, ammoInClip, arrayID);
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasM42Left = false;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasPrimaryWeapon = false;
		}
		if (itemID == 8)
		{
			PreLoadedObjects.instance.UseDropItemAK(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAK2LeftScript.weaponGM.transform.position, npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAK2LeftScript.weaponGM.transform.eulerAngles, dropVel, angularVelSeed, ammo, ammoInClip, arrayID);
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasAK2Left = false;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasPrimaryWeapon = false;
		}


		// After losing an item, the owner switches its selection to 0 (empty hands) so it does not
		// stay on a weapon it no longer has.
		if (isLocalPlayer)
		{
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.SelectItem(0);
		}
	}


	/// <summary>
	/// Drops the worn hat only if the id still matches the server's view, which makes a stale or
	/// repeated request a no-op.
	/// </summary>
	[Command]
	public void CmdDropHat(int _hatid)
	{
		if (npMasterScript.PIPScript.gartetiaPlayerMeshesScript.selectedHatID != _hatid)
		{return;}

		// The server chooses the hat drop slot and sends it, so all clients use the same pooled
		// hat object.
		int arrayID = PreLoadedObjects.instance.ServerGetNextAvailableDropItemIdToSync(7);
		RpcDropHat(arrayID, _hatid);
	}
	/// <summary>
	/// Runs on every client, including the owner and host.
	/// </summary>
	[ClientRpc]
	public void RpcDropHat(int _arrayID, int _hatid)
	{
		if (PreLoadedObjects.instance == null)
		{return;}

		// Spawns the hat at the head hitbox pose with the velocity recorded before impact. The hat
		// id comes from local mesh state, not from the message.
		if (npMasterScript.PIPScript.gartetiaPlayerMeshesScript.selectedHatID != 0)
		{
			PreLoadedObjects.instance.UseDropItemHat(npMasterScript.PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.position, npMasterScript.PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.eulerAngles, npMasterScript.PIPScript.gartetiaPlayerHealthScript.velBeforeImpact, _arrayID, npMasterScript.PIPScript.gartetiaPlayerMeshesScript.selectedHatID);
		}

		// Clears the worn hat only when it still equals the dropped id, so a hat picked up in
		// between is not removed.
		if (npMasterScript.PIPScript.gartetiaPlayerMeshesScript.selectedHatID == _hatid)
		{
			npMasterScript.PIPScript.gartetiaPlayerMeshesScript.ChangeHat(0);
		}
	}



	/// <summary>
	/// Checks that the hat drop slot exists and is still active on the server. A worn hat is
	/// dropped first, then everyone is told to wear the new one.
	/// </summary>
	[Command]
	public void CmdPickupHat(int hatID, int dropItemArrayID)
	{
		if (!IsValidIndex(PreLoadedObjects.instance.itemDropHat, dropItemArrayID))
		{return;}
		if (!PreLoadedObjects.instance.itemDropHat[dropItemArrayID].gameObject.activeSelf)
		{return;}

		// The drop Rpc is queued before the pickup Rpc, so clients spawn the old hat from their
		// current mesh state before ChangeHat replaces it.
		if (npMasterScript.PIPScript.gartetiaPlayerMeshesScript.selectedHatID != 0)
		{
			CmdDropHat(npMasterScript.PIPScript.gartetiaPlayerMeshesScript.selectedHatID);
		}
		RpcPickupHat(hatID, dropItemArrayID);
	}
	/// <summary>
	/// Runs on all clients. It does not bounds-check, so it relies on the server having validated
	/// dropItemArrayID.
	/// </summary>
	[ClientRpc]
	public void RpcPickupHat(int hatID, int dropItemArrayID)
	{
		npMasterScript.PIPScript.gartetiaPlayerMeshesScript.ChangeHat(hatID);
		PreLoadedObjects.instance.itemDropHat[dropItemArrayID].gameObject.SetActive(false);
	}








	/// <summary>
	/// Server check for an item pickup. It picks the pool for itemID, confirms the slot is in range
	/// and its object is still active, and reads the ammo stored in it. Only then does it broadcast
	/// RpcPickupItem with the server's ammo.
	/// </summary>
	[Command]
	public void CmdPickupItem(int itemID, int dropItemArrayID)
	{
		bool itemObjectIsAvailableForPickup = false;
		int ammo = 0;
		int ammoInClip = 0;

		// Ids 1 and 7 both use the M4 pool and 2 and 8 the AK pool, matching the pools used on
		// drop.
		System.Collections.ICollection dropItems = null;
		if (itemID == 1 || itemID == 7)
		{dropItems = PreLoadedObjects.instance.itemDropM4Array;}
		if (itemID == 2 || itemID == 8)
		{dropItems = PreLoadedObjects.instance.itemDropAKArray;}
		if (itemID == 3)
		{dropItems = PreLoadedObjects.instance.itemDropSniperArray;}
		if (itemID == 4)
		{dropItems = PreLoadedObjects.instance.itemDropBazookaArray;}
		if (itemID == 5)
		{dropItems = PreLoadedObjects.instance.itemDropGrenadeArray;}
		if (itemID == 6)
		{dropItems = PreLoadedObjects.instance.itemDropCoinArray;}

		// An unknown id leaves dropItems null and skips this check. The later branches then match
		// nothing, the flag stays false and no Rpc is sent.
		if (dropItems != null && !IsValidIndex(dropItems, dropItemArrayID))
		{return;}

		if (itemID == 1)
		{
			itemObjectIsAvailableForPickup = PreLoadedObjects.instance.itemDropM4Array[dropItemArrayID].gameObject.activeSelf;
			ammo = PreLoadedObjects.instance.itemDropM4Array[dropItemArrayID].ammo;
			ammoInClip = PreLoadedObjects.instance.itemDropM4Array[dropItemArrayID].ammoInClip;
		}
		if (itemID == 2)
		{
			itemObjectIsAvailableForPickup = PreLoadedObjects.instance.itemDropAKArray[dropItemArrayID].gameObject.activeSelf;
			ammo = PreLoadedObjects.instance.itemDropAKArray[dropItemArrayID].ammo;
			ammoInClip = PreLoadedObjects.instance.itemDropAKArray[dropItemArrayID].ammoInClip;
		}
		if (itemID == 3)
		{
			itemObjectIsAvailableForPickup = PreLoadedObjects.instance.itemDropSniperArray[dropItemArrayID].gameObject.activeSelf;
			ammo = PreLoadedObjects.instance.itemDropSniperArray[dropItemArrayID].ammo;
			ammoInClip = PreLoadedObjects.instance.itemDropSniperArray[dropItemArrayID].ammoInClip;
		}
		if (itemID == 4)
		{
			itemObjectIsAvailableForPickup = PreLoadedObjects.instance.itemDropBazookaArray[dropItemArrayID].gameObject.activeSelf;
			ammo = PreLoadedObjects.instance.itemDropBazookaArray[dropItemArrayID].ammo;
			ammoInClip = PreLoadedObjects.instance.itemDropBazookaArray[dropItemArrayID].ammoInClip;
		}


		// Grenade and coin pickups only need the active check; their ammo stays 0 and is ignored
		// by the Rpc.
		if (itemID == 5)
		{
			itemObjectIsAvailableForPickup = PreLoadedObjects.instance.itemDropGrenadeArray[dropItemArrayID].gameObject.activeSelf;
		}
		if (itemID == 6)
		{
			itemObjectIsAvailableForPickup = PreLoadedObjects.instance.itemDropCoinArray[dropItemArrayID].gameObject.activeSelf;
		}



		if (itemID == 7)
		{
			itemObjectIsAvailableForPickup = PreLoadedObjects.instance.itemDropM4Array[dropItemArrayID].gameObject.activeSelf;
			ammo = PreLoadedObjects.instance.itemDropM4Array[dropItemArrayID].ammo;
			ammoInClip = PreLoadedObjects.instance.itemDropM4Array[dropItemArrayID].ammoInClip;
		}
		if (itemID == 8)
		{
			itemObjectIsAvailableForPickup = PreLoadedObjects.instance.itemDropAKArray[dropItemArrayID].gameObject.activeSelf;
			ammo = PreLoadedObjects.instance.itemDropAKArray[dropItemArrayID].ammo;
			ammoInClip = PreLoadedObjects.instance.itemDropAKArray[dropItemArrayID].ammoInClip;
		}


		// An inactive object means someone else already took it, so a second player's request for
		// the same slot is silently dropped.
		if (itemObjectIsAvailableForPickup)
		{
			RpcPickupItem(itemID, dropItemArrayID, ammo, ammoInClip);
		}
	}

	/// <summary>
	/// Applies a pickup everywhere. The owning client first asks the server to drop whatever
	/// occupies the hands. Then every copy sets the held flag and ammo, selects the new item, turns
	/// the pooled object off and plays the pickup sound.
	/// </summary>
	[ClientRpc]
	public void RpcPickupItem(int itemID, int dropItemArrayID, int ammo, int ammoInClip)
	{
		if (PreLoadedObjects.instance == null)
		{return;}


		// Only the owner sends drop requests, so each swap is requested once rather than once per
		// client.
		if (isLocalPlayer)
		{
			if (itemID != 5 && itemID != 6)
			{
				if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem != 0)
				{
					// When picking up a left-hand weapon (7 or 8), a right-hand M4 or AK is kept,
					// while a sniper or bazooka is still dropped. Any other weapon pickup drops
					// whatever right-hand weapon is selected.
					if (itemID != 7 && itemID != 8)
					{
						if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasM4 && npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem == 1)
						{
							CmdDropItem(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem, 0, 0, 0, 0, -1);
							npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasM4 = false;
						}
						if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasAK && npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem == 2)
						{
							CmdDropItem(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem, 0, 0, 0, 0, -1);
							npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasAK = false;
						}
					}

					if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasSniper && npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem == 3)
					{
						CmdDropItem(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem, 0, 0, 0, 0, -1);
						npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasSniper = false;
					}
					
					if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasBazooka && npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem == 4)
					{
						CmdDropItem(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem, 0, 0, 0, 0, -1);
						npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasBazooka = false;
					}
				}


				// Any weapon pickup, including 7 or 8, drops the currently selected left-hand
				// weapon.
				if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left != 0)
				{
					if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasM42Left && npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left == 7)
					{
						CmdDropItem(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left, 0, 0, 0, 0, -1);
						npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasM42Left = false;
					}
					if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasAK2Left && npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left == 8)
					{
						CmdDropItem(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left, 0, 0, 0, 0, -1);
						npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasAK2Left = false;
					}
				}
			}
		}
		
		
		// Ammo comes from the server's record of the dropped object, so every client ends with the
		// same counts.
		if (itemID == 1)
		{
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasM4 = true;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.ammo = ammo;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.ammoInClip = ammoInClip;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.SelectItem(1);

			PreLoadedObjects.instance.itemDropM4Array[dropItemArrayID].Off();
			PreLoadedObjects.instance.UseAudioSource(PreLoadedObjects.instance.audioClip_PickupWeapon, null, npMasterScript.PIPScript.trans.position, 20.0f, 0.7f, 1.0f, 0.2f, true, 0.0f, true);
		}
		if (itemID == 2)
		{
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasAK = true;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.ammo = ammo;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.ammoInClip = ammoInClip;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.SelectItem(2);

			PreLoadedObjects.instance.itemDropAKArray[dropItemArrayID].Off();
			PreLoadedObjects.instance.UseAudioSource(PreLoadedObjects.instance.audioClip_PickupWeapon, null, npMasterScript.PIPScript.trans.position, 20.0f, 0.7f, 1.0f, 0.2f, true, 0.0f, true);
		}
		if (itemID == 3)
		{
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasSniper = true;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.ammo = ammo;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.ammoInClip = ammoInClip;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.SelectItem(3);

			PreLoadedObjects.instance.itemDropSniperArray[dropItemArrayID].Off();
			PreLoadedObjects.instance.UseAudioSource(PreLoadedObjects.instance.audioClip_PickupWeapon, null, npMasterScript.PIPScript.trans.position, 20.0f, 0.7f, 1.0f, 0.2f, true, 0.0f, true);
		}
		if (itemID == 4)
		{
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasBazooka = true;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.ammo = ammo;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.ammoInClip = ammoInClip;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.SelectItem(4);

			PreLoadedObjects.instance.itemDropBazookaArray[dropItemArrayID].Off();
			PreLoadedObjects.instance.UseAudioSource(PreLoadedObjects.instance.audioClip_PickupWeapon, null, npMasterScript.PIPScript.trans.position, 20.0f, 0.7f, 1.0f, 0.2f, true, 0.0f, true);
		}



		// Increments first, then passes the new total to UpdateNumOfGrenades so the display
		// follows. Coins below do it in one call with +1.
		if (itemID == 5)
		{
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.numOfGrenades++;

			PreLoadedObjects.instance.itemDropGrenadeArray[dropItemArrayID].Off();
			PreLoadedObjects.instance.UseAudioSource(PreLoadedObjects.instance.audioClip_PickupWeapon, null, npMasterScript.PIPScript.trans.position, 20.0f, 0.7f, 1.0f, 0.2f, true, 0.0f, true);

			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.UpdateNumOfGrenades(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.numOfGrenades);
		}
		if (itemID == 6)
		{
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.UpdateNumOfCoins(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.numOfCoins + 1);

			PreLoadedObjects.instance.itemDropCoinArray[dropItemArrayID].Off();
			PreLoadedObjects.instance.UseAudioSource(PreLoadedObjects.instance.audioClip_PickupCoin, null, npMasterScript.PIPScript.trans.position, 20.0f, 0.7f, 1.0f, 0.2f, true, 0.0f, true);
		}



		if (itemID == 7)
		{
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasM42Left = true;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM42LeftScript.ammo = ammo;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM42LeftScript.ammoInClip = ammoInClip;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.SelectItem(7);

			PreLoadedObjects.instance.itemDropM4Array[dropItemArrayID].Off();
			PreLoadedObjects.instance.UseAudioSource(PreLoadedObjects.instance.audioClip_PickupWeapon, null, npMasterScript.PIPScript.trans.position, 20.0f, 0.7f, 1.0f, 0.2f, true, 0.0f, true);
		}
		if (itemID == 8)
		{
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.hasAK2Left = true;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAK2LeftScript.ammo = ammo;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAK2LeftScript.ammoInClip = ammoInClip;
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.SelectItem(8);

			PreLoadedObjects.instance.itemDropAKArray[dropItemArrayID].Off();
			PreLoadedObjects.instance.UseAudioSource(PreLoadedObjects.instance.audioClip_PickupWeapon, null, npMasterScript.PIPScript.trans.position, 20.0f, 0.7f, 1.0f, 0.2f, true, 0.0f, true);
		}
	}
	




	/// <summary>
	/// Relays an ammo reset to every client, including the owner and host.
	/// </summary>
	[Command]
	public void CmdResetAmmo()
	{
		RpcResetAmmo();
	}
	[ClientRpc]
	public void RpcResetAmmo()
	{
		npMasterScript.PIPScript.gartetiaPlayerInventoryScript.ResetAmmo();
	}




	/// <summary>
	/// Relays the owner's grenade count to the other clients.
	/// </summary>
	[Command]
	public void CmdUpdateNumOfGrenades(int numOfGrenades)
	{
		RpcUpdateNumOfGrenades(numOfGrenades);
	}
	[ClientRpc]
	public void RpcUpdateNumOfGrenades(int numOfGrenades)
	{
		// The owner already holds this count, so it skips the update.
		if (isLocalPlayer)
		{return;}

		npMasterScript.PIPScript.gartetiaPlayerInventoryScript.UpdateNumOfGrenades(numOfGrenades);
	}



	/// <summary>
	/// Sent by the player who shot a belt grenade; playerPIPArrayID names the victim's PIP. Both
	/// Rpcs are sent on the victim's controlling inventory behaviour, so they reach all copies of
	/// the victim.
	/// </summary>
	[Command]
	public void CmdSubtractShotBeltGrenade(int playerPIPArrayID)
	{
		if (!IsValidIndex(PreLoadedObjects.instance.playerGARTETIA_PIPScripts, playerPIPArrayID))
		{return;}
		if (PreLoadedObjects.instance.playerGARTETIA_PIPScripts[playerPIPArrayID].playerWhoIsControllingMeMasterScript != null)
		{
			PreLoadedObjects.instance.playerGARTETIA_PIPScripts[playerPIPArrayID].playerWhoIsControllingMeMasterScript.npInventoryScript.RpcSubtractShotBeltGrenade();
			// The shooter is identified by this behaviour's own PIP array index.
			PreLoadedObjects.instance.playerGARTETIA_PIPScripts[playerPIPArrayID].playerWhoIsControllingMeMasterScript.npInventoryScript.RpcTellPlayerWhoShotThierGrenade(npMasterScript.PIPScript.playerArrayID);
		}
	}
	/// <summary>
	/// Only the victim's owning client shows who shot the grenade.
	/// </summary>
	[ClientRpc]
	public void RpcTellPlayerWhoShotThierGrenade(int playerID)
	{
		if (isLocalPlayer)
		{
			CanvasToolTip.instance.Use(PreLoadedObjects.instance.playerGARTETIA_PIPScripts[playerID].playerName + " Shot A Grenade Off Of Your Belt!", 1, 4.0f);
		}
	}
	/// <summary>
	/// Every copy of the victim lowers its grenade count by one; the count is not checked here.
	/// </summary>
	[ClientRpc]
	public void RpcSubtractShotBeltGrenade()
	{
		npMasterScript.PIPScript.gartetiaPlayerInventoryScript.UpdateNumOfGrenades(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.numOfGrenades - 1);
	}




	/// <summary>
	/// Checks a gold pickup request: the PIP index must be valid and alive, and the chosen piece
	/// must exist and be active. Pile 1 and pile 2 are the team piles and 3 is the pool of dropped
	/// gold.
	/// </summary>
	[Command]
	public void CmdPickupGoldRushGoldPiece(int pipID, int pile1or2or3forDropGold, int goldArrayID)
	{
		if (PreLoadedObjects.instance == null)
		{return;}

		if (!IsValidIndex(PreLoadedObjects.instance.playerGARTETIA_PIPScripts, pipID))
		{return;}

		if (PreLoadedObjects.instance.playerGARTETIA_PIPScripts[pipID].gartetiaPlayerHealthScript.isDead)
		{return;}
		
		// Each pile test has no braces, so the following if is its only body: the index and active
		// checks run only for the pile that was named. Any other pile number sends nothing.
		if (pile1or2or3forDropGold == 1)
		if (IsValidIndex(PlugInLevel.instance.goldRushPile1.goldScriptArray, goldArrayID) && PlugInLevel.instance.goldRushPile1.goldScriptArray[goldArrayID].gameObject.activeSelf)
		{
			RpcPickupGoldRushGoldPiece(pipID, pile1or2or3forDropGold, goldArrayID);
		}

		if (pile1or2or3forDropGold == 2)
		if (IsValidIndex(PlugInLevel.instance.goldRushPile2.goldScriptArray, goldArrayID) && PlugInLevel.instance.goldRushPile2.goldScriptArray[goldArrayID].gameObject.activeSelf)
		{
			RpcPickupGoldRushGoldPiece(pipID, pile1or2or3forDropGold, goldArrayID);
		}

		if (pile1or2or3forDropGold == 3)
		if (IsValidIndex(PlugInLevel.instance.goldRushDropGoldArray, goldArrayID) && PlugInLevel.instance.goldRushDropGoldArray[goldArrayID].gameObject.activeSelf)
		{
			RpcPickupGoldRushGoldPiece(pipID, pile1or2or3forDropGold, goldArrayID);
		}
	}

	/// <summary>
	/// Applies the pickup on every client. It adds one to the picking PIP's gold, hides the piece
	/// and, on the server, sends the new pile counts.
	/// </summary>
	[ClientRpc]
	public void RpcPickupGoldRushGoldPiece(int pipID, int pile1or2or3forDropGold, int goldArrayID)
	{
		if (PreLoadedObjects.instance == null)
		{return;}

		// The gold goes to the PIP named by pipID, which need not be this behaviour's own player.
		PreLoadedObjects.instance.playerGARTETIA_PIPScripts[pipID].gartetiaPlayerInventoryScript.numOfGold++;

		if (pile1or2or3forDropGold == 1)
		{
			PlugInLevel.instance.goldRushPile1.goldScriptArray[goldArrayID].gameObject.SetActive(false);

			// Only the server recounts a team pile and broadcasts it through NetworkPIL, so the
			// count is sent once.
			if (isServer)
			NetworkPIL.instance.RpcUpdateNumOfGoldOnTeamPile1(PlugInLevel.instance.goldRushPile1.CalculateNumOfPiecesOnPile());
		}
		if (pile1or2or3forDropGold == 2)
		{
			PlugInLevel.instance.goldRushPile2.goldScriptArray[goldArrayID].gameObject.SetActive(false);

			if (isServer)
			NetworkPIL.instance.RpcUpdateNumOfGoldOnTeamPile2(PlugInLevel.instance.goldRushPile2.CalculateNumOfPiecesOnPile());
		}
		if (pile1or2or3forDropGold == 3)
		{
			PlugInLevel.instance.goldRushDropGoldArray[goldArrayID].gameObject.SetActive(false);
		}


		// The owner then reports its own numOfGold, so every copy sizes its gold bag to match.
		if (isLocalPlayer)
		{
			CmdSetGoldBagSize(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.numOfGold);
		}
	}



	/// <summary>
	/// Broadcasts the bag size to all clients, including the owner, which runs the same
	/// SetGoldBagSize.
	/// </summary>
	[Command]
	public void CmdSetGoldBagSize(int numOfGold)
	{
		RpcSetGoldBagSize(numOfGold);
	}
	[ClientRpc]
	public void RpcSetGoldBagSize(int numOfGold)
	{
		npMasterScript.PIPScript.gartetiaPlayerInventoryScript.SetGoldBagSize(numOfGold);
	}




	/// <summary>
	/// Sends the full gold count for dropping; with none held, nothing is sent.
	/// </summary>
	[Command]
	public void CmdDropGold()
	{
		if (npMasterScript.PIPScript.gartetiaPlayerInventoryScript.numOfGold < 1)
		{return;}

		RpcDropGold(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.numOfGold);
	}

	/// <summary>
	/// Empties the gold bag and scatters numOfPices pieces from the dropped-gold pool behind the
	/// player on every client.
	/// </summary>
	[ClientRpc]
	public void RpcDropGold(int numOfPices)
	{
		// The count is reset before the owner reports bag size, so the owner sends 0.
		npMasterScript.PIPScript.gartetiaPlayerInventoryScript.numOfGold = 0;
		
		if (isLocalPlayer)
			CmdSetGoldBagSize(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.numOfGold);


		int itter = 0;

		// Walks the pool in order, reusing only inactive pieces. Example with numOfPices 3: the
		// first three inactive pieces are turned on and the loop returns. If fewer are free, only
		// those are placed and the rest of the count is lost.
		foreach (GoldRushGold goldPieces in PlugInLevel.instance.goldRushDropGoldArray)
		{
			if (goldPieces.gameObject.activeSelf)
			{continue;}

			itter++;

			goldPieces.gameObject.SetActive(true);

			// Each piece lands half a unit behind the player plus a random offset within a
			// 0.35-unit sphere. The offset is drawn on each client separately, so positions can
			// differ between machines.
			goldPieces.transform.position = npMasterScript.PIPScript.trans.position + -npMasterScript.PIPScript.trans.forward*0.5f
			+ Random.insideUnitSphere*0.35f;

			if (itter >= numOfPices)
			{
				return;
			}
		}
	}

	void UNetVersion()
	{
	}

	/// <summary>
	/// Server-side entry for CmdSelectItem messages. It refuses to run unless the server is active,
	/// then reads the arguments in the order CallCmdSelectItem wrote them. The other Invoke
	/// handlers below follow the same pattern.
	/// </summary>
	protected static void InvokeCmdCmdSelectItem(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSelectItem called on client.");
			return;
		}
		((NetPlayer_Inventory)obj).CmdSelectItem((int)reader.ReadPackedUInt32());
	}

	protected static void InvokeCmdCmdDropAllPlayersItems(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDropAllPlayersItems called on client.");
			return;
		}
		((NetPlayer_Inventory)obj).CmdDropAllPlayersItems();
	}

	protected static void InvokeCmdCmdKnockWeaponOutOfHands(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdKnockWeaponOutOfHands called on client.");
			return;
		}
		((NetPlayer_Inventory)obj).CmdKnockWeaponOutOfHands((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadVector3(), reader.ReadVector3());
	}

	protected static void InvokeCmdCmdPickupHat(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdPickupHat called on client.");
			return;
		}
		((NetPlayer_Inventory)obj).CmdPickupHat((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
	}

	protected static void InvokeCmdCmdPickupItem(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdPickupItem called on client.");
			return;
		}
		((NetPlayer_Inventory)obj).CmdPickupItem((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
	}

	protected static void InvokeCmdCmdResetAmmo(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdResetAmmo called on client.");
			return;
		}
		((NetPlayer_Inventory)obj).CmdResetAmmo();
	}

	protected static void InvokeCmdCmdUpdateNumOfGrenades(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdUpdateNumOfGrenades called on client.");
			return;
		}
		((NetPlayer_Inventory)obj).CmdUpdateNumOfGrenades((int)reader.ReadPackedUInt32());
	}

	protected static void InvokeCmdCmdSubtractShotBeltGrenade(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSubtractShotBeltGrenade called on client.");
			return;
		}
		((NetPlayer_Inventory)obj).CmdSubtractShotBeltGrenade((int)reader.ReadPackedUInt32());
	}

	protected static void InvokeCmdCmdPickupGoldRushGoldPiece(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdPickupGoldRushGoldPiece called on client.");
			return;
		}
		((NetPlayer_Inventory)obj).CmdPickupGoldRushGoldPiece((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
	}

	/// <summary>
	/// Maps each command id to its Invoke handler for this type. The ids must match the ones the
	/// CallCmd methods write, or incoming commands reach the wrong handler or none.
	/// </summary>
	static NetPlayer_Inventory()
	{
		kCmdCmdSelectItem = 905194442;
		NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Inventory), kCmdCmdSelectItem, InvokeCmdCmdSelectItem);
		kCmdCmdDropAllPlayersItems = 1963458373;
		NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Inventory), kCmdCmdDropAllPlayersItems, InvokeCmdCmdDropAllPlayersItems);
		kCmdCmdKnockWeaponOutOfHands = 1628927700;
		NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Inventory), kCmdCmdKnockWeaponOutOfHands, InvokeCmdCmdKnockWeaponOutOfHands);
		kCmdCmdPickupHat = -2026722940;
		NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Inventory), kCmdCmdPickupHat, InvokeCmdCmdPickupHat);
		kCmdCmdPickupItem = 1596145994;
		NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Inventory), kCmdCmdPickupItem, InvokeCmdCmdPickupItem);
		kCmdCmdResetAmmo = 1413123010;
		NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Inventory), kCmdCmdResetAmmo, InvokeCmdCmdResetAmmo);
		kCmdCmdUpdateNumOfGrenades = -323740034;
		NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Inventory), kCmdCmdUpdateNumOfGrenades, InvokeCmdCmdUpdateNumOfGrenades);
		kCmdCmdSubtractShotBeltGrenade = -1204172038;
		NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Inventory), kCmdCmdSubtractShotBeltGrenade, InvokeCmdCmdSubtractShotBeltGrenade);
		kCmdCmdPickupGoldRushGoldPiece = -607664097;
		NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Inventory), kCmdCmdPickupGoldRushGoldPiece, InvokeCmdCmdPickupGoldRushGoldPiece);
		// Registers this behaviour's name with NetworkCRC.
		NetworkCRC.RegisterBehaviour("NetPlayer_Inventory", 1);
	}

	/// <summary>
	/// Command id for CmdSelectItem. It is set in the static constructor and written into each
	/// outgoing message; the other kCmd fields work the same way.
	/// </summary>
	static int kCmdCmdSelectItem;
	/// <summary>
	/// Client-side sender for CmdSelectItem. A host calls the command directly; a remote client
	/// packs it into a message for the server. The other CallCmd methods follow the same steps with
	/// their own arguments.
	/// </summary>
	public void CallCmdSelectItem(int _itemID)
	{
		// Without an active client there is no connection to send on, so the call is logged and
		// dropped.
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSelectItem called on server.");
			return;
		}

		// On a host the server runs in the same process, so the command is run in place and no
		// message is built.
		if (isServer)
		{
			CmdSelectItem(_itemID);
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		// The message begins with two short header values, followed by the command id and the
		// netId of this object.
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)kCmdCmdSelectItem);
		// The netId lets the server find this player's object, so the command runs on the sender's
		// own inventory behaviour.
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)_itemID);
		// Sent on channel 0 with the method name attached.
		SendCommandInternal(networkWriter, 0, "CmdSelectItem");
	}

	static int kCmdCmdDropAllPlayersItems;
	/// <summary>
	/// Sends no arguments, only the header, command id and netId.
	/// </summary>
	public void CallCmdDropAllPlayersItems()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdDropAllPlayersItems called on server.");
			return;
		}

		if (isServer)
		{
			CmdDropAllPlayersItems();
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)kCmdCmdDropAllPlayersItems);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		SendCommandInternal(networkWriter, 0, "CmdDropAllPlayersItems");
	}

	static int kCmdCmdKnockWeaponOutOfHands;
	public void CallCmdKnockWeaponOutOfHands(int playerIDToKockWeaponFrom, int itemID, int velX, int velY, int velZ, int angularVelSeed, int arrayID_ofPlayerWhoKnockedItem, Vector3 hitEffectPos, Vector3 hitEffectEular)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdKnockWeaponOutOfHands called on server.");
			return;
		}

		if (isServer)
		{
			CmdKnockWeaponOutOfHands(playerIDToKockWeaponFrom, itemID, velX, velY, velZ, angularVelSeed, arrayID_ofPlayerWhoKnockedItem, hitEffectPos, hitEffectEular);
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)kCmdCmdKnockWeaponOutOfHands);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		// The seven integers are written in parameter order and the two vectors last, which is the
		// order InvokeCmdCmdKnockWeaponOutOfHands reads them. Reordering either side corrupts the
		// arguments.
		networkWriter.WritePackedUInt32((uint)playerIDToKockWeaponFrom);
		networkWriter.WritePackedUInt32((uint)itemID);
		networkWriter.WritePackedUInt32((uint)velX);
		networkWriter.WritePackedUInt32((uint)velY);
		networkWriter.WritePackedUInt32((uint)velZ);
		networkWriter.WritePackedUInt32((uint)angularVelSeed);
		// A knocker index of -1 is sent as a packed uint and comes back as -1 on the server.
		networkWriter.WritePackedUInt32((uint)arrayID_ofPlayerWhoKnockedItem);
		networkWriter.Write(hitEffectPos);
		networkWriter.Write(hitEffectEular);
		SendCommandInternal(networkWriter, 0, "CmdKnockWeaponOutOfHands");
	}

	static int kCmdCmdPickupHat;
	public void CallCmdPickupHat(int hatID, int dropItemArrayID)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdPickupHat called on server.");
			return;
		}

		if (isServer)
		{
			CmdPickupHat(hatID, dropItemArrayID);
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)kCmdCmdPickupHat);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)hatID);
		networkWriter.WritePackedUInt32((uint)dropItemArrayID);
		SendCommandInternal(networkWriter, 0, "CmdPickupHat");
	}

	static int kCmdCmdPickupItem;
	public void CallCmdPickupItem(int itemID, int dropItemArrayID)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdPickupItem called on server.");
			return;
		}

		if (isServer)
		{
			CmdPickupItem(itemID, dropItemArrayID);
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)kCmdCmdPickupItem);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)itemID);
		networkWriter.WritePackedUInt32((uint)dropItemArrayID);
		SendCommandInternal(networkWriter, 0, "CmdPickupItem");
	}

	static int kCmdCmdResetAmmo;
	public void CallCmdResetAmmo()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdResetAmmo called on server.");
			return;
		}

		if (isServer)
		{
			CmdResetAmmo();
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)kCmdCmdResetAmmo);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		SendCommandInternal(networkWriter, 0, "CmdResetAmmo");
	}

	static int kCmdCmdUpdateNumOfGrenades;
	public void CallCmdUpdateNumOfGrenades(int numOfGrenades)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdUpdateNumOfGrenades called on server.");
			return;
		}

		if (isServer)
		{
			CmdUpdateNumOfGrenades(numOfGrenades);
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)kCmdCmdUpdateNumOfGrenades);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)numOfGrenades);
		SendCommandInternal(networkWriter, 0, "CmdUpdateNumOfGrenades");
	}

	static int kCmdCmdSubtractShotBeltGrenade;
	public void CallCmdSubtractShotBeltGrenade(int playerPIPArrayID)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSubtractShotBeltGrenade called on server.");
			return;
		}

		if (isServer)
		{
			CmdSubtractShotBeltGrenade(playerPIPArrayID);
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)kCmdCmdSubtractShotBeltGrenade);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)playerPIPArrayID);
		SendCommandInternal(networkWriter, 0, "CmdSubtractShotBeltGrenade");
	}

	static int kCmdCmdPickupGoldRushGoldPiece;
	/// <summary>
	/// Sends the PIP index, the pile number and the piece index in that order, matching
	/// InvokeCmdCmdPickupGoldRushGoldPiece.
	/// </summary>
	public void CallCmdPickupGoldRushGoldPiece(int pipID, int pile1or2or3forDropGold, int goldArrayID)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdPickupGoldRushGoldPiece called on server.");
			return;
		}

		if (isServer)
		{
			CmdPickupGoldRushGoldPiece(pipID, pile1or2or3forDropGold, goldArrayID);
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)kCmdCmdPickupGoldRushGoldPiece);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)pipID);
		networkWriter.WritePackedUInt32((uint)pile1or2or3forDropGold);
		networkWriter.WritePackedUInt32((uint)goldArrayID);
		SendCommandInternal(networkWriter, 0, "CmdPickupGoldRushGoldPiece");
	}
}
