// A plain stand-in for the Unity engine: UNET's matchmaker. A match created here is listed to the players on this machine
// (Listings), one match for each process, until its server stops or its process ends, as the matchmaker drops a match
// whose host has left; there is no matchmaking service machine and no relay, so a client that joins gets the match's
// address and, like any client here, reaches no server.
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

        static NetworkMatch()
        {
            Engine.Resetting += Listings.Matches.Remove;
        }

        public Coroutine CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            MatchInfo info = new MatchInfo { networkId = (NetworkID)System.Environment.ProcessId, address = Network.player.ipAddress, port = NetworkManager.singleton != null ? NetworkManager.singleton.networkPort : 0 };
            Listings.Matches.Put(((ulong)info.networkId).ToString(), matchName, info.address, info.port.ToString());
            callback(true, "", info);
            return null;
        }

        public Coroutine ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults, int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback)
        {
            List<MatchInfoSnapshot> open = Listings.Matches.All().ConvertAll(m => new MatchInfoSnapshot { networkId = (NetworkID)ulong.Parse(m[0]), name = m[1] });
            callback(true, "", open.GetRange(0, System.Math.Min(resultPageSize, open.Count)));
            return null;
        }

        public Coroutine JoinMatch(NetworkID netId, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            string[] m = Listings.Matches.All().Find(f => f[0] == ((ulong)netId).ToString());
            if (m != null) callback(true, "", new MatchInfo { networkId = netId, address = m[2], port = int.Parse(m[3]) });
            else callback(false, "Match not found", null);
            return null;
        }
    }
}
