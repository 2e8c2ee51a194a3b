/*
 * Turns the local player's button presses into weapon, melee, grenade and biplane calls each
 * frame, and carries hit results across the network. Damage commands run on the server. They check
 * the round state and the target index, apply damage to bots there, and send force through client
 * RPCs. Each RPC either nudges the target or knocks it over, chosen by comparing damage with a
 * threshold that differs per command. For a human target the force RPC is sent on the victim's
 * controlling NetPlayer_Attack, so npMasterScript.PIPScript inside that RPC is the victim's body;
 * bots are instead looked up by array index in PreLoadedObjects. The _Opt command and RPC pairs
 * replay a shot on the other clients.
 */
using UnityEngine;
using UnityEngine.Networking;

[NetworkSettings(channel = 0, sendInterval = 0.1f)]
public partial class NetPlayer_Attack : NetworkBehaviour {

	/// <summary>
	/// Link to this network player's master. Its PIPScript is the in-game body whose scripts every
	/// method here reaches. Update returns early while PIPScript is null, but the commands and RPCs
	/// read it without that check.
	/// </summary>
	public NetPlayerMaster npMasterScript;

	// Use this for initialization
	private void Start () {

	}
	
	// Update is called once per frame
	private void Update () {

		// These guards run in order and each one ends the frame. Input is read only for the local
		// player. It is skipped while the canvases block character input, before a body is
		// attached, during a grenade throw, and while dead.
		if(!isLocalPlayer)//not my player
		{
			return;
		}
		
		if(CanvasesMaster.instance.isDisablingCharacterInput == true)
		{
			return;
		}

		if(npMasterScript.PIPScript==null)
		{
			return;
		}

		if(npMasterScript.PIPScript.gartetiaWeaponGrenadesScript.isThrowingGrenade==true)
		{
			return;
		}
		
		if(npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead)
		{
			return;
		}

		// In seat 1 no on-foot input is handled. Fire1 fires both biplane guns when vehicle 2 is
		// in use, and the return below leaves any other vehicle in that seat with no fire at all.
		if(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.seatID==1)
		{
			if(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleID==2)//biplane
			{
				if(Input.GetButton("Fire1"))
				{
					npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBiplaneL.PullTrigger(0);
					npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBiplaneR.PullTrigger(0);
				}
			}
			return;
		}

		// Holding Melee cocks the punch back once canPunchAgain is set. Releasing it throws
		// PunchRight and rearms canPunchAgain. Both steps need isMelee to be false, so pressing
		// during a punch in progress does nothing.
		if(Input.GetButton("Melee") && npMasterScript.PIPScript.gartetiaPlayerMeleeScript.isMelee==false && npMasterScript.PIPScript.gartetiaPlayerMeleeScript.canPunchAgain == true)
		{
			npMasterScript.PIPScript.gartetiaPlayerMeleeScript.CockbackPunch(0);
		}

		if(Input.GetButtonUp("Melee") && npMasterScript.PIPScript.gartetiaPlayerMeleeScript.isMelee==false)
		{
			npMasterScript.PIPScript.gartetiaPlayerMeleeScript.PunchRight(0);
			npMasterScript.PIPScript.gartetiaPlayerMeleeScript.canPunchAgain = true;
		}


		// With both hands empty (selectedItem and selectedItem2Left both 0), Fire1 drives the same
		// cock-and-punch sequence as Melee.
		if(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem==0 && npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left==0)
		{
			if(Input.GetButton("Fire1") && npMasterScript.PIPScript.gartetiaPlayerMeleeScript.isMelee==false && npMasterScript.PIPScript.gartetiaPlayerMeleeScript.canPunchAgain == true)
			{
				npMasterScript.PIPScript.gartetiaPlayerMeleeScript.CockbackPunch(0);
			}
			
			if(Input.GetButtonUp("Fire1") && npMasterScript.PIPScript.gartetiaPlayerMeleeScript.isMelee==false)
			{
				npMasterScript.PIPScript.gartetiaPlayerMeleeScript.PunchRight(0);
				npMasterScript.PIPScript.gartetiaPlayerMeleeScript.canPunchAgain = true;
			}
		}


		// While a punch is cocked back, everything below is skipped for this frame: firing, zoom,
		// reload and the grenade button.
		if(npMasterScript.PIPScript.gartetiaPlayerMeleeScript.isPunchCockedBack==true)
		{
			return;
		}

		// With the left hand empty, Fire1 fires on every frame it is held and a Fire2 press
		// toggles zoom by passing the inverse of isZoomed. With a left weapon selected, Fire2
		// fires this right-hand rifle instead, and Fire1 is left to the left-hand blocks at the
		// end.
		if(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem==1) //M4 is selected
		{
			if(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left==0)
			{
				if(Input.GetButton("Fire1"))
				{
					npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.PullTrigger(0);
					
				}
				
				if(Input.GetButtonDown("Fire2"))
				{
					npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.OnFire2 (!npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.isZoomed);
				}
			}
			else
			{
				if(Input.GetButton("Fire2"))
				{
					npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.PullTrigger(0);
				}
			}
			
			// Reload reacts only on the press frame. If left weapon 7 or 8 is also out, the same
			// press reloads it as well further down.
			if(Input.GetButtonDown("Reload"))
			{
				npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.OnReloadButtonPressed();
			}
		}

		// Same scheme as item 1, applied to the AK script.
		if(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem==2)//is AK is selected
		{
			if(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left==0)
			{
				if(Input.GetButton("Fire1"))
				{
					npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.PullTrigger(0);
					
				}
				
				if(Input.GetButtonDown("Fire2"))
				{
					npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.OnFire2 (!npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.isZoomed);
				}
			}
			else
			{
				if(Input.GetButton("Fire2"))
				{
					npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.PullTrigger(0);
				}
			}
			
			if(Input.GetButtonDown("Reload"))
			{
				npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.OnReloadButtonPressed();
			}
		}


		if(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem==3)
		{
			if(Input.GetButton("Fire1"))
			{
				// isBulletCam is set before every sniper shot, ahead of PullTrigger. A shot fired
				// while zoomed with Run held gets the bullet cam, and any other shot clears it.
				if(Input.GetButton("Run") && npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.isZoomed == true)
				{
					npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.isBulletCam = true;
				}
				else
				{
					npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.isBulletCam = false;
				}
				npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.PullTrigger(0);
			}
			
			if(Input.GetButtonDown("Fire2"))
			{
				npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.OnFire2 (!npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.isZoomed);
				
				//SHOW TUTORIAL TIP
				int r = Random.Range(0,20);
				// Integer Random.Range excludes its upper bound, so r runs from 0 to 19. The tip
				// therefore shows on about 1 in 20 Fire2 presses that leave the sniper zoomed.
				// isZoomed is read after OnFire2 has run.
				if(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.isZoomed == true && r==10)
				{
					CanvasToolTip.instance.Use("Hold 'Left Shift' When Firing To Follow Bullet", 3, 4f);
				}
			}
			
			if(Input.GetButtonDown("Reload"))
			{
				npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.OnReloadButtonPressed();
			}
		}


				
		if(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem==4)
		{
			// The bazooka fires on the press frame only, so holding Fire1 gives a single
			// PullTrigger call, unlike the rifles, which call it on each held frame.
			if(Input.GetButtonDown("Fire1"))
			{
				npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.PullTrigger(0);
			}
			
			if(Input.GetButtonDown("Fire2"))
			{
				npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.OnFire2 (!npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.isZoomed);
			}
			
			if(Input.GetButtonDown("Reload"))
			{
				npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.OnReloadButtonPressed();
			}
		}



		// The grenade button is read whatever item is selected, as long as no punch is cocked
		// back.
		if(Input.GetButtonDown("ThrowGrenade"))
		{
			npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaGrenadesScript.TryToThrowGrenade();
		}

		// Left-hand weapons 7 and 8 fire with Fire1. selectedItem2Left holds a single value, so at
		// most one of these two blocks runs in a frame.
		if(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left==7)
		{
			if(Input.GetButton("Fire1"))
			{
				npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM42LeftScript.PullTrigger(0);
			}
			
			if(Input.GetButtonDown("Reload"))
			{
				npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM42LeftScript.OnReloadButtonPressed();
			}
		}
		if(npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left==8)
		{
			if(Input.GetButton("Fire1"))
			{
				npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAK2LeftScript.PullTrigger(0);
			}
			
			if(Input.GetButtonDown("Reload"))
			{
				npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAK2LeftScript.OnReloadButtonPressed();
			}
		}
	}



