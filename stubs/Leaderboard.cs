// Stand-in for the online leaderboard service (namespaces Dan.Main and Dan.Models): the boards are
// kept in memory for the life of the process.
using System;
using System.Collections.Generic;
using System.Linq;
using Dan.Models;

namespace Dan.Models
{
    public struct Entry
    {
        public string Username;
        public int Score;
    }
}

namespace Dan.Main
{
    public static class LeaderboardCreator
    {
        static readonly Dictionary<string, List<(int player, Entry entry)>> boards = new Dictionary<string, List<(int, Entry)>>();
        static int player;

        // Highest score first.
        public static void GetLeaderboard(string publicKey, Action<Entry[]> callback)
        {
            callback(Board(publicKey).Select(e => e.entry).OrderByDescending(e => e.Score).ToArray());
        }

        // Replaces the current player's earlier entry on that board.
        public static void UploadNewEntry(string publicKey, string username, int score, Action<bool> callback)
        {
            var board = Board(publicKey);
            board.RemoveAll(e => e.player == player);
            board.Add((player, new Entry { Username = username, Score = score }));
            callback(true);
        }

        // Later uploads are a new player's.
        public static void ResetPlayer()
        {
            player++;
        }

        internal static void Reset()
        {
            boards.Clear();
            player = 0;
        }

        static List<(int player, Entry entry)> Board(string publicKey)
        {
            if (!boards.TryGetValue(publicKey, out var board))
            {
                boards[publicKey] = board = new List<(int, Entry)>();
            }
            return board;
        }
    }
}
