/*
 * Keeps one shared instance, built on the first call to Sington, whose constructor reads the
 * Resources text asset GameData line by line into car entries and level records. The levels and
 * the player's data live only in memory, and the getters hand out the live objects, so what
 * callers change in them lasts for the run.
 */
using System.Globalization;
using UnityEngine;
using GameDataEditor;

/// <summary>
/// The player's data, the levels and the cars. Levels and cars are read once from the data file
/// Resources/GameData; everything is kept in memory for the run.
/// </summary>
public class Main
{
    public class UserData
    {
        public int nowlevel = 1;
        public string nowcar;
        public int money;
    }

    public class LevelData
    {
        public float Time;
        public float g1st;
        public float g2st;
        public float g3st;
        public int money;
        public int nowStars;
        public bool isunlcok;
    }

    public class GameData
    {
        /// <summary>
        /// Keyed by car name; a later car line with the same name replaces the earlier entry.
        /// </summary>
        public Dictionary<string, GDECarData> cars = new Dictionary<string, GDECarData>();

        public bool TryGetCustom(string key, out GDECarData data)
        {
            return cars.TryGetValue(key, out data);
        }
    }

    static Main instance;
    UserData userData = new UserData();
    List<LevelData> levels = new List<LevelData>();
    GameData gameData = new GameData();

    public static Main Sington()
    {
        if (instance == null)
        {
            instance = new Main();
        }
        return instance;
    }

    Main()
    {
        string text = ((TextAsset)Resources.Load("GameData")).text;
        foreach (string line in text.Split('\n'))
        {
            // Splitting on tabs and carriage returns as well lets tab-separated and CRLF files
            // parse.
            string[] fields = line.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length == 0 || fields[0].StartsWith("#"))
            {
                continue;
            }
            if (fields[0] == "car")
            {
                gameData.cars[fields[1]] = new GDECarData();
            }
            else if (fields[0] == "level")
            {
                // For level 60 30 40 50 100 this gives Time 60, g1st 30, g2st 40, g3st 50 and
                // money 100; fewer than five numbers throws, and money drops any fraction.
                float[] values = fields.Skip(1).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                // Only the first level starts unlocked.
                levels.Add(new LevelData { Time = values[0], g1st = values[1], g2st = values[2], g3st = values[3], money = (int)values[4], isunlcok = levels.Count == 0 });
            }
        }
        // The starting car is the first key the dictionary yields; a file with no car line makes
        // First throw.
        userData.nowcar = gameData.cars.Keys.First();
    }

    public UserData GetUserData()
    {
        return userData;
    }

    /// <summary>
    /// Levels count from 1; null past the last level.
    /// </summary>
    public LevelData GetNowLevelData(int level)
    {
        // Scenes.Register relies on this null past the end to stop counting levels.
        if (level < 1 || level > levels.Count)
        {
            return null;
        }
        return levels[level - 1];
    }

    public GameData GetGameData()
    {
        return gameData;
    }
}
