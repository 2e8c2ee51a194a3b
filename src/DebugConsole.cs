using UnityEngine;

/// <summary>
/// Entry of the in-game debug console: each line goes where the game's log goes.
/// </summary>
public static class DebugConsole
{
    public static void Log(string _text)
    {
        Debug.Log(_text);
    }
}
