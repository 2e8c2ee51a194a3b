/*
 * Appends one timestamped line per call to a per-day text file beside the game's data folder, with
 * one file for each kind of log. Each public writer returns without writing unless
 * NetworkSceneMaster.instance reports a dedicated server and the player runs on Windows. It then
 * builds the path, opens the file in append mode, writes the line and closes it. Callers reach the
 * writers through the static instance, which is only set once Awake has run.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.IO;
using UnityEngine.UI;

public class LogToTextFile : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; if several components exist, the last one to wake is the one kept.
	/// </summary>
	public static LogToTextFile instance;

	void Awake ()
	{
		instance = this;
	}
	
	void Update()
	{
	}
	/// <summary>
	/// Each line records the local time, the seconds since startup, the caller's text and the
	/// current player count from NetManagerPlayerSelector.instance.
	/// </summary>
	public void WriteToServerLogIfDed(string _text)
	{
		if (!NetworkSceneMaster.instance.isDedicatedServer)
			return;
		
		if (Application.platform != RuntimePlatform.WindowsPlayer)
			return;
		
		// Adding "/../" makes the path point at the folder that contains the data folder, so the
		// logs sit next to the executable's data.
		string path = Application.dataPath;
		if (Application.platform == RuntimePlatform.OSXPlayer)
			path += "/../../";
		else if (Application.platform == RuntimePlatform.WindowsPlayer)
			path += "/../";
		
		// Because the date is part of the file name, each day starts a new file, and the text is
		// added to that day's file.
		string currentDate = DateTime.Now.ToString("yyyy-MM-dd");
		string textToSave = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss ") + " SecondsSinceLastGameRestart " + Time.realtimeSinceStartup.ToString() + " " + _text + " numOfPlayers: "+NetManagerPlayerSelector.instance.numPlayers.ToString();
		// The writer opens with append true, so it creates the file if it is missing and keeps
		// earlier lines; the using block closes it after each single line.
		using (StreamWriter outputFile = new StreamWriter(path+"\\"+currentDate+" DedServerLog.txt",true)){
			outputFile.WriteLine(textToSave);}
	}
	
	public void WriteToServerChatLogIfDed(string _text)
	{
		if (!NetworkSceneMaster.instance.isDedicatedServer)
			return;
		
		if (Application.platform != RuntimePlatform.WindowsPlayer)
			return;
		
		string path = Application.dataPath;
		if (Application.platform == RuntimePlatform.OSXPlayer)
			path += "/../../";
		else if (Application.platform == RuntimePlatform.WindowsPlayer)
			path += "/../";
		
		string currentDate = DateTime.Now.ToString("yyyy-MM-dd");
		string textToSave = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss ") + _text;
		using (StreamWriter outputFile = new StreamWriter(path+"\\"+currentDate+" DedServerChatLog.txt",true)){
			outputFile.WriteLine(textToSave);}
	}
	
	public void WriteToServerRPCDebugLogIfDed(string _text)
	{
		if (!NetworkSceneMaster.instance.isDedicatedServer)
			return;
		
		if (Application.platform != RuntimePlatform.WindowsPlayer)
			return;
		
		string path = Application.dataPath;
		if (Application.platform == RuntimePlatform.OSXPlayer)
			path += "/../../";
		else if (Application.platform == RuntimePlatform.WindowsPlayer)
			path += "/../";
		
		string currentDate = DateTime.Now.ToString("yyyy-MM-dd");
		// No space is added between the seconds value and _text, so callers must supply their own
		// leading separator.
		string textToSave = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss ")+ "SecondsSinceLastGameRestart "+Time.realtimeSinceStartup.ToString() + _text;
		// Unlike the first two logs, this file name has no space between the date and the name.
		using (StreamWriter outputFile = new StreamWriter(path+"\\"+currentDate+"DedServerRPCLog.txt",true)){
			outputFile.WriteLine(textToSave);}
	}

	public void WriteToServerPoliceLogIfDed(string _text)
	{
		if (!NetworkSceneMaster.instance.isDedicatedServer)
			return;
		
		if (Application.platform != RuntimePlatform.WindowsPlayer)
			return;
		
		string path = Application.dataPath;
		if (Application.platform == RuntimePlatform.OSXPlayer)
			path += "/../../";
		else if (Application.platform == RuntimePlatform.WindowsPlayer)
			path += "/../";
		
		string currentDate = DateTime.Now.ToString("yyyy-MM-dd");
		string textToSave = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss ") + _text;
		// Police messages go to the file named DedServerHackerLog.
		using (StreamWriter outputFile = new StreamWriter(path+"\\"+currentDate+"DedServerHackerLog.txt",true)){
			outputFile.WriteLine(textToSave);}
	}

	public void WriteToServerMasterBoundsLogIfDed(string _text)
	{
		if (!NetworkSceneMaster.instance.isDedicatedServer)
			return;
		
		if (Application.platform != RuntimePlatform.WindowsPlayer)
			return;
		
		string path = Application.dataPath;
		if (Application.platform == RuntimePlatform.OSXPlayer)
			path += "/../../";
		else if (Application.platform == RuntimePlatform.WindowsPlayer)
			path += "/../";
		
		string currentDate = DateTime.Now.ToString("yyyy-MM-dd");
		string textToSave = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss ") + _text;
		using (StreamWriter outputFile = new StreamWriter(path+"\\"+currentDate+"DedServerMasterBoundsLog.txt",true)){
			outputFile.WriteLine(textToSave);}
	}
}
