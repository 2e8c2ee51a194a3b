/*
 * Connects the network entry points of NetPlayer_Attack to UNet's NetworkBehaviour so that calls
 * arriving over the network reach the matching static Invoke handlers. The static constructor
 * pairs each id field with its handler. Cmd entries go through RegisterCommandDelegate, which
 * handles calls a client sends to the server. Rpc entries go through RegisterRpcDelegate, which
 * handles calls the server sends to clients. Serialization writes and reads nothing, so the
 * component carries no synced state and its network traffic goes through the registered calls.
 * Registration runs once for the type before any instance is used, and it ends by registering the
 * behaviour's name with NetworkCRC.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.NetworkSystem;
using UnityEngine.Networking.PlayerConnection;
using UnityEngine.Networking.Types;
using UnityEngine.UI;
public partial class NetPlayer_Attack : NetworkBehaviour
{
    /// <summary>
    /// Nothing is written to the writer and the method returns false, whether forceAll is true (the
    /// initial spawn payload) or false (a later update pass). As a result, no per-object data for
    /// this component ever travels in state sync. Any value other peers need must be carried as
    /// arguments of the commands and RPCs registered in the static constructor.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        // This component never reports itself as dirty.
        return false;
    }
    
    /// <summary>
    /// Nothing is read from the reader, which matches OnSerialize writing nothing. If OnSerialize
    /// ever starts writing fields, this method must read the same fields in the same order for both
    /// initialState true and false. Otherwise the reader is misaligned for whatever is read after
    /// it.
    /// </summary>
    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
    
    /// <summary>
    /// A C# static constructor runs once for the type, before the first instance is created or any
    /// static member is accessed. Every handler is therefore in the tables before any
    /// NetPlayer_Attack can send or receive a call. Each pair of lines first stores an id in its
    /// static k field and then registers that same field with one static Invoke method. Because the
    /// second line reads the field, swapping the two lines would register the field's default value
    /// of 0 instead of the intended id.
    /// </summary>
    static NetPlayer_Attack()
    {
        // The first three commands, from DamagePlayerKnockOverAddForceAtPos through
        // ExplosionDamage, have no Rpc of the same name in the RPC half of this constructor. Most
        // of the attack, reload and effect commands that follow do have one.
        NetPlayer_Attack.kCmdCmdDamagePlayerKnockOverAddForceAtPos = -1063280120;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdDamagePlayerKnockOverAddForceAtPos, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdDamagePlayerKnockOverAddForceAtPos));
        NetPlayer_Attack.kCmdCmdDamagePlayerAndCalForce = 762608603;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdDamagePlayerAndCalForce, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdDamagePlayerAndCalForce));
        NetPlayer_Attack.kCmdCmdExplosionDamage = 1438122075;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdExplosionDamage, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdExplosionDamage));
        // Each _Opt attack gets its own id field and Invoke handler, separate from the plain AK,
        // Biplane, AK2Left, M4 and M42Left entries further down. A weapon's two variants therefore
        // never share a dispatch entry. Renaming or removing one variant needs its own field,
        // handler and pair of lines.
        NetPlayer_Attack.kCmdCmdAttackAK_Opt = -101584081;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdAttackAK_Opt, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdAttackAK_Opt));
        NetPlayer_Attack.kCmdCmdAttackBiplaneL_Opt = 502404188;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdAttackBiplaneL_Opt, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdAttackBiplaneL_Opt));
        NetPlayer_Attack.kCmdCmdAttackBiplaneR_Opt = 507945314;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdAttackBiplaneR_Opt, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdAttackBiplaneR_Opt));
        NetPlayer_Attack.kCmdCmdAttackAK2Left_Opt = -274902990;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdAttackAK2Left_Opt, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdAttackAK2Left_Opt));
        NetPlayer_Attack.kCmdCmdAttackM4_Opt = 220724748;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdAttackM4_Opt, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdAttackM4_Opt));
        NetPlayer_Attack.kCmdCmdAttackM42Left_Opt = -138639499;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdAttackM42Left_Opt, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdAttackM42Left_Opt));
        // These plain attack commands, like the _Opt ones above, each have a same-named Rpc
        // registered later. This keeps the command and RPC halves parallel, entry for entry, for
        // the attack list.
        NetPlayer_Attack.kCmdCmdAttackAK = 1195406043;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdAttackAK, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdAttackAK));
        NetPlayer_Attack.kCmdCmdAttackBiplaneL = -21876088;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdAttackBiplaneL, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdAttackBiplaneL));
        NetPlayer_Attack.kCmdCmdAttackBiplaneR = -21876082;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdAttackBiplaneR, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdAttackBiplaneR));
        NetPlayer_Attack.kCmdCmdAttackAK2Left = 1104202078;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdAttackAK2Left, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdAttackAK2Left));
        NetPlayer_Attack.kCmdCmdAttackM4 = 1195406392;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdAttackM4, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdAttackM4));
        NetPlayer_Attack.kCmdCmdAttackM42Left = -1789126111;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdAttackM42Left, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdAttackM42Left));
        // Bazooka has a single command entry with no _Opt or Left variant, and it is followed by
        // its own Rpc later in the list.
        NetPlayer_Attack.kCmdCmdAttackBazooka = -1605874272;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdAttackBazooka, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdAttackBazooka));
        // The melee punch is split into two commands, CockBack and Right, each with its own id and
        // a matching Rpc below. One stage can be sent without the other.
        NetPlayer_Attack.kCmdCmdMeleePunchCockBack = 1349349950;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdMeleePunchCockBack, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdMeleePunchCockBack));
        NetPlayer_Attack.kCmdCmdMeleePunchRight = -1136320615;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdMeleePunchRight, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdMeleePunchRight));
        // Rocket and grenade explosions are separate commands from the ExplosionDamage command
        // registered at the top. Each of the two has a same-named Rpc, while ExplosionDamage has
        // none.
        NetPlayer_Attack.kCmdCmdExplosionRocket = 1851571136;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdExplosionRocket, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdExplosionRocket));
        NetPlayer_Attack.kCmdCmdExplosionGrenade = 479344098;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdExplosionGrenade, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdExplosionGrenade));
        // Throwing a grenade is registered apart from the three grenade position commands that
        // follow, so the throw and the position updates travel as different calls with different
        // ids.
        NetPlayer_Attack.kCmdCmdThrowGrenade = -958520975;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdThrowGrenade, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdThrowGrenade));
        NetPlayer_Attack.kCmdCmdBloodEffect = 1454282018;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdBloodEffect, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdBloodEffect));
        // There is one position command per grenade slot, numbered 1 to 3, and each has its own
        // field, handler and Rpc counterpart. A fourth slot would need a new field, a new Invoke
        // method and a new registration pair in both halves of this constructor.
        NetPlayer_Attack.kCmdCmdSendGrenade1Pos = -138591360;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdSendGrenade1Pos, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdSendGrenade1Pos));
        NetPlayer_Attack.kCmdCmdSendGrenade2Pos = -138561569;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdSendGrenade2Pos, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdSendGrenade2Pos));
        NetPlayer_Attack.kCmdCmdSendGrenade3Pos = -138531778;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdSendGrenade3Pos, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdSendGrenade3Pos));
        // Reload start, finish and cancel are three distinct commands, each with a same-named Rpc
        // below, so every stage of a reload is its own call.
        NetPlayer_Attack.kCmdCmdReloadStart = -816285888;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdReloadStart, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdReloadStart));
        NetPlayer_Attack.kCmdCmdReloadFinished = -1858422572;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdReloadFinished, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdReloadFinished));
        NetPlayer_Attack.kCmdCmdReloadCancel = -10299556;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdReloadCancel, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdReloadCancel));
        // DryFire is registered as its own command with a matching Rpc, separate from every attack
        // entry.
        NetPlayer_Attack.kCmdCmdDryFire = -400407816;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdDryFire, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdDryFire));
        // Laser sight toggles are registered per weapon, M4 and AK only, each with a matching Rpc.
        // The Biplane, Bazooka and Left variants have no laser sight entry.
        NetPlayer_Attack.kCmdCmdLaserSightM4 = 80752770;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdLaserSightM4, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdLaserSightM4));
        NetPlayer_Attack.kCmdCmdLaserSightAK = 80752421;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdLaserSightAK, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdLaserSightAK));
        // ChatBubble has a matching Rpc later in the list, while ChatBubbleFinal is registered
        // only as a command.
        NetPlayer_Attack.kCmdCmdChatBubble = 1845053997;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdChatBubble, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdChatBubble));
        NetPlayer_Attack.kCmdCmdChatBubbleFinal = -48571575;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdChatBubbleFinal, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdChatBubbleFinal));
        // The rocket push command has a same-named Rpc, unlike the damage and knock-over commands
        // at the top of the list.
        NetPlayer_Attack.kCmdCmdPushPlayerWithRocket = -1686183650;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdPushPlayerWithRocket, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdPushPlayerWithRocket));
        // BreakDe_StructPiece has a matching Rpc below, while DamageDe_StructPiece is registered
        // only as a command.
        NetPlayer_Attack.kCmdCmdBreakDe_StructPiece = 766682641;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdBreakDe_StructPiece, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdBreakDe_StructPiece));
        NetPlayer_Attack.kCmdCmdDamageDe_StructPiece = -1176877197;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdDamageDe_StructPiece, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdDamageDe_StructPiece));
        // PunchWoosh and PunchHit are the last two commands, and both have same-named Rpc entries
        // at the end of the RPC list.
        NetPlayer_Attack.kCmdCmdPunchWoosh = 1602913479;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdPunchWoosh, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdPunchWoosh));
        NetPlayer_Attack.kCmdCmdPunchHit = -2009517586;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kCmdCmdPunchHit, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeCmdCmdPunchHit));
        // From here on, entries are registered with RegisterRpcDelegate but still wrapped in the
        // CmdDelegate type. Command and RPC handlers share the same shape, taking the target
        // behaviour and a NetworkReader. The force and knock-over entries up to KillBot have no
        // command of the same name in the first half.
        NetPlayer_Attack.kRpcRpcAddHitForceToBot = -1400846542;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcAddHitForceToBot, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcAddHitForceToBot));
        NetPlayer_Attack.kRpcRpcAddHitForceToBotAtPos = 285201679;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcAddHitForceToBotAtPos, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcAddHitForceToBotAtPos));
        NetPlayer_Attack.kRpcRpcAddHitForce = -654164422;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcAddHitForce, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcAddHitForce));
        NetPlayer_Attack.kRpcRpcAddHitForceAtPoint = -1415395965;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcAddHitForceAtPoint, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcAddHitForceAtPoint));
        // Player knock-over comes in two forms, with and without a point, mirroring the bot pair
        // just after it. Each form has its own id and handler.
        NetPlayer_Attack.kRpcRpcKnockPlayerOverAndAddForce = -1139705545;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcKnockPlayerOverAndAddForce, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcKnockPlayerOverAndAddForce));
        NetPlayer_Attack.kRpcRpcKnockPlayerOverAndAddForceAtPoint = -1217944602;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcKnockPlayerOverAndAddForceAtPoint, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcKnockPlayerOverAndAddForceAtPoint));
        NetPlayer_Attack.kRpcRpcKnockBotOverAndAddForceAtPoint = -294578366;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcKnockBotOverAndAddForceAtPoint, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcKnockBotOverAndAddForceAtPoint));
        NetPlayer_Attack.kRpcRpcKnockBotOverAndAddForce = 632477019;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcKnockBotOverAndAddForce, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcKnockBotOverAndAddForce));
        // KillBot is registered only as an Rpc. No command with a matching name appears in the
        // first half.
        NetPlayer_Attack.kRpcRpcKillBot = -277101206;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcKillBot, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcKillBot));
        // These are the Rpc counterparts of the attack commands, listed in the same order: the six
        // _Opt entries, then the six plain entries, then Bazooka. Keeping the order makes it easy
        // to check that each pair is complete.
        NetPlayer_Attack.kRpcRpcAttackAK_Opt = -18151931;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcAttackAK_Opt, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcAttackAK_Opt));
        NetPlayer_Attack.kRpcRpcAttackBiplaneL_Opt = 751513266;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcAttackBiplaneL_Opt, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcAttackBiplaneL_Opt));
        NetPlayer_Attack.kRpcRpcAttackBiplaneR_Opt = 757054392;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcAttackBiplaneR_Opt, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcAttackBiplaneR_Opt));
        NetPlayer_Attack.kRpcRpcAttackAK2Left_Opt = 1118606108;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcAttackAK2Left_Opt, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcAttackAK2Left_Opt));
        NetPlayer_Attack.kRpcRpcAttackM4_Opt = 304156898;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcAttackM4_Opt, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcAttackM4_Opt));
        NetPlayer_Attack.kRpcRpcAttackM42Left_Opt = 1254869599;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcAttackM42Left_Opt, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcAttackM42Left_Opt));
        // These are the plain attack RPCs, each paired with the command of the same name
        // registered earlier.
        NetPlayer_Attack.kRpcRpcAttackAK = 1144021169;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcAttackAK, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcAttackAK));
        NetPlayer_Attack.kRpcRpcAttackBiplaneL = -1447958562;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcAttackBiplaneL, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcAttackBiplaneL));
        NetPlayer_Attack.kRpcRpcAttackBiplaneR = -1447958556;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcAttackBiplaneR, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcAttackBiplaneR));
        NetPlayer_Attack.kRpcRpcAttackAK2Left = -604368568;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcAttackAK2Left, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcAttackAK2Left));
        NetPlayer_Attack.kRpcRpcAttackM4 = 1144021518;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcAttackM4, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcAttackM4));
        NetPlayer_Attack.kRpcRpcAttackM42Left = 797270539;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcAttackM42Left, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcAttackM42Left));
        NetPlayer_Attack.kRpcRpcAttackBazooka = 980522378;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcAttackBazooka, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcAttackBazooka));
        // The two melee punch stages are registered as RPCs in the same order as their commands.
        NetPlayer_Attack.kRpcRpcMeleePunchCockBack = 1598459028;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcMeleePunchCockBack, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcMeleePunchCockBack));
        NetPlayer_Attack.kRpcRpcMeleePunchRight = 1899762947;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcMeleePunchRight, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcMeleePunchRight));
        // The rocket and grenade explosion RPCs mirror their commands. ExplosionDamage, registered
        // as a command at the top, has no Rpc here.
        NetPlayer_Attack.kRpcRpcExplosionRocket = 592687402;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcExplosionRocket, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcExplosionRocket));
        NetPlayer_Attack.kRpcRpcExplosionGrenade = 108654008;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcExplosionGrenade, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcExplosionGrenade));
        // The throw RPC is registered before the three grenade position RPCs, matching the order
        // of the commands.
        NetPlayer_Attack.kRpcRpcThrowGrenade = -875088825;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcThrowGrenade, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcThrowGrenade));
        NetPlayer_Attack.kRpcRpcBloodEffect = -344141940;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcBloodEffect, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcBloodEffect));
        // There is one position Rpc per grenade slot, mirroring the three position commands.
        NetPlayer_Attack.kRpcRpcSendGrenade1Pos = -1397475094;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcSendGrenade1Pos, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcSendGrenade1Pos));
        NetPlayer_Attack.kRpcRpcSendGrenade2Pos = -1397445303;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcSendGrenade2Pos, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcSendGrenade2Pos));
        NetPlayer_Attack.kRpcRpcSendGrenade3Pos = -1397415512;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcSendGrenade3Pos, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcSendGrenade3Pos));
        // The reload RPCs cover start, finish and cancel, pairing one-to-one with the reload
        // commands.
        NetPlayer_Attack.kRpcRpcReloadStart = 1680257450;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcReloadStart, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcReloadStart));
        NetPlayer_Attack.kRpcRpcReloadFinished = 1010462250;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcReloadFinished, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcReloadFinished));
        NetPlayer_Attack.kRpcRpcReloadCancel = 73132594;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcReloadCancel, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcReloadCancel));
        // DryFire's Rpc is registered separately from the reload and attack entries, matching its
        // command.
        NetPlayer_Attack.kRpcRpcDryFire = -1926086046;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcDryFire, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcDryFire));
        // The laser sight RPCs exist for M4 and AK only, the same two weapons as the laser sight
        // commands.
        NetPlayer_Attack.kRpcRpcLaserSightM4 = 164184920;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcLaserSightM4, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcLaserSightM4));
        NetPlayer_Attack.kRpcRpcLaserSightAK = 164184571;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcLaserSightAK, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcLaserSightAK));
        // Only ChatBubble is registered as an Rpc. ChatBubbleFinal appears only in the command
        // half.
        NetPlayer_Attack.kRpcRpcChatBubble = -291169661;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcChatBubble, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcChatBubble));
        // The rocket push Rpc pairs with the PushPlayerWithRocket command.
        NetPlayer_Attack.kRpcRpcPushPlayerWithRocket = 1484439028;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcPushPlayerWithRocket, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcPushPlayerWithRocket));
        // Only the break piece call has an Rpc. DamageDe_StructPiece exists only as a command.
        NetPlayer_Attack.kRpcRpcBreakDe_StructPiece = -100870533;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcBreakDe_StructPiece, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcBreakDe_StructPiece));
        // The punch sound RPCs close the list, matching the last two commands in the first half.
        NetPlayer_Attack.kRpcRpcPunchWoosh = -533310179;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcPunchWoosh, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcPunchWoosh));
        NetPlayer_Attack.kRpcRpcPunchHit = -2060902460;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Attack), NetPlayer_Attack.kRpcRpcPunchHit, new NetworkBehaviour.CmdDelegate(NetPlayer_Attack.InvokeRpcRpcPunchHit));
        // Registers the behaviour's name with NetworkCRC on channel 0, after all delegates are in
        // place. The name string must stay equal to the class name, since it is passed as a
        // literal rather than taken from the type.
        NetworkCRC.RegisterBehaviour("NetPlayer_Attack", 0);
    }
}