	#region DAMAGE
	
	/// <summary>
	/// Runs on the server. The force is rounded to whole numbers per axis before it is sent; for
	/// example (3.6, -0.4, 12.5) becomes (4, 0, 12) because RoundToInt rounds halves to even.
	/// Damage below 25 only adds a hit force. Damage of 25 or more knocks the target over, with the
	/// force applied at _forcePosLOCAL.
	/// </summary>
	[Command]
	public void CmdDamagePlayerKnockOverAddForceAtPos(
		int _attackedPlayerID,
		int _attackerID,
		int _damage, //damage
		int _damageTypeID,
		int _hitBoxArrayID,
		Vector3 _force,
		Vector3 _forcePosLOCAL
	)
	{
		// Hits that arrive while a round is ending are dropped. A level without a PlugInLevel
		// instance never blocks them.
		if(PlugInLevel.instance!=null && PlugInLevel.instance.isRoundEnding == true)
		{
			return;
		}

		// Rejects an index outside playerGARTETIA_PIPScripts before it is used to index that array
		// below.
		if(!IsPlayerArrayID(_attackedPlayerID))
		{
			return;
		}

		// For damage type 1, the command is dropped when the player sending it, not the target, is
		// dead.
		if(_damageTypeID == 1 && npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead == true)
		{
			return;
		}

		int fx = Mathf.RoundToInt(_force.x);
		int fy = Mathf.RoundToInt(_force.y);
		int fz = Mathf.RoundToInt(_force.z);

		int damageKnockback = 25;
		// Bots take damage here on the server and receive force only if they survive. When
		// BotTakeDamageReturnTrueIfDead returns true, no RPC is sent.
		if(PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].isBot==true)
		{
			//WE CALC DAMAGE ON THE SERVER, THEN SEND THE FORCE TO ALL CLIENTS
			if(PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].gartetiaPlayerHealthScript.BotTakeDamageReturnTrueIfDead(_damage, _hitBoxArrayID, _attackerID, _attackedPlayerID) == false)
			{
				if(_damage < damageKnockback)
				{
					CallRpcAddHitForceToBot(fx, fy, fz, _attackedPlayerID);
				}
				else
				{
					CallRpcKnockBotOverAndAddForceAtPoint(fx, fy, fz, _attackedPlayerID, _forcePosLOCAL);
				}
			}
		}
		else //IF ITS A PLAYER
		{
			// A human target with no controlling master cannot be reached through its
			// npAttackScript. It is reset for everyone instead and takes no damage.
			if(PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].playerWhoIsControllingMeMasterScript == null)
			{
				Debug.LogError("npAttack attacked player's netPlayersControllerScriptNotFound");
				NetworkSceneMaster.instance.CallRpcResetPIPPlayer(_attackedPlayerID);

				return;
			}
			
			// The force RPC goes through the victim's own npAttackScript, so it runs on that
			// player's object on every client. Damage is applied after it, so a killing hit still
			// sends its force.
			if(_damage < damageKnockback)
			{
				PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].playerWhoIsControllingMeMasterScript.npAttackScript.CallRpcAddHitForce(fx, fy, fz);
			}
			else
			{
				PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].playerWhoIsControllingMeMasterScript.npAttackScript.CallRpcKnockPlayerOverAndAddForceAtPoint(fx, fy, fz, _forcePosLOCAL);
			}
			PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].playerWhoIsControllingMeMasterScript.npHealthScript.TakeDamage(_damage, _hitBoxArrayID, _attackerID, _attackedPlayerID);
		}
	}


	/// <summary>
	/// Server-side damage where the force comes from positions: the unit vector from attacker to
	/// target, times damage*7. With the attacker at (0,0,0), the target at (3,0,4) and damage 10,
	/// the force is (0.6,0,0.8)*70 = (42,0,56). The threshold here is 50, so that hit only adds
	/// force, while damage of 50 or more knocks the target over with no point. Both IDs are
	/// range-checked because both index the array.
	/// </summary>
	[Command]
	public void CmdDamagePlayerAndCalForce(int _attackedPlayerID, int _attackerID, int _damage, int _damageTypeID, int _hitBoxArrayID)
	{
		if(PlugInLevel.instance!=null && PlugInLevel.instance.isRoundEnding == true)
		{
			return;
		}

		if(!IsPlayerArrayID(_attackedPlayerID) || !IsPlayerArrayID(_attackerID))
		{
			return;
		}

		// Force and damage are sent only while the target is alive. A dead target receives no RPC
		// and no damage.
		if(PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].gartetiaPlayerHealthScript.isDead == false)
		{
			Vector3 force = (PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].trans.position - PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackerID].trans.position).normalized * (_damage*7);
			int fx = Mathf.RoundToInt(force.x);
			int fy = Mathf.RoundToInt(force.y);
			int fz = Mathf.RoundToInt(force.z);

			int damageKnockback = 50;
			if(PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].isBot==true)
			{
				//WE CALC DAMAGE ON THE SERVER, THEN SEND THE FORCE TO ALL CLIENTS
				if(PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].gartetiaPlayerHealthScript.BotTakeDamageReturnTrueIfDead(_damage, _hitBoxArrayID, _attackerID, _attackedPlayerID) == false)
				{
					if(_damage < damageKnockback)
					{
						CallRpcAddHitForceToBot(fx, fy, fz, _attackedPlayerID);
					}
					else
					{
						CallRpcKnockBotOverAndAddForce(fx, fy, fz, _attackedPlayerID);
					}
				}
			}
			else //IF ITS A PLAYER
			{
				if(PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].playerWhoIsControllingMeMasterScript == null)
				{
					Debug.LogError("npAttack attacked player's netPlayersControllerScriptNotFound");
					NetworkSceneMaster.instance.CallRpcResetPIPPlayer(_attackedPlayerID);
					return;
				}

				if(_damage < damageKnockback)
				{
					PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].playerWhoIsControllingMeMasterScript.npAttackScript.CallRpcAddHitForce(fx, fy, fz);
				}
				else
				{
					PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].playerWhoIsControllingMeMasterScript.npAttackScript.CallRpcKnockPlayerOverAndAddForce(fx, fy, fz);
				}
				PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].playerWhoIsControllingMeMasterScript.npHealthScript.TakeDamage(_damage, _hitBoxArrayID, _attackerID, _attackedPlayerID);
			}
		}
		else
		{
			Vector3 force = (PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].trans.position - PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackerID].trans.position).normalized * (_damage*7);
			int fx = Mathf.RoundToInt(force.x);
			int fy = Mathf.RoundToInt(force.y);
			int fz = Mathf.RoundToInt(force.z);
		}
	}
	#endregion


	#region DAMAGE EXPLOSION
	/// <summary>
	/// Server-side explosion damage, where the caller has already computed the force as whole
	/// numbers. The threshold is 30. At 30 or more, the knock-over point is the target's current
	/// position shifted at random by up to 0.3 on each axis; for example (10,0,5) plus
	/// (0.2,-0.1,0.3) gives (10.2,-0.1,5.3).
	/// </summary>
	[Command]
	public void CmdExplosionDamage(int _attackedPlayerID, int _attackerID, int _damage, int _damageTypeID, int _forceX, int _forceY, int _forceZ)
	{
		if(PlugInLevel.instance!=null && PlugInLevel.instance.isRoundEnding == true)
		{
			return;
		}

		if(!IsPlayerArrayID(_attackedPlayerID))
		{
			return;
		}

		int damageKnockback = 30;
		if(PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].isBot==true)
		{
			//-1 hitBoxArrayID, as for players below; a bot that dies gets no force
			if(PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].gartetiaPlayerHealthScript.BotTakeDamageReturnTrueIfDead(_damage, -1, _attackerID, _attackedPlayerID) == true)
			{
				return;
			}

			if(_damage < damageKnockback)
			{
				CallRpcAddHitForceToBot(_forceX, _forceY, _forceZ, _attackedPlayerID);
			}
			else
			{
				CallRpcKnockBotOverAndAddForceAtPoint(_forceX, _forceY, _forceZ, _attackedPlayerID, PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].trans.position + new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f)) );
			}
		}
		else //IF ITS A PLAYER
		{
			if(PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].playerWhoIsControllingMeMasterScript == null)
			{
				Debug.LogError("npAttack attacked player's netPlayersControllerScriptNotFound");
				NetworkSceneMaster.instance.CallRpcResetPIPPlayer(_attackedPlayerID);
				return;
			}
			
			if(_damage < damageKnockback)
			{
				PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].playerWhoIsControllingMeMasterScript.npAttackScript.CallRpcAddHitForce(_forceX, _forceY, _forceZ);
			}
			else
			{
				PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].playerWhoIsControllingMeMasterScript.npAttackScript.CallRpcKnockPlayerOverAndAddForceAtPoint(_forceX, _forceY, _forceZ, PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].trans.position + new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f)) );
			}

			//-1 hitBoxArrayID, as isnt done directly by a bullet hit to decide if headshot
			PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID].playerWhoIsControllingMeMasterScript.npHealthScript.TakeDamage(_damage, -1, _attackerID, _attackedPlayerID);
		}
	}

	/// <summary>
	/// Bounds check shared by the damage commands. Viewing the array as an ICollection gives its
	/// Count: with 8 entries, 0 to 7 pass and -1 or 8 fail. A null array fails every ID.
	/// </summary>
	private bool IsPlayerArrayID(int _arrayID)
	{
		System.Collections.ICollection players = PreLoadedObjects.instance.playerGARTETIA_PIPScripts;
		return players != null && _arrayID >= 0 && _arrayID < players.Count;
	}
	#endregion

	#region FORCES
	/// <summary>
	/// Runs on each client. The bot is indexed by arrayID with no range check, so the ID must
	/// already have passed IsPlayerArrayID on the server. Vector3.zero is passed as the force
	/// position.
	/// </summary>
	[ClientRpc]
	private void RpcAddHitForceToBot(int x, int y, int z, int arrayID)
	{
		//TROUBLESHOOT
		if(SceneTroubleShootAndDebug.instance!=null)
		{
			SceneTroubleShootAndDebug.instance.DebugString("RpcAddHitForceToBot");
		}

		//net ids arent set up yet, so cant search based of that.
		if(GartetiaIsLoaded.instance==null)
		{
			Debug.LogError("GartetiaIsLoaded.instance == null");
			return;
		}

		PreLoadedObjects.instance.playerGARTETIA_PIPScripts[arrayID].gartetiaPlayerAttackScript.AddHitForceToThisPlayer(x, y, z, Vector3.zero);
	}

	
	/// <summary>
	/// Same as RpcAddHitForceToBot, but the given position is passed on to AddHitForceToThisPlayer.
	/// </summary>
	[ClientRpc]
	private void RpcAddHitForceToBotAtPos(int x, int y, int z, Vector3 _forcepos, int arrayID)
	{
		//TROUBLESHOOT
		if(SceneTroubleShootAndDebug.instance!=null)
		{
			SceneTroubleShootAndDebug.instance.DebugString("RpcAddHitForceToBotAtPos");
		}
		
		//net ids arent set up yet, so cant search based of that.
		if(GartetiaIsLoaded.instance==null)
		{
			Debug.LogError("GartetiaIsLoaded.instance == null");
			return;
		}
		
		PreLoadedObjects.instance.playerGARTETIA_PIPScripts[arrayID].gartetiaPlayerAttackScript.AddHitForceToThisPlayer(x, y, z, _forcepos);
	}



	/// <summary>
	/// Sent on the victim's controlling object, so npMasterScript here belongs to the victim, not
	/// the shooter. Vector3.zero is passed as the position.
	/// </summary>
	[ClientRpc]
	public void RpcAddHitForce(int x, int y, int z)
	{
		//TROUBLESHOOT
		if(SceneTroubleShootAndDebug.instance!=null)
		{
			SceneTroubleShootAndDebug.instance.DebugString("RpcAddHitForce");
		}
		
		//net ids arent set up yet, so cant search based of that.
		if(GartetiaIsLoaded.instance==null)
		{
			Debug.LogError("GartetiaIsLoaded.instance == null");
			return;
		}

		npMasterScript.PIPScript.gartetiaPlayerAttackScript.AddHitForceToThisPlayer(x, y, z, Vector3.zero);
	}

	
	/// <summary>
	/// Same as RpcAddHitForce, but it passes the given offset to AddHitForceToThisPlayer instead of
	/// Vector3.zero.
	/// </summary>
	[ClientRpc]
	public void RpcAddHitForceAtPoint(int x, int y, int z, Vector3 _objectPosMinusHitPos)
	{
		//TROUBLESHOOT
		if(SceneTroubleShootAndDebug.instance!=null)
		{
			SceneTroubleShootAndDebug.instance.DebugString("RpcAddHitForceAtPoint");
		}
		
		//net ids arent set up yet, so cant search based of that.
		if(GartetiaIsLoaded.instance==null)
		{
			Debug.LogError("GartetiaIsLoaded.instance == null");
			return;
		}
		
		npMasterScript.PIPScript.gartetiaPlayerAttackScript.AddHitForceToThisPlayer(x, y, z, _objectPosMinusHitPos);
	}
	
	



	[ClientRpc]
	public void RpcKnockPlayerOverAndAddForce(int x, int y, int z)
	{
		//TROUBLESHOOT
		if(SceneTroubleShootAndDebug.instance!=null)
		{
			SceneTroubleShootAndDebug.instance.DebugString("RpcKnockPlayerOverAndAddForce");
		}
		
		//net ids arent set up yet, so cant search based of that.
		if(GartetiaIsLoaded.instance==null)
		{
			Debug.LogError("GartetiaIsLoaded.instance == null");
			return;
		}
		
		// The knock-over force is rebuilt from the whole-number components sent over the network.
		Vector3 knockVec = new Vector3(x, y, z);
		npMasterScript.PIPScript.gartetiaPlayerMoveScript.KnockOverPlayerAndAddforce(knockVec, Vector3.zero);//no targetpos
	}
	
	[ClientRpc]
	public void RpcKnockPlayerOverAndAddForceAtPoint(int x, int y, int z,  Vector3 _point)
	{
		//TROUBLESHOOT
		if(SceneTroubleShootAndDebug.instance!=null)
		{
			SceneTroubleShootAndDebug.instance.DebugString("RpcKnockPlayerOverAndAddForceAtPoint");
		}
		
		//net ids arent set up yet, so cant search based of that.
		if(GartetiaIsLoaded.instance==null)
		{
			Debug.LogError("GartetiaIsLoaded.instance == null");
			return;
		}
		
		Vector3 knockVec = new Vector3(x, y, z);
		npMasterScript.PIPScript.gartetiaPlayerMoveScript.KnockOverPlayerAndAddforce(knockVec, _point);
	}






	/// <summary>
	/// Bot knock-over: the bot is found by arrayID, and the rebuilt force is applied at _forcePos.
	/// </summary>
	[ClientRpc]
	public void RpcKnockBotOverAndAddForceAtPoint(int x, int y, int z, int arrayID, Vector3 _forcePos)
	{
		//TROUBLESHOOT
		if(SceneTroubleShootAndDebug.instance!=null)
		{
			SceneTroubleShootAndDebug.instance.DebugString("RpcKnockBotOverAndAddForceAtPoint");
		}
		
		//net ids arent set up yet, so cant search based of that.
		if(GartetiaIsLoaded.instance==null)
		{
			Debug.LogError("GartetiaIsLoaded.instance == null");
			return;
		}
		
		Vector3 knockVec = new Vector3(x, y, z);
		PreLoadedObjects.instance.playerGARTETIA_PIPScripts[arrayID].gartetiaPlayerMoveScript.KnockOverPlayerAndAddforce(knockVec, _forcePos);
	}
	
	
	[ClientRpc]
	public void RpcKnockBotOverAndAddForce(int x, int y, int z, int arrayID)
	{
		//TROUBLESHOOT
		if(SceneTroubleShootAndDebug.instance!=null)
		{
			SceneTroubleShootAndDebug.instance.DebugString("RpcKnockBotOverAndAddForce");
		}
		
		//net ids arent set up yet, so cant search based of that.
		if(GartetiaIsLoaded.instance==null)
		{
			Debug.LogError("GartetiaIsLoaded.instance == null");
			return;
		}
		
		Vector3 knockVec = new Vector3(x, y, z);
		PreLoadedObjects.instance.playerGARTETIA_PIPScripts[arrayID].gartetiaPlayerMoveScript.KnockOverPlayerAndAddforce(knockVec, Vector3.zero);//no targetpos
	}
	



	/// <summary>
	/// Kills the bot at arrayID on each client through its health script's PlayerDie.
	/// </summary>
	[ClientRpc]
	private void RpcKillBot(int arrayID, int seed)
	{
		//TROUBLESHOOT
		if(SceneTroubleShootAndDebug.instance!=null)
		{
			SceneTroubleShootAndDebug.instance.DebugString("RpcKillBot");
		}
		
		//net ids arent set up yet, so cant search based of that.
		if(GartetiaIsLoaded.instance==null)
		{
			Debug.LogError("GartetiaIsLoaded.instance == null");
			return;
		}

		PreLoadedObjects.instance.playerGARTETIA_PIPScripts[arrayID].gartetiaPlayerHealthScript.PlayerDie(0, Vector3.zero, false);
	}

	#endregion



	#region

	/// <summary>
	/// Server side of a replicated AK shot. A dead shooter's shot is not passed on; otherwise every
	/// client receives RpcAttackAK_Opt.
	/// </summary>
	[Command]
	public void CmdAttackAK_Opt()
	{
		//you cant kill if you are dead
		if(npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead)
		{
			return;
		}
		
		CallRpcAttackAK_Opt();
	}
	
	
	[ClientRpc]
	public void RpcAttackAK_Opt()
	{
		//TROUBLESHOOT
		if(SceneTroubleShootAndDebug.instance!=null)
		{
			SceneTroubleShootAndDebug.instance.DebugString("RpcAttackAK");
		}
		
		//net ids arent set up yet, so cant search based of that.
		if(GartetiaIsLoaded.instance==null)
		{
			Debug.LogError("GartetiaIsLoaded.instance == null");
			return;
		}
		
		//the local player already fired this shot itself
		if(isLocalPlayer==true)
		{
			return;
		}
		
		// Other clients fire the shot again as FORCE_FROM_SERVER from this player's bullet spawn
		// transform as it stands on that client. For that reason no position or angle is sent with
		// the call.
		npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.Shoot(ENUM_SHOOT_TYPE.FORCE_FROM_SERVER, false, npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.bulletSpawnTrans.position, npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.bulletSpawnTrans.eulerAngles);
	}


	/// <summary>
	/// Same flow as the AK pair, for the left biplane gun.
	/// </summary>
	[Command]
	public void CmdAttackBiplaneL_Opt()
	{
		//you cant kill if you are dead
		if(npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead)
		{
			return;
		}
		
		CallRpcAttackBiplaneL_Opt();
	}
	
	
	[ClientRpc]
	public void RpcAttackBiplaneL_Opt()
	{
		//TROUBLESHOOT
		if(SceneTroubleShootAndDebug.instance!=null)
		{
			SceneTroubleShootAndDebug.instance.DebugString("RpcAttackAK");
		}
		
		//net ids arent set up yet, so cant search based of that.
		if(GartetiaIsLoaded.instance==null)
		{
			Debug.LogError("GartetiaIsLoaded.instance == null");
			return;
		}
		
		//the local player already fired this shot itself
		if(isLocalPlayer==true)
		{
			return;
		}

		//not in the biplane
		if(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript==null)
		{
			return;
		}

		// The replayed shot starts from the plane's left gun transform on this client.
		npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBiplaneL.Shoot(ENUM_SHOOT_TYPE.FORCE_FROM_SERVER, false, npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.gunTransL.position, npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.gunTransL.eulerAngles);
	}

	
	/// <summary>
	/// Server side of the right biplane gun shot. A dead shooter is filtered out, as for the left
	/// gun.
	/// </summary>
	[Command]
	public void CmdAttackBiplaneR_Opt()
	{
		//you cant kill if you are dead
		if(npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead)
		{
			return;
		}
		
		CallRpcAttackBiplaneR_Opt();
	}

	#endregion
}
