// A plain stand-in for the Unity engine: UNET's matchmaker. There is no matchmaking service here.
namespace UnityEngine.Networking.Match
{
    /// <summary>The matchmaker: there is no matchmaking service here; the component is what StartMatchMaker makes.</summary>
    public class NetworkMatch : MonoBehaviour { }
}
