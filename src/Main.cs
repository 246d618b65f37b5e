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

    public class GameDate
    {
        public Dictionary<string, GDECarData> cars = new Dictionary<string, GDECarData>();

        public bool TryGetCustom(string key, out GDECarData data)
        {
            return cars.TryGetValue(key, out data);
        }
    }

    static Main sington;
    UserData userData = new UserData();
    List<LevelData> levels = new List<LevelData>();
    GameDate gameDate = new GameDate();

    public static Main Sington()
    {
        if (sington == null)
        {
            sington = new Main();
        }
        return sington;
    }

    Main()
    {
        string text = ((TextAsset)Resources.Load("GameData")).text;
        foreach (string line in text.Split('\n'))
        {
            string[] f = line.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            if (f.Length == 0 || f[0].StartsWith("#"))
            {
                continue;
            }
            if (f[0] == "car")
            {
                gameDate.cars[f[1]] = new GDECarData();
            }
            else if (f[0] == "level")
            {
                float[] v = f.Skip(1).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                // Only the first level starts unlocked.
                levels.Add(new LevelData { Time = v[0], g1st = v[1], g2st = v[2], g3st = v[3], money = (int)v[4], isunlcok = levels.Count == 0 });
            }
        }
        userData.nowcar = gameDate.cars.Keys.First();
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
        if (level < 1 || level > levels.Count)
        {
            return null;
        }
        return levels[level - 1];
    }

    public GameDate GetGameDate()
    {
        return gameDate;
    }
}
