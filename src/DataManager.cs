/*
 * Parses level tables from text resources into GameData records and keeps them in static lists for
 * lookup by level id. Init reads each non-empty line as tab-separated fields, id first, with ';'
 * between items inside a field. Each GameData registers itself in the regular or the daily list
 * from its Set or SetDaily call. GetGameData picks the list by DailyScene.Bo_DailyChallenge and
 * returns the first record with the id; Init also keeps the raw extra-word lines for GameManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameData
{
    public string LvID;
    public string[] Letters;
    public string[] Answers;
    public List<string> Bonuswords;
    /// <summary>
    /// Total letters over all answers; answers cat, dog, bird give 3 + 3 + 4 = 10.
    /// </summary>
    public int answerLettersCount;
    /// <summary>
    /// Starts at 100 so any answer shorter than that lowers it; after Set it holds the shortest
    /// answer length, 3 for cat, dog, bird.
    /// </summary>
    public int MinLength = 100;

    public void Set(string _id, string[] _letters, string[] _answers)
    {
        this.LvID = _id;
        this.Letters = _letters;
        this.Answers = _answers;

        answerLettersCount = 0;
        for (int i = 0; i < _answers.Length; i++)
            answerLettersCount += _answers[i].Length;

        // Registration happens inside Set, so each call adds the object to List_GameData again;
        // call it once per record.
        DataManager.List_GameData.Add(this);

        for (int i = 0; i < _answers.Length; i++)
        {
            if (MinLength > _answers[i].Length)
                MinLength = _answers[i].Length;
        }
    }

    public void Set(string _id, string[] _letters, string[] _answers, string[] _bonuswords)
    {
        this.LvID = _id;
        this.Letters = _letters;
        this.Answers = _answers;
        for (int i = 0; i < _answers.Length; i++)
            answerLettersCount += _answers[i].Length;
        this.Bonuswords = new List<string>();
        // Null or empty entries are dropped, so a trailing ';' in the bonus field adds no blank
        // word, and Bonuswords is non-null after this call.
        if (_bonuswords != null && _bonuswords.Length > 0)
        {
            for (int i = 0; i < _bonuswords.Length; i++)
            {
                if (!string.IsNullOrEmpty(_bonuswords[i]))
                {
                    this.Bonuswords.Add(_bonuswords[i]);
                }
            }
        }
        DataManager.List_GameData.Add(this);
        for (int i = 0; i < _answers.Length; i++)
        {
            if (MinLength > _answers[i].Length)
                MinLength = _answers[i].Length;
        }
    }

    /// <summary>
    /// Lowercases the given arrays in place, so the caller's arrays change too. It fills neither
    /// answerLettersCount nor Bonuswords, which stay 0 and null for daily records.
    /// </summary>
    public void SetDaily(string _id, string[] _letters, string[] _answers)
    {
        for (int i = 0; i < _letters.Length; i++)
        {
            _letters[i] = _letters[i].ToLower();
        }
        for (int i = 0; i < _answers.Length; i++)
        {
            _answers[i] = _answers[i].ToLower();
            if (MinLength > _answers[i].Length)
                MinLength = _answers[i].Length;
        }
        this.LvID = _id;
        this.Letters = _letters;
        this.Answers = _answers;

        DataManager.List_DailyGameData.Add(this);
    }
}

public class DataManager
{
    public static string[] Arry_ExtraWords;
    public static string LevelType
    {
        get
        {
            return "B";
        }
    }
    public static void Init()
    {
        // LevelType always returns "B", so only this branch runs.
        if (LevelType.Equals("B"))
        {
            string[] temp_str = Resources.Load<TextAsset>("ConnectWordsGameData").text.Split('\n');
            foreach (string _str in temp_str)
            {
                if (!string.IsNullOrEmpty(_str))
                {
                    GameData _Data = new GameData();
                    string[] _data = _str.Split('\t');
                    // Each line needs at least four tab fields: id, letters, answers and bonus
                    // words. Only the last field has '\r' trimmed, which strips the carriage
                    // return of Windows line endings.
                    _Data.Set(_data[0], _data[1].ToLower().Split(';'), _data[2].ToLower().Split(';'), _data[3].ToLower().TrimEnd('\r').Split(';'));
                }
            }
        }
        else
        {
            string[] temp_str = Resources.Load<TextAsset>("WordsGameData").text.Split('\n');
            foreach (string _str in temp_str)
            {
                if (!string.IsNullOrEmpty(_str))
                {
                    GameData _Data = new GameData();
                    string[] _data = _str.Split('\t');
                    _Data.Set(_data[0], _data[1].Split(';'), _data[2].TrimEnd('\r').Split(';'));
                }
            }
        }

        string[] temp_Daily_str = Resources.Load<TextAsset>("WordsDailyGameData").text.Split('\n');
        foreach (string _str in temp_Daily_str)
        {
            if (!string.IsNullOrEmpty(_str))
            {
                GameData _Data = new GameData();
                string[] _data = _str.Split('\t');
                // Daily lines have three fields, and SetDaily does the lowercasing.
                _Data.SetDaily(_data[0], _data[1].Split(';'), _data[2].TrimEnd('\r').Split(';'));
            }
        }

        // Entries are kept raw and may end in '\r' or be empty; GameManager.CheckExtraWords trims
        // and skips them.
        Arry_ExtraWords = Resources.Load<TextAsset>("ExtraWords").text.Split('\n');
    }

    public static List<string> temp = new List<string>();

    public static List<GameData> List_GameData = new List<GameData>();
    public static List<GameData> List_DailyGameData = new List<GameData>();
    /// <summary>
    /// Linear scan that returns null when no record has the id. Calling Init more than once would
    /// append duplicates, and the first match wins.
    /// </summary>
    public static GameData GetGameData(string _id)
    {
        if (DailyScene.Bo_DailyChallenge)
        {
            foreach (GameData _c in List_DailyGameData)
            {
                if (_c.LvID == _id)
                {

                    return _c;
                }
            }
        }
        else
        {
            foreach (GameData _c in List_GameData)
            {
                if (_c.LvID == _id)
                {
                    return _c;
                }
            }
        }


        return null;
    }

    static void Check()
    {
    }
}
