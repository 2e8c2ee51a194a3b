using UnityEngine;
using System.Net.Sockets;
using System.Net;
using System.Text;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CanvasMainMenuLAN_AutoFind : MonoBehaviour
{
    public static CanvasMainMenuLAN_AutoFind instance;

    private UdpClient udp_client;
    private IPEndPoint remote_end;

    private int server_port = 5000;
    public string foundLAN_server_ip = string.Empty;
    private int startup_port = 5100;
    /// <summary>
    /// Multicast group used to send and receive the LAN announcement on startup_port.
    /// </summary>
    private IPAddress group_address = IPAddress.Parse("224.0.0.224"); // Not reserved for any particular use

    private void Awake()
    {
        if (instance == null) { instance = this; }

        // Both timers run every second; each one returns early when it has nothing to do, so both
        // stay active in every scene.
        InvokeRepeating("StartAutoFindLAN_Client", 1f, 1f);
        InvokeRepeating("StartLAN_HostBroadcast", 1f, 1f);

    }

    private void Update()
    {

    }

    void StartAutoFindLAN_Client()
    {
        if (SceneManager.GetActiveScene().name != "MainMenu")
        { 
            return; 
        }//Dont check when in game
        // Once a host has been heard, each tick updates the button, the 3D trigger and the saved
        // join address to point at it.
        if (foundLAN_server_ip != string.Empty)
        {
            CanvasMainMenu.instance.joinAutoFoundLanGameButton.gameObject.SetActive(true);
            CanvasMainMenu.instance.joinAutoFoundLanGameButton.GetComponentInChildren<Text>().text = "Join LAN Game \n IP: " + foundLAN_server_ip;

            MainMenu3D.instance.joinTriggerLanScript.Use(foundLAN_server_ip, CanvasMainMenu.instance.hostPort, "Join LAN Game", "Lan");


            PlayerPrefs.SetString("JoinByIpIP", foundLAN_server_ip);
            CanvasMainMenu.instance.joinByIpInput.GetComponentInChildren<Text>().text = PlayerPrefs.GetString("JoinByIpIP");
            CanvasMainMenu.instance.joinByIpInput.GetComponentInChildren<Text>().fontSize = 14;
        }

        //////////////////////////////////
        //Client to look for port through broadcasts
        if (udp_client == null)
        {
            remote_end = new IPEndPoint(IPAddress.Any, startup_port);
            udp_client = new UdpClient(remote_end);

            udp_client.JoinMulticastGroup(group_address);
            // Only one receive is started, so after the first packet no more arrive and the found
            // IP stays fixed until ResetBrodcastSendAndRecieve clears it.
            udp_client.BeginReceive(new AsyncCallback(ServerLookup), null);
        }
    }

    void StartLAN_HostBroadcast()
    {
        // Only a non dedicated server sends the announcement; clients and dedicated hosts stay
        // silent.
        if (NetworkSceneMaster.instance == null) { return; }
        if (!NetworkSceneMaster.instance.isServer) { return; }
        if (NetworkSceneMaster.instance.isDedicatedServer) { return; } //for future if you want a mass of ded locally

        // This shares udp_client with the listener; when the listener already made it,
        // announcements go out through that bound client.
        if (udp_client == null)
        {
            udp_client = new UdpClient();
            udp_client.JoinMulticastGroup(group_address);
        }
        Byte[] senddata = Encoding.ASCII.GetBytes("GameServer");
        udp_client.Send(senddata, senddata.Length, new IPEndPoint(group_address, startup_port));
    }

    public void ServerLookup(IAsyncResult ar)
    {

        // Runs on a socket worker thread, not the main thread; it only stores the sender address,
        // which the main thread reads on the next tick.
        // ResetBrodcastSendAndRecieve clears the field before it closes the client, which ends
        // this receive.
        if (udp_client == null) { return; }
        IPEndPoint sender = null;
        Byte[] receiveBytes = udp_client.EndReceive(ar, ref sender);

        foundLAN_server_ip = sender.Address.ToString();
    }

    public void ResetBrodcastSendAndRecieve()
    {
        if (udp_client != null)
        {
            // The UdpClient is dropped from the group, the field is cleared, and then it is closed,
            // which frees the bound port for the next listener.
            udp_client.DropMulticastGroup(group_address);
            foundLAN_server_ip = string.Empty;

            CanvasMainMenu.instance.joinAutoFoundLanGameButton.gameObject.SetActive(false);
            UdpClient dropped = udp_client;
            udp_client = null;
            remote_end = null;
            dropped.Close();
        }
    }

}
