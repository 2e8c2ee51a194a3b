/*
 * Carries this player's shots, melee, explosions, grenades, reloads, laser sights, chat bubbles
 * and structure damage across the network in both directions. Each CallCmd method runs on a
 * client. On a host it calls the matching Cmd method directly; otherwise it writes a header, a
 * per-command static id, this object's netId and the arguments into a NetworkWriter and passes it
 * to SendCommandInternal. Each CallRpc method runs only while the server is active and builds the
 * same kind of message with an RPC id for SendRPCInternal. The static InvokeRpc handlers are the
 * receiving side on clients: they cast the target behaviour to NetPlayer_Attack and read the
 * arguments back in the exact order the sender wrote them, so any change to a writer must be
 * matched in its reader.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public partial class NetPlayer_Attack : NetworkBehaviour
{
    /// <summary>
    /// Id for CmdAttackBiplaneL, written as a packed uint after the header. It is static, so every
    /// NetPlayer_Attack instance sends the same value and the receiving side can route the message
    /// to the one matching command.
    /// </summary>
    static int kCmdCmdAttackBiplaneL;
    /// <summary>
    /// Sends a left biplane shot's bullet position and euler angles to the server. With no active
    /// client it logs and drops the call. On a host it runs the command in place. Only a remote
    /// client serializes the two vectors.
    /// </summary>
    public void CallCmdAttackBiplaneL(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        // NetworkClient.active is false on a server with no local client. In that case nothing is
        // sent and the Cmd method does not run, so server-only code must call the Cmd method
        // itself rather than this wrapper.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdAttackBiplaneL called on server.");
            return;
        }

        // On a host the server lives in this process, so the command runs at once and
        // synchronously, with no serialization. Callers see its effects before this method
        // returns, whereas a remote client sees them only after a round trip.
        if (base.isServer)
        {
            this.CmdAttackBiplaneL(_bulletPos, _bulletEularNonLocal);
            return;
        }
        // A new writer is built for every call, so no buffer is shared between sends or carried
        // over from an earlier command.
        NetworkWriter networkWriter = new NetworkWriter();
        // The zero short reserves the size field that sits in front of the message type. The real
        // size is not known until every argument has been written.
        networkWriter.Write((short)0);
        // 5 is UNET's command message type (MsgType.Command). The RPC senders lower in the file
        // write 2 here instead, and that value decides which kind of handler the receiver looks
        // for.
        networkWriter.Write((short)5);
        // The id comes right after the header, so the receiver can choose the handler before
        // reading any argument bytes.
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdAttackBiplaneL);
        // The netId tells the receiving side which networked object, and so which
        // NetPlayer_Attack, the message is for. This component must sit on an object that has a
        // NetworkIdentity, or this lookup yields null and the write fails.
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        // Each Vector3 is written as three floats, 12 bytes in all. The position goes first and
        // the angles second, and whatever reads this message has to take them in that same order.
        networkWriter.Write(_bulletPos);
        networkWriter.Write(_bulletEularNonLocal);
        // Channel 0 is passed. The name string only labels the message and is not written into the
        // payload.
        base.SendCommandInternal(networkWriter, 0, "CmdAttackBiplaneL");
    }

    /// <summary>
    /// Id for CmdAttackBiplaneR. It must differ from kCmdCmdAttackBiplaneL, or the two sides of the
    /// biplane could not be told apart on arrival.
    /// </summary>
    static int kCmdCmdAttackBiplaneR;
    /// <summary>
    /// Right-hand twin of CallCmdAttackBiplaneL: it has the same guards and the same byte layout
    /// and differs only in the id it writes and the command it reaches.
    /// </summary>
    public void CallCmdAttackBiplaneR(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdAttackBiplaneR called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdAttackBiplaneR(_bulletPos, _bulletEularNonLocal);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        // Each sender writes its own id field. Writing the left id here would make the server run
        // the left-side command with these same vectors.
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdAttackBiplaneR);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_bulletPos);
        networkWriter.Write(_bulletEularNonLocal);
        base.SendCommandInternal(networkWriter, 0, "CmdAttackBiplaneR");
    }

    /// <summary>
    /// Id for CmdAttackAK2Left. Like every k field in this class, it holds one value shared by the
    /// sender and the receiver.
    /// </summary>
    static int kCmdCmdAttackAK2Left;
    /// <summary>
    /// Sends an AK2Left bullet position and euler angles. The payload after the netId is 24 bytes:
    /// two Vector3 values of 12 bytes each.
    /// </summary>
    public void CallCmdAttackAK2Left(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdAttackAK2Left called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdAttackAK2Left(_bulletPos, _bulletEularNonLocal);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdAttackAK2Left);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_bulletPos);
        networkWriter.Write(_bulletEularNonLocal);
        base.SendCommandInternal(networkWriter, 0, "CmdAttackAK2Left");
    }

    /// <summary>
    /// Id for CmdAttackM4, written after the header so the M4 shot reaches its own command.
    /// </summary>
    static int kCmdCmdAttackM4;
    /// <summary>
    /// Same shape as the other shot senders: two vectors after the netId, or a direct call when
    /// this process is also the server.
    /// </summary>
    public void CallCmdAttackM4(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdAttackM4 called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdAttackM4(_bulletPos, _bulletEularNonLocal);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        // The vectors that follow are laid out exactly as in the biplane and AK senders. Only this
        // id tells an M4 shot apart from the others.
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdAttackM4);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_bulletPos);
        networkWriter.Write(_bulletEularNonLocal);
        base.SendCommandInternal(networkWriter, 0, "CmdAttackM4");
    }

    /// <summary>
    /// Id for CmdAttackM42Left, kept separate from kCmdCmdAttackM4 so the two M4 commands stay
    /// distinct.
    /// </summary>
    static int kCmdCmdAttackM42Left;
    /// <summary>
    /// Sends an M42Left bullet position and euler angles through the same command path as the other
    /// shot senders.
    /// </summary>
    public void CallCmdAttackM42Left(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdAttackM42Left called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdAttackM42Left(_bulletPos, _bulletEularNonLocal);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdAttackM42Left);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_bulletPos);
        networkWriter.Write(_bulletEularNonLocal);
        base.SendCommandInternal(networkWriter, 0, "CmdAttackM42Left");
    }

    /// <summary>
    /// Id for CmdAttackBazooka.
    /// </summary>
    static int kCmdCmdAttackBazooka;
    /// <summary>
    /// Sends the bazooka's bullet position and euler angles. They use the same two-vector payload
    /// as the gun shots, so the receiving side can tell a rocket from a bullet only by this id.
    /// </summary>
    public void CallCmdAttackBazooka(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdAttackBazooka called on server.");
            return;
        }

        if (base.isServer)
        {
            // On a host the bazooka command runs right here. Anything it spawns exists before this
            // method returns.
            this.CmdAttackBazooka(_bulletPos, _bulletEularNonLocal);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdAttackBazooka);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_bulletPos);
        networkWriter.Write(_bulletEularNonLocal);
        base.SendCommandInternal(networkWriter, 0, "CmdAttackBazooka");
    }

    /// <summary>
    /// Id for CmdMeleePunchCockBack.
    /// </summary>
    static int kCmdCmdMeleePunchCockBack;
    /// <summary>
    /// Takes no arguments, so the message ends right after the netId. The arrival of the command is
    /// the whole signal.
    /// </summary>
    public void CallCmdMeleePunchCockBack()
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdMeleePunchCockBack called on server.");
            return;
        }

        if (base.isServer)
        {
            // On a host the command still runs directly even though there is nothing to pass,
            // which keeps host and remote clients on the same logical path.
            this.CmdMeleePunchCockBack();
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdMeleePunchCockBack);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        base.SendCommandInternal(networkWriter, 0, "CmdMeleePunchCockBack");
    }

    /// <summary>
    /// Id for CmdMeleePunchRight, distinct from the cock-back id so the two phases of a punch
    /// arrive as separate commands.
    /// </summary>
    static int kCmdCmdMeleePunchRight;
    /// <summary>
    /// Second argument-free melee command. Like CallCmdMeleePunchCockBack, it sends only the
    /// header, its id and the netId.
    /// </summary>
    public void CallCmdMeleePunchRight()
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdMeleePunchRight called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdMeleePunchRight();
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdMeleePunchRight);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        base.SendCommandInternal(networkWriter, 0, "CmdMeleePunchRight");
    }

    /// <summary>
    /// Id for CmdExplosionRocket.
    /// </summary>
    static int kCmdCmdExplosionRocket;
    /// <summary>
    /// Reports one rocket explosion position, 12 bytes after the netId. No direction, damage or
    /// owner travels with it; the netId alone says whose rocket it was.
    /// </summary>
    public void CallCmdExplosionRocket(Vector3 _pos)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdExplosionRocket called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdExplosionRocket(_pos);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdExplosionRocket);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_pos);
        base.SendCommandInternal(networkWriter, 0, "CmdExplosionRocket");
    }

    /// <summary>
    /// Id for CmdExplosionGrenade.
    /// </summary>
    static int kCmdCmdExplosionGrenade;
    /// <summary>
    /// Grenade counterpart of CallCmdExplosionRocket: it has the same single-Vector3 payload and
    /// differs only in its id.
    /// </summary>
    public void CallCmdExplosionGrenade(Vector3 _pos)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdExplosionGrenade called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdExplosionGrenade(_pos);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdExplosionGrenade);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_pos);
        base.SendCommandInternal(networkWriter, 0, "CmdExplosionGrenade");
    }

    /// <summary>
    /// Id for CmdThrowGrenade.
    /// </summary>
    static int kCmdCmdThrowGrenade;
    /// <summary>
    /// Sends a grenade id to the server as a packed unsigned integer.
    /// </summary>
    public void CallCmdThrowGrenade(int _nadeID)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdThrowGrenade called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdThrowGrenade(_nadeID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdThrowGrenade);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        // The int is cast to uint before packing. Small non-negative ids stay short; for example,
        // 3 takes one byte. A negative id such as -1 becomes 4294967295 and takes five bytes, and
        // the receiver's cast back to int restores -1.
        networkWriter.WritePackedUInt32((uint)_nadeID);
        base.SendCommandInternal(networkWriter, 0, "CmdThrowGrenade");
    }

    /// <summary>
    /// Id for CmdBloodEffect.
    /// </summary>
    static int kCmdCmdBloodEffect;
    /// <summary>
    /// Sends which player array entry and hitbox were hit, a local position and rotation, a sphere
    /// count and a scale: six values in a fixed order.
    /// </summary>
    public void CallCmdBloodEffect(int hitPlayerArrayID, int hitboxID, Vector3 localPos, Vector3 localEular, int numOfBloodSpheres, float scale)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdBloodEffect called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdBloodEffect(hitPlayerArrayID, hitboxID, localPos, localEular, numOfBloodSpheres, scale);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdBloodEffect);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        // The order packed int, packed int, Vector3, Vector3, packed int, float is the same layout
        // InvokeRpcRpcBloodEffect reads, one field after another from left to right.
        networkWriter.WritePackedUInt32((uint)hitPlayerArrayID);
        networkWriter.WritePackedUInt32((uint)hitboxID);
        networkWriter.Write(localPos);
        networkWriter.Write(localEular);
        // numOfBloodSpheres goes through the same uint cast as the ids, so a count of 8 packs into
        // one byte.
        networkWriter.WritePackedUInt32((uint)numOfBloodSpheres);
        // The float scale is written raw as four bytes, unlike the packed ints before it, so 0.5
        // and 500 cost the same.
        networkWriter.Write(scale);
        base.SendCommandInternal(networkWriter, 0, "CmdBloodEffect");
    }

    /// <summary>
    /// Id for CmdSendGrenade1Pos. Its siblings kCmdCmdSendGrenade2Pos and kCmdCmdSendGrenade3Pos
    /// each carry their own position through their own command.
    /// </summary>
    static int kCmdCmdSendGrenade1Pos;
    /// <summary>
    /// Sends one grenade position. The slot number lives in the method and id rather than in the
    /// payload, so the message holds only the vector.
    /// </summary>
    public void CallCmdSendGrenade1Pos(Vector3 _pos)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdSendGrenade1Pos called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdSendGrenade1Pos(_pos);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdSendGrenade1Pos);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_pos);
        base.SendCommandInternal(networkWriter, 0, "CmdSendGrenade1Pos");
    }

    /// <summary>
    /// Id for CmdSendGrenade2Pos.
    /// </summary>
    static int kCmdCmdSendGrenade2Pos;
    /// <summary>
    /// Same single-vector payload as CallCmdSendGrenade1Pos; only the id routes it to the second
    /// slot.
    /// </summary>
    public void CallCmdSendGrenade2Pos(Vector3 _pos)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdSendGrenade2Pos called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdSendGrenade2Pos(_pos);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdSendGrenade2Pos);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_pos);
        base.SendCommandInternal(networkWriter, 0, "CmdSendGrenade2Pos");
    }

    /// <summary>
    /// Id for CmdSendGrenade3Pos.
    /// </summary>
    static int kCmdCmdSendGrenade3Pos;
    /// <summary>
    /// Third grenade position sender, identical in layout to the first two.
    /// </summary>
    public void CallCmdSendGrenade3Pos(Vector3 _pos)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdSendGrenade3Pos called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdSendGrenade3Pos(_pos);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdSendGrenade3Pos);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_pos);
        base.SendCommandInternal(networkWriter, 0, "CmdSendGrenade3Pos");
    }

    /// <summary>
    /// Id for CmdReloadStart.
    /// </summary>
    static int kCmdCmdReloadStart;
    /// <summary>
    /// Sends the weapon id whose reload has begun as one packed int. Start, finish, cancel and dry
    /// fire share this shape and differ only by id.
    /// </summary>
    public void CallCmdReloadStart(int weaponID)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdReloadStart called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdReloadStart(weaponID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdReloadStart);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        // The weapon id goes through the same uint cast as the other ints in this file, so ids of
        // 240 or less fit in one byte.
        networkWriter.WritePackedUInt32((uint)weaponID);
        base.SendCommandInternal(networkWriter, 0, "CmdReloadStart");
    }

    /// <summary>
    /// Id for CmdReloadFinished.
    /// </summary>
    static int kCmdCmdReloadFinished;
    /// <summary>
    /// Reports a completed reload for one weapon id.
    /// </summary>
    public void CallCmdReloadFinished(int weaponID)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdReloadFinished called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdReloadFinished(weaponID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdReloadFinished);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)weaponID);
        base.SendCommandInternal(networkWriter, 0, "CmdReloadFinished");
    }

    /// <summary>
    /// Id for CmdReloadCancel.
    /// </summary>
    static int kCmdCmdReloadCancel;
    /// <summary>
    /// Reports an interrupted reload for one weapon id. It carries the same single packed int as
    /// the start and finish messages.
    /// </summary>
    public void CallCmdReloadCancel(int weaponID)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdReloadCancel called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdReloadCancel(weaponID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdReloadCancel);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)weaponID);
        base.SendCommandInternal(networkWriter, 0, "CmdReloadCancel");
    }

    /// <summary>
    /// Id for CmdDryFire.
    /// </summary>
    static int kCmdCmdDryFire;
    /// <summary>
    /// Reports a trigger pull with no ammunition for the given weapon id.
    /// </summary>
    public void CallCmdDryFire(int weaponID)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdDryFire called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdDryFire(weaponID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdDryFire);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)weaponID);
        base.SendCommandInternal(networkWriter, 0, "CmdDryFire");
    }

    /// <summary>
    /// Id for CmdLaserSightM4.
    /// </summary>
    static int kCmdCmdLaserSightM4;
    /// <summary>
    /// Sends the on/off state of the M4 laser sight. The flag is a bool, so it costs one byte on
    /// the wire.
    /// </summary>
    public void CallCmdLaserSightM4(bool _on)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdLaserSightM4 called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdLaserSightM4(_on);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdLaserSightM4);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        // The flag is written as a single byte; the RPC handler for the laser sight reads it back
        // with ReadBoolean.
        networkWriter.Write(_on);
        base.SendCommandInternal(networkWriter, 0, "CmdLaserSightM4");
    }

    /// <summary>
    /// Id for CmdLaserSightAK.
    /// </summary>
    static int kCmdCmdLaserSightAK;
    /// <summary>
    /// AK counterpart of CallCmdLaserSightM4, with the same one-byte payload.
    /// </summary>
    public void CallCmdLaserSightAK(bool _on)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdLaserSightAK called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdLaserSightAK(_on);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdLaserSightAK);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_on);
        base.SendCommandInternal(networkWriter, 0, "CmdLaserSightAK");
    }

    /// <summary>
    /// Id for CmdChatBubble.
    /// </summary>
    static int kCmdCmdChatBubble;
    /// <summary>
    /// Sends chat bubble text to the server. Unlike the fixed-size payloads above, the message
    /// length here depends on the text.
    /// </summary>
    public void CallCmdChatBubble(string _text)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdChatBubble called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdChatBubble(_text);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdChatBubble);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        // The string is written with its length ahead of its bytes, so the receiver knows where it
        // ends without any terminator.
        networkWriter.Write(_text);
        base.SendCommandInternal(networkWriter, 0, "CmdChatBubble");
    }

    /// <summary>
    /// Id for CmdChatBubbleFinal. It is separate from kCmdCmdChatBubble, so the two kinds of chat
    /// text reach different commands.
    /// </summary>
    static int kCmdCmdChatBubbleFinal;
    /// <summary>
    /// Sends text in the same layout as CallCmdChatBubble; only the id tells the server this is the
    /// final text.
    /// </summary>
    public void CallCmdChatBubbleFinal(string _text)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdChatBubbleFinal called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdChatBubbleFinal(_text);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdChatBubbleFinal);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_text);
        base.SendCommandInternal(networkWriter, 0, "CmdChatBubbleFinal");
    }

    /// <summary>
    /// Id for CmdPushPlayerWithRocket.
    /// </summary>
    static int kCmdCmdPushPlayerWithRocket;
    /// <summary>
    /// Sends a push direction plus the attacker and attacked player ids. The vector goes first,
    /// then the two packed ints in that order.
    /// </summary>
    public void CallCmdPushPlayerWithRocket(Vector3 _pushDirection, int attackerID, int attackedPlayerID)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdPushPlayerWithRocket called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdPushPlayerWithRocket(_pushDirection, attackerID, attackedPlayerID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdPushPlayerWithRocket);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_pushDirection);
        // attackerID is written before attackedPlayerID. Swapping these two writes would swap the
        // roles on the receiving side without any error.
        networkWriter.WritePackedUInt32((uint)attackerID);
        networkWriter.WritePackedUInt32((uint)attackedPlayerID);
        base.SendCommandInternal(networkWriter, 0, "CmdPushPlayerWithRocket");
    }

    /// <summary>
    /// Id for CmdBreakDe_StructPiece.
    /// </summary>
    static int kCmdCmdBreakDe_StructPiece;
    /// <summary>
    /// Names a piece by three ids (struct, cluster, piece) and sends a force position plus a force
    /// split into three int components.
    /// </summary>
    public void CallCmdBreakDe_StructPiece(int structID, int structClusterID, int structPieceID, Vector3 forcePos, int forceX, int forceY, int forceZ)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdBreakDe_StructPiece called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdBreakDe_StructPiece(structID, structClusterID, structPieceID, forcePos, forceX, forceY, forceZ);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdBreakDe_StructPiece);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        // The three ids go out in the order struct, cluster, piece, which is the order
        // InvokeRpcRpcBreakDe_StructPiece and CallRpcBreakDe_StructPiece also use.
        networkWriter.WritePackedUInt32((uint)structID);
        networkWriter.WritePackedUInt32((uint)structClusterID);
        networkWriter.WritePackedUInt32((uint)structPieceID);
        networkWriter.Write(forcePos);
        // forceX, forceY and forceZ are ints, so negative components go through the uint cast: -2
        // becomes 4294967294, takes five packed bytes, and reads back as -2.
        networkWriter.WritePackedUInt32((uint)forceX);
        networkWriter.WritePackedUInt32((uint)forceY);
        networkWriter.WritePackedUInt32((uint)forceZ);
        base.SendCommandInternal(networkWriter, 0, "CmdBreakDe_StructPiece");
    }

    /// <summary>
    /// Id for CmdDamageDe_StructPiece.
    /// </summary>
    static int kCmdCmdDamageDe_StructPiece;
    /// <summary>
    /// Sends the same three ids as the break command plus a damage amount, with no position or
    /// force.
    /// </summary>
    public void CallCmdDamageDe_StructPiece(int structID, int structClusterID, int structPieceID, int _damage)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdDamageDe_StructPiece called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdDamageDe_StructPiece(structID, structClusterID, structPieceID, _damage);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdDamageDe_StructPiece);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)structID);
        networkWriter.WritePackedUInt32((uint)structClusterID);
        networkWriter.WritePackedUInt32((uint)structPieceID);
        // _damage is packed like the ids. A value of 25 takes one byte, while a negative value
        // takes five bytes and keeps its sign after the cast back.
        networkWriter.WritePackedUInt32((uint)_damage);
        base.SendCommandInternal(networkWriter, 0, "CmdDamageDe_StructPiece");
    }

    /// <summary>
    /// Id for CmdPunchWoosh.
    /// </summary>
    static int kCmdCmdPunchWoosh;
    /// <summary>
    /// Sends the volume and pitch for a punch swing sound as two raw floats, eight bytes after the
    /// netId.
    /// </summary>
    public void CallCmdPunchWoosh(float vol, float pitch)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdPunchWoosh called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdPunchWoosh(vol, pitch);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdPunchWoosh);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        // vol goes before pitch. The RPC handler for this sound reads two singles in that same
        // order.
        networkWriter.Write(vol);
        networkWriter.Write(pitch);
        base.SendCommandInternal(networkWriter, 0, "CmdPunchWoosh");
    }

    /// <summary>
    /// Id for CmdPunchHit.
    /// </summary>
    static int kCmdCmdPunchHit;
    /// <summary>
    /// Sends the volume and pitch for a punch impact sound. It has the same layout as
    /// CallCmdPunchWoosh and differs only in its id.
    /// </summary>
    public void CallCmdPunchHit(float vol, float pitch)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("Command function CmdPunchHit called on server.");
            return;
        }

        if (base.isServer)
        {
            this.CmdPunchHit(vol, pitch);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)NetPlayer_Attack.kCmdCmdPunchHit);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(vol);
        networkWriter.Write(pitch);
        base.SendCommandInternal(networkWriter, 0, "CmdPunchHit");
    }

    /// <summary>
    /// Id for RpcAddHitForceToBot. CallRpcAddHitForceToBot writes it, and the client uses it to
    /// reach the handler below.
    /// </summary>
    static int kRpcRpcAddHitForceToBot;
    /// <summary>
    /// Client-side handler: it gets the behaviour the netId resolved to and a reader at the first
    /// argument. It reads four packed ints, x, y, z and then arrayID, matching
    /// CallRpcAddHitForceToBot. C# evaluates the arguments left to right, so each read takes the
    /// next field in order.
    /// </summary>
    protected static void InvokeRpcRpcAddHitForceToBot(NetworkBehaviour obj, NetworkReader reader)
    {
        // With no active client there is no local scene copy to update, so it logs and returns
        // without reading the payload.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAddHitForceToBot called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcAddHitForceToBot((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Id for RpcAddHitForceToBotAtPos.
    /// </summary>
    static int kRpcRpcAddHitForceToBotAtPos;
    /// <summary>
    /// Reads three packed ints, then a Vector3, then a fourth packed int. The KnockBot AtPoint
    /// handler puts its vector last instead, so whatever sends this RPC must write the vector
    /// fourth.
    /// </summary>
    protected static void InvokeRpcRpcAddHitForceToBotAtPos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAddHitForceToBotAtPos called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcAddHitForceToBotAtPos((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadVector3(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Id for RpcAddHitForce.
    /// </summary>
    static int kRpcRpcAddHitForce;
    /// <summary>
    /// Reads three packed ints as force components, matching the x, y, z written by
    /// CallRpcAddHitForce. The cast back to int restores negative components.
    /// </summary>
    protected static void InvokeRpcRpcAddHitForce(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAddHitForce called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcAddHitForce((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Id for RpcAddHitForceAtPoint.
    /// </summary>
    static int kRpcRpcAddHitForceAtPoint;
    /// <summary>
    /// Reads three packed force components and then the Vector3 point they act at.
    /// </summary>
    protected static void InvokeRpcRpcAddHitForceAtPoint(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAddHitForceAtPoint called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcAddHitForceAtPoint((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadVector3());
    }

    /// <summary>
    /// Id for RpcKnockPlayerOverAndAddForce.
    /// </summary>
    static int kRpcRpcKnockPlayerOverAndAddForce;
    /// <summary>
    /// Reads the three force ints written by CallRpcKnockPlayerOverAndAddForce, in x, y, z order.
    /// </summary>
    protected static void InvokeRpcRpcKnockPlayerOverAndAddForce(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcKnockPlayerOverAndAddForce called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcKnockPlayerOverAndAddForce((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Id for RpcKnockPlayerOverAndAddForceAtPoint.
    /// </summary>
    static int kRpcRpcKnockPlayerOverAndAddForceAtPoint;
    /// <summary>
    /// Reads three force ints and then a point. This matches
    /// CallRpcKnockPlayerOverAndAddForceAtPoint, which writes _point after z.
    /// </summary>
    protected static void InvokeRpcRpcKnockPlayerOverAndAddForceAtPoint(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcKnockPlayerOverAndAddForceAtPoint called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcKnockPlayerOverAndAddForceAtPoint((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadVector3());
    }

    /// <summary>
    /// Id for RpcKnockBotOverAndAddForceAtPoint.
    /// </summary>
    static int kRpcRpcKnockBotOverAndAddForceAtPoint;
    /// <summary>
    /// Reads x, y, z and arrayID as packed ints and then the force position, the exact order
    /// CallRpcKnockBotOverAndAddForceAtPoint writes.
    /// </summary>
    protected static void InvokeRpcRpcKnockBotOverAndAddForceAtPoint(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcKnockBotOverAndAddForceAtPoint called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcKnockBotOverAndAddForceAtPoint((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadVector3());
    }

    /// <summary>
    /// Id for RpcKnockBotOverAndAddForce.
    /// </summary>
    static int kRpcRpcKnockBotOverAndAddForce;
    /// <summary>
    /// Reads four packed ints, three force components and then the bot's arrayID, matching
    /// CallRpcKnockBotOverAndAddForce.
    /// </summary>
    protected static void InvokeRpcRpcKnockBotOverAndAddForce(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcKnockBotOverAndAddForce called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcKnockBotOverAndAddForce((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Id for RpcKillBot.
    /// </summary>
    static int kRpcRpcKillBot;
    /// <summary>
    /// Reads two packed ints and passes them in the order they were written.
    /// </summary>
    protected static void InvokeRpcRpcKillBot(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcKillBot called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcKillBot((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Id for RpcAttackAK_Opt.
    /// </summary>
    static int kRpcRpcAttackAK_Opt;
    /// <summary>
    /// The reader is not touched because the message carries no arguments. The call itself is the
    /// whole event.
    /// </summary>
    protected static void InvokeRpcRpcAttackAK_Opt(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAttackAK_Opt called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcAttackAK_Opt();
    }

    /// <summary>
    /// Id for RpcAttackBiplaneL_Opt; CallRpcAttackBiplaneL_Opt writes it.
    /// </summary>
    static int kRpcRpcAttackBiplaneL_Opt;
    /// <summary>
    /// Argument-free left biplane shot handler, paired with CallRpcAttackBiplaneL_Opt.
    /// </summary>
    protected static void InvokeRpcRpcAttackBiplaneL_Opt(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAttackBiplaneL_Opt called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcAttackBiplaneL_Opt();
    }

    /// <summary>
    /// Id for RpcAttackBiplaneR_Opt.
    /// </summary>
    static int kRpcRpcAttackBiplaneR_Opt;
    /// <summary>
    /// Argument-free right biplane shot handler, paired with CallRpcAttackBiplaneR_Opt.
    /// </summary>
    protected static void InvokeRpcRpcAttackBiplaneR_Opt(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAttackBiplaneR_Opt called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcAttackBiplaneR_Opt();
    }

    /// <summary>
    /// Id for RpcAttackAK2Left_Opt.
    /// </summary>
    static int kRpcRpcAttackAK2Left_Opt;
    /// <summary>
    /// Argument-free AK2Left shot handler; nothing is read from the payload.
    /// </summary>
    protected static void InvokeRpcRpcAttackAK2Left_Opt(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAttackAK2Left_Opt called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcAttackAK2Left_Opt();
    }

    /// <summary>
    /// Id for RpcAttackM4_Opt.
    /// </summary>
    static int kRpcRpcAttackM4_Opt;
    /// <summary>
    /// Argument-free M4 shot handler.
    /// </summary>
    protected static void InvokeRpcRpcAttackM4_Opt(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAttackM4_Opt called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcAttackM4_Opt();
    }

    /// <summary>
    /// Id for RpcAttackM42Left_Opt.
    /// </summary>
    static int kRpcRpcAttackM42Left_Opt;
    /// <summary>
    /// Argument-free M42Left shot handler.
    /// </summary>
    protected static void InvokeRpcRpcAttackM42Left_Opt(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAttackM42Left_Opt called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcAttackM42Left_Opt();
    }

    /// <summary>
    /// Id for RpcAttackAK, the form of the AK shot that carries data.
    /// </summary>
    static int kRpcRpcAttackAK;
    /// <summary>
    /// Reads two Vector3 values, position then euler angles, the same 24-byte layout the shot
    /// commands send.
    /// </summary>
    protected static void InvokeRpcRpcAttackAK(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAttackAK called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcAttackAK(reader.ReadVector3(), reader.ReadVector3());
    }

    /// <summary>
    /// Id for RpcAttackBiplaneL.
    /// </summary>
    static int kRpcRpcAttackBiplaneL;
    /// <summary>
    /// Reads the left biplane bullet position and angles in that order.
    /// </summary>
    protected static void InvokeRpcRpcAttackBiplaneL(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAttackBiplaneL called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcAttackBiplaneL(reader.ReadVector3(), reader.ReadVector3());
    }

    /// <summary>
    /// Id for RpcAttackBiplaneR.
    /// </summary>
    static int kRpcRpcAttackBiplaneR;
    /// <summary>
    /// Reads the right biplane bullet position and angles.
    /// </summary>
    protected static void InvokeRpcRpcAttackBiplaneR(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAttackBiplaneR called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcAttackBiplaneR(reader.ReadVector3(), reader.ReadVector3());
    }

    /// <summary>
    /// Id for RpcAttackAK2Left.
    /// </summary>
    static int kRpcRpcAttackAK2Left;
    /// <summary>
    /// Reads the AK2Left bullet position and angles.
    /// </summary>
    protected static void InvokeRpcRpcAttackAK2Left(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAttackAK2Left called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcAttackAK2Left(reader.ReadVector3(), reader.ReadVector3());
    }

    /// <summary>
    /// Id for RpcAttackM4.
    /// </summary>
    static int kRpcRpcAttackM4;
    /// <summary>
    /// Reads the M4 bullet position and angles.
    /// </summary>
    protected static void InvokeRpcRpcAttackM4(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAttackM4 called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcAttackM4(reader.ReadVector3(), reader.ReadVector3());
    }

    /// <summary>
    /// Id for RpcAttackM42Left.
    /// </summary>
    static int kRpcRpcAttackM42Left;
    /// <summary>
    /// Reads the M42Left bullet position and angles.
    /// </summary>
    protected static void InvokeRpcRpcAttackM42Left(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAttackM42Left called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcAttackM42Left(reader.ReadVector3(), reader.ReadVector3());
    }

    /// <summary>
    /// Id for RpcAttackBazooka.
    /// </summary>
    static int kRpcRpcAttackBazooka;
    /// <summary>
    /// Reads the bazooka shot position and angles, the same layout that CallCmdAttackBazooka sends
    /// to the server.
    /// </summary>
    protected static void InvokeRpcRpcAttackBazooka(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAttackBazooka called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcAttackBazooka(reader.ReadVector3(), reader.ReadVector3());
    }

    /// <summary>
    /// Id for RpcMeleePunchCockBack.
    /// </summary>
    static int kRpcRpcMeleePunchCockBack;
    /// <summary>
    /// Argument-free handler; the reader is left unread.
    /// </summary>
    protected static void InvokeRpcRpcMeleePunchCockBack(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcMeleePunchCockBack called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcMeleePunchCockBack();
    }

    /// <summary>
    /// Id for RpcMeleePunchRight.
    /// </summary>
    static int kRpcRpcMeleePunchRight;
    /// <summary>
    /// Argument-free handler for the punch itself.
    /// </summary>
    protected static void InvokeRpcRpcMeleePunchRight(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcMeleePunchRight called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcMeleePunchRight();
    }

    /// <summary>
    /// Id for RpcExplosionRocket.
    /// </summary>
    static int kRpcRpcExplosionRocket;
    /// <summary>
    /// Reads the single explosion position.
    /// </summary>
    protected static void InvokeRpcRpcExplosionRocket(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcExplosionRocket called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcExplosionRocket(reader.ReadVector3());
    }

    /// <summary>
    /// Id for RpcExplosionGrenade.
    /// </summary>
    static int kRpcRpcExplosionGrenade;
    /// <summary>
    /// Reads the single grenade explosion position.
    /// </summary>
    protected static void InvokeRpcRpcExplosionGrenade(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcExplosionGrenade called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcExplosionGrenade(reader.ReadVector3());
    }

    /// <summary>
    /// Id for RpcThrowGrenade.
    /// </summary>
    static int kRpcRpcThrowGrenade;
    /// <summary>
    /// Reads one packed int as the grenade id. A value sent as -1 arrives as -1 after the cast.
    /// </summary>
    protected static void InvokeRpcRpcThrowGrenade(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcThrowGrenade called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcThrowGrenade((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Id for RpcBloodEffect.
    /// </summary>
    static int kRpcRpcBloodEffect;
    /// <summary>
    /// Reads two packed ints, two Vector3 values, a packed int and a float, in that order, the same
    /// six-field layout CallCmdBloodEffect writes.
    /// </summary>
    protected static void InvokeRpcRpcBloodEffect(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcBloodEffect called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcBloodEffect((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadVector3(), reader.ReadVector3(), (int)reader.ReadPackedUInt32(), reader.ReadSingle());
    }

    /// <summary>
    /// Id for RpcSendGrenade1Pos.
    /// </summary>
    static int kRpcRpcSendGrenade1Pos;
    /// <summary>
    /// Reads one position for the first grenade slot.
    /// </summary>
    protected static void InvokeRpcRpcSendGrenade1Pos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcSendGrenade1Pos called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcSendGrenade1Pos(reader.ReadVector3());
    }

    /// <summary>
    /// Id for RpcSendGrenade2Pos.
    /// </summary>
    static int kRpcRpcSendGrenade2Pos;
    /// <summary>
    /// Reads one position for the second grenade slot.
    /// </summary>
    protected static void InvokeRpcRpcSendGrenade2Pos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcSendGrenade2Pos called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcSendGrenade2Pos(reader.ReadVector3());
    }

    /// <summary>
    /// Id for RpcSendGrenade3Pos.
    /// </summary>
    static int kRpcRpcSendGrenade3Pos;
    /// <summary>
    /// Reads one position for the third grenade slot.
    /// </summary>
    protected static void InvokeRpcRpcSendGrenade3Pos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcSendGrenade3Pos called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcSendGrenade3Pos(reader.ReadVector3());
    }

    /// <summary>
    /// Id for RpcReloadStart.
    /// </summary>
    static int kRpcRpcReloadStart;
    /// <summary>
    /// Reads one packed weapon id.
    /// </summary>
    protected static void InvokeRpcRpcReloadStart(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcReloadStart called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcReloadStart((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Id for RpcReloadFinished.
    /// </summary>
    static int kRpcRpcReloadFinished;
    /// <summary>
    /// Reads one packed weapon id for a completed reload.
    /// </summary>
    protected static void InvokeRpcRpcReloadFinished(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcReloadFinished called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcReloadFinished((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Id for RpcReloadCancel.
    /// </summary>
    static int kRpcRpcReloadCancel;
    /// <summary>
    /// Reads one packed weapon id for a cancelled reload.
    /// </summary>
    protected static void InvokeRpcRpcReloadCancel(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcReloadCancel called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcReloadCancel((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Id for RpcDryFire.
    /// </summary>
    static int kRpcRpcDryFire;
    /// <summary>
    /// Reads one packed weapon id for an empty trigger pull.
    /// </summary>
    protected static void InvokeRpcRpcDryFire(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcDryFire called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcDryFire((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Id for RpcLaserSightM4.
    /// </summary>
    static int kRpcRpcLaserSightM4;
    /// <summary>
    /// Reads the one-byte on/off flag.
    /// </summary>
    protected static void InvokeRpcRpcLaserSightM4(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcLaserSightM4 called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcLaserSightM4(reader.ReadBoolean());
    }

    /// <summary>
    /// Id for RpcLaserSightAK.
    /// </summary>
    static int kRpcRpcLaserSightAK;
    /// <summary>
    /// Reads the one-byte on/off flag for the AK sight.
    /// </summary>
    protected static void InvokeRpcRpcLaserSightAK(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcLaserSightAK called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcLaserSightAK(reader.ReadBoolean());
    }

    /// <summary>
    /// Id for RpcChatBubble.
    /// </summary>
    static int kRpcRpcChatBubble;
    /// <summary>
    /// Reads one length-prefixed string.
    /// </summary>
    protected static void InvokeRpcRpcChatBubble(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcChatBubble called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcChatBubble(reader.ReadString());
    }

    /// <summary>
    /// Id for RpcPushPlayerWithRocket.
    /// </summary>
    static int kRpcRpcPushPlayerWithRocket;
    /// <summary>
    /// Reads a Vector3 and a single packed int, one id fewer than CallCmdPushPlayerWithRocket
    /// carries to the server.
    /// </summary>
    protected static void InvokeRpcRpcPushPlayerWithRocket(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcPushPlayerWithRocket called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcPushPlayerWithRocket(reader.ReadVector3(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Id for RpcBreakDe_StructPiece.
    /// </summary>
    static int kRpcRpcBreakDe_StructPiece;
    /// <summary>
    /// Reads three ids, a position and three force ints, the same seven fields in the same order
    /// that CallRpcBreakDe_StructPiece writes.
    /// </summary>
    protected static void InvokeRpcRpcBreakDe_StructPiece(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcBreakDe_StructPiece called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcBreakDe_StructPiece((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadVector3(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Id for RpcPunchWoosh.
    /// </summary>
    static int kRpcRpcPunchWoosh;
    /// <summary>
    /// Reads volume then pitch as two raw floats.
    /// </summary>
    protected static void InvokeRpcRpcPunchWoosh(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcPunchWoosh called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcPunchWoosh(reader.ReadSingle(), reader.ReadSingle());
    }

    /// <summary>
    /// Id for RpcPunchHit.
    /// </summary>
    static int kRpcRpcPunchHit;
    /// <summary>
    /// Reads volume then pitch for the impact sound.
    /// </summary>
    protected static void InvokeRpcRpcPunchHit(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcPunchHit called on server.");
            return;
        }
        ((NetPlayer_Attack)obj).RpcPunchHit(reader.ReadSingle(), reader.ReadSingle());
    }

    /// <summary>
    /// Server-side sender that has a piece break replayed on clients. There is no host short cut
    /// here: the message is always serialized, unlike the command senders.
    /// </summary>
    public void CallRpcBreakDe_StructPiece(int structID, int structClusterID, int structPieceID, Vector3 forcePos, int forceX, int forceY, int forceZ)
    {
        // Without an active server there is nothing to send RPCs from, so a pure client logs and
        // returns.
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcBreakDe_StructPiece called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        // 2 is UNET's RPC message type (MsgType.Rpc). It sends the message to the Invoke handlers
        // rather than to a command.
        networkWriter.Write((short)2);
        // Uses the same kRpc field that keys InvokeRpcRpcBreakDe_StructPiece, so the handler and
        // this writer stay paired.
        networkWriter.WritePackedUInt32((uint)kRpcRpcBreakDe_StructPiece);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)structID);
        networkWriter.WritePackedUInt32((uint)structClusterID);
        networkWriter.WritePackedUInt32((uint)structPieceID);
        networkWriter.Write(forcePos);
        networkWriter.WritePackedUInt32((uint)forceX);
        networkWriter.WritePackedUInt32((uint)forceY);
        networkWriter.WritePackedUInt32((uint)forceZ);
        // Hands the finished message to the base class on channel 0.
        SendRPCInternal(networkWriter, 0, "RpcBreakDe_StructPiece");
    }

    /// <summary>
    /// Sends a three-int force and a bot's arrayID. InvokeRpcRpcAddHitForceToBot reads these four
    /// ints in this order.
    /// </summary>
    public void CallRpcAddHitForceToBot(int x, int y, int z, int arrayID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcAddHitForceToBot called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAddHitForceToBot);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)x);
        networkWriter.WritePackedUInt32((uint)y);
        networkWriter.WritePackedUInt32((uint)z);
        // arrayID goes last, after the force components, and the handler's fourth read picks it
        // up.
        networkWriter.WritePackedUInt32((uint)arrayID);
        SendRPCInternal(networkWriter, 0, "RpcAddHitForceToBot");
    }

    /// <summary>
    /// Sends a three-int force for this player. Negative components cost five bytes each once cast
    /// to uint.
    /// </summary>
    public void CallRpcAddHitForce(int x, int y, int z)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcAddHitForce called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAddHitForce);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)x);
        networkWriter.WritePackedUInt32((uint)y);
        networkWriter.WritePackedUInt32((uint)z);
        SendRPCInternal(networkWriter, 0, "RpcAddHitForce");
    }

    /// <summary>
    /// Sends the force that knocks this player over, with the same x, y, z layout as
    /// CallRpcAddHitForce.
    /// </summary>
    public void CallRpcKnockPlayerOverAndAddForce(int x, int y, int z)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcKnockPlayerOverAndAddForce called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcKnockPlayerOverAndAddForce);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)x);
        networkWriter.WritePackedUInt32((uint)y);
        networkWriter.WritePackedUInt32((uint)z);
        SendRPCInternal(networkWriter, 0, "RpcKnockPlayerOverAndAddForce");
    }

    /// <summary>
    /// Same force as CallRpcKnockPlayerOverAndAddForce plus the point it acts at, written after z.
    /// </summary>
    public void CallRpcKnockPlayerOverAndAddForceAtPoint(int x, int y, int z, Vector3 _point)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcKnockPlayerOverAndAddForceAtPoint called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcKnockPlayerOverAndAddForceAtPoint);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)x);
        networkWriter.WritePackedUInt32((uint)y);
        networkWriter.WritePackedUInt32((uint)z);
        networkWriter.Write(_point);
        SendRPCInternal(networkWriter, 0, "RpcKnockPlayerOverAndAddForceAtPoint");
    }

    /// <summary>
    /// Sends a knock-over force for a bot chosen by arrayID, with the force position written last.
    /// </summary>
    public void CallRpcKnockBotOverAndAddForceAtPoint(int x, int y, int z, int arrayID, Vector3 _forcePos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcKnockBotOverAndAddForceAtPoint called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcKnockBotOverAndAddForceAtPoint);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)x);
        networkWriter.WritePackedUInt32((uint)y);
        networkWriter.WritePackedUInt32((uint)z);
        networkWriter.WritePackedUInt32((uint)arrayID);
        networkWriter.Write(_forcePos);
        SendRPCInternal(networkWriter, 0, "RpcKnockBotOverAndAddForceAtPoint");
    }

    /// <summary>
    /// Bot knock-over force without a position: four packed ints in all.
    /// </summary>
    public void CallRpcKnockBotOverAndAddForce(int x, int y, int z, int arrayID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcKnockBotOverAndAddForce called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcKnockBotOverAndAddForce);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)x);
        networkWriter.WritePackedUInt32((uint)y);
        networkWriter.WritePackedUInt32((uint)z);
        networkWriter.WritePackedUInt32((uint)arrayID);
        SendRPCInternal(networkWriter, 0, "RpcKnockBotOverAndAddForce");
    }

    /// <summary>
    /// Carries only the header, the id and the netId. No shot data travels, so the message is as
    /// small as an RPC here gets.
    /// </summary>
    public void CallRpcAttackAK_Opt()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcAttackAK_Opt called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAttackAK_Opt);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcAttackAK_Opt");
    }

    /// <summary>
    /// Argument-free left biplane shot broadcast.
    /// </summary>
    public void CallRpcAttackBiplaneL_Opt()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcAttackBiplaneL_Opt called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAttackBiplaneL_Opt);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcAttackBiplaneL_Opt");
    }

    /// <summary>
    /// Argument-free right biplane shot broadcast.
    /// </summary>
    public void CallRpcAttackBiplaneR_Opt()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcAttackBiplaneR_Opt called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAttackBiplaneR_Opt);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcAttackBiplaneR_Opt");
    }

    /// <summary>
    /// Broadcasts the swing sound's volume and pitch as two raw floats.
    /// </summary>
    public void CallRpcPunchWoosh(float vol, float pitch)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcPunchWoosh called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcPunchWoosh);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(vol);
        networkWriter.Write(pitch);
        SendRPCInternal(networkWriter, 0, "RpcPunchWoosh");
    }

    /// <summary>
    /// Broadcasts the impact sound's volume and pitch, with the same layout as CallRpcPunchWoosh.
    /// </summary>
    public void CallRpcPunchHit(float vol, float pitch)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcPunchHit called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcPunchHit);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(vol);
        networkWriter.Write(pitch);
        SendRPCInternal(networkWriter, 0, "RpcPunchHit");
    }
}
