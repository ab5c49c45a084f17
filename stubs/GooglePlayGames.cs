// Stand-in for the Google Play Games plug-in (a sign-in and leaderboard service, not its code): no
// network; a local player signs in and the best score of each leaderboard is kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static readonly PlayGamesPlatform s_instance = new PlayGamesPlatform();
        readonly Dictionary<string, long> m_bestScores = new Dictionary<string, long>();

        /// <summary>
        /// Makes this platform Social.Active.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = s_instance;
            return s_instance;
        }

        public ILocalUser localUser
        {
            get { return this; }
        }

        public void Authenticate(Action<bool> callback)
        {
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!m_bestScores.TryGetValue(board, out best) || score > best)
            {
                m_bestScores[board] = score;
            }
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            foreach (KeyValuePair<string, long> board in m_bestScores)
            {
                Debug.Log("Leaderboard " + board.Key + ": best score " + board.Value);
            }
        }

        internal static void Clear()
        {
            s_instance.m_bestScores.Clear();
        }
    }
}
