using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The A/B config of one ad placement (T: RewardVideoAbt, InsertAbt or BannerAbt), read from the
/// ad SDK's config under its id, e.g. {"maxTimes": 5}. A value the config does not give keeps its
/// default. Shows are counted per day under id + "count" ("freeCoin_videocount"), which
/// GameManager.NewDay deletes.
/// </summary>
public abstract class HolaAbtConfig<T> where T : HolaAbtConfig<T>, new()
{
    static readonly Dictionary<string, T> configs = new Dictionary<string, T>();

    protected string id;
    string text;

    /// <summary>
    /// One config per id. The SDK's config arrives after start, so every Get reads it again.
    /// </summary>
    public static T Get(string key)
    {
        T config;
        if (!configs.TryGetValue(key, out config))
        {
            config = new T();
            config.id = key;
            configs.Add(key, config);
        }
        config.Refresh();
        return config;
    }

    protected int ShownToday
    {
        get
        {
            return PlayerPrefs.GetInt(id + "count", 0);
        }
    }

    protected void CountShow()
    {
        PlayerPrefs.SetInt(id + "count", ShownToday + 1);
    }

    /// <summary>
    /// The tip goes to whichever of the game or home screen is open, as the video screens do.
    /// </summary>
    protected static void ShowTip(string tip)
    {
        if (GameScene.instance != null && GameScene.instance.gameObject.activeSelf)
        {
            GameScene.instance.ShowTip(tip);
        }
        else if (HomeScene.instance != null && HomeScene.instance.gameObject.activeSelf)
        {
            HomeScene.instance.ShowTip(tip);
        }
        else
        {
            Debug.Log(tip);
        }
    }

    /// <summary>
    /// The config's values overwrite the public and [SerializeField] fields of the same name.
    /// </summary>
    void Refresh()
    {
        string current = TJAvidly.GetAbtConfig(id);
        if (current == text)
        {
            return;
        }
        text = current;
        if (!string.IsNullOrEmpty(text))
        {
            JsonUtility.FromJsonOverwrite(text, this);
        }
    }
}
