/*
 * Keeps the score of a networked two-team ball game and keeps the ball in step across machines.
 * The server holds authority: a goal call raises a team counter, rewrites that team's score texts
 * and sends the new value to clients by RPC, and clients that are also the server ignore those
 * RPCs. On the server a check once per second moves the ball back to its rest point when it strays
 * too far, and Update streams ball position and velocity whenever the ball has moved more than 0.2
 * units since the last send. A static instance field set in Awake lets other scripts reach it.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;//Used for UI elements

public class SoccorGameMaster : NetworkBehaviour {
    /// <summary>
    /// Holds whichever instance ran Awake last; with two in a scene the later one wins.
    /// </summary>
    public static SoccorGameMaster instance;
    public SoccorBall ball;
    public Rigidbody rb_ball;
    public SoccorGoal goalTeamGreen;
    public SoccorGoal goalTeamRed;
    public int scoreGreen;
    public int scoreRed;
    /// <summary>
    /// Every Text in each array gets the same value, so one team's score can be shown in several
    /// places.
    /// </summary>
    public Text[] scoreTextGreen;
    public Text[] scoreTextRed;
    /// <summary>
    /// Both the point the ball is reset to and the centre of the allowed radius checked by
    /// ShouldBallRespawn.
    /// </summary>
    public Transform ballRestTrans;

    void Awake() {
        instance = this;
    }

    void Start() {
        // With no ball assigned, neither the respawn polling nor the zeroing of the score texts
        // happens.
        if (ball == null) { return; }
        if (isServer) {
            if (ball) {
                // Started by method name, first after one second and then every second, on the
                // server only; renaming the method stops the check without any error.
                InvokeRepeating("ShouldBallRespawn", 1f,1f);
            }
        }
        // Texts start at zero whatever scoreGreen and scoreRed hold.
        foreach (Text score_text in scoreTextGreen) {
			score_text.text = 0.ToString ();
		}
		foreach (Text score_text in scoreTextRed) {
			score_text.text = 0.ToString ();
		}
	}
	/// <summary>
	/// Starts at the origin, so the first send happens once the ball is more than 0.2 units from
	/// it.
	/// </summary>
	Vector3 lastBallPos = Vector3.zero;
	void Update() {
		if (isServer && ball) {
			// The reference point moves only when a send happens, so slow drift adds up: at 0.05
			// units per frame the fifth frame reaches 0.25 and triggers a send.
			if (NetPlayerMaster.instance != null && NetworkSceneMaster.instance.IsReadyToSendNetUpdate () && Vector3.Distance (ball.transform.position, lastBallPos) > 0.2f) {
				CallRpcBallPosAndVel (ball.transform.position,rb_ball.velocity);
                lastBallPos = ball.transform.position;
            }
		}
    }

    /// <summary>
    /// On the server this also broadcasts the new score; called on a client it changes only the
    /// local count and texts. The scoring team's goal plays its positive sound and the other goal
    /// its negative one.
    /// </summary>
    public void GreenTeamScores() {
        scoreGreen = scoreGreen + 1;
        SetGreenScore(scoreGreen);
		ResetBall ();
		goalTeamGreen.goalPosAudio.Play ();
		goalTeamRed.goalNegAudio.Play ();
    }

    public void RedTeamScores() {
        scoreRed = scoreRed + 1;
        SetRedScore(scoreRed);
		ResetBall ();
		goalTeamRed.goalPosAudio.Play ();
		goalTeamGreen.goalNegAudio.Play ();
    }


    /// <summary>
    /// With 25, a ball 30 units from the rest point is put back at the next one-second check.
    /// </summary>
    public float ballsAllowedDistFromSpawn = 25;
    /// <summary>
    /// Shared by the server path and the client RPC path; the isServer guard keeps clients from
    /// trying to send.
    /// </summary>
    void SetGreenScore(int score) {
		foreach (Text score_text in scoreTextGreen) {
			score_text.text = score.ToString ();
		}
        if (isServer){
			CallRpcUpdateScoreGreen (score);
        }
    }

    void SetRedScore(int score) {
		foreach (Text score_text in scoreTextRed) {
			score_text.text = score.ToString ();
		}
        if (isServer){
			CallRpcUpdateScoreRed (score);
        }
    }

    void ShouldBallRespawn() {
        if (Vector3.Distance(ball.transform.position, ballRestTrans.position) > ballsAllowedDistFromSpawn) {
            ResetBall();
        }
    }

    void ResetBallTrialer() {
    }

    [ClientRpc]
    void RpcUpdateScoreGreen(int score) {
        // On a host the server side has already set the texts, so returning here avoids applying
        // the score twice.
        if (isServer){ return; }
        SetGreenScore(score);
    }
    [ClientRpc]
    void RpcUpdateScoreRed(int score) {
        if (isServer){ return; }
        SetRedScore(score);
    }

    [ClientRpc]
    public void RpcBallPosAndVel(Vector3 _pos, Vector3 _vel) {
        // The host's ball is the one being simulated, so only pure clients overwrite position and
        // velocity.
        if (isServer){ return; }
		ball.transform.position = _pos;
		rb_ball.velocity = _vel;
    }

    /// <summary>
    /// Clearing both velocities before the move stops the ball carrying its old motion from the
    /// rest point. On the server, Update then sends the new position if the jump exceeds 0.2 units.
    /// </summary>
    void ResetBall() 
	{
		rb_ball.velocity = Vector3.zero;//stop the ball movement.
		rb_ball.angularVelocity = Vector3.zero;
		ball.transform.position = ballRestTrans.position;
	}

    /// <summary>
    /// Reads the payload in the order the matching Call method writes it; the score travels as a
    /// packed unsigned value and is cast back to int.
    /// </summary>
    protected static void InvokeRpcRpcUpdateScoreGreen(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcUpdateScoreGreen called on server.");
            return;
        }
        ((SoccorGameMaster)obj).RpcUpdateScoreGreen((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcUpdateScoreRed(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcUpdateScoreRed called on server.");
            return;
        }
        ((SoccorGameMaster)obj).RpcUpdateScoreRed((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcBallPosAndVel(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcBallPosAndVel called on server.");
            return;
        }
        ((SoccorGameMaster)obj).RpcBallPosAndVel(reader.ReadVector3(), reader.ReadVector3());
    }

    /// <summary>
    /// Registers each handler under its fixed ID once, before the type is first used, so incoming
    /// RPC messages for this behaviour reach the right method.
    /// </summary>
    static SoccorGameMaster()
    {
        kRpcRpcUpdateScoreGreen = 1357698691;
        NetworkBehaviour.RegisterRpcDelegate(typeof(SoccorGameMaster), kRpcRpcUpdateScoreGreen, InvokeRpcRpcUpdateScoreGreen);
        kRpcRpcUpdateScoreRed = 90808337;
        NetworkBehaviour.RegisterRpcDelegate(typeof(SoccorGameMaster), kRpcRpcUpdateScoreRed, InvokeRpcRpcUpdateScoreRed);
        kRpcRpcBallPosAndVel = -649946670;
        NetworkBehaviour.RegisterRpcDelegate(typeof(SoccorGameMaster), kRpcRpcBallPosAndVel, InvokeRpcRpcBallPosAndVel);
        NetworkCRC.RegisterBehaviour("SoccorGameMaster", 0);
    }

    static int kRpcRpcUpdateScoreGreen;
    /// <summary>
    /// Logs and sends nothing unless the server is active. The message is two shorts (0 then 2),
    /// the RPC ID, the object's netId and the score, sent on channel 0.
    /// </summary>
    public void CallRpcUpdateScoreGreen(int score)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcUpdateScoreGreen called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcUpdateScoreGreen);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)score);
        SendRPCInternal(networkWriter, 0, "RpcUpdateScoreGreen");
    }

    static int kRpcRpcUpdateScoreRed;
    public void CallRpcUpdateScoreRed(int score)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcUpdateScoreRed called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcUpdateScoreRed);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)score);
        SendRPCInternal(networkWriter, 0, "RpcUpdateScoreRed");
    }

    static int kRpcRpcBallPosAndVel;
    /// <summary>
    /// Position is written before velocity and InvokeRpcRpcBallPosAndVel reads them in that order;
    /// swapping one side would swap the values.
    /// </summary>
    public void CallRpcBallPosAndVel(Vector3 _pos, Vector3 _vel)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcBallPosAndVel called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcBallPosAndVel);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_pos);
        networkWriter.Write(_vel);
        SendRPCInternal(networkWriter, 0, "RpcBallPosAndVel");
    }
}
