using UnityEngine;

public class SoccorGoal : MonoBehaviour {

    //__ Put this script on the Field Goal.

    // If server, alert Player Master Script that the ball went into a goal.
    public SoccorGameMaster soccorMasterScript;

    public AudioSource goalPosAudio;
    public AudioSource goalNegAudio;

    public bool isGreenGoal;
    public bool isRedGoal;

    void OnTriggerEnter(Collider _col){

        if (!soccorMasterScript.isServer) return;
        if (_col.CompareTag ("Ball")) {
            if (isGreenGoal) soccorMasterScript.GreenTeamScores ();
            if (isRedGoal) soccorMasterScript.RedTeamScores ();
        }
    }
}
