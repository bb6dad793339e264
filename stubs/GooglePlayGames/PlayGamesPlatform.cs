// Stand-in for the Google Play Games service: sign-in, and leaderboards that keep the scores reported
// to each board and print them where the phone would show them.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

        public readonly PlayGamesLocalUser localUser = new PlayGamesLocalUser();
        readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            boards.TryAdd(board, new List<long>());
            boards[board].Add(score);
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("leaderboard: " + string.Join("; ", boards.Select(b => b.Key + " " + string.Join(", ", b.Value.OrderDescending()))));
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesLocalUser
    {
        /// <summary>
        /// Sign-in always succeeds in this stub; a real sign-in can fail.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("Play Games: sign-in");
            callback(true);
        }
    }
}
