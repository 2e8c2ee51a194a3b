/*
 * Drives the supporter panel's five buttons, which share one cooldown timestamp. Awake registers
 * the first instance through the static field, starts the timestamp at the current time so there
 * is no wait at first, and wires each button. While the panel is active, Update labels every
 * button with either its action or the seconds left on the shared cooldown. Each handler turns
 * away non-supporters by logging and closing the panel. Otherwise, once the cooldown has passed
 * and a local player exists, it sends one command through that player's scripts and sets the
 * cooldown 60 seconds ahead.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasSupporterOptions : MonoBehaviour
{
    /// <summary>
    /// Only the first instance sets this; CanvasOptions and CanvasesMaster reach the panel through
    /// it.
    /// </summary>
    public static CanvasSupporterOptions instace;

    public GameObject supporterOptionsCanvasGM;
    public Button closeMenu;
    public Button testFeature1;
    public Button testFeature2;
    public Button testFeature3;
    public Button testFeature4;
    public Button testFeature5;
    /// <summary>
    /// One timestamp for all five buttons, so using any of them blocks every other until it passes.
    /// </summary>
    public float timeUntilNextFeature1;

    void Awake()
    {
        if (instace == null)
        {
            instace = this;
        }

        timeUntilNextFeature1 = Time.time;

        testFeature1.onClick.AddListener(OntestFeature1);
        testFeature2.onClick.AddListener(OntestFeature2);
        testFeature3.onClick.AddListener(OntestFeature3);
        testFeature4.onClick.AddListener(OntestFeature4);
        testFeature5.onClick.AddListener(OntestFeature5);
    }

    void Update ()
    {
        // Labels are refreshed only while the panel is shown, with one GetComponentInChildren
        // lookup per button on each such frame.
        if (supporterOptionsCanvasGM.activeSelf)
        {
            if (timeUntilNextFeature1 < Time.time)
            {
                testFeature1.GetComponentInChildren<Text>().text = "Spawn Jeep";
                testFeature2.GetComponentInChildren<Text>().text = "Spawn Biplane";
                testFeature3.GetComponentInChildren<Text>().text = "Shrink Player";
                testFeature4.GetComponentInChildren<Text>().text = "Grow Player";
                testFeature5.GetComponentInChildren<Text>().text = "New Player Shader";
            }
            else
            {
                // With the cooldown at 100 and Time.time at 41.3, 58.7 seconds remain, and the F0
                // format shows "Next Use In 59".
                testFeature1.GetComponentInChildren<Text>().text = "Next Use In " + (timeUntilNextFeature1 - Time.time).ToString("F0");
                testFeature2.GetComponentInChildren<Text>().text = "Next Use In " + (timeUntilNextFeature1 - Time.time).ToString("F0");
                testFeature3.GetComponentInChildren<Text>().text = "Next Use In " + (timeUntilNextFeature1 - Time.time).ToString("F0");
                testFeature4.GetComponentInChildren<Text>().text = "Next Use In " + (timeUntilNextFeature1 - Time.time).ToString("F0");
                testFeature5.GetComponentInChildren<Text>().text = "Next Use In " + (timeUntilNextFeature1 - Time.time).ToString("F0");
            }
        }
    }


    void OntestFeature1()
    {
        // A non-supporter gets a console message and the panel closes, so no command is sent.
        if (!CanvasMainMenu.instance.isSup)
        {
            DebugConsole.Log("Error - Supporter Edition Only Feature");
            supporterOptionsCanvasGM.SetActive(false);
            return;
        }

        // The comparison is strict, and a click while the cooldown runs does nothing and shows no
        // message.
        if (timeUntilNextFeature1 < Time.time)
        {
            if (NetPlayerMaster.instance != null)
            {
                // Requests a vehicle with id 1 at a point 2 units in front of and 2 units above
                // the player's transform, using the player's Euler angles.
                NetPlayerMaster.instance.npAdminScript.CallCmdSpawnVehicle(
                    NetPlayerMaster.instance.PIPScript.trans.position + (NetPlayerMaster.instance.PIPScript.trans.forward * 2f) + (NetPlayerMaster.instance.PIPScript.trans.up * 2f),
                    NetPlayerMaster.instance.PIPScript.trans.eulerAngles,
                    1);

                // The cooldown starts only when a command was sent; with no local player, a click
                // costs nothing.
                timeUntilNextFeature1 = Time.time + 60;
            }
        }
    }

    void OntestFeature2()
    {
        if (!CanvasMainMenu.instance.isSup)
        {
            DebugConsole.Log("Error - Supporter Edition Only Feature");
            supporterOptionsCanvasGM.SetActive(false);
            return;
        }

        if (timeUntilNextFeature1 < Time.time)
        {
            if (NetPlayerMaster.instance != null)
            {
                // Same placement as the first button, plus 1.5 units to the player's right, with
                // id 2.
                NetPlayerMaster.instance.npAdminScript.CallCmdSpawnVehicle(
                    NetPlayerMaster.instance.PIPScript.trans.position + (NetPlayerMaster.instance.PIPScript.trans.forward * 2f) + (NetPlayerMaster.instance.PIPScript.trans.up * 2f) + (NetPlayerMaster.instance.PIPScript.trans.right * 1.5f),
                    NetPlayerMaster.instance.PIPScript.trans.eulerAngles,
                    2);

                timeUntilNextFeature1 = Time.time + 60;
            }
        }
    }

    void OntestFeature3()
    {
        if (!CanvasMainMenu.instance.isSup)
        {
            DebugConsole.Log("Error - Supporter Edition Only Feature");
            supporterOptionsCanvasGM.SetActive(false);
            return;
        }

        if (timeUntilNextFeature1 < Time.time)
        {
            if (NetPlayerMaster.instance != null)
            {
                // Asks the server to scale the local player, found by its array id, by 0.3.
                NetPlayerMaster.instance.npAdminScript.CallCmdScalePlayer(NetPlayerMaster.instance.PIPScript.playerArrayID, 0.3f);

                timeUntilNextFeature1 = Time.time + 60;
            }
        }
    }

    void OntestFeature4()
    {
        if (!CanvasMainMenu.instance.isSup)
        {
            DebugConsole.Log("Error - Supporter Edition Only Feature");
            supporterOptionsCanvasGM.SetActive(false);
            return;
        }

        if (timeUntilNextFeature1 < Time.time)
        {
            if (NetPlayerMaster.instance != null)
            {
                // Same scale command as the third button, with a factor of 2.
                NetPlayerMaster.instance.npAdminScript.CallCmdScalePlayer(NetPlayerMaster.instance.PIPScript.playerArrayID, 2f);

                timeUntilNextFeature1 = Time.time + 60;
            }
        }
    }

    void OntestFeature5()
    {
        if (!CanvasMainMenu.instance.isSup)
        {
            DebugConsole.Log("Error - Supporter Edition Only Feature");
            supporterOptionsCanvasGM.SetActive(false);
            return;
        }

        if (timeUntilNextFeature1 < Time.time)
        {
            if (NetPlayerMaster.instance != null)
            {
                // Sends the mesh command with no arguments and sets the same shared cooldown as
                // the other buttons.
                NetPlayerMaster.instance.npMeshesScripts.CallCmdChangePlayerMeshSupCellShadeTest();

                timeUntilNextFeature1 = Time.time + 60;
            }
        }
    }

}
