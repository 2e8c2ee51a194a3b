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

        class OpenMatch
        {
            public MatchInfo info;
            public string name, password;
            public bool advertise;
            public int domain;
        }

        static readonly List<OpenMatch> open = new List<OpenMatch>();
        static ulong lastId;

        static NetworkMatch()
        {
            Engine.Resetting += () => { open.Clear(); lastId = 0; };
        }

        /// <summary>The matches of this process live while its server runs.</summary>
        static void DropMatchesWithoutHost()
        {
            if (!NetworkServer.active) open.Clear();
        }

        public Coroutine CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            MatchInfo info = new MatchInfo { networkId = (NetworkID)(++lastId), address = Network.player.ipAddress, port = NetworkManager.singleton != null ? NetworkManager.singleton.networkPort : 0 };
            open.Add(new OpenMatch { info = info, name = matchName, password = matchPassword ?? "", advertise = matchAdvertise, domain = requestDomain });
            callback(true, "", info);
            return null;
        }

        public Coroutine ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults, int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback)
        {
            DropMatchesWithoutHost();
            List<MatchInfoSnapshot> found = new List<MatchInfoSnapshot>();
            foreach (OpenMatch m in open)
            {
                if (!m.advertise || m.domain != requestDomain) continue;
                if (!string.IsNullOrEmpty(matchNameFilter) && !m.name.Contains(matchNameFilter)) continue;
                if (filterOutPrivateMatchesFromResults && m.password != "") continue;
                found.Add(new MatchInfoSnapshot { networkId = m.info.networkId, name = m.name });
            }
            int skip = startPageNumber * resultPageSize;
            callback(true, "", found.GetRange(System.Math.Min(skip, found.Count), System.Math.Max(0, System.Math.Min(resultPageSize, found.Count - skip))));
            return null;
        }

        public Coroutine JoinMatch(NetworkID netId, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            DropMatchesWithoutHost();
            OpenMatch m = open.Find(o => o.info.networkId == netId && o.domain == requestDomain);
            if (m == null) callback(false, "Match not found", null);
            else if (m.password != (matchPassword ?? "")) callback(false, "Wrong password", null);
            else callback(true, "", new MatchInfo { networkId = m.info.networkId, address = m.info.address, port = m.info.port });
            return null;
        }
    }
}
