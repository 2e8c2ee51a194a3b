// A plain stand-in for the Unity engine: UNET's matchmaker, replaced in-process. A match created here is listed to a
// ListMatches made here while the server of this process runs (when the host stops, its match goes, as the matchmaker
// drops a match whose host has left); there is no matchmaking service machine and no relay, so a client that joins gets
// the match's address and, like any client here, reaches no server.
using System.Collections.Generic;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Match
{
    /// <summary>What CreateMatch and JoinMatch answer: the match and the address its host serves on.</summary>
    public class MatchInfo
    {
        public NetworkID networkId { get; internal set; }
        public string address { get; internal set; }
        public int port { get; internal set; }
    }

    /// <summary>One match as ListMatches lists it.</summary>
    public class MatchInfoSnapshot
    {
        public NetworkID networkId { get; internal set; }
        public string name { get; internal set; }
    }

    /// <summary>The matchmaker: the component that StartMatchMaker makes. Its requests are answered at once.</summary>
    public class NetworkMatch : MonoBehaviour
    {
        public delegate void DataResponseDelegate<T>(bool success, string extendedInfo, T responseData);

        static readonly List<MatchInfoSnapshot> open = new List<MatchInfoSnapshot>();
        static readonly Dictionary<NetworkID, MatchInfo> hosts = new Dictionary<NetworkID, MatchInfo>();
        static ulong lastId;

        static NetworkMatch()
        {
            Engine.Resetting += () => { open.Clear(); hosts.Clear(); lastId = 0; };
        }

        /// <summary>The matches of this process live while its server runs.</summary>
        static void DropMatchesWithoutHost()
        {
            if (NetworkServer.active) return;
            open.Clear();
            hosts.Clear();
        }

        public Coroutine CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            MatchInfo info = new MatchInfo { networkId = (NetworkID)(++lastId), address = Network.player.ipAddress, port = NetworkManager.singleton != null ? NetworkManager.singleton.networkPort : 0 };
            open.Add(new MatchInfoSnapshot { networkId = info.networkId, name = matchName });
            hosts[info.networkId] = info;
            callback(true, "", info);
            return null;
        }

        public Coroutine ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults, int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback)
        {
            DropMatchesWithoutHost();
            callback(true, "", open.GetRange(0, System.Math.Min(resultPageSize, open.Count)));
            return null;
        }

        public Coroutine JoinMatch(NetworkID netId, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            DropMatchesWithoutHost();
            if (hosts.TryGetValue(netId, out MatchInfo info)) callback(true, "", info);
            else callback(false, "Match not found", null);
            return null;
        }
    }
}
