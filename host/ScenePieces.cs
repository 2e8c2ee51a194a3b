using UnityEngine;
using UnityEngine.UI;
using static HeadlessPlayer.Build;

namespace HeadlessPlayer
{
    /// <summary>
    /// The scene pieces that stand on their own: the lobby's soccer field, its clouds with the sun they light from, and
    /// its friendly robot; a level's destructible wall and billboard.
    /// </summary>
    public static partial class GameScenes
    {
        /// <summary>
        /// The soccer field in the lobby's back right quarter, off the podium: the ball at its rest point in the middle, a
        /// goal at each end along x (the ball rolled into the green goal scores for green), each team's score over its
        /// goal, the audio by Fill. The ball (big enough for a punch from the hand's height to reach) is on the hitbox layer,
        /// which punches and bullets hit; it rolls with little friction.
        /// </summary>
        static void Soccer()
        {
            SoccorGameMaster master = Net<SoccorGameMaster>("SoccorGameMaster");
            Transform t = master.transform;
            t.position = new Vector3(12.5f, 0, 12);
            master.ballRestTrans = Obj("ballRestTrans", t, 0, 0.75f, 0).transform;
            GameObject ball = Blank("soccorBall", t, 0, 0.75f, 0);
            ball.tag = "Ball";
            ball.layer = LayerRemoteHitbox;
            SphereCollider sphere = ball.AddComponent<SphereCollider>();
            sphere.radius = 0.75f;
            sphere.material = new PhysicMaterial { dynamicFriction = 0.02f, frictionCombine = PhysicMaterialCombine.Minimum };
            master.rb_ball = ball.AddComponent<Rigidbody>();
            master.ball = ball.AddComponent<SoccorBall>();
            master.goalTeamGreen = Goal(t, "goalTeamGreen", 5.5f);
            master.goalTeamGreen.isGreenGoal = true;
            master.goalTeamRed = Goal(t, "goalTeamRed", -5.5f);
            master.goalTeamRed.isRedGoal = true;
            master.scoreTextGreen = new[] { Obj("scoreTextGreen", master.goalTeamGreen.transform, 0, 3, 0).AddComponent<Text>() };
            master.scoreTextRed = new[] { Obj("scoreTextRed", master.goalTeamRed.transform, 0, 3, 0).AddComponent<Text>() };
            Inspector.Fill(master.gameObject);
        }

        static SoccorGoal Goal(Transform field, string name, float x)
        {
            GameObject g = Obj(name, field, x, 1, 0);
            Volume(g, 1, 2, 4);
            return g.AddComponent<SoccorGoal>();
        }

        /// <summary>
        /// The sun that the clouds' light rays copy their turn from (found by its name), and the lobby's cloud system with a
        /// cloud and a light ray to make copies of.
        /// </summary>
        static void Clouds(GameObject cloudSystem)
        {
            Obj("Directional Light", null, 0, 10, 0).AddComponent<Light>().transform.eulerAngles = new Vector3(50, -30, 0);
            Environment_CloudSystem2 clouds = cloudSystem.AddComponent<Environment_CloudSystem2>();
            clouds.clouds_Prefab = new[] { GamePrefabs.Once("cloud", () => Blank("cloud").AddComponent<Environment_Cloud2>().gameObject) };
            clouds.cloudLightRays = new[] { GamePrefabs.Once("cloudLightRay", () => Blank("cloudLightRay")) };
        }

        /// <summary>An object that shows a blank placeholder for its missing art.</summary>
        static GameObject Blank(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            GameObject g = Obj(name, parent, x, y, z);
            g.AddComponent<MeshRenderer>();
            return g;
        }

        /// <summary>
        /// The robot in the lobby's back left quarter: a player who walks into the trigger round it is greeted on the text
        /// over its head; its arms, mouth and eyes change with its mood.
        /// </summary>
        static void FriendBot(Transform lobby)
        {
            GameObject g = Obj("friendBot", lobby, -12, 1, 12);
            Volume(g, 4, 2, 4);
            friendBot bot = g.AddComponent<friendBot>();
            bot.rb = g.AddComponent<Rigidbody>();
            bot.rb.isKinematic = true;
            bot.botsName = "friendBot";
            bot.normalText = new Color(1, 1, 1);
            bot.angryText = new Color(1, 0, 0);
            bot.talkText = Obj("talkText", g.transform, 0, 1.5f, 0).AddComponent<Text>();
            bot.mouthTrans = Blank("mouthTrans", g.transform, 0, 0.6f, 0.4f).transform;
            bot.eyesTrans = new[] { Blank("eyeL", g.transform, -0.2f, 0.9f, 0.4f).transform, Blank("eyeR", g.transform, 0.2f, 0.9f, 0.4f).transform };
            Inspector.Fill(g);
        }

        /// <summary>
        /// Evergreen Forest's pieces: a destructible wall six metres right of the spawn, facing it (one cluster of four
        /// panels, each a piece tagged "De_StructPiece" on the world's layer, which bullets, explosions, fast-moving players
        /// and vehicles hit), and a billboard ahead on the left that turns to the scene camera.
        /// </summary>
        static void Evergreen(PlugInLevel level)
        {
            GameObject wall = Obj("de_struct", level.transform, 6, LevelTop, 2);
            wall.AddComponent<De_Struct_Group1>();
            GameObject cluster = Obj("de_cluster", wall.transform);
            cluster.AddComponent<De_Struct_Group2>();
            for (int i = 0; i < 4; i++)
            {
                GameObject piece = Blank("de_piece" + i, cluster.transform, 0, 0.5f + i / 2, i % 2 - 0.5f);
                piece.tag = "De_StructPiece";
                Box(piece, 0.3f, 1, 1);
                piece.AddComponent<De_Struct_Group3>();
            }
            Blank("billboard", level.transform, -6, LevelTop + 3, 8).AddComponent<BilboardLookAtCamScript>();
        }
    }
}
